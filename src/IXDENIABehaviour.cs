/*
 * Base of the game's behaviours. Converts single coordinates between viewport and world through
 * the main camera, reads the pointer's world position, resets the sprite colour, and schedules or
 * cancels a method by its delegate through MonoBehaviour's Invoke by name.
 */
using UnityEngine;

public class IXDENIABehaviour : MonoBehaviour {
  
  public static float ViewportToWorldX(float x) {
    return Camera.main.ViewportToWorldPoint(new Vector3(x, 0, 0)).x;
  }
  
  public static float ViewportToWorldY(float y) {
    return Camera.main.ViewportToWorldPoint(new Vector3(0, y, 0)).y;
  }
  
  public static float WorldToViewportX(float x) {
    return Camera.main.WorldToViewportPoint(new Vector3(x, 0, 0)).x;
  }
  
  public static float WorldToViewportY(float y) {
    return Camera.main.WorldToViewportPoint(new Vector3(0, y, 0)).y;
  }
  
  public static Vector3 ViewportToWorldPoint(float x, float y) {
    return Camera.main.ViewportToWorldPoint(new Vector3(x, y, 0));
  }
  
  protected Vector3 GetMousePos() {
    Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    pos.z = 0;
    return pos;
  }
  
  protected void ResetColorAndAlpha() {
    GetComponent<SpriteRenderer>().color = Color.white;
  }
  
  public void Invoke(System.Action action, float time) {
    Invoke(action.Method.Name, time);
  }
  
  public void CancelInvoke(System.Action action) {
    CancelInvoke(action.Method.Name);
  }
}

/*
 * Places the object at a screen anchor converted to world space, plus a world-unit offset, keeping
 * its own z. It does this once in Start, or every frame when setPositionOnUpdate is set, so the
 * object then tracks camera or resolution changes.
 */
using UnityEngine;

public class IXDENIAAnchorComponent : GameBehaviour {

  public enum AnchorType {
    TOP_LEFT,
    TOP_RIGHT,
    BOTTOM_LEFT,
    BOTTOM_RIGHT,
    BOTTOM_CENTER,
    CENTER_RIGHT,
    CENTER_LEFT,
    CENTER_CENTER,
    TOP_CENTER
  }
  
  public AnchorType anchorType;
  
  public float xOffset;
  public float yOffset;
  
  public bool setPositionOnUpdate;

  private void Start() {
    SetPosition();
  }
  
  public void SetPosition() {
    Vector3 pos = CalculatePosition(anchorType, new Vector2(xOffset, yOffset));
    pos.z = transform.position.z;
    transform.position = pos;
  }
  
  private void Update() {
    if (setPositionOnUpdate) {
      SetPosition();
    }
  }
  
  public static Vector3 CalculatePosition(AnchorType anchorType, Vector2 offset) {
    Vector3 pos;
    if (anchorType == AnchorType.BOTTOM_LEFT) {
      pos = ViewportToWorldPoint(0, 0);
    } else if (anchorType == AnchorType.BOTTOM_RIGHT) {
      pos = ViewportToWorldPoint(1, 0);
    } else if (anchorType == AnchorType.TOP_LEFT) {
      pos = ViewportToWorldPoint(0, 1);
    } else if (anchorType == AnchorType.TOP_RIGHT) {
      pos = ViewportToWorldPoint(1, 1);
    } else if (anchorType == AnchorType.CENTER_CENTER) {
      pos = ViewportToWorldPoint(0.5f, 0.5f);
    } else if (anchorType == AnchorType.CENTER_LEFT) {
      pos = ViewportToWorldPoint(0, 0.5f);
    } else if (anchorType == AnchorType.CENTER_RIGHT) {
      pos = ViewportToWorldPoint(1, 0.5f);
    } else if (anchorType == AnchorType.TOP_CENTER) {
      pos = ViewportToWorldPoint(0.5f, 1);
    } else if (anchorType == AnchorType.BOTTOM_CENTER) {
      pos = ViewportToWorldPoint(0.5f, 0);
    } else {
      throw new UnityException();
    }
    // The two-argument constructor makes the returned z 0, and SetPosition restores the object's
    // own z. E.g. TOP_RIGHT with offset (-1, -0.5) lands one unit left of and half a unit below
    // the top-right corner.
    return new Vector3(pos.x + offset.x, pos.y + offset.y);
  }
}

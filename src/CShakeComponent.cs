/*
 * Jitters the object to twelve random points within movementRadius of the position captured in
 * Start, one every 1/30 second, then returns it there after 0.4 seconds.
 */
using UnityEngine;

public class CShakeComponent : GameBehaviour {
  
  private const int NUM_MOVES = 12;
  private const float TIME_BETWEEN_MOVES = 1 / 30f;
  
  [SerializeField]
  private float movementRadius = 0.5f;

  private Vector3 startPos;
  
  private void Start () {
    startPos = transform.position;
  }

  public void Shake() {
    for (int i = 0; i < NUM_MOVES; ++i) {
      this.Invoke(Move, i * TIME_BETWEEN_MOVES);
    }
    
    this.Invoke(Stop, NUM_MOVES * TIME_BETWEEN_MOVES);
  }
  
  private void Move() {
    Vector3 newPos = IXDENIAUtils.GetRandomPointInCircle(startPos, movementRadius);
    newPos.z = startPos.z;
    
    transform.position = newPos;
  }
  
  private void Stop() {
    transform.position = startPos;
  }
}

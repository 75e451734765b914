/*
 * Pulses the object's uniform scale. Beat grows it at speed per second up to maxScaleFactor times
 * the x scale captured in Start, then it shrinks back to that scale and stops; Shrink skips the
 * growth.
 */
using UnityEngine;

public class IXDENIABeatComponent : IXDENIABehaviour {
  [SerializeField]
  private float maxScaleFactor = 1.2f;
  [SerializeField]
  private float speed = 15;
  
  private GrowState growState = GrowState.None;
  private enum GrowState {
    Grow,
    Shrink,
    None
  }
  
  private float maxScale;
  private float normalScale;

  private void Start () {
    normalScale = transform.localScale.x;
    maxScale = normalScale * maxScaleFactor;
  }

  private void Update () {
    if (growState != GrowState.None) {
      float scaleToChange = transform.localScale.x;
      if (growState == GrowState.Grow) {
        scaleToChange += Time.deltaTime * speed;
        // E.g. from a normal scale of 1, with factor 1.2 and speed 15, growth reaches 1.2 in about
        // 0.013 seconds, and the shrink takes as long.
        if (scaleToChange >= maxScale) {
          scaleToChange = maxScale;
          growState = GrowState.Shrink;
        }
      } else if (growState == GrowState.Shrink) {
        scaleToChange -= Time.deltaTime * speed;
        if (scaleToChange < normalScale) {
          scaleToChange = normalScale;
          growState = GrowState.None;
        }
      }
      transform.localScale = new Vector3(scaleToChange, scaleToChange,
                                         transform.localScale.z);
    }
  }
  
  /* Public methods */
  public void Beat() {
    // Calling this mid-pulse restarts growth from the current scale.
    growState = GrowState.Grow;
  }
  public void Shrink() {
    growState = GrowState.Shrink;
  }
}

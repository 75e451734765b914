/*
 * Adds per-frame scale helpers for subclasses: Shrink lowers the uniform scale by 4 per second and
 * destroys the object at zero, and Grow raises it up to 1.
 */
using UnityEngine;

public class GameBehaviour : IXDENIABehaviour {
	protected void Shrink() {
		float scale = transform.localScale.x;
		scale -= Time.deltaTime * 4;
		// From a scale of 1, Shrink takes 0.25 s. Destroy is deferred to the end of the frame, so
		// the scale below is still applied.
		if (scale <= 0) {
			Destroy(gameObject);
		}
		transform.localScale = new Vector3(scale, scale, 1);
	}

	protected void Grow() {
		float scale = transform.localScale.x;
		scale += Time.deltaTime * 4;
		if (scale >= 1) {
			scale = 1;
		}
		transform.localScale = new Vector3(scale, scale, 1);
	}
}

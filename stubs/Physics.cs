/*
 * Stand-in for Unity: 2D physics as the scripts use it. A Rigidbody2D moves by its velocity each
 * step, BoxCollider2Ds are axis-aligned boxes around their transform, a pair that begins to
 * overlap gets OnTriggerEnter2D on both sides, and Raycast finds the nearest box on a layer mask.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Moves only by its velocity in Step, with no gravity, unlike Unity, where a dynamic
	/// Rigidbody2D falls by default.
	/// </summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Collider2D : Component {
		internal virtual bool Contains(Vector2 point) {
			return false;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal override bool Contains(Vector2 point) {
			Vector2 center = transform.position;
			return Math.Abs(point.x - center.x) <= size.x / 2 && Math.Abs(point.y - center.y) <= size.y / 2;
		}

		internal bool Overlaps(BoxCollider2D other) {
			Vector2 a = transform.position;
			Vector2 b = other.transform.position;
			return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 normal;
	}

	public static class Physics2D {
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D nearest = new RaycastHit2D();
			float nearestDistance = distance;
			Vector2 d = direction.normalized;
			// Only BoxCollider2Ds are cast against, unlike Unity, which also hits every other kind
			// of Collider2D on the mask.
			foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0)) {
				Vector2 center = box.transform.position;
				float enter = 0;
				float exit = nearestDistance;
				Vector2 normal = Vector2.zero;
				bool missed = false;
				for (int axis = 0; axis < 2 && !missed; ++axis) {
					float o = axis == 0 ? origin.x : origin.y;
					float v = axis == 0 ? d.x : d.y;
					float low = (axis == 0 ? center.x : center.y) - (axis == 0 ? box.size.x : box.size.y) / 2;
					float high = low + (axis == 0 ? box.size.x : box.size.y);
					if (Math.Abs(v) < 1e-6f) {
						missed = o < low || o > high;
						continue;
					}
					float near = ((v > 0 ? low : high) - o) / v;
					float far = ((v > 0 ? high : low) - o) / v;
					if (near > enter) {
						enter = near;
						normal = axis == 0 ? new Vector2(-Math.Sign(v), 0) : new Vector2(0, -Math.Sign(v));
					}
					exit = Math.Min(exit, far);
					missed = enter > exit;
				}
				if (!missed) {
					nearest = new RaycastHit2D { collider = box, normal = normal };
					nearestDistance = enter;
				}
			}
			return nearest;
		}

		/// <summary>One physics step: moves the bodies, then reports the pairs that began to overlap.</summary>
		internal static void Step(HashSet<(Collider2D, Collider2D)> touching) {
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) {
				body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
			}
			BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < boxes.Length; ++i) {
				for (int j = i + 1; j < boxes.Length; ++j) {
					if (boxes[i].Overlaps(boxes[j])) {
						now.Add((boxes[i], boxes[j]));
					}
				}
			}
			// Every pair of boxes that begins to overlap is told, unlike Unity, which needs a
			// trigger collider and a Rigidbody2D in the pair.
			foreach ((Collider2D a, Collider2D b) in now.Where(pair => !touching.Contains(pair))) {
				Engine.Behaviours(a.gameObject).ForEach(behaviour => Engine.Send(behaviour, "OnTriggerEnter2D", b));
				Engine.Behaviours(b.gameObject).ForEach(behaviour => Engine.Send(behaviour, "OnTriggerEnter2D", a));
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}

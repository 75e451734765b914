/*
 * Stand-in for Unity: the orthographic Camera with its conversions between screen, viewport and
 * world, and the Screen, Time and Input that the host sets each frame.
 */
namespace UnityEngine {
	public class Camera : Component {
		public float orthographicSize = 5;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The camera of the active object tagged MainCamera.</summary>
		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 offset = position - transform.position;
			return new Vector3(offset.x / (2 * orthographicSize * aspect) + 0.5f, offset.y / (2 * orthographicSize) + 0.5f, offset.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			return transform.position + new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}
	}

	public static class Screen {
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class Time {
		/// <summary>The frame's length times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input {
		private static bool down;
		private static bool wasDown;

		/// <summary>The pointer in screen pixels, origin bottom left.</summary>
		public static Vector3 mousePosition { get; private set; }

		internal static void Set(Vector2 pointer, bool isDown) {
			mousePosition = pointer;
			wasDown = down;
			down = isDown;
		}

		public static bool GetMouseButtonDown(int button) {
			return down && !wasDown;
		}

		public static bool GetMouseButtonUp(int button) {
			return !down && wasDown;
		}
	}
}

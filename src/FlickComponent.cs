using UnityEngine;

/// <summary>
/// Makes a player element follow the pointer while held, keeping it at least 0.5 world units from
/// the screen sides. On the frame after release, it throws the element with the pointer's recent
/// velocity. Each frame, the mouse movement in screen pixels and the frame time go into a five-slot
/// ring buffer, and the flick divides their sums to get an average speed. Reset must run first,
/// because it fetches the Rigidbody2D and allocates the buffers, and it starts the element in the
/// held state.
/// </summary>
public class FlickComponent : GameBehaviour {
	[SerializeField] float speedFactor = 1;
	/// <summary>
	/// Number of recent frames averaged for the flick.
	/// </summary>
	private const int VECTOR_COUNT = 5;
	private int vectorIndex;
	private Vector3[] positionChanges; //mouse position changed in the last frame
	private Vector3 prevMousePosition;
	private float[] prevTimes; //time elapsed within a frame
	private bool curDown;
	private bool prevDown;
	private Rigidbody2D rigidbody2D;
	private bool first = false;

	public void Reset() {
		rigidbody2D = GetComponent<Rigidbody2D>();
		prevMousePosition = Vector3.zero;
		positionChanges = new Vector3[VECTOR_COUNT];
		prevTimes = new float[VECTOR_COUNT];
		for (int i=0; i<VECTOR_COUNT; i++) {
			positionChanges[i] = Vector3.zero;
			prevTimes[i] = 0;
		}
		// Starts held, so a freshly created element is dragged right away and its velocity is
		// zeroed.
		OnMouseDown();
	}
	
	// Update is called once per frame
	void Update () {
		// Returns before the buffer is updated, so shrinking or immobile elements neither move nor
		// record motion.
		if (GetComponent<PlayerElement>().IsShrinking() || GetComponent<PlayerElement>().IsImmobile()) {
			return;
		}
		if (Input.GetMouseButtonUp(0)) {
			curDown = false;
		}
		if (curDown) {
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			float distToEdge = 0.5f;
			// With the pointer 0.2 units from the left edge, x moves to the edge plus 0.5, so the
			// element stays on screen.
			if (WorldToViewportX(mousePos.x - distToEdge) < 0) {
				mousePos.x = ViewportToWorldX(0) + distToEdge;
				print("pos x: " + mousePos.x);
			}
			else if (WorldToViewportX(mousePos.x + distToEdge) > 1) {
				mousePos.x = ViewportToWorldX(1) - distToEdge;
			}
			mousePos.z = 0;
			transform.position = mousePos;
			GetComponent<PlayerElement>().StretchToVelocity(Input.mousePosition - prevMousePosition);
		}
		else if (prevDown) {
			//flick element
			ElementButton button = GetComponent<PlayerElement>().GetButton();
			float dist = Vector2.Distance(transform.position, button.transform.position);
			// Averages the last five frames: five moves of 10 px at 0.016 s give 50 / 0.08 = 625
			// px per second.
			float time = 0;
			Vector3 vec = Vector3.zero;
			for (int i=0; i<VECTOR_COUNT; i++) {
				time += prevTimes[i];
				vec += positionChanges[i];
			}
			Vector3 dir = vec / time;
			// Subtracting the world point of the screen origin turns the pixel vector into a
			// world-space vector.
			dir = Camera.main.ScreenToWorldPoint(dir) - Camera.main.ScreenToWorldPoint(Vector3.zero);
			// Releases slower than 2 world units per second leave the velocity at the zero set by
			// OnMouseDown.
			if (dir.magnitude > 2) {
				rigidbody2D.velocity = dir * speedFactor;
				Sounds.instance.Play(Sounds.instance.flick);
			}
			GetComponent<PlayerElement>().StretchToVelocity(rigidbody2D.velocity);
		}
		// Only while the stored position is zero, as after Reset. This makes the first recorded
		// move zero instead of a jump from the origin.
		if (prevMousePosition == Vector3.zero) {
			prevMousePosition = Input.mousePosition;
		}
		positionChanges[vectorIndex] = Input.mousePosition - prevMousePosition;
		prevTimes[vectorIndex] = Time.deltaTime;
		// Wraps the index, so the oldest of the five slots is overwritten next.
		vectorIndex = (vectorIndex + 1) % VECTOR_COUNT;
		// Keeps the flick branch to the single frame after curDown becomes false.
		prevDown = curDown;
		prevMousePosition = Input.mousePosition;
	}
	
	void OnMouseDown() {
		curDown = true;
		rigidbody2D.velocity = Vector2.zero;
	}
	
	void OnMouseUp() {
		curDown = false;
	}

	public bool IsDragging() {
		return curDown;
	}
}

/*
 * Lets the player drag this object: a mouse press on its collider starts dragging, each frame
 * eases it toward the pointer, and releasing the left button ends the drag. With enable off,
 * Update does nothing and IsDragging reports false.
 */
using UnityEngine;

public class IXDENIADragAndDropComponent : GameBehaviour {
	
	[SerializeField]
	private bool 		enable = true;

	//For debug
	private const bool 	VIEW_ATTACK_RANGE = false;

	private bool		isDragging = false;
	private Vector3 	offset;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (enable) {
			if (isDragging) {
				Vector2 mousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Vector3 targetPos = new Vector3 (mousePosition.x, mousePosition.y, transform.position.z) + offset;

				Vector3 viewPortPos = Camera.main.WorldToViewportPoint (targetPos);
				targetPos = Camera.main.ViewportToWorldPoint (viewPortPos);

				// Moves 0.192 of the remaining gap each frame, so a 10-unit gap shrinks to about
				// 8.08 after one frame, giving a trailing follow.
				Vector3 newPos = Vector3.Lerp (transform.position, targetPos, 0.192f);
				
				transform.position = newPos;
			}
			if (isDragging && Input.GetMouseButtonUp (0)) {
				OnTouchUp ();
			}
		}
	}

	public void Reset() {
		isDragging = false;
	}
	
	private void OnTouchUp() {
		isDragging = false;
	}
	
	private void OnMouseDown() {
		isDragging = true;
	}

	public bool IsDragging() {
		if (!enable) {
			return false;
		}
		return isDragging;
	}

	public void SetIsDragging(bool isDragging) {
		this.isDragging = isDragging;
	}
}

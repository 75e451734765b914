/*
 * Handles press, drag and release for a pressable object. Init must be called to supply the
 * callbacks. A mouse press on this object's collider enters Dragging when the enabled check
 * passes, runs the select callback and shows the drag pointer, which then follows the mouse each
 * frame. On a mouse release inside the field, a drag ends with the cast callback. A release
 * outside the field returns to Off without casting.
 */
using UnityEngine;

public class DragButton : GameBehaviour {
	/// <summary>
	/// Parameterless predicate used for the enabled and in-field checks.
	/// </summary>
	public delegate bool Question(); 

	private enum State {
		Off, Dragging
	}

	private State state;
	private GameObject dragPointerGO;
	private System.Action castAction;
	private System.Action selectAction;
	private Question isEnabledQuestion;
	private Question isMouseInFieldQuestion;
	private float minPointerViewportY;

	void Start () {
		state = State.Off;
	}

	// Use this for initialization
	public void Init (GameObject dragPointerGO, System.Action castAction, Question isMouseInFieldQuestion,  float minPointerViewportY, System.Action selectAction = null, Question isEnabledQuestion = null) {
		this.dragPointerGO = dragPointerGO;
		this.castAction = castAction;
		this.selectAction = selectAction;
		this.isEnabledQuestion = isEnabledQuestion;
		this.isMouseInFieldQuestion = isMouseInFieldQuestion;
		this.minPointerViewportY = minPointerViewportY;
		if (dragPointerGO != null) {
			dragPointerGO.SetActive(false);
		}
		// Replacing null with an always-true delegate lets OnMouseDown and Update call the
		// questions without null checks.
		if (this.isEnabledQuestion == null) {
			this.isEnabledQuestion = delegate() {
				return true;
			};
		}
		if (this.isMouseInFieldQuestion == null) {
			this.isMouseInFieldQuestion = delegate() {
				return true;
			};
		}
	}

	private void GoTo(State state) {
		this.state = state;
	}

	private void ShowDragPointer() {
		if (dragPointerGO != null) {
			dragPointerGO.SetActive(true);
		}
	}

	private void HideDragPointer() {
		if (dragPointerGO != null) {
			dragPointerGO.SetActive(false);
		}
	}
	
	void OnMouseDown () {
		// A press is accepted only from Off, so pressing again while dragging does nothing.
		if (state == State.Off && isEnabledQuestion()) {
			GoTo(State.Dragging);
			if (selectAction != null) {
				selectAction();
			}
			ShowDragPointer();
		}
	}

	void Update () {
		if (Input.GetMouseButtonUp(0)) {
			// A release inside the field while Off changes nothing.
			if (isMouseInFieldQuestion() && state == State.Dragging) {
                GoTo(State.Off);
                if (castAction != null){
                    castAction();
                }
                 HideDragPointer();
            }
            else if (!isMouseInFieldQuestion()) {
                GoTo(State.Off);
                HideDragPointer();
			}
		}
		// Runs after the release check, so the pointer stops following on the same frame the drag
		// ends.
		if (state == State.Dragging && dragPointerGO != null) {
			dragPointerGO.transform.position = GetMousePos();
		}
	}

	/// <summary>
	/// Returns to Off and hides the pointer without running any callback.
	/// </summary>
	public void OnReset() {
		GoTo(State.Off);
		HideDragPointer();
	}

	public bool IsOff() {
		return state == State.Off;
	}
}

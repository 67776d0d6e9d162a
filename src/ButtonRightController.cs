using UnityEngine;

public class ButtonRightController : MonoBehaviour {

	public static bool ButtonRightPressed;

	// Awake is called when GameObject is initialized.
	void Awake () {
		ButtonRightPressed = false;
	}

	// OnTouchDown is called when the player press the GameObject.
	void OnTouchDown () {
		renderer.material.color = new Color (1, 1, 1, 0.5f);
		// Touch down sets no direction; movement starts from the first OnTouchStay.
		ButtonRightPressed = false;
		ButtonLeftController.ButtonLeftPressed = false;
	}

	// OnTouchUp is called when the player release the GameObject.
	void OnTouchUp () {
		renderer.material.SetColor("_Color", Color.white);
		ButtonRightPressed = false;
	}

	// OnTouchStay is called when the player stay pressing the GameObject.
	void OnTouchStay () {
		renderer.material.color = new Color (1, 1, 1, 0.5f);
		// Setting right clears left, so both directions are never held together.
		ButtonRightPressed = true;
		ButtonLeftController.ButtonLeftPressed = false;
	}

	// OnTouchExit is called when the player release the GameObject while dragging his finger.
	void OnTouchExit () {
		renderer.material.SetColor("_Color", Color.white);
		// Dragging off the button stops the movement.
		ButtonRightPressed = false;
	}
}

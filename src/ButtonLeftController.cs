using UnityEngine;

public class ButtonLeftController : MonoBehaviour {

	public static bool ButtonLeftPressed;

	// Awake is called when GameObject is initialized.
	void Awake () {
		ButtonLeftPressed = false;
	}

	// OnTouchDown is called when the player press the GameObject.
	void OnTouchDown () {
		renderer.material.color = new Color (1, 1, 1, 0.5f);
		// Touch down sets no direction; movement starts from the first OnTouchStay.
		ButtonLeftPressed = false;
		ButtonRightController.ButtonRightPressed = false;
	}

	// OnTouchUp is called when the player release the GameObject.
	void OnTouchUp () {
		renderer.material.SetColor("_Color", Color.white);
		ButtonLeftPressed = false;
	}

	// OnTouchStay is called when the player stay pressing the GameObject.
	void OnTouchStay () {
		renderer.material.color = new Color (1, 1, 1, 0.5f);
		// Setting left clears right, so both directions are never held together.
		ButtonLeftPressed = true;
		ButtonRightController.ButtonRightPressed = false;
	}

	// OnTouchExit is called when the player release the GameObject while dragging his finger.
	void OnTouchExit () {
		renderer.material.SetColor("_Color", Color.white);
		// Dragging off the button stops the movement.
		ButtonLeftPressed = false;
	}
}

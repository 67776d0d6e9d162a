using UnityEngine;

public class ButtonJumpController : MonoBehaviour {

	public static bool ButtonJumpPressed;

	// Awake is called when GameObject is initialized.
	void Awake () {
		// The flag is static, so it is cleared in Awake in case a press carried over from an
		// earlier scene.
		ButtonJumpPressed = false;
	}

	// OnTouchDown is called when the player press the GameObject.
	void OnTouchDown () {
		// The half-alpha tint marks the button as held; the flag stays true until release or
		// drag-off.
		renderer.material.color = new Color (1, 1, 1, 0.5f);
		ButtonJumpPressed = true;
	}

	// OnTouchUp is called when the player release the GameObject.
	void OnTouchUp () {
		renderer.material.SetColor("_Color", Color.white);
		ButtonJumpPressed = false;
	}

	// OnTouchStay is called when the player stay pressing the GameObject.
	void OnTouchStay () {
		renderer.material.color = new Color (1, 1, 1, 0.5f);
	}

	// OnTouchExit is called when the player release the GameObject while dragging his finger.
	void OnTouchExit () {
		// Dragging off the button counts as release, so the jump stops.
		renderer.material.SetColor("_Color", Color.white);
		ButtonJumpPressed = false;
	}
}

using UnityEngine;

public class ButtonRankingController : MonoBehaviour {

	public static bool ButtonRankingPressed;
	
	// Awake is called when GameObject is initialized.
	void Awake () {
		// The flag is static, so it is cleared in Awake in case a press carried over from an
		// earlier scene.
		ButtonRankingPressed = false;
	}
	
	// OnTouchDown is called when the player press the GameObject.
	void OnTouchDown () {
		renderer.material.color = new Color (1, 1, 1, 0.5f);
		// Ranking fires on release, not on touch down.
		ButtonRankingPressed = false;
	}
	
	// OnTouchUp is called when the player release the GameObject.
	void OnTouchUp () {
		renderer.material.SetColor("_Color", Color.white);
		// This is the only place that sets the flag, so one lift over the button opens the
		// leaderboard.
		ButtonRankingPressed = true;
	}
	
	// OnTouchStay is called when the player stay pressing the GameObject.
	void OnTouchStay () {
		renderer.material.color = new Color (1, 1, 1, 0.5f);
		ButtonRankingPressed = false;
	}
	
	// OnTouchExit is called when the player release the GameObject while dragging his finger.
	void OnTouchExit () {
		renderer.material.SetColor("_Color", Color.white);
		// Dragging off before release cancels the press.
		ButtonRankingPressed = false;
	}
}

using UnityEngine;

// The player's finger: it sets the touches on the screen where a finger would go and runs the frames
// it stays there.
public static class Finger {

	// Where a scene object shows on the screen.
	public static Vector2 On (string Name) {
		return Camera.main.WorldToScreenPoint(GameObject.Find(Name).transform.position);
	}

	// One finger at a point in a phase for some time; a lifted finger leaves the screen after its frame.
	public static void Touch (Vector2 Point, TouchPhase Phase, float Seconds = 0.02f) {
		Input.touches = new[] { new UnityEngine.Touch { position = Point, phase = Phase } };
		Engine.Frame();
		if (Phase == TouchPhase.Ended)
			Input.touches = new UnityEngine.Touch[0];
		Engine.Run(Seconds - 0.02f);
	}

	// Touches a button and lifts the finger over it, then lets the scene see it for a frame.
	public static void Tap (string Name) {
		Touch(On(Name), TouchPhase.Began);
		Touch(On(Name), TouchPhase.Ended, 0.04f);
	}

	public static void Hold (string Name, float Seconds) {
		Touch(On(Name), TouchPhase.Began);
		Touch(On(Name), TouchPhase.Stationary, Seconds);
		Touch(On(Name), TouchPhase.Ended);
	}
}

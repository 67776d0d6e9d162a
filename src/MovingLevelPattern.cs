using UnityEngine;

// This class moves the levels patterns to the left.
public class MovingLevelPattern : MonoBehaviour {

	// The speed that levels patterns is going to move.
	public static float MoveSpeed = 0.5f;
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.left * MoveSpeed * Time.deltaTime);
		// Every pattern adds to the shared static speed each frame; going from 0.5 to the cap of 1
		// takes 50,000 increments.
		MoveSpeed = MoveSpeed + 0.00001f;
		if (MoveSpeed >= 1)
			MoveSpeed = 1;
	}
}

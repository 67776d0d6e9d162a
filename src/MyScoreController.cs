using UnityEngine;

public class MyScoreController : MonoBehaviour {

	private float Timer = 0.0f;
	private int MyScore = 0;
	public TextMesh ScoreText;

	// Use this for initialization
	void Start () {
		Timer = 0.0f;
		MyScore = 0;
	}
	
	// Update is called once per frame
	void Update () {
		Timer = Timer + Time.deltaTime;
		if (Timer > 1.0f){
			MyScore ++;
			// Subtracting one second instead of resetting keeps the leftover time.
			Timer --;
		}
		
		ScoreText.text = MyScore + "m";
	}
	
	// This function is called when the GameObject becomes disabled
	void OnDisable () {
		// Saved when the level unloads, for GameOverController to read.
		PlayerPrefs.SetInt ("PlayerScore", MyScore);
	}
}

/*
 * Shows the score that MyScoreController stored under "PlayerScore", signs the user in and reports
 * that score to the leaderboard. Each frame it polls the retry and ranking button flags.
 */
using UnityEngine;

public class GameOverController : MonoBehaviour {

	public TextMesh ScoreText;
	private int FinalScore;
	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	private bool IsLeaderboardOpen;

	// Use this for initialization
	void Start () {
		// Static flags keep their values across scene loads, so a stale true would reload Level at
		// once.
		ButtonRetryController.ButtonRetryPressed = false;
		FinalScore = PlayerPrefs.GetInt ("PlayerScore");
		ScoreText.text = FinalScore + "m";
		// Resets the shared speed that MovingLevelPattern raises every frame.
		MovingLevelPattern.MoveSpeed = 0.5f;
		// authenticate user; the score is reported once that is done:
		Social.localUser.Authenticate((bool success) => {
			ProcessAuthentication (success);
		});
	}

	// Update is called once per frame
	void Update () {

		if(ButtonRetryController.ButtonRetryPressed){
			Application.LoadLevel("Level");
		}

		if(ButtonRankingController.ButtonRankingPressed){
			// Opens the leaderboard once per press while the flag stays true.
			if(!IsLeaderboardOpen){
				IsLeaderboardOpen = true;
				((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LEADERBOARD_ID);
			}
		} else if(!ButtonRankingController.ButtonRankingPressed){
			IsLeaderboardOpen = false;
		}
	}

	void ProcessAuthentication (bool success) {
		// leaderboards:
		if (success) {
			Social.ReportScore(FinalScore, LEADERBOARD_ID, (bool result) => {
				HighScoreCheck(result);
			});
		}
	}

	void HighScoreCheck(bool result){
	}
}

/*
 * Home screen that activates Google Play Games, signs the user in and polls the play and ranking
 * button flags. It starts Level or opens the leaderboard.
 */
using UnityEngine;

public class HomeController : MonoBehaviour {

	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	private bool IsLeaderboardOpen;

	// Use this for initialization
	void Start () {
		// Static flag survives scene loads; cleared so Level is not loaded immediately.
		ButtonPlayController.ButtonPlayPressed = false;
		// Resets the speed MovingLevelPattern keeps increasing.
		MovingLevelPattern.MoveSpeed = 0.5f;
		// initialize google play games:
		GooglePlayGames.PlayGamesPlatform.Activate ();
		// authenticate user:
		Social.localUser.Authenticate((bool success) => {
			ProcessAuthentication (success);
		});
	}

	// Update is called once per frame
	void Update () {

		if(ButtonPlayController.ButtonPlayPressed){
			Application.LoadLevel("Level");
		}

		if(ButtonRankingController.ButtonRankingPressed){
			if(!IsLeaderboardOpen){
				IsLeaderboardOpen = true;
				((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LEADERBOARD_ID);
			}
		} else if(!ButtonRankingController.ButtonRankingPressed){
			IsLeaderboardOpen = false;
		}
	}

	void ProcessAuthentication (bool success) {
	}
}

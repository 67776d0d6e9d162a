// Stand-in for the Google Play Games plug-in, not a rebuild of it: there is no account to check and
// no server. The leaderboards are kept here, and the leaderboard screen is written to the console.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform {
		static PlayGamesPlatform Instance;
		readonly Dictionary<string, List<long>> Leaderboards = new Dictionary<string, List<long>>();

		public ILocalUser localUser { get; } = new LocalUser();

		// Makes the platform Social.Active.
		public static PlayGamesPlatform Activate () {
			Social.Active = Instance ??= new PlayGamesPlatform();
			return Instance;
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			Scores(board).Add(score);
			callback(true);
		}

		// The leaderboard screen: the board's scores, best first.
		public void ShowLeaderboardUI (string leaderboardId) =>
			Console.WriteLine("Leaderboard " + leaderboardId + ": " + string.Join(", ", Scores(leaderboardId).OrderByDescending(s => s)));

		List<long> Scores (string board) => Leaderboards.TryGetValue(board, out List<long> Board) ? Board : Leaderboards[board] = new List<long>();

		class LocalUser : ILocalUser {
			public bool authenticated { get; private set; }

			public void Authenticate (Action<bool> callback) {
				authenticated = true;
				callback(true);
			}
		}
	}
}

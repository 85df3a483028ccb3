// Stand-in for the Google Play Games sign-in and leaderboard service: keeps each board's best
// score in memory and logs reports and leaderboard views.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		readonly Dictionary<string, long> best = new Dictionary<string, long>();

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (!best.TryGetValue(board, out long old) || score > old) {
				best[board] = score;
			}
			Debug.Log("Play Games: score " + score + " reported to " + board);
			callback?.Invoke(true);
		}

		public void ShowLeaderboardUI(string board) {
			best.TryGetValue(board, out long score);
			Debug.Log("Play Games: leaderboard " + board + ", best " + score);
		}
	}
}

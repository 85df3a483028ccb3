using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Reports scores to the Play Games leaderboards and shows them. Kept over scene loads.
/// </summary>
public class GPGSManager : MonoBehaviour {
	public static GPGSManager I = null;

	private string[] leaderboardIDs = { GPGSIds.leaderboard_2d_ambulance_runner_leaderboard };

	void OnEnable() {
		I = this;
		DontDestroyOnLoad(this.gameObject);
	}

	public string GetLeaderboardID(int index) {
		return leaderboardIDs[index];
	}

	// Reports the score, then shows the board it went to
	public void UpdateLeaderboardScore(string leaderboardID, int score) {
		PlayGamesPlatform.Instance.ReportScore(score, leaderboardID, (bool success) => {
			if (success) { ShowLeaderboard(leaderboardID); }
		});
	}

	public void ShowLeaderboard(string leaderboardID) {
		PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
	}
}

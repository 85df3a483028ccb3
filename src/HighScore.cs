/*
 * Submits the typed name and the current game score to the online leaderboard. Once the button
 * sound finishes, it reloads the scores, hides the best-score text and makes an interstitial call,
 * which counts toward AdManager's skip count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HighScore : MonoBehaviour {
	public static HighScore I = null;

	public InputField input;
	private string playerName;

	private AdManager aManager;
	
	void OnEnable () {
		I = this;
	}

	// Use this for initialization
	void Start () {
		// Needs a GameObject tagged AdManager in the scene; without one, this line throws.
		aManager = GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdManager>();
	}

	public void OnSubmit() {
		playerName = input.text;
		if (input.gameObject.GetComponent<AnimationHelper>()) { input.gameObject.GetComponent<AnimationHelper>().PlayAnimationBackwards(); }
		SubmitHighScore();
	}

	public void OnLoadHighScores() {
		StartCoroutine(LoadScores());
	}

	private IEnumerator LoadScores() {
		// After one second, posts the current score to leaderboard 0 of a tagged GPGSManager, and
		// does nothing when none exists.
		yield return new WaitForSeconds(1f);
		GPGSManager gpgsManager = GameObject.FindGameObjectWithTag("GPGSManager")?.GetComponent<GPGSManager>();
		if (gpgsManager) { gpgsManager.UpdateLeaderboardScore(gpgsManager.GetLeaderboardID(0), P_HUDGame.I.GetGameScore()); }
	}

	private void SubmitHighScore() {
		if (playerName == string.Empty) { playerName = "Default"; }
		LeaderboardManager.I.AddNewHighscore(playerName, P_HUDGame.I.GetGameScore());
		StartCoroutine(AudioManager.I.YieldForButtonSound(delegate() {
			LeaderboardManager.I.DownloadHighscores();
			P_HUDBestScore.I.txt.enabled = false;
			aManager.DisplayInterstitial();
		}));
	}
}

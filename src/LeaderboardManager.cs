using UnityEngine;
using System.Collections;
using System;
using System.Text.RegularExpressions;

/// <summary>
/// Posts and fetches scores from the dreamlo web leaderboard. Exactly one instance survives across
/// scenes.
/// </summary>
public class LeaderboardManager : MonoBehaviour {
	public static LeaderboardManager I = null;

    private const string privateCode = "YOUR_DREAMLO_PRIVATE_CODE"; // private key from dreamlo
    private const string publicCode = "YOUR_DREAMLO_PUBLIC_CODE"; // public key from dreamlo
    private const string webURL = "http://dreamlo.com/lb/";
    private const int maxScoreEntries = 5; // maximum number of entries to download
    private const int refreshTimes = 3; // how many times to refresh
    private string[] names;
    private int[] scores;
    private int refreshIntervals;
    private int incrementor;
    
	void OnEnable () {
		if (I != null) {
			// A duplicate destroys itself and leaves the download to the kept instance.
			DestroyImmediate(gameObject);
			return;
		}
		else {
			I = this;
			// Passing the component rather than its gameObject still keeps the whole object alive.
			DontDestroyOnLoad(this);
		}
        DownloadHighscores(); // download the highscores when the program is first launched
    }

    public int GetMaxScoreEntries() {
        return maxScoreEntries;
    }

    public string GetLeaderboardNames(int index) {
        return names[index];
    }

    public string GetLeaderboardScores(int index) {
        return scores[index].ToString();
    }

    public void AddNewHighscore(string username, int score) {
        StartCoroutine(UploadNewHighscore(username, score));
    }

    // upload the new highscore to dreamlo.com
    private IEnumerator UploadNewHighscore(string username, int score) {
        username = Regex.Replace(username, @"\s+", ""); // remove blank spaces from username

        if (username.Contains("_")) {
            username = username.Replace("_", string.Empty); // dreamlo.com cannot read an '_' as a valid entry to the database
        }

        // The cast always gives 0 except when Random.value returns exactly 1, and the value is
        // overwritten straight away in the loop.
        int ranNumber = (int)UnityEngine.Random.value; // unique identifier
        for (int i = 0; i < refreshTimes; i++) {
            ranNumber = UnityEngine.Random.Range(0, 99999);
            // incrementor is never reset, so each upload's prefix keeps growing from the last one.
            incrementor += ranNumber;
        }

        // FormatHighscores later splits on '_' and keeps part [1]. That is why underscores are
        // stripped from the name above: the prefix separator must be the only one.
        username = username.Insert(0, incrementor.ToString() + "_"); // insert unique identifier at beginning of name so identical names do not get overwritten

        // The score goes into the URL path unescaped; the request is sent and the response is
        // ignored.
        WWW www = new WWW(webURL + privateCode + "/add/" + WWW.EscapeURL(username) + "/" + score);
        yield return www;
    }

    // download the highscores from dreamlo.com
    public void DownloadHighscores() {
        StartCoroutine(DownloadHighscoresFromDatabase());
    }

    private IEnumerator DownloadHighscoresFromDatabase() {
        WWW www = new WWW(webURL + publicCode + "/pipe/");
        yield return www;

        if (string.IsNullOrEmpty(www.error)) {
            FormatHighscores(www.text);
            refreshIntervals = 0;
        }
        else {
            // At most refreshTimes retries. A success resets the count, so later downloads get
            // their own retries.
            if (refreshIntervals < refreshTimes) {
                // if there was an error, try again
                refreshIntervals++;
                StartCoroutine("DownloadHighscoresFromDatabase");
            }
            else {
                print("Error Downloading: " + www.error);
            }
        }
    }

    // format the highscores 
    private void FormatHighscores(string textStream) {
        // Each line is expected as name|score|...; a line without '|' or with a non-numeric score
        // throws here.
        string[] entries = textStream.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries); // split the text by lines
        // Sized by the number of lines returned, not by maxScoreEntries.
        names = new string[entries.Length]; // the string array for names is the same length as the maximum number of lines possible
        scores = new int[entries.Length];

        for (int i = 0; i < entries.Length; i++) {
            string[] entryInfo = entries[i].Split(new char[] { '|' }); // get the current line in the for loop
            names[i] = entryInfo[0];
            scores[i] = int.Parse(entryInfo[1]);
        }

        for (int i = 0; i < names.Length; i++) {
            string[] entryInfo = names[i].Split(new char[] { '_' });
            // Removes the numeric prefix added on upload; a name stored without '_' throws
            // IndexOutOfRange.
            names[i] = entryInfo[1];
        }
    }

    // If online data isn't able to connect
    public int GetBestScore() {
        // Returns 0 before any successful download or when the board is empty.
        if (scores == null || scores.Length == 0) { return 0; }
        return scores[0];
    }

    /// <summary>
    /// Returns true if the score beats any of the first maxScoreEntries entries, meaning it would
    /// place on the board. It is always false while the top score is 0.
    /// </summary>
    public bool IsBestScore(int scoreToCheck) {
        if (GetBestScore() == 0) { return false; }
        for (int i = 0; i < maxScoreEntries && i < scores.Length; i++) {
            if (scoreToCheck > scores[i]) {
                return true;
            }
        }
        return false;
    }
}

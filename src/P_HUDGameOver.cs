using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Game over panel; its buttons only act while its CanvasGroup alpha is above 0.
/// </summary>
[RequireComponent (typeof(CanvasGroup))]
public class P_HUDGameOver : MonoBehaviour 
{
    //Canvas Group is used to control the visibility of the container
    [HideInInspector] public CanvasGroup CG;
    public Text scoreDigits,
                bestScoreDigits;
	public static P_HUDGameOver I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}

	//////////UTILITY METHODS/////////
	//Update the DPscores so we can see it in gameover screen
	public void UpdateGameOverScores()
    {
        // Reads the saved last score, not the live gameScore in P_HUDGame.
        scoreDigits.text = GlobalSaveData.LoadGameScore().ToString();
        bestScoreDigits.text = GlobalSaveData.LoadGameBestScore().ToString();
    }

    //Go to the Hub Scene after a player dies
    public void OnClickMainMenu()
    {
        Debug.Log("This is CG Game Over and alpha is: " + CG.alpha);
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {
                // Clears didrestart so the next game load is not treated as a restart.
                PlayerPrefsX.SetBool("didrestart",false);
                SceneManager.LoadScene("Menu");
            }));
        }
    }

    //Reload the Level after a player has finished
    public void OnClickLevelRestart()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine(AudioManager.I.YieldForButtonSound(delegate
            {
                // Sets didrestart so the reloaded Game scene can tell a restart from a fresh
                // start.
                PlayerPrefsX.SetBool("didrestart",true);
                SceneManager.LoadScene("Game");
            }));
        }
    }

    //Load GooglePlay Leaderboard
    public void OnClickLeaderboard()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {
                HighScore.I.OnLoadHighScores();
            }));
        }
    }

    public void OnClickExit()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine(AudioManager.I.YieldForButtonSound(delegate
            {
                PlayerPrefsX.SetBool("didrestart",false);
                // The flag is written before Quit so it is stored even if the quit ends the
                // process.
                Application.Quit();
            }));
        }
        
    }

    void OnApplicationQuit()
    {
        // Also clears the flag when the app closes some other way than the exit button.
        PlayerPrefsX.SetBool("didrestart",false);        
    }
}

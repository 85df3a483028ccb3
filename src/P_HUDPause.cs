using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Pause panel that leaves the run and resumes it after a countdown.
/// </summary>
[RequireComponent (typeof(CanvasGroup))]
public class P_HUDPause : MonoBehaviour 
{	
    //Canvas group for pausing
    [HideInInspector] public CanvasGroup CG;

    //Self Instance
    public static P_HUDPause I = null;

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}

	//for paused menu
	public void OnClickMainMenu()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine(AudioManager.I.YieldForButtonSound( delegate
            {
                SceneManager.LoadScene("Menu");
            }));
        }
    }

    //Opens the Leaderboard Scores from the pause menu
    public void OnClickScores(int boardIndex)
    {
        if(CG.alpha > 0f)
        {
            // Shows the scores panel and moves it to the front before opening the board.
            UIManager.I.FadeInContainer(P_HUDMenuScores.I.CG);
            P_HUDMenuScores.I.OnPressScores(boardIndex);
        }
    }

    public void OnClickContinue()
    {
        // The countdown starts only after the button sound has played.
        StartCoroutine(AudioManager.I.YieldForButtonSound(InGameCountDown));
    }
    
    void InGameCountDown()
    {
        UIManager.I.DisplayBackground(false);
        // The game panel goes back in front of the pause panel that OnPressPause raised.
        P_HUDGame.I.transform.SetAsLastSibling();
        UIManager.I.FadeInContainer(P_HUDCountDown.I.CG);
        
        // Counts down from 3; play resumes only in the callback, so input stays blocked until it
        // ends.
        StartCoroutine(P_HUDCountDown.I.InGameCountDown(3,delegate
        {
            UIManager.I.FadeOutContainers(P_HUDCountDown.I.CG);
            P_HUDGame.I.gameStart = true;
        }));
    }
}

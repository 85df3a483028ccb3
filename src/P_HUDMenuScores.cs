using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Leaderboard panel, opened from both the main menu and the pause menu.
/// </summary>
[RequireComponent (typeof(CanvasGroup))]
public class P_HUDMenuScores : MonoBehaviour 
{
    /// <summary>
    /// Meant to line up one to one with uiScores by index.
    /// </summary>
    public Text[] uiNames; //UI text displays for top three users in game scores
    public Text[] uiScores; //UI numbered displays for top three scores in game

    //Canvas Group controls visibility
    [HideInInspector] public CanvasGroup CG;

    //Self Instance
    public static P_HUDMenuScores I = null; 

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}

	void Start()
    {
    }

    //general utility methods
    public void OnCloseScores()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {
                UIManager.I.FadeOutContainers(I.CG);
            }));
        }
    }

    //Utility for opening pause leaderboard
    public void OnPressScores(int boardIndex)
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {
                // Found by tag each time, so it works even when GPGSManager.I is not set in this
                // scene.
                GPGSManager GPGSMan = GameObject.FindGameObjectWithTag("GPGSManager")?.GetComponent<GPGSManager>();
                // Unity object truth test, which is false for missing or destroyed components.
                if(GPGSMan)
                {
                    GPGSMan.ShowLeaderboard(GPGSMan.GetLeaderboardID(boardIndex));
                }
            }));
        }
    }

    public void OnApplicationExit()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {
                Application.Quit();
            }));
        }
    }
}

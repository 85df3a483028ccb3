using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Post score panel shown when a run ends, before the game over panel.
/// </summary>
[RequireComponent (typeof(CanvasGroup))]
public class P_HUDPostScore : MonoBehaviour 
{
    //Canvas group for pausing
    [HideInInspector] public CanvasGroup CG;
    public static P_HUDPostScore I = null; //Self Instance

    AdManager aManager; // reference to AdManager script which handles the Ads

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}

	//Call this method from the gameover Post button
    public void OnPostScore(bool doPost)
    {
        StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
        {
            //Only if the player taps the post button, post the score before managing visibility of UI
            if(doPost)
            {
                // Posts the live score to board 0 before saving it locally.
                GPGSManager.I.UpdateLeaderboardScore(GPGSManager.I.GetLeaderboardID(0), P_HUDGame.I.GetGameScore());
                int newBestScore = P_HUDGame.I.GetGameScore();
                // Saved as best without comparing it to the stored best, so a lower score replaces
                // it.
                GlobalSaveData.SaveGameBestScore(newBestScore);
                // Refreshed after saving so both panels show the new stored value.
                P_HUDGameOver.I.UpdateGameOverScores();
                P_HUDGame.I.UpdateHUDBestScore();
            }
            // Game over panel moves to the front and its DOTween animation plays forward, whether
            // or not the score was posted.
            P_HUDGameOver.I.transform.SetAsLastSibling();
            P_HUDGameOver.I.GetComponent<DOTweenAnimation>().DOPlayForward(); 

            //Initializing the ad manager
            aManager = GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdManager>();

            //Show the interstitial ad
            aManager.DisplayInterstitial();
        }));
    }
}

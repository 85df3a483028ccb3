using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent (typeof(CanvasGroup))]
public class P_HUDMain : MonoBehaviour 
{
    [HideInInspector] public CanvasGroup CG;
    public static P_HUDMain I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        CG = GetComponent<CanvasGroup>();
	}

	void Start()
    {
    }
    /////////UTILITY METHODS/////////
    public void OnPressPlay()
    {
        if(CG.alpha > 0f)
        {
            // The start sound plays once with music volume, at once, before the button sound
            // delay.
            AudioHelper.CreatePlayAudioObject
            (
                MenuManager.I.startButtonSound,
                GlobalSaveData.LoadMusicVolume(),

                1f,
                false,
                "Audio_StartSound"
            );

            // The scene load sits inside the callback, so it happens only when the coroutine
            // invokes it.
            StartCoroutine(AudioManager.I.YieldForButtonSound( delegate
            {
                SceneManager.LoadScene("Game");
            }));            
        }
    }
    public void OnPressInfo()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {
                UIManager.I.FadeInContainer(P_HUDInfo.I.CG);
                UIManager.I.FadeOutContainers(I.CG);
                UIManager.I.DisplayBackground(true);
            }));
        }
    }
    public void OnPressTutorial1()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {
                // Unlike info and credits, the tutorial swap leaves the background as it is.
                UIManager.I.FadeInContainer(P_HUDTutorial1.I.CG);
                UIManager.I.FadeOutContainers(I.CG);
            }));
        }
    }
    public void OnPressShop()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {
                SceneManager.LoadScene("Shop");
            }));
        }
    }

    public void OnPressRemoveAdsPurchase()
    {
        var ad = GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdManager>();
        if(ad != null)
        {
        }
    }

    public void OnPressScores()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {
                    // Board index 0 selects the leaderboard ID that GPGSManager returns.
                    GPGSManager.I.ShowLeaderboard(GPGSManager.I.GetLeaderboardID(0));                
            }));
        }
    }
        
    public void OnPressAchievements()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {
                UIManager.I.FadeInContainer(P_HUDAchievements.I.CG);
                UIManager.I.FadeOutContainers(I.CG);
            }));
        }
    }

    public void OnPressCredits()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {
                // Fading out sets alpha only, so doing it before or after the fade-in gives the
                // same result; the credits panel still ends up in front.
                UIManager.I.FadeOutContainers(I.CG);
                UIManager.I.FadeInContainer(P_HUDCredits.I.CG);
                UIManager.I.DisplayBackground(true);
            }));
        }
    }

    public void OnApplicationExit()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {
                // Application.Quit has no effect when run inside the editor.
                Application.Quit();
            }));
        }
    }
}

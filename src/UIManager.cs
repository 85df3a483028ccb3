using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shared helper for showing, hiding and ordering panels, reached through the static I.
/// </summary>
public class UIManager : MonoBehaviour 
{
	public static UIManager I = null; //Self Instance
    
    [SerializeField] private GameObject
    uiBackground;

    //Called on script awakening
    void OnEnable()
    {
        I = this;
        // Each scene starts with the background hidden.
        DisplayBackground(false);
    }

    /////////UTILITY METHODS/////////
    public void FadeInContainer(CanvasGroup panel)
    {
        // Only sets alpha; interactable and blocksRaycasts stay as they are, which is why the
        // buttons check alpha themselves.
        panel.alpha = 1f;
        SetContaineRenderToFront(panel);
    }

    //Invoke therfore the CanvasGroup we are fading in will be in front of all the others
    public void SetContaineRenderToFront(CanvasGroup panel)
    {
        // The last sibling draws on top inside the same parent.
        panel.transform.SetAsLastSibling();
    }

    //For each CanvasGroup that is in the array set the alpha to zero, thus making it invisible
    public void FadeOutContainers(params CanvasGroup[] panels)
    {
        // With no arguments the array is empty and nothing changes.
        foreach( CanvasGroup panel in panels)
        {
            panel.alpha = 0f;
        }
    }

    //Call to fade out all the containers in the whole UI
    public void FadeOutAllContainers()
    {
        FadeOutContainers(FindObjectsOfType<CanvasGroup>());
    }

    //Disable and enable the background scene - just to keep things looking clean as a whole scene moves inside these UI menus
    public void DisplayBackground(bool doDisplay)
    {

        // A missing background is skipped here, but GetBackgroundActive would throw on it.
        if( uiBackground )
        {       
            uiBackground.SetActive(doDisplay);
        }
        
    }

    //Get active or Inactive uiBackground object
    public bool GetBackgroundActive()
    {
        return uiBackground.activeSelf;
    }

    /////////BUTTON METHODS/////////
    public void OnClickMainMenu()
    {
        StartCoroutine(AudioManager.I.YieldForButtonSound( delegate
        {
            PlayerPrefsX.SetBool("didrestart",false);
            SceneManager.LoadScene("Menu");
        }));
    }

    public void OnPressPlay()
    {
        StartCoroutine(AudioManager.I.YieldForButtonSound( delegate
        {
            PlayerPrefsX.SetBool("didrestart",false);
            SceneManager.LoadScene("Game");
        }));
    }
    
    public void OnPressShop()
    {
        StartCoroutine(AudioManager.I.YieldForButtonSound( delegate
        {
            SceneManager.LoadScene("Shop");
        }));
        
    }

    public void OnPressInfo()
    {
        StartCoroutine(AudioManager.I.YieldForButtonSound( delegate
        {
            I.FadeInContainer(P_HUDInfo.I.CG);
            I.FadeOutContainers(P_HUDMain.I.CG);
            I.DisplayBackground(true);
        }));
    }

    public void OnPressCredits()
    {
        StartCoroutine(AudioManager.I.YieldForButtonSound( delegate
        {
            I.FadeOutContainers(P_HUDMain.I.CG);
            I.FadeInContainer(P_HUDCredits.I.CG);
            I.DisplayBackground(true);
        }));
    }
    public void OnPressAchievements()
    {
        StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
        {
            I.FadeInContainer(P_HUDAchievements.I.CG);
            I.FadeOutContainers(P_HUDMain.I.CG);
        }));
    }

    public void OnClickExit()
    {
        StartCoroutine(AudioManager.I.YieldForButtonSound( delegate
        {
            // Frees unused assets before quitting.
            Resources.UnloadUnusedAssets();
            Application.Quit ();
        }));
    }   
}

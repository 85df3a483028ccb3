/*
 * Closes the info panel: a press while it is visible hides it, brings the main menu panel to the
 * front and turns the shared background off.
 */
using UnityEngine;

public class P_HUDInfo : MonoBehaviour 
{
    [HideInInspector] public CanvasGroup CG;
    public static P_HUDInfo I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        CG = GetComponent<CanvasGroup>();
	}

	/////////UTILITY METHODS/////////
	public void OnCloseInfo()
	{
        // A hidden panel (alpha 0) ignores presses.
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {
                UIManager.I.FadeOutContainers(I.CG);
                UIManager.I.FadeInContainer(P_HUDMain.I.CG);
                UIManager.I.DisplayBackground(false);
            }));
        }		
	}
}

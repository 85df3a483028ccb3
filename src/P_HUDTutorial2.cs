/*
 * A second tutorial panel whose close raises the main menu panel and hides itself, skipping the
 * alpha check and the button sound.
 */
using UnityEngine;

[RequireComponent (typeof(CanvasGroup))]
public class P_HUDTutorial2 : MonoBehaviour 
{
    [HideInInspector] public CanvasGroup CG;
    public static P_HUDTutorial2 I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        CG = GetComponent<CanvasGroup>();
	}

	/////////UTILITY METHODS/////////
	public void OnClose()
	{
		UIManager.I.FadeInContainer(P_HUDMain.I.CG);
        UIManager.I.FadeOutContainers(I.CG);
	}
}

/*
 * A pause toggle for the start panel: a press while the panel is visible flips Time.timeScale
 * between stopped and running. It then shows or hides the pause panel through UIManager to match.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(CanvasGroup))]
public class P_HUDGameStart : MonoBehaviour 
{
    //Canvas group for pausing
    [HideInInspector] public CanvasGroup CG;
    public static P_HUDGameStart I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}

	//for paused menu
	public void OnPressPause()
    {
        if(CG.alpha > 0f)
        {
            StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
            {            
                // Only a scale of exactly 0 becomes 1, and any other value, such as 1 or 0.5,
                // becomes 0, so a second press always resumes at normal speed.
                Time.timeScale = (Time.timeScale == 0f ) ? 1f : 0f;
                
                if( Time.timeScale == 0f )
                {
                    UIManager.I.FadeInContainer(P_HUDPause.I.CG);
                }
                else
                {
                    UIManager.I.FadeOutContainers(P_HUDPause.I.CG);
                }
            }));
        }
    }
}

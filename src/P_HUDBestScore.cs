using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

/// <summary>
/// Panel that flashes the new best score when a run ends on one.
/// </summary>
[RequireComponent (typeof(CanvasGroup))]
public class P_HUDBestScore : MonoBehaviour 
{
    [HideInInspector] public CanvasGroup CG;
    public Text txt;
	public static P_HUDBestScore I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}

    /// <summary>
    /// Toggles the text every 0.125 s for totalTimes + 1 toggles, then leaves it shown before the
    /// callback.
    /// </summary>
    public IEnumerator FlashBestScore(int totalTimes, Action OnComplete)
    {
        WaitForSeconds wfs = new WaitForSeconds(0.125f);

        for (int i = 0; i <= totalTimes; i++)
        {
            txt.enabled = !txt.enabled;
            yield return wfs;
        }

        txt.enabled = true;
        OnComplete();
    }
}

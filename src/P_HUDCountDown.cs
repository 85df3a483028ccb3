using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

/// <summary>
/// Panel that counts down before a run starts or resumes.
/// </summary>
[RequireComponent (typeof(CanvasGroup))]
public class P_HUDCountDown : MonoBehaviour 
{
    [HideInInspector] public CanvasGroup CG;
    public Text txt;
	public static P_HUDCountDown I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}

    //Shows totalCount down to 1, a second each, then calls back
    public IEnumerator CountDown(int totalCount, Action OnComplete)
    {
        for (int i = totalCount; i > 0; i--)
        {
            txt.text = i.ToString();
            yield return new WaitForSeconds(1f);
        }
        OnComplete();
    }

    //The same count in real time, for resuming a paused run
    public IEnumerator InGameCountDown(int totalCount, Action OnComplete)
    {
        for (int i = totalCount; i > 0; i--)
        {
            txt.text = i.ToString();
            yield return new WaitForSecondsRealtime(1f);
        }
        OnComplete();
    }
}

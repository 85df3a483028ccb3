using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel that only exposes its CanvasGroup to other panels.
/// </summary>
[RequireComponent (typeof(CanvasGroup))]
public class P_HUDCredits : MonoBehaviour 
{
    [HideInInspector] public CanvasGroup CG;
	public static P_HUDCredits I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}
}

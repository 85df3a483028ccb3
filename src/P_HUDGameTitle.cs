using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Title panel that only exposes its CanvasGroup to other panels.
/// </summary>
[RequireComponent (typeof(CanvasGroup))]
public class P_HUDGameTitle : MonoBehaviour 
{
    [HideInInspector] public CanvasGroup CG;
	public static P_HUDGameTitle I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}
}

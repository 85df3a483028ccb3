using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel that only exposes its CanvasGroup to other panels.
/// </summary>
[RequireComponent (typeof(CanvasGroup))]
public class P_HUDAchievements : MonoBehaviour 
{
    [HideInInspector] public CanvasGroup CG;
	public static P_HUDAchievements I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}
}

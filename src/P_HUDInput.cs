using UnityEngine;

/// <summary>
/// Input panel that only exposes its CanvasGroup.
/// </summary>
[RequireComponent (typeof(CanvasGroup))]
public class P_HUDInput : MonoBehaviour 
{
    [HideInInspector] public CanvasGroup CG;
    public static P_HUDInput I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}
}

using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(CanvasGroup))]
public class P_HUDTitle : MonoBehaviour 
{
    [HideInInspector] public CanvasGroup CG;
	public static P_HUDTitle I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}
}

/*
 * Shows a message string in the first Text component among this panel's children, which Start
 * caches. SetMessageText depends on Start having run first.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(CanvasGroup))]
public class P_HUDMessages : MonoBehaviour 
{
    [HideInInspector] public CanvasGroup CG;
    Text label;
    public static P_HUDMessages I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}

	void Start()
    {
        label = GetComponentInChildren<Text>();    
    }

    public void SetMessageText(string txt)
    {
        label.text = txt;
    }
}

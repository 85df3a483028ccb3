using UnityEngine;

public class P_HUDLoading : MonoBehaviour 
{
    [HideInInspector] public CanvasGroup CG;
    /// <summary>
    /// Static, so the music object stays reachable from other scripts after this panel goes away.
    /// </summary>
    public static GameObject masterMusic;
    public AudioClip gameMusic;

    public static P_HUDLoading I = null; //Self Instance

	//Called on script awakening
	void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
	}

	void Start()
    {  
        // With no clip assigned, no music object is created and masterMusic keeps its earlier
        // value.
        if(gameMusic!= null)
        {
            masterMusic = AudioHelper.CreateGetPlayAudioObject
            (
                gameMusic,		//Parameter 1- AudioClip we want to play
                (GlobalSaveData.LoadMusicVolume()),	//Parameter 2- Volume of the audio object based off the preset volume of the menu mus

                1f,		//Parameter 3- Pitch of the audio object
                true,		//Parameter 4- Should the clip loop
                "Audio_MasterMusic"	//Parameter 5- The name of the audio object
            );
        }      
    }   
}

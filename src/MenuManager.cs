/*
 * Runs the menu. On start it destroys the Audio_CarEngineIdle and Audio_AmbulanceSiren objects
 * that Player_Car creates. PlayGame waits for AudioManager's button-sound coroutine, then
 * loadDelay seconds, then clears the didrestart preference and loads the Game scene.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {

	public static MenuManager I = null;

	public AudioClip startButtonSound = null;
	public float loadDelay = 1f;

	void OnEnable()
	{
		// Singleton: the most recently enabled instance wins.
		I = this;
	}

	// Use this for initialization
	void Start () {
		Destroy(GameObject.Find("Audio_CarEngineIdle"));
		Destroy(GameObject.Find("Audio_AmbulanceSiren"));
	}

	public void PlayGame(float delay)
	{
		loadDelay = delay;
		StartCoroutine(AudioManager.I.YieldForButtonSound(() => { OnButtonPress(); }));
	}

	public IEnumerator YieldforGameLoad(Action OnComplete)
	{
		yield return new WaitForSeconds(loadDelay);
		OnComplete();
	}

	void OnButtonPress()
	{
        StartCoroutine(YieldforGameLoad(() =>
        {
            PlayerPrefsX.SetBool("didrestart", false);
            SceneManager.LoadScene("Game");
        }));
    }

}

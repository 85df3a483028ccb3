using UnityEngine;
using System.Collections;
using System;

public class AudioManager : MonoBehaviour {
	public static AudioManager I = null;

	public AudioClip buttonSound = null;

	void OnEnable() {
		I = this;
	}

	/// <summary>
	/// Plays the button sound and calls OnComplete once it has ended. The wait is in real time, so
	/// it also ends while the time scale is 0.
	/// </summary>
	public IEnumerator YieldForButtonSound(Action OnComplete) {
		AudioHelper.CreatePlayAudioObject(buttonSound);
		yield return new WaitForSecondsRealtime(buttonSound.length);
		OnComplete();
	}
}

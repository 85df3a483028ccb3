using UnityEngine;

/// <summary>
/// Creates objects that play one clip. They are kept over scene loads; a clip that does not loop
/// removes its object when it ends.
/// </summary>
public static class AudioHelper {

	public static void CreatePlayAudioObject(AudioClip clip) {
		CreateGetPlayAudioObject(clip, GlobalSaveData.LoadSoundVolume(), 1f, false, "Audio_" + clip.name);
	}

	public static void CreatePlayAudioObject(AudioClip clip, float volume, float pitch, bool loop, string name) {
		CreateGetPlayAudioObject(clip, volume, pitch, loop, name);
	}

	public static GameObject CreateGetPlayAudioObject(AudioClip clip, float volume, float pitch, bool loop, string name) {
		GameObject audioObject = new GameObject(name);
		AudioSource aSource = audioObject.AddComponent<AudioSource>();
		aSource.clip = clip;
		aSource.volume = volume;
		aSource.pitch = pitch;
		aSource.loop = loop;
		aSource.Play();
		Object.DontDestroyOnLoad(audioObject);
		if (!loop) { Object.Destroy(audioObject, clip.length); }
		return audioObject;
	}
}

/*
 * Loads the scene named in skipToScene as soon as this object wakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkipToAppScene : MonoBehaviour {
	public string skipToScene;

	void Awake() {
		SceneManager.LoadScene(skipToScene);
	}
}

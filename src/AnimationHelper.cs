using UnityEngine;

public class AnimationHelper : MonoBehaviour {

	// Plays the object's animation from its end back to its start.
	public void PlayAnimationBackwards() {
		Animation anim = GetComponent<Animation>();
		anim[anim.clip.name].speed = -1f;
		anim[anim.clip.name].time = anim[anim.clip.name].length;
		anim.Play();
	}
}

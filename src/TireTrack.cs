using UnityEngine;
using System.Collections;

public class TireTrack : MonoBehaviour {

	public Animation[] anims = null;
	public Transform car = null;


	void OnEnable () {
		// Unparenting leaves the marks where they were made while the car drives on.
		transform.parent = null;//release tracks to stay on screen.
		anims[0].Play();
		anims[1].Play();
		StartCoroutine(ResetTireTrack());
	}//OnEnable

	IEnumerator ResetTireTrack()
	{
		// Must last at least as long as the track animation, or the marks are pulled back while
		// still playing.
		yield return new WaitForSeconds(1f);//the time it takes to play the animation
		transform.parent = car;//re-parent for moving car
		transform.localPosition = new Vector3(0,-0.6875f, 0);//<- The offset of the tire track on the bus.
		anims[0].Rewind();
		anims[1].Rewind();
		// Left disabled so it can be enabled again later, which unparents it once more.
		gameObject.SetActive(false);//recycle
	}//reset tire tracks

}

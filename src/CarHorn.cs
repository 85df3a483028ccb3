/*
 * Plays one randomly chosen horn clip from sndHorn whenever an object tagged Player enters this
 * car's 2D trigger.
 */
using UnityEngine;

public class CarHorn : MonoBehaviour {

	[SerializeField]
	private AudioClip[] sndHorn;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            var ranIndex = Random.Range(0, sndHorn.Length);
            AudioHelper.CreatePlayAudioObject(sndHorn[ranIndex]);
        }
    }

}

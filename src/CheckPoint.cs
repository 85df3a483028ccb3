/*
 * When the Player enters this trigger, TrackManager chains the next track segment ahead.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            TrackManager.I.SnapNextTrack(false);
        }
    }

}

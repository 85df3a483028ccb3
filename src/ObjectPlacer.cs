/*
 * Holds inspector lists of tracks and track parts with usage counts; Start and Update do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPlacer : MonoBehaviour {
	public List<GameObject> tracks;
	public List<GameObject> trackParts;
	public int numTracksToUse = 3;
	public int numTrackPartsToUse = 6;

	void Start () {
	}
	
	void Update () {
	
	}
}

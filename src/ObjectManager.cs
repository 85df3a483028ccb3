/*
 * Fills the current track with enemies and victims taken from pools under enemyParent and
 * victimsParent, and sends them back to those pools when a track is recycled. PlaceObjects fills
 * four rows, one object each, at random lanes. RecycleObjects clears isUsed, so the next
 * PlaceObjects call can pick those objects again. Start also shows a banner and preloads
 * interstitials unless the no-ads purchase is saved.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectManager : MonoBehaviour {
	public static ObjectManager I = null;

	public List<GameObject> enemies;
	public Transform enemyParent;

	public List<GameObject> victims;
	public Transform victimsParent;
	private Collider2D[] enemyColliders;

	/// <summary>
	/// Four lane x positions and four row y positions; row i of a placement always uses
	/// objectVPositions[i].
	/// </summary>
	public float[] objectHPositions = {-1.9f, -0.64f, 0.64f, 1.9f};
	public float[] objectVPositions = {-5.875f, 0.125f, 5.125f, 10.0f};

	public int victimCounter;

	private AdManager aManager;
	
	void OnEnable () {
		I = this;
	}

	// Use this for initialization
	void Start () {
		victimCounter = 0;
		aManager = GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdManager>();
		// Only colliders under enemyParent at Start are cached, so ToggleEnemyColliders affects
		// just that set.
		enemyColliders = enemyParent.GetComponentsInChildren<Collider2D>();
		if (!GlobalSaveData.LoadIAPNoAds()) {
			aManager.DisplayBanner();
			aManager.RequestInterstitial();
		}
		else {
			P_HUDGame.I.SetUIForNoAds();
		}
	}

	/// <summary>
	/// Draws totalIndexes distinct values without replacement and removes each one from ranList, so
	/// the caller's list shrinks and must hold at least totalIndexes entries; for example,
	/// {0,1,2,3,4} can give {3,0,4,1} and leave {2}.
	/// </summary>
	private int[] GetRandomIndexes(int totalIndexes, List<int> ranList) {
		int[] randomItems = new int[totalIndexes];
		for (int i = 0; i < totalIndexes; i++) {
			int tempInt = UnityEngine.Random.Range(0, ranList.Count);
			randomItems[i] = ranList[tempInt];
			ranList.RemoveAt(tempInt);
		}
		return randomItems;
	}

	public void ToggleEnemyColliders(bool isOn) {
		for (int i = 0; i < enemyColliders.Length; i++) {
			enemyColliders[i].enabled = isOn;
		}
	}

	public void RecycleObjects(int prevTrackIndex) {
		Enemy[] enemiesInTrack = TrackManager.I.trackPrefabs[prevTrackIndex].GetComponentsInChildren<Enemy>();
		for (int i = 0; i < enemiesInTrack.Length; i++) {
			enemiesInTrack[i].isUsed = false;
			enemiesInTrack[i].transform.parent = enemyParent;
			enemiesInTrack[i].transform.localPosition = Vector3.zero;
		}

		Victim[] victimsInTrack = TrackManager.I.trackPrefabs[prevTrackIndex].GetComponentsInChildren<Victim>();
		for (int i = 0; i < victimsInTrack.Length; i++) {
			victimsInTrack[i].isUsed = false;
			victimsInTrack[i].transform.parent = victimsParent;
			victimsInTrack[i].transform.localPosition = Vector3.zero;
			victimsInTrack[i].col.enabled = true;
			victimsInTrack[i].sRenderer.enabled = true;
			victimsInTrack[i].CycleHelpImage(true);
		}
	}

	public void PlaceObjects(int curTrackIndex) {
		List<GameObject> freeEnemies = new List<GameObject>();
		List<int> ranEnemies = new List<int>();

		int tempCount = 0;
		for (int i = 0; i < enemies.Count; i++) {
			if (enemies[i].GetComponent<Enemy>().isUsed == false) {
				freeEnemies.Add(enemies[i].gameObject);
				ranEnemies.Add(tempCount);
				tempCount++;
			}
		}

		List<GameObject> freeVictims = new List<GameObject>();
		for (int i = 0; i < victims.Count; i++) {
			if (victims[i].GetComponent<Victim>().isUsed == false) {
				freeVictims.Add(victims[i].gameObject);
			}
		}

		// Needs at least four free enemies; tempRan holds distinct positions in freeEnemies, so no
		// enemy is placed twice in one call.
		int[] tempRan = GetRandomIndexes(4, ranEnemies);
		// The range is 0 to 100 inclusive, so the check above 50 passes 50 times in 101.
		int shouldSpawn = UnityEngine.Random.Range(0, 101);
		victimCounter++;
		for (int i = 0; i < 4; i++) {
			int tempInt = UnityEngine.Random.Range(0, 4);
			// shouldSpawn stays the same for the whole call, so when this check passes it does so
			// at row 0. Resetting victimCounter then sends rows 1 to 3 to enemies, so a call
			// places at most one victim, always in the first row. The next call only brings
			// victimCounter to 1, so it cannot place a victim.
			if (shouldSpawn > 50 && victimCounter >= 2) {
				tempCount = UnityEngine.Random.Range(0, freeVictims.Count);
				freeVictims[tempCount].transform.parent = null;
				freeVictims[tempCount].transform.parent = TrackManager.I.trackPrefabs[TrackManager.I.trackIndex].transform;
				freeVictims[tempCount].transform.localPosition = new Vector3(objectHPositions[tempInt], objectVPositions[i], 0f);
				freeVictims[tempCount].GetComponent<Victim>().isUsed = true;
				victimCounter = 0;
			}
			else {
				freeEnemies[tempRan[i]].transform.parent = null;
				freeEnemies[tempRan[i]].transform.parent = TrackManager.I.trackPrefabs[TrackManager.I.trackIndex].transform;
				freeEnemies[tempRan[i]].transform.localPosition = new Vector3(objectHPositions[tempInt], objectVPositions[i], 0f);
				freeEnemies[tempRan[i]].GetComponent<Enemy>().isUsed = true;
			}
		}
	}
}

using UnityEngine;

public class TrackManager : MonoBehaviour {

    public static TrackManager I = null;

    //Singleton
    void OnEnable()
    {
        I = this;
    }

    //Vars
    public GameObject[] trackPrefabs;
    public int trackIndex = 0;
    private Player_Car pCar; //Player reference to increase speed
    private int recycleDelay = 0; //used for recycling objects after a delay

    //Game Initializes
    void Start () {

        // 20.4375 is the length of one track piece; pieces are chained at this spacing.
        trackPrefabs[trackIndex].transform.localPosition = new Vector2(0f, 20.4375f);
        trackPrefabs[trackIndex].GetComponentInChildren<Collider2D>().enabled = true;
        pCar = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Car>();
        SnapNextTrack(true);

        //Start Countdown
        UIManager.I.FadeOutContainers(new CanvasGroup[] { P_HUDBestScore.I.CG });
        UIManager.I.FadeInContainer(P_HUDCountDown.I.CG);
        UIManager.I.DisplayBackground(false);
        StartCoroutine(P_HUDCountDown.I.CountDown(3, () =>
        {
            UIManager.I.FadeOutContainers(new CanvasGroup[] { P_HUDCountDown.I.CG });
            // Input, scoring and fuel drain all begin only once the countdown finishes.
            P_HUDGame.I.gameStart = true;
        }));
    }

    public void SnapNextTrack(bool useStart)
    {
        float snapPlacement = 0f;
        // Counts track snaps so that objects are recycled only on some snaps.
        recycleDelay++;
        
        if (useStart == true)
        {
            snapPlacement = 20.4375f;
        }
        else
        {
            snapPlacement = trackPrefabs[trackIndex].transform.localPosition.y + 20.4375f; //This will rechain the prefabs to connect one after the other

            trackIndex++;
            if (trackIndex >= trackPrefabs.Length)
            {
                trackIndex = 0;
                // A full pass through every piece raises the player's speed by one step.
                pCar.IncreaseCarSpeed();
            }

            //only allow recycling between 2 and 3 times, then the object will get another chance to spawn.
            //this will cycle out enemies and victims
            if(recycleDelay > 2)
            {
                // A trackIndex above 2 leaves recycleDelay unchanged, still above 2, when it is
                // passed on.
                switch (trackIndex)
                {
                    case 0:
                        recycleDelay = 1;
                        break;
                    case 1:
                        recycleDelay = 2;
                        break;
                    case 2:
                        recycleDelay = 0;
                        break;
                }
                ObjectManager.I.RecycleObjects(recycleDelay);
                // Set to 2 so the very next snap goes above 2 again and recycles once more.
                recycleDelay = 2;//<-- resets the system so the next set is moved in.
            }
        }

        //Connect Roads
        trackPrefabs[trackIndex].GetComponentInChildren<Collider2D>().enabled = false;
        trackPrefabs[trackIndex].transform.position = new Vector2(0f, snapPlacement);
        ObjectManager.I.PlaceObjects(trackIndex);
        trackPrefabs[trackIndex].GetComponentInChildren<Collider2D>().enabled = true;

    }//Connect roads

}

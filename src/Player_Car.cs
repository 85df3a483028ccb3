/*
 * Drives the player car. Start resets position and speed, replaces the engine-idle and siren
 * loops, and alternates the red and blue flares every half second. While P_HUDGame has gameStart
 * set and gameOver clear, Update moves the car up at maxSpeed and reports the distance to the HUD.
 * Key presses, or calls to MoveLeft and MoveRight, slide it between four fixed lane x positions.
 * TrackManager raises the speed through IncreaseCarSpeed. Hitting an Enemy collider ends the game
 * and runs either the best-score sequence or a sprite flash followed by the game-over panel and an
 * interstitial.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;

public class Player_Car : MonoBehaviour {

    //Vars
    [SerializeField]
    private float carSpeed = 0;
    [Range(10f,20f)]
    public float maxSpeed = 10f;
    [SerializeField]
    private float[] lanePositions = new float[] { -1.9f, -0.64f, 0.64f, 1.9f};

    private int laneIndex = 2;
    /// <summary>
    /// Lane the current slide starts from; it catches up to laneIndex only when the slide lands.
    /// </summary>
    private int prevLaneIndex = 2;
    private bool inMove = false;
    private Transform tfm = null;
    /// <summary>
    /// Rounded y plus 3, so the start y of -3 scores 0 and y 12.4 scores 15.
    /// </summary>
    private int carDistance = 0;

    //Flares
    [SerializeField]
    private GameObject redFlare;
    [SerializeField]
    private GameObject blueFlare;

    //Death
    private SpriteRenderer sRenderer;
    [SerializeField]
    private AudioClip sndCrash;

    //Engine Audio
    [SerializeField]
    private AudioClip sndEngineStart;
    [SerializeField]
    private AudioClip sndEngineIdle;
    [SerializeField]
    private AudioClip sndSiren;
    private GameObject sndEngineObject = null;
    private AudioSource aSourceEngine = null;

    //Admanager
    private AdManager aManager = null;

    //GodMode
    [SerializeField]
    private bool godMode = true;

    //Initialization
    void Start () {

        //Cache
        tfm = transform;
        sRenderer = GetComponent<SpriteRenderer>();
        tfm.position = new Vector3(0.64f, -3f, 0f);//this allows for resetting
        // Overrides the serialized value on every start. Range only limits the Inspector slider,
        // and 6 is also the floor that IncreaseCarSpeed clamps to.
        maxSpeed = 6f;

        //Audio Cleanup
        Destroy(GameObject.Find("Audio_CarEngineIdle"));
        // The lookups run before the new loops below are created under the same names, so only the
        // previous run's objects are removed.
        Destroy(GameObject.Find("Audio_AmbulanceSiren"));

        // Requires a scene object tagged AdManager that carries an AdManager component.
        aManager = GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdManager>();

        //Game over and score flags
        P_HUDGame.I.gameOver = false;
        // Update here and the fuel drain in SliderColorChange stay idle until TrackManager's
        // countdown callback sets gameStart to true.
        P_HUDGame.I.gameStart = false;

        //Ignore layers
        if (godMode) Physics2D.IgnoreLayerCollision(8, 9);

        //Audio Creation
        AudioHelper.CreatePlayAudioObject(sndEngineStart);
        // The engine object is kept so a crash can destroy it and IncreaseCarSpeed can raise its
        // pitch.
        sndEngineObject = AudioHelper.CreateGetPlayAudioObject(sndEngineIdle, 1f, 1f, true, "Audio_CarEngineIdle");
        aSourceEngine = sndEngineObject.GetComponent<AudioSource>();

        AudioHelper.CreatePlayAudioObject(sndSiren, 0.1f, 1f, true, "Audio_AmbulanceSiren");

        //Lights
        InvokeRepeating("CycleLightFlares", 0f, 0.5f);

    }//start
	
	void Update () {

        //Move bus forward
        //Opted not to use the AddForce function of the Rigidbody2D
        //because if the player bumps into other cars it would throw off the game

        if (P_HUDGame.I.gameStart == false || P_HUDGame.I.gameOver == true) return;// <-- Denotes if game is ready to start

        // Reset every frame, so speed changes go through maxSpeed.
        carSpeed = maxSpeed;

        //Pad Controls
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow)) MoveLeft();
        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow)) MoveRight();
        
        
        carDistance = Mathf.RoundToInt(tfm.position.y) + 3;
        P_HUDGame.I.UpdateGameScore(carDistance);//So game stats can be saved.
        P_HUDGame.I.UpdateHUDGameScore();
        // Moves along local up by speed times frame time; at 6 units per second and 60 fps that is
        // 0.1 units per frame.
        tfm.Translate(Vector3.up * carSpeed * Time.deltaTime);


        if (inMove == true)
        {
            // Slides from the previous lane to the target lane. The equality check below passes
            // only once the interpolation factor reaches 1 and Lerp returns the target x exactly.
            var moveLane = Mathf.Lerp(lanePositions[prevLaneIndex], lanePositions[laneIndex], Time.time * 0.625f);
            tfm.position = new Vector2(moveLane, tfm.position.y);

            if(moveLane == lanePositions[laneIndex])
            {
                // Once the car has landed, the next slide starts from this lane.
                prevLaneIndex = laneIndex;
                inMove = false;
            }
        }

    }//update

    void CycleLightFlares() //Red and Blue flares
    {
        // Toggles on the red flare's state, so after each call exactly one of the two flares is
        // active.
        if(redFlare.activeSelf == false)
        {
            redFlare.SetActive(true);
            blueFlare.SetActive(false);
        }
        else
        {
            redFlare.SetActive(false);
            blueFlare.SetActive(true);
        }
    }//Cycle light variables

    public void MoveLeft()
    {
        // The decrement happens before the clamp: from lane 0 it gives -1, which clamps back to 0.
        laneIndex = Mathf.Clamp(laneIndex -= 1,0, 3);
        inMove = true;
    }

    public void MoveRight()
    {
        laneIndex = Mathf.Clamp(laneIndex += 1, 0, 3);
        inMove = true;
    }

    public void IncreaseCarSpeed()
    {
        //Upper clamp to limit the speed increase
        maxSpeed = Mathf.Clamp(maxSpeed += 0.5f, 6f, 16f);
        //EngineSound:
        aSourceEngine.pitch += 0.1f;
    }

    /// <summary>
    /// Called by SliderColorChange when the fuel runs out.
    /// </summary>
    public void SaveCarDistance()
    {
        GlobalSaveData.SaveGameScore(carDistance);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Enemy")
        {
            //Stop car engine
            if(sndEngineObject) Destroy(sndEngineObject);
            //Play death sound
            AudioHelper.CreatePlayAudioObject(sndCrash);
            //Denote Game over
            P_HUDGame.I.gameOver = true;
            // Saves first, then refreshes the game-over scores, then checks for a best score.
            GlobalSaveData.SaveGameScore(carDistance);
            P_HUDGameOver.I.UpdateGameOverScores();
            UIManager.I.DisplayBackground(true);
            P_HUDGame.I.DisplayGameOverText();

            // On a best score the panel flashes 6 times, then fades out and the post-score panel
            // is brought to the front and played. No interstitial is shown in this branch.
            if (P_HUDGame.I.GetIsGameBestScore())
            {
                UIManager.I.FadeInContainer(P_HUDBestScore.I.CG);
                StartCoroutine(P_HUDBestScore.I.FlashBestScore(6, () =>
                {
                    UIManager.I.FadeOutContainers(new CanvasGroup[] { P_HUDBestScore.I.CG });
                    P_HUDPostScore.I.transform.SetAsLastSibling();
                    P_HUDPostScore.I.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayForward();
                }));
            }
            else
            {
                // Ten passes of the loop give 11 visibility toggles of 0.125 s each, about 1.4 s.
                // The game-over panel and the interstitial follow.
                StartCoroutine(FlashDeath(10, () => 
                {
                    P_HUDGameOver.I.transform.SetAsLastSibling();
                    P_HUDGameOver.I.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayForward();
                    aManager.DisplayInterstitial();
                }));
            }
        }//if
    }//game over function

    public IEnumerator FlashDeath(int totalTimes , Action OnComplete)
    {
        int i = 0;
        WaitForSeconds wfs = new WaitForSeconds(0.125f);

        // Because the test is <=, the loop toggles totalTimes + 1 times. The renderer is then
        // forced visible, whatever the parity of the count.
        while (i <= totalTimes)
        {
            sRenderer.enabled = !sRenderer.enabled;
            i++;
            yield return wfs;
        }

        sRenderer.enabled = true;
        OnComplete();
    }
}

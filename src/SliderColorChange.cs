/*
 * Drains the fuel slider during play and reacts to its level. OnSliderValueChange recolours the
 * fill and sets the heart animation speed for three bands. Below the lower threshold it also
 * starts a triple warning beep and flashing low-fuel text. Update drains the value by 0.05 per
 * second unless pauseGasDecrease is set, which Victim does while it refills. At zero Update ends
 * the game, saves the car's distance and runs the best-score or game-over sequence, then shows an
 * interstitial.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class SliderColorChange : MonoBehaviour {

	//health gas bar variables
	[SerializeField]
	private Slider healthBar = null;
	[SerializeField]
	private Image fillImage = null;
	[SerializeField]
	private Color[] sliderColors = null;
	/// <summary>
	/// Element 0 is the upper band limit and element 1 the lower; sliderColors needs three entries:
	/// above, between and below these limits.
	/// </summary>
	[SerializeField]
	private float[] valueChanges = new float[2]{0.6f, 0.3f};
    [SerializeField]
    private Animation animHeart = null;
    [SerializeField]
    private GameObject lowFuelText = null;
    [SerializeField]
    private AudioClip sndEngineStall;
    [SerializeField]
    private AudioClip sndLowFuel;
    public bool pauseGasDecrease;
    /// <summary>
    /// True while a FlashFuelText loop runs, which stops a second loop from starting. It is cleared
    /// when the value climbs back above the lower limit or the tank empties.
    /// </summary>
    private bool displayLowFuel;
    private AdManager aManager;
    private Player_Car pCar;

    void Start()
    {
        lowFuelText.SetActive(false);
        pCar = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Car>();
        aManager = GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdManager>();
    }

    public void OnSliderValueChange()
    {
        // All three tests are strict, so a value exactly at 0.6 or 0.3 matches no band and leaves
        // colour and speed unchanged.
        if(healthBar.value > valueChanges[0])
        {
            animHeart["UITweenImage"].speed = 1.0f;
            fillImage.color = sliderColors[0];
            displayLowFuel = false;
        }
        if (healthBar.value > valueChanges[1] && healthBar.value < valueChanges[0])
        {
            animHeart["UITweenImage"].speed = 1.5f;
            fillImage.color = sliderColors[1];
            displayLowFuel = false;
        }
        if(healthBar.value < valueChanges[1])
        {
            fillImage.color = sliderColors[2];
            // For example, at 0.29 the first call starts the beeps and the flashing; later calls
            // while the flag is set only recolour the fill.
            if (displayLowFuel == false) //flow control for low fuel flashing
            {
                animHeart["UITweenImage"].speed = 2.0f;
                StartCoroutine(PlayFlashFuelAudio());
                StartCoroutine(FlashFuelText());
            }
        }
    }

    IEnumerator PlayFlashFuelAudio()
    {
        // Three beeps 0.25 s apart, each under its own object name.
        AudioHelper.CreatePlayAudioObject(sndLowFuel, 1f, 0.5f, false, "Audio_LowFuel_1");
        yield return new WaitForSeconds(0.25f);
        AudioHelper.CreatePlayAudioObject(sndLowFuel, 1f, 0.5f, false, "Audio_LowFuel_2");
        yield return new WaitForSeconds(0.25f);
        AudioHelper.CreatePlayAudioObject(sndLowFuel, 1f, 0.5f, false, "Audio_LowFuel_3");
    }

    /// <summary>
    /// Loops until some other code clears displayLowFuel; the text then ends hidden, or shown when
    /// the tank ran empty.
    /// </summary>
    IEnumerator FlashFuelText()
    {
        // StartCoroutine runs this up to the first yield, so the flag is already set when
        // OnSliderValueChange returns.
        displayLowFuel = true;
        bool showFuelText = false;
        while (true)
        {
            showFuelText = !showFuelText;
            lowFuelText.SetActive(showFuelText);
            // Checked after the toggle, so the loop ends on its next tick, up to 0.5 s after the
            // flag is cleared.
            if (displayLowFuel == false) break;
            yield return new WaitForSeconds(0.5f);
        }
        // Leaves the text shown after a game over and hidden otherwise.
        lowFuelText.SetActive(P_HUDGame.I.gameOver);
    }

    // Update is called once per frame
    void Update () {

        if (P_HUDGame.I.gameStart == false || P_HUDGame.I.gameOver == true || pauseGasDecrease == true) return;

        // At 0.05 per second a full slider goes from 1 to 0 in 20 seconds.
        var gasChange = (Time.deltaTime * 0.05f);

        if (healthBar.value > 0)
             healthBar.value -= gasChange;

        // gameOver is set in this block, so Update returns early from the next frame on and the
        // block runs once.
        if(healthBar.value <= 0)
        {
            //Lose and end game
            UIManager.I.DisplayBackground(true);
            animHeart.Stop();
            // Stops any running flash loop. Since gameOver is set in the same frame, that loop's
            // last line leaves the text shown.
            displayLowFuel = false;
            lowFuelText.SetActive(true);
            P_HUDGame.I.DisplayNoFuelText();
            P_HUDGame.I.gameOver = true;
            StartCoroutine(WaitToPlayNoFuelAudio());
        }
	
	}

    IEnumerator WaitToPlayNoFuelAudio()
    {
        AudioHelper.CreatePlayAudioObject(sndEngineStall);
        // Persists the distance through Player_Car before the game-over scores are refreshed.
        pCar.SaveCarDistance();
        P_HUDGameOver.I.UpdateGameOverScores();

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
            // Only the non-best branch waits 3 seconds before showing the panel; in both branches
            // the interstitial follows.
            yield return new WaitForSeconds(3f);
            P_HUDGameOver.I.transform.SetAsLastSibling();
            P_HUDGameOver.I.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayForward();
        }
        aManager.DisplayInterstitial();
    }
}

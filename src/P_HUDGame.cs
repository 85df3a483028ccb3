using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Panel for the in-run HUD; other panels reach it through the static I, so only one enabled
/// instance is expected per scene.
/// </summary>
[RequireComponent (typeof(CanvasGroup))]
public class P_HUDGame : MonoBehaviour 
{
    // Used to allow Game Logic execution
    [HideInInspector] public bool gameStart;
    // Used to allow gameover countdown execution
    [HideInInspector] public bool gameOver;
    // Canvas Group is used to control the visibility of the container
    [HideInInspector] public CanvasGroup CG;
    [SerializeField] private Text uiDistance,
                                  uiBestDistance;

    [SerializeField] private GameObject noFuelText,
                                        gameOverText;

    // Game Logic field 
    private int gameScore;

    /* Control Buttons */
    [SerializeField] private RectTransform pButton,
                                           rButton,
                                           slider;

    //Animations
    private Animation animNoFuelText,
                      animGameOverText;

    /// <summary>
    /// Reassigned on every enable, so the most recently enabled panel wins if several exist.
    /// </summary>
    public static P_HUDGame I = null; //Self Instance

    //Called on script awakening
    void OnEnable(){ 
	    I = this;
        //Get Components
        CG = GetComponent<CanvasGroup>();
        //Gets the Animation components
        animNoFuelText = noFuelText.gameObject.GetComponent<Animation>();
        // Both text objects must carry an Animation component, otherwise the Display methods below
        // throw.
        animGameOverText = gameOverText.gameObject.GetComponent<Animation>();
        //Disable the texts so no animations can play
        noFuelText.SetActive(false);
        // Deactivated here so neither message shows until its Display method turns it back on.
        gameOverText.SetActive(false);
        //Update Current Score and Best Score for Game Score Display
        uiDistance.text = gameScore.ToString();
        // Reads the saved best on every enable, so a score saved in a previous run shows at once.
        uiBestDistance.text = GlobalSaveData.LoadGameBestScore().ToString();
    }

    /////////UTILITY METHODS/////////
    public void SetUIForNoAds()
    {
        // Fixed anchored positions for the pause button, restart button and slider when ads are
        // off.
        pButton.anchoredPosition = new Vector2(-90f, -100f);
        rButton.anchoredPosition = new Vector2(-90f, -300f);
        slider.anchoredPosition = new Vector2(76f,-200f);
    }

    // Pause the Game and go to the Pause Menu 
    public void OnPressPause()
    {
        // The state change waits for the button sound to finish before it takes effect.
        StartCoroutine( AudioManager.I.YieldForButtonSound( delegate
        {
            // Clearing gameStart stops game logic; time scale is left unchanged here.
            gameStart = false;
            UIManager.I.DisplayBackground(true);
            P_HUDPause.I.transform.SetAsLastSibling();
        }));
    }

    //Reload the Level
    public void OnClickLevelRestart()
    {
        // A panel at alpha 0 is treated as hidden, so clicks on it are ignored.
        if(CG.alpha > 0f)
        {
            StartCoroutine(AudioManager.I.YieldForButtonSound(delegate
            {
                SceneManager.LoadScene("Game");
            }));
        }
    }

    //Start the HighScore Flash Sequence in HUDBestScore
    public void DisplayHighScoreSequence()
    {
        UIManager.I.FadeInContainer(P_HUDBestScore.I.CG);
        // Flashes the best score 6 times with an empty completion callback.
        StartCoroutine(P_HUDBestScore.I.FlashBestScore(6, delegate{})); 
    }

    //Display No fuel Text which happens when out of Gas
    public void DisplayNoFuelText()
    {
        noFuelText.SetActive(true);
        // Rewind before Play so a repeat call restarts the animation from its first frame.
        animNoFuelText.Rewind();
        animNoFuelText.Play();
    }

    //Display Game Over Text 
    public void DisplayGameOverText()
    {
        gameOverText.SetActive(true);
        animGameOverText.Rewind();
        animGameOverText.Play();
    }

    /////////SCORING UTILITY METHODS/////////
    public void UpdateGameScore(int amount)
    {
        // Replaces the score rather than adding to it; the display does not change until
        // UpdateHUDGameScore runs.
        gameScore = amount;
    }

    public int GetGameScore()
    {
        return gameScore;
    }

    //Update the Score in our GameScore display, also called on RunGameScore method
    public void UpdateHUDGameScore()
    {
        uiDistance.text = gameScore.ToString();
    }

    //Get the Highest Score
    public int GetGameBestScore()
    {
        return GlobalSaveData.LoadGameBestScore();
    }

    //Update the score in our BestScore display
    public void UpdateHUDBestScore()
    {
        uiBestDistance.text = GlobalSaveData.LoadGameBestScore().ToString();
    }

    //Check if our player got a new high score
    public bool GetIsGameBestScore()
    {
        // Strictly greater, so equalling the saved best does not count as a new best.
        return GlobalSaveData.LoadGameBestScore() < gameScore;
    }
}

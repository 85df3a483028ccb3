/*
 * A pickup whose cross sprite flickers every half second. When the Player touches it, it hides
 * itself, plays a sound and the add-heart animation, and raises the fuel slider by heartAmount,
 * capped at 1. SliderColorChange's drain stays paused until the refill finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class Victim : MonoBehaviour {

    [SerializeField]
    private AudioClip puSndUp;

    public Transform parentTransform;
    public Slider heartSlider;
    public SliderColorChange slideScript;

    public float heartAmount = 0.3f;
    public bool isUsed = false;

    [SerializeField]
    private Animation addHeartAnimation;

    [HideInInspector] public SpriteRenderer sRenderer;
    [HideInInspector] public SpriteRenderer scRenderer;
    [HideInInspector] public Collider2D col;

	// Use this for initialization
	void Start () {
        sRenderer = GetComponent<SpriteRenderer>();
        // Takes the second renderer found, so the hierarchy needs at least two SpriteRenderers.
        scRenderer = GetComponentsInChildren<SpriteRenderer>()[1];
        col = GetComponent<Collider2D>();
        // Starts the half-second flicker of the cross.
        CycleHelpImage(true);
    }

    public void CycleHelpImage(bool doCycle)
    {
        if (doCycle)
        {
            InvokeRepeating("CycleSpriteImages", 0f, 0.5f);//Flicks the victim help sign
        }
        else
        {
            CancelInvoke("CycleSpriteImages");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
       if (other.gameObject.tag == "Player")
       {
            //Pause the GasDecrease
            slideScript.pauseGasDecrease = true;

            //disable visuals
            sRenderer.enabled = false;
            CycleHelpImage(false);
            scRenderer.enabled = false;//this is the Cross
            // Disabling the collider keeps the pickup from triggering again.
            col.enabled = false;

            //sfx
            AudioHelper.CreatePlayAudioObject(puSndUp);

            //Play 1up fx
            addHeartAnimation.Rewind();
            // Rewind first so the animation restarts even if it is still playing.
            addHeartAnimation.Play();

            StartCoroutine(IncreaseHeartSlider(() =>
            {
                slideScript.pauseGasDecrease = false;
            }));//<-- rejoin the gas slider to operate
       }
    }

    void CycleSpriteImages()
    {
        scRenderer.enabled = !scRenderer.enabled;
    }//Flickers the victim sign.

    IEnumerator IncreaseHeartSlider(Action OnComplete)//<--raises the Gas level
    { 
       
        // For example, a slider at 0.85 plus 0.3 gives 1.15, which clamps to 1.0. At 0.2 per
        // second the remaining 0.15 takes about 0.75 s.
        var tarValue = heartSlider.value + heartAmount;

        //Limit the upper values
        tarValue = Mathf.Clamp(tarValue, 0f, 1f);

        while (true)
        {
            var change = Time.deltaTime * 0.2f;
            // Adds nothing once the value reaches 1; the target is at most 1, so the check below
            // still ends the loop.
            if (heartSlider.value < 1) heartSlider.value += change;
            if(heartSlider.value >= tarValue)
            {
                // Snaps to the exact target, removing the last frame's overshoot.
                heartSlider.value = tarValue;
                break;
            }
            // One step per frame.
            yield return new WaitForEndOfFrame();
        }

        // Lets the fuel drain resume.
        OnComplete();
    }
}

/*
 * Sends banner and interstitial calls to the ad provider components on this GameObject, picking
 * the set by androidPlatform. Start caches the providers and counts those in the platform's
 * rotation. DisplayInterstitial acts only on every showAdCount-th call and takes turns among
 * providers by slot number. Each display and request path first checks the saved no-ads purchase.
 * The object survives scene loads, and other scripts find it by its AdManager tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdManager : MonoBehaviour {
	public enum ShowAdSkip {NoSkip, SkipOne, SkipTwo, SkipThree};
	/// <summary>
	/// Start casts this to an int to get showAdCount: NoSkip 0, SkipOne 1, SkipTwo 2, SkipThree 3.
	/// </summary>
	public ShowAdSkip adSkip = ShowAdSkip.SkipThree;

	public enum AndroidPlatform {GooglePlay, Amazon};

	public AndroidPlatform androidPlatform;

	public bool usingAmazonBanner = true;

	private int adCounter;
	/// <summary>
	/// Rotation slot of the last interstitial turn: on GooglePlay 1 is AdMob, 2 Chartboost, 3 Unity
	/// Ads; on Amazon 1 is Amazon, 2 Chartboost.
	/// </summary>
	private int cycleAds;
	/// <summary>
	/// Number of providers found for the chosen platform; DisplayInterstitial resets cycleAds to 0
	/// once it reaches this.
	/// </summary>
	private int cycleCounter;
	private bool isShowingBanner;

	private AdMobAdsManager amAdsManager;
	private ChartboostAdsManager cbAdsManager;
	private AmazonAdsManager azAdsManager;
	private UnityAdsManager unAdsManager;

	private int showAdCount = 3;

	void OnEnable() {
		DontDestroyOnLoad(this.gameObject);
	}

	// Use this for initialization
	void Start () {
		if (gameObject.GetComponent<AdMobAdsManager>()) {
			amAdsManager = gameObject.GetComponent<AdMobAdsManager>();
		}
		if (gameObject.GetComponent<ChartboostAdsManager>()) {
			cbAdsManager = gameObject.GetComponent<ChartboostAdsManager>();
		}
		if (gameObject.GetComponent<AmazonAdsManager>()) {
			azAdsManager = gameObject.GetComponent<AmazonAdsManager>();
		}
		if (gameObject.GetComponent<UnityAdsManager>()) {
			unAdsManager = gameObject.GetComponent<UnityAdsManager>();
		}

		if (androidPlatform == AndroidPlatform.GooglePlay) {
			if (amAdsManager != null) {
				cycleCounter++;
			}
			if (cbAdsManager != null) {
				cycleCounter++;
			}
			if (unAdsManager != null) {
				cycleCounter++;
			}
		}

		if (androidPlatform == AndroidPlatform.Amazon) {
			if (azAdsManager != null) {
				cycleCounter++;
			}
			if (cbAdsManager != null) {
				cycleCounter++;
			}
		}

		showAdCount = (int)adSkip;
	}

	public void DisplayBanner() {
		if (!GlobalSaveData.LoadIAPNoAds()) { // Check for No Ads Purchase
			// The first call shows a banner; later calls only refresh an AdMob banner, and an
			// Amazon banner is left as it is.
			if (isShowingBanner == false) {
				isShowingBanner = true;
				if (androidPlatform == AndroidPlatform.GooglePlay) {
					if (amAdsManager != null) {
						amAdsManager.DisplayBannerAd();
					}
				}
				
				if (androidPlatform == AndroidPlatform.Amazon) {
					if (azAdsManager != null) {
						azAdsManager.ShowBanner();
					}
				}
			}
			else { // Already Showing Banner
				if (androidPlatform == AndroidPlatform.GooglePlay) {
					if (amAdsManager != null) {
						amAdsManager.RefreshBannerAd();
					}
				}
			}
		}
	}

	public void DestroyBanner() {
		if (androidPlatform == AndroidPlatform.GooglePlay) {
			if (amAdsManager != null) {
				amAdsManager.DestroyBannerAd();
			}
		}

		if (androidPlatform == AndroidPlatform.Amazon) {
			if (azAdsManager != null) {
				azAdsManager.DestroyBanner();
			}
		}
	}

	public void DisplayInterstitial() {
		// With SkipThree, showAdCount is 3: calls one and two return below, and the third resets
		// adCounter and goes on, so interstitials are tried on calls 3, 6, 9 and so on. With
		// NoSkip or SkipOne, every call goes on.
		adCounter++;
		
		if (adCounter < showAdCount) { // 0 is No Skip, so you always show
			return;
		}

		adCounter = 0;
		cycleAds++;

		if (!GlobalSaveData.LoadIAPNoAds()) {
			if (androidPlatform == AndroidPlatform.GooglePlay) {
				// Each provider runs only on its own slot; if that provider is missing or not
				// ready, this turn shows nothing and does not fall through to another provider.
				if (amAdsManager != null && amAdsManager.IsInterstitialReady() && cycleAds == 1) {
					amAdsManager.DisplayInterstitialAd();
				}
				else if (cbAdsManager != null && cbAdsManager.IsInterstitialReady() && cycleAds == 2) {
					cbAdsManager.DisplayInterstitialAd(); // Chartboost ads are pre-cached, ready to be shown at any point.
				}
				else if (unAdsManager != null && unAdsManager.AdIsInitialized() && cycleAds == 3) {
					unAdsManager.DisplayVideoAd();
				}
			}
			
			if (androidPlatform == AndroidPlatform.Amazon) {
				if (azAdsManager != null && AmazonAdsManager.isInterstitialLoaded && cycleAds == 1) {
					azAdsManager.LoadInterstitial();
				}
				else if (cbAdsManager != null && cbAdsManager.IsInterstitialReady() && cycleAds == 2) {
					cbAdsManager.DisplayInterstitialAd(); // Chartboost ads are pre-cached, ready to be shown at any point.
				}
			}
			
			// With all three GooglePlay providers, the slots run 1, 2, 3 and then reset to 0, so
			// the fourth showing goes back to AdMob.
			if (cycleAds >= cycleCounter) {
				cycleAds = 0;
			}
		}
	}
	
	/// <summary>
	/// Preloads interstitials for the platform's providers; Unity Ads is not requested here.
	/// </summary>
	public void RequestInterstitial() {
		if (!GlobalSaveData.LoadIAPNoAds()) {
			if (androidPlatform == AndroidPlatform.GooglePlay) {
				if (amAdsManager != null) {
					amAdsManager.RequestInterstitialAd();
				}
				if (cbAdsManager != null) {
					cbAdsManager.RequestInterstitialAd();
				}
			}
			
			if (androidPlatform == AndroidPlatform.Amazon) {
				if (azAdsManager != null) {
					azAdsManager.LoadInterstitial();
				}
				if (cbAdsManager != null) {
					cbAdsManager.RequestInterstitialAd();
				}
			}
		}
	}
}

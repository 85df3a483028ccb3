// Stand-ins for the AdMob, Chartboost, Amazon and Unity Ads network components: no network,
// an interstitial is ready once requested and used up when shown; each show or hide logs one line.
using UnityEngine;

/// <summary>An interstitial that is ready once requested and used up when shown.</summary>
public abstract class InterstitialAdsManager : MonoBehaviour {
	bool interstitialReady;
	protected abstract string network { get; }

	public void RequestInterstitialAd() {
		interstitialReady = true;
	}

	public bool IsInterstitialReady() {
		return interstitialReady;
	}

	public void DisplayInterstitialAd() {
		interstitialReady = false;
		Debug.Log(network + ": interstitial shown");
	}
}

public class AdMobAdsManager : InterstitialAdsManager {
	protected override string network { get { return "AdMob"; } }

	public void DisplayBannerAd() {
		Debug.Log("AdMob: banner shown");
	}

	public void RefreshBannerAd() {
		Debug.Log("AdMob: banner refreshed");
	}

	public void DestroyBannerAd() {
		Debug.Log("AdMob: banner hidden");
	}
}

public class ChartboostAdsManager : InterstitialAdsManager {
	protected override string network { get { return "Chartboost"; } }
}

public class AmazonAdsManager : MonoBehaviour {
	public static bool isInterstitialLoaded;

	public void ShowBanner() {
		Debug.Log("Amazon: banner shown");
	}

	public void DestroyBanner() {
		Debug.Log("Amazon: banner hidden");
	}

	// The game calls this both to request an interstitial and, once one is loaded, to show it.
	public void LoadInterstitial() {
		if (isInterstitialLoaded) {
			isInterstitialLoaded = false;
			Debug.Log("Amazon: interstitial shown");
		}
		else {
			isInterstitialLoaded = true;
		}
	}
}

public class UnityAdsManager : MonoBehaviour {
	public bool AdIsInitialized() {
		return true;
	}

	public void DisplayVideoAd() {
		Debug.Log("Unity Ads: video shown");
	}
}

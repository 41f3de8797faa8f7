/*
 * Keeps one interstitial ad in hand: Start requests it, and ShowInterstitial shows it only once it
 * has loaded, then always requests a fresh one.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour {

	string interstitialID = "INTERSTITIAL_AD_UNIT_ID_PLACEHOLDER";
	InterstitialAd interstitial;

	// Use this for initialization
	void Start () {
		RequestInterstitial ();
	}

	void RequestInterstitial () {
		interstitial = new InterstitialAd (interstitialID);
		interstitial.LoadAd (new AdRequest ());
	}

	public void ShowInterstitial () {
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
		RequestInterstitial ();
	}
}

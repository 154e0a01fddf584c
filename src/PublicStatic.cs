/*
 * On Awake, stores this instance in the static ps and requests a first interstitial, so ShowIAd
 * has one loaded to show.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class PublicStatic : MonoBehaviour
{
	public static PublicStatic ps;
	InterstitialAd interstitial;

	void Awake ()
	{
		ps = this;
		RequestInterstitial();
	}

	void RequestInterstitial ()
	{
		interstitial = new InterstitialAd();
		interstitial.LoadAd(new AdRequest());
	}

	// Shows the loaded interstitial, then loads the next one.
	public void ShowIAd ()
	{
		if (interstitial.IsLoaded())
			interstitial.Show();
		RequestInterstitial();
	}
}

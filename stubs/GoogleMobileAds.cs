// Stand-in for the Google Mobile Ads plug-in: there is no ad network here, so a loaded
// interstitial is a placeholder and showing it prints so.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}

	public class CustomNativeTemplateAd
	{
	}

	public class InterstitialAd
	{
		bool loaded;

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			Console.WriteLine("interstitial ad shown (stand-in: no ad network)");
		}
	}
}

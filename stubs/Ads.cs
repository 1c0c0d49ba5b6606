// Stand-ins for the two ad SDKs, GoogleMobileAds.Api and ChartboostSDK: the types that the game
// names. Loading an ad succeeds at once, and showing one prints a line instead of a full-screen ad.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }
	public class CustomNativeEventArgs : EventArgs { }

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			loaded = false;
			Engine.Log("ad: AdMob interstitial");
		}
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	/// <summary>
	/// As with the SDK's auto-cache, the next ad is cached again as soon as one is shown.
	/// </summary>
	public static class Chartboost
	{
		static HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static void cacheInterstitial(CBLocation location) { cached.Add(location); }
		public static bool hasInterstitial(CBLocation location) { return cached.Contains(location); }
		public static void showInterstitial(CBLocation location) { Engine.Log("ad: Chartboost interstitial"); }
	}
}

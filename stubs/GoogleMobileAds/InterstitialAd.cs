// Stand-in for the mobile ad SDK's interstitial (GoogleMobileAds.Api): nothing is shown; a load request
// makes the ad loaded, showing it is logged and reported as closed, and destroying it is logged. Written
// from what the game's scripts call.
using System;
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

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Debug.Log("InterstitialAd.LoadAd: " + adUnitId);
		}

		public bool IsLoaded() { return loaded; }

		/// <summary>Frees the ad: it is no longer loaded.</summary>
		public void Destroy()
		{
			loaded = false;
			Debug.Log("InterstitialAd.Destroy: " + adUnitId);
		}

		/// <summary>Logs the ad and reports it closed; an ad that was never loaded fails to load instead.</summary>
		public void Show()
		{
			Debug.Log("InterstitialAd.Show: " + adUnitId + (loaded ? "" : " (not loaded)"));
			if (loaded)
			{
				if (AdClosed != null) AdClosed(this, EventArgs.Empty);
			}
			else if (AdFailedToLoad != null) AdFailedToLoad(this, EventArgs.Empty);
		}
	}
}

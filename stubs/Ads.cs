// Stand-in for the AdMob and Unity Ads plugins: no ad is fetched; an ad "shows" by printing, and the player closes or finishes it on a later frame.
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

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class InterstitialAd
	{
		string m_AdUnitId;
		bool m_Loaded;
		bool m_Destroyed;

		public event EventHandler<EventArgs> OnAdClosed;
		// Never raised: every load succeeds here.
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public InterstitialAd(string adUnitId)
		{
			m_AdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			if (!m_Destroyed) m_Loaded = true;
		}

		public bool IsLoaded()
		{
			return m_Loaded && !m_Destroyed;
		}

		public void Show()
		{
			if (!IsLoaded())
			{
				Debug.Log("[AdMob] Show: no ad loaded");
				return;
			}
			m_Loaded = false;
			Debug.Log("[AdMob] Interstitial shown " + m_AdUnitId);
			Engine.Later(() =>
			{
				Debug.Log("[AdMob] Interstitial closed");
				EventHandler<EventArgs> closed = OnAdClosed;
				if (closed != null) closed(this, EventArgs.Empty);
			});
		}

		public void Destroy()
		{
			m_Destroyed = true;
			m_Loaded = false;
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady()
		{
			// Always true in this stub, whereas the real Unity Ads call gives false until an ad
			// has loaded.
			return true;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("[UnityAds] Video shown " + placementId);
			Engine.Later(() =>
			{
				Debug.Log("[UnityAds] Video finished " + placementId);
				// This stub always reports Finished, whereas the real service can also report
				// Skipped or Failed.
				if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
			});
		}
	}
}

// Stand-in for the mobile ads SDK (GoogleMobileAds.Api): no ad network is reached. An ad loads on
// a later frame, as the SDK does, and a shown interstitial is watched and closed on a later frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class BannerView
	{
		public event EventHandler<EventArgs> AdLoaded;
		public bool shown { get; private set; }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			Engine.Later(() => { shown = true; if (AdLoaded != null) AdLoaded(this, EventArgs.Empty); });
		}

		public void Show() { shown = true; }
		public void Hide() { shown = false; }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdClosing;
		bool destroyed;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			Engine.Later(() => { if (!destroyed && AdLoaded != null) AdLoaded(this, EventArgs.Empty); });
		}

		public void Show()
		{
			Engine.Later(() => { if (!destroyed && AdClosing != null) AdClosing(this, EventArgs.Empty); });
		}

		public void Destroy() { destroyed = true; }
	}
}

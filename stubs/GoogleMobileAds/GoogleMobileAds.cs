// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api, AdMob): nothing is fetched or shown. A load makes
// an ad ready; showing a ready ad plays it through (a rewarded video raises OnAdRewarded) and it is no longer
// loaded.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public List<string> TestDevices { get; } = new List<string>();

		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class BannerView
	{
		public readonly string AdUnitId;
		public readonly AdSize Size;
		public readonly AdPosition Position;
		public bool Loaded, Shown, Destroyed;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			AdUnitId = adUnitId;
			Size = adSize;
			Position = position;
		}

		public void LoadAd(AdRequest request) => Loaded = true;

		public void Show() => Shown = true;

		public void Destroy() => Destroyed = true;
	}

	public class InterstitialAd
	{
		public readonly string AdUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
			AdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) => loaded = true;

		public bool IsLoaded() => loaded;

		public void Show() => loaded = false;

		/// <summary>Releases the ad: it is no longer loaded.</summary>
		public void Destroy() => loaded = false;
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		bool loaded;

		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId) => loaded = true;

		public bool IsLoaded() => loaded;

		/// <summary>A ready video is watched to the end: the viewer earns one reward.</summary>
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			OnAdRewarded?.Invoke(this, new Reward { Type = "Reward", Amount = 1 });
		}
	}
}

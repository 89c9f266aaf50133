// Stand-in for the Chartboost SDK (ChartboostSDK): nothing is fetched or shown. Caching makes an ad ready at its
// location; showing a ready ad plays it through (a rewarded video raises complete, close and dismiss) and it is no
// longer cached.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
		static readonly HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();

		public static bool IsCreated { get; private set; }

		public static event Action<CBLocation> didClickRewardedVideo, didCloseRewardedVideo, didDismissRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void Create() => IsCreated = true;

		public static void cacheInterstitial(CBLocation location) => interstitials.Add(location);

		public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location);

		public static void showInterstitial(CBLocation location) => interstitials.Remove(location);

		public static void cacheRewardedVideo(CBLocation location) => rewardedVideos.Add(location);

		public static bool hasRewardedVideo(CBLocation location) => rewardedVideos.Contains(location);

		/// <summary>A ready video is watched to the end (reward 1) and then closed.</summary>
		public static void showRewardedVideo(CBLocation location)
		{
			if (!rewardedVideos.Remove(location)) return;
			didCompleteRewardedVideo?.Invoke(location, 1);
			didCloseRewardedVideo?.Invoke(location);
			didDismissRewardedVideo?.Invoke(location);
		}
	}
}

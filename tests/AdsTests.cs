/*
 * Checks ad handling: platforms picked by priority, interstitials paced by the save counters, and
 * priorities replaced from a server. The `Ads` helper sets the controller's private platform list
 * and only then activates it. `Platform<T>` makes a platform asset with a starting priority.
 * `PullOrder` points an ordering client at a URL and activates it. `Since` reads the pacing
 * counter back from the save file, so assertions see what pacing stored.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using ZENRIVAN.Ads;
using ZENRIVAN.Ads.AdPlatforms;
using ZENRIVAN.SaveX;

/// <summary>Job 19: ads - platforms by priority, paced interstitials, priorities pulled from a server.</summary>
public class AdsTests : Part2Scene
{
	/// <summary>
	/// Served as the response body: admob gets priority 3, chartboost 0, the reverse of the
	/// priorities the tests start from.
	/// </summary>
	const string order = "{\"platforms\":[{\"platformId\":\"admob\",\"priority\":3},{\"platformId\":\"chartboost\",\"priority\":0}]}";

	/// <summary>
	/// The platform list is assigned before SetActive(true), so the controller already has its
	/// platforms when it wakes.
	/// </summary>
	static AdController Ads(params AbstractAdPlatform[] platforms)
	{
		GameObject ads = Off("Ads", typeof(AdController));
		With(ads.GetComponent<AdController>(), "availablePlatforms", new List<AbstractAdPlatform>(platforms));
		ads.SetActive(true);
		return ads.GetComponent<AdController>();
	}

	static T Platform<T>(int priority) where T : AbstractAdPlatform => Asset<T>("priority", priority);

	static void PullOrder(string url) =>
		With(Off("Ordering", typeof(UpdatePlatformOrderingClient)).GetComponent<UpdatePlatformOrderingClient>(), "endpointUrl", url)
			.gameObject.SetActive(true);

	/// <summary>
	/// Defaults to 0 when the key was never written.
	/// </summary>
	static int Since => SaveFactory.SaveFile.GetInt("games_since_last_int_ad", 0);

	[Fact]
	public void PulledPrioritiesPickTheInterstitialPlatformAndGamesPaceTheAds()
	{
		// Chartboost starts above AdMob (5 against 0), so the test only passes if the pulled order
		// reverses them.
		Task server = Serve("200 OK", order, out string url);
		var chartboost = Platform<ChartboostPlatform>(5);
		var admob = Platform<AdMobAdPlatform>(0);
		Ads(chartboost, admob);
		PullOrder(url);
		// Waits frame by frame because the pull finishes asynchronously; AdMob at 3 shows the
		// response was applied.
		FramesUntil(() => admob.Priority == 3);
		Assert.Equal(0, chartboost.Priority);

		// The counters are set before the pacing controller is created, so it reads them when it
		// starts.
		SaveFactory.SaveFile.SetInt("played_games", 20);
		SaveFactory.SaveFile.SetInt("games_since_last_int_ad", 2);
		var pacing = New<ManagedInterstitialAdController>("Interstitials");
		Host.Frame();
		// AdMob now has the top priority, so after one frame its interstitial is loaded.
		Assert.True(admob.IsInterestialLoaded);
		pacing.ShowInterestial();
		// Shown: the count restarts, then counts this game.
		Assert.Equal(1, Since);
		// Showing also counts the game: 20 becomes 21.
		Assert.Equal(21, SaveFactory.SaveFile.GetInt("played_games", 0));
	}

	[Fact]
	public void AFailedPullKeepsThePriorities()
	{
		// Same body but a failing status, so the ordering must be ignored.
		Task server = Serve("404 Not Found", order, out string url);
		var chartboost = Platform<ChartboostPlatform>(5);
		var admob = Platform<AdMobAdPlatform>(0);
		Ads(chartboost, admob);
		PullOrder(url);
		FramesUntil(() => server.IsCompleted);
		// Keeps running frames for about 300 ms of real time after the server finishes, so a late
		// handling of the response would land before the checks.
		for (var clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < 300; Thread.Sleep(5)) Host.Frame();
		Assert.Equal(0, admob.Priority);
		Assert.Equal(5, chartboost.Priority);
	}

	// A Chartboost video watched to the end reports once: its reward, not the close and dismiss after it.
	[Fact]
	public void AChartboostVideoReportsItsRewardOnce()
	{
		AdController ads = Ads(Platform<ChartboostPlatform>(1));
		ads.PreloadRewardedVideo();
		var results = new List<bool>();
		ads.ShowRewardedAd(results.Add);
		Assert.Equal(new[] { true }, results);
	}

	// On an iPhone the platforms load with their iOS ids.
	[Fact]
	public void OnAnIPhoneThePlatformsUseTheirIosIds()
	{
		// Set before any platform is created, so they read the iOS fields when they start.
		Application.platform = RuntimePlatform.IPhonePlayer;
		var admob = Asset<AdMobAdPlatform>("androidInterestialUnitId", "android", "iosInterestialUnitId", "ios");
		var unity = Asset<UnityAdPlatform>("gameIdIOS", "ios");
		Ads(admob, unity);
		admob.PreloadInterestial();
		// Reads AdMob's private interstitial field by its name as it stands.
		var ad = (InterstitialAd)typeof(AdMobAdPlatform).GetField("interstitalAd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(admob);
		Assert.Equal(("ios", true), (ad.AdUnitId, unity.IsInterestialLoaded));
	}

	/// <summary>
	/// Rows are (played, since, sinceAfter); sinceAfter 1 means the ad was shown, otherwise since
	/// only grew by one: 11 becomes 12, 1 becomes 2.
	/// </summary>
	[Theory]
	[InlineData(0, 11, 12)]  // new players wait 12 games
	[InlineData(10, 6, 1)]   // half way the gap is 6
	[InlineData(30, 1, 2)]   // never fewer than 2
	[InlineData(30, 2, 1)]
	public void InterstitialsWaitFewerGamesTheMoreGamesWerePlayed(int played, int since, int sinceAfter)
	{
		// The Unity platform is given an Android game id so that it can load.
		Ads(Set(Platform<UnityAdPlatform>(1), "gameIdAndroid", "1"));
		SaveFactory.SaveFile.SetInt("played_games", played);
		SaveFactory.SaveFile.SetInt("games_since_last_int_ad", since);
		var pacing = New<ManagedInterstitialAdController>("Interstitials");
		Host.Frame();
		pacing.ShowInterestial();
		Assert.Equal(sinceAfter, Since);
	}

	/// <summary>
	/// Rows are (unity priority, admob priority, whether AdMob shows): 1 against 2 picks AdMob, 2
	/// against 1 picks Unity.
	/// </summary>
	[Theory]
	[InlineData(1, 2, true)]
	[InlineData(2, 1, false)]
	public void RewardedAdComesFromTheHighestPriorityPlatformWithOneLoaded(int unity, int admob, bool admobShows)
	{
		AdController ads = Ads(Set(Platform<UnityAdPlatform>(unity), "gameIdAndroid", "1"), Platform<AdMobAdPlatform>(admob));
		ads.PreloadRewardedVideo();
		bool? rewarded = null;
		ads.ShowRewardedAd(r => rewarded = r);
		Assert.True(rewarded);
		// AdMob's shared rewarded video stops being loaded only once AdMob has shown it, which
		// tells which platform served the ad.
		Assert.Equal(admobShows, !RewardBasedVideoAd.Instance.IsLoaded());
	}
}

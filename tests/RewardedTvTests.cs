/*
 * Builds the ad controller, the reward display and the TV upgradable with its watcher. It then
 * checks what the time-based and wave-based watcher buttons pay and when they become available
 * again. Payments are read as changes in the scrap and parts balances around a click. The cooldown
 * is a tick timestamp kept in the save file.
 */
using System.Collections.Generic;
using PS.Games.RA.Game.RewardSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZENRIVAN.Ads;
using ZENRIVAN.Ads.AdPlatforms;
using ZENRIVAN.SaveX;

/// <summary>Job 18: rewarded TV, ad buttons that pay scrap and parts.</summary>
public class RewardedTvTests : Part2Scene
{
	/// <summary>
	/// Every time-based button stores its last watch under this one key, whatever its buttonId. A
	/// single watch therefore cools down all of them.
	/// </summary>
	const string cooldownKey = "last_timed_watcher_button_time";

	/// <summary>Ads over Unity Ads, the reward display, and the TV (an upgradable at the level) with its watcher.</summary>
	static void Tv(int level)
	{
		GameObject ads = Off("Ads", typeof(AdController));
		With(ads.GetComponent<AdController>(), "availablePlatforms", new List<AbstractAdPlatform> { Asset<UnityAdPlatform>("gameIdAndroid", "1") });
		ads.SetActive(true);
		GameObject display = Off("Reward display", typeof(RewardDisplayManager));
		With(display.GetComponent<RewardDisplayManager>(), "panel", new GameObject("Panel"),
			"rewardIcon", New<Image>("Icon"), "rewardAmountText", New<Text>("Reward amount"));
		display.SetActive(true);
		var tv = With(New<Upgradable>("TV"), "maxLevel", 10);
		// The TV level sets the reward: level 1 pays 5 scrap, and level 3 pays 15 scrap and 1
		// part, as the tests below check.
		tv.SetUpgradeLevel(level);
		GameObject watcher = Make("Watcher", typeof(TVWatcher), typeof(PartsAndScrapTvWatcher));
		With(watcher.GetComponent<PartsAndScrapTvWatcher>(), "partsRewardType", Asset<PartsRewardType>(),
			"scrapRewardType", Asset<ScrapRewardType>(), "tvUpgradable", tv, "tvWatcher", watcher.GetComponent<TVWatcher>());
	}

	/// <summary>
	/// Built inactive so the shared display fields and any extra pairs are set before the button
	/// wakes.
	/// </summary>
	static T TvButton<T>(params object[] fields) where T : AbstractTvWatcherButton
	{
		GameObject go = Off(typeof(T).Name, typeof(Button), typeof(T));
		var button = With(go.GetComponent<T>(), "amountText", New<Text>("Amount"),
			"partsIcon", New<Image>("Parts icon"), "scrapIcon", New<Image>("Scrap icon"),
			"representationToActivate", new GameObject("Representation"));
		With(button, fields);
		go.SetActive(true);
		return button;
	}

	/// <summary>
	/// Each button gets a 600 s cooldown. The extra object is active only while the button is
	/// available.
	/// </summary>
	static TimeBasedWatcherButton TimeButton(string id, GameObject shownWhenAvailable) => TvButton<TimeBasedWatcherButton>("buttonId", id,
		"coolDownTime", New<Text>("Cooldown"), "timeSpan", Asset<ScriptableDuration>("durationInSeconds", 600L),
		"additionalObjectsToActivateWhenAvailable", new[] { shownWhenAvailable });

	static void Watch(Component button) => button.GetComponent<Button>().onClick.Invoke();

	[Fact]
	public void WatchingPaysScrapAndPartsByPrestigeThenTheButtonCoolsDown()
	{
		SaveFactory.SaveFile.SetInt("prestige_level", 3);
		// A timestamp of 0 puts the last watch far in the past, so the button starts available.
		SaveFactory.SaveFile.SetLong(cooldownKey, 0);
		Tv(3);
		var extra = new GameObject("Extra");
		TimeBasedWatcherButton button = TimeButton("a", extra);
		Host.Frame();
		Assert.True(extra.activeSelf);
		float scrap = Scrap, parts = Parts;

		Watch(button);
		Host.Frame();
		// Level 3 pays 15 scrap and 1 part, doubled at prestige level 3.
		Assert.Equal(scrap + 30, Scrap);
		Assert.Equal(parts + 2, Parts);
		Assert.False(extra.activeSelf);
		Assert.False(button.GetComponent<Button>().enabled);
		// A watch made just now with a 600 s cooldown reads 09:59 one frame later. The saved
		// timestamp must be within one second of now.
		Assert.Equal("09:59", GameObject.Find("Cooldown").GetComponent<Text>().text);
		Assert.InRange(ScriptableDuration.NowTicks - SaveFactory.SaveFile.GetLong(cooldownKey), 0, System.TimeSpan.TicksPerSecond);
	}

	[Fact]
	public void TimedButtonsShareOneCooldownThatEndsAfterItsDuration()
	{
		SaveFactory.SaveFile.SetLong(cooldownKey, 0);
		Tv(1);
		TimeBasedWatcherButton first = TimeButton("first", new GameObject()), second = TimeButton("second", new GameObject());
		Host.Frame();
		Watch(first);
		Host.Frame();
		Assert.False(second.GetComponent<Button>().enabled);

		// Backdating the timestamp by 601 s, past the 600 s span, makes both buttons available
		// again on the next frame.
		SaveFactory.SaveFile.SetLong(cooldownKey, ScriptableDuration.NowTicks - 601 * System.TimeSpan.TicksPerSecond);
		Host.Frame();
		Assert.True(first.GetComponent<Button>().enabled);
		Assert.True(second.GetComponent<Button>().enabled);
	}

	[Fact]
	public void WaveButtonPaysOnceAWaveAndScrapOnlyBelowLevelTwo()
	{
		Make("Game", typeof(RAGameManager));
		Tv(1);
		var button = TvButton<WaveBasedTVWatcherButton>();
		GameObject representation = GameObject.Find("Representation");
		Host.Frame();
		float scrap = Scrap, parts = Parts;
		Watch(button);
		Host.Frame();
		// Level 1 pays 5 scrap and no parts, and watching hides the representation until the next
		// wave.
		Assert.Equal(scrap + 5, Scrap);
		Assert.Equal(parts, Parts);
		Assert.False(representation.activeSelf);

		RAGameManager.FindInstance().StartNextWave();
		Host.Frame();
		Assert.True(representation.activeSelf);
	}

	[Fact]
	public void ButtonAlternatesScrapAndPartsEveryTwoSecondsWhenPartsArePaid()
	{
		Make("Game", typeof(RAGameManager));
		Tv(3);
		TvButton<WaveBasedTVWatcherButton>();
		Text amount = GameObject.Find("Amount").GetComponent<Text>();
		Image partsIcon = GameObject.Find("Parts icon").GetComponent<Image>();
		Host.Frame();
		// At level 3 the button first shows the 15 scrap. After 2 s it switches to the 1 part,
		// showing the parts icon in place of the scrap icon.
		Assert.Equal("+15", amount.text);
		Assert.False(partsIcon.enabled);
		Host.RunFor(2.1f);
		Assert.Equal("+1", amount.text);
		Assert.True(partsIcon.enabled);
		Assert.False(GameObject.Find("Scrap icon").GetComponent<Image>().enabled);
	}
}

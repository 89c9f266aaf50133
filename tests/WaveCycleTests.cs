/*
 * Follows one game through a wave: the remaining-time text and its colour, and the events for wave
 * start, win, night, crate panel and night end. It checks the UIFacade screens that scene
 * UnityEvents switch, the next wave starting when the night ends, and a loss once every
 * character's health is zero. A second test checks that the timer text leaves hours out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// Job 1: the day/night wave cycle.
public class WaveCycleTests : Part1Scene
{
	[Fact]
	public void WaveDayNightAndLoss()
	{
		RAGameManager gm = Game(6.5f);
		var night = Live<NightMode>();
		GameObject timerGo = Off("Timer", typeof(Text), typeof(RemainingTimeDisplay));
		Set(timerGo.GetComponent<RemainingTimeDisplay>(), "Color3", Color.red);
		timerGo.GetComponent<Text>().color = Color.red; // turns white when enabled
		timerGo.SetActive(true);
		Text timer = timerGo.GetComponent<Text>();
		var screens = new Dictionary<string, GameObject>();
		GameObject ui = Off("UI", typeof(UIFacade));
		var facade = ui.GetComponent<UIFacade>();
		foreach (string s in new[] { "hud", "upgrade", "crate", "night" })
			Set(facade, s + "Transform", (screens[s] = Make(s, typeof(RectTransform))).GetComponent<RectTransform>());
		ui.SetActive(true);
		// The scene's UnityEvents switch the screens.
		Live<OnNightModeEvent>().onNightMode.AddListener(facade.ShowNightScreen);
		Live<OnCrateScreenOpenEvent>().OnCratePanelOpened.AddListener(facade.ShowCrateScreen);
		GameObject waveEvent = Off("WaveEvent", typeof(OnWaveStartEvent));
		Get<UnityEvent>(Set(waveEvent.GetComponent<OnWaveStartEvent>(), "delay", 0.5f), "waveStartedEvent").AddListener(facade.HideNightScreen);
		waveEvent.SetActive(true);
		var log = new List<string>();
		gm.WaveStarted += w => log.Add("started " + w);
		gm.WaveWon += w => log.Add("won " + w);
		gm.GameLost += () => log.Add("lost");
		night.NightStarted += () => log.Add("night");
		night.CratePanelOpened += () => log.Add("crates");
		night.NightEnded += () => log.Add("night ended");
		Host.Frame();

		gm.StartNextWave();
		gm.StartNextWave();
		// A second StartNextWave while wave 1 is running logs no second start.
		Assert.Equal(("started 1", "1"), (string.Join(",", log), timer.text));
		Host.RunFor(1.05f);
		// A 6.5 second round has about 5.45 seconds left after 1.05, shown as 00:05 in white; near
		// the end the text turns red.
		Assert.InRange(gm.RemainingSeconds, 5.4, 5.5);
		Assert.Equal(("00:05", Color.white), (timer.text, timer.color));
		Host.RunFor(4.6f);
		Assert.Equal(("00:01", Color.red), (timer.text, timer.color));
		Host.RunFor(1f);
		Assert.Equal(new[] { "started 1", "won 1", "night" }, log);
		// When time runs out, the wave is won and night begins at once, and the remaining seconds
		// stop at zero.
		Assert.Equal(0, gm.RemainingSeconds);
		Host.RunFor(0.3f);
		Assert.Equal((true, false), (screens["night"].activeSelf, screens["hud"].activeSelf));

		night.OpenCratePanel();
		Host.RunFor(0.5f);
		Assert.True(screens["crate"].activeSelf);
		night.EndNight();
		// Ending the night logs the crate and night-end events, then starts wave 2 with the full
		// 6.5 seconds.
		Assert.Equal(new[] { "crates", "night ended", "started 2" }, log.GetRange(3, 3));
		Assert.Equal((2, 6.5), (gm.WaveInfo.WaveNumber, gm.RemainingSeconds));
		Host.RunFor(1f);
		// The wave-start event hides the night screen only after its 0.5 second delay, so the hud
		// is back within the second run here.
		Assert.Equal((true, false), (screens["hud"].activeSelf, screens["night"].activeSelf));

		foreach (Character c in GameSettingsFactory.Instance.Characters) c.Stats.CurrentHealth = 0;
		Host.RunFor(5f);
		// Only "lost" follows, with no win, because every character died before the time ran out.
		Assert.Equal(new[] { "lost" }, log.GetRange(6, log.Count - 6));
		Assert.False(gm.WaveInfo.IsWaveRunning);
	}

	// Minutes and seconds are components: 3725 seconds show as 02:05.
	[Fact]
	public void TimerDropsTheHours()
	{
		RAGameManager gm = Game(3726.5f);
		Text timer = Make("Timer", typeof(Text), typeof(RemainingTimeDisplay)).GetComponent<Text>();
		Host.Frame();
		gm.StartNextWave();
		Host.RunFor(1.01f);
		// 3726.5 seconds less a little over one leaves about 3725, shown as 02:05.
		Assert.Equal("02:05", timer.text);
	}
}

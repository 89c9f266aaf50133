using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 1: the day/night wave cycle.</summary>
public class WaveCycleTests : Part1Scene
{
	[Fact]
	public void WaveCountsDownIsWonNightRunsAndNextWaveStartsUntilAllAreDead()
	{
		RAGameManager gm = Game(6.5f);
		var night = Comp<NightMode>();
		GameObject timerGo = Off("Timer", typeof(Text), typeof(RemainingTimeDisplay));
		Set(timerGo.GetComponent<RemainingTimeDisplay>(), "Color3", Color.red);
		timerGo.SetActive(true);
		Text timer = timerGo.GetComponent<Text>();
		var screens = new Dictionary<string, GameObject>();
		GameObject facadeGo = Off("UI", typeof(UIFacade));
		var facade = facadeGo.GetComponent<UIFacade>();
		foreach (string s in new[] { "hud", "upgrade", "crate", "night" })
			Set(facade, s + "Transform", (screens[s] = Make(s, typeof(RectTransform))).GetComponent<RectTransform>());
		facadeGo.SetActive(true);
		// The scene's UnityEvents: night shows the night screen, the crate panel the crate screen, a wave start the HUD.
		Comp<OnNightModeEvent>().onNightMode.AddListener(facade.ShowNightScreen);
		Comp<OnCrateScreenOpenEvent>().OnCratePanelOpened.AddListener(facade.ShowCrateScreen);
		GameObject waveEvent = Off("WaveEvent", typeof(OnWaveStartEvent));
		var hideNight = new UnityEngine.Events.UnityEvent();
		hideNight.AddListener(facade.HideNightScreen);
		Set(waveEvent.GetComponent<OnWaveStartEvent>(), "waveStartedEvent", hideNight);
		Set(waveEvent.GetComponent<OnWaveStartEvent>(), "delay", 0.5f);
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
		Assert.Equal(new[] { "started 1" }, log);
		Assert.Equal("1", timer.text);
		Host.RunFor(1.05f);
		Assert.InRange(gm.RemainingSeconds, 5.4, 5.5);
		Assert.Equal("00:05", timer.text);
		Assert.Equal(Color.white, timer.color);
		Host.RunFor(4.6f);
		Assert.Equal("00:01", timer.text);
		Assert.Equal(Color.red, timer.color);
		Host.RunFor(1f);
		Assert.Equal(new[] { "started 1", "won 1", "night" }, log);
		Assert.Equal(0, gm.RemainingSeconds);
		Host.RunFor(0.3f);
		Assert.True(screens["night"].activeSelf);
		Assert.False(screens["hud"].activeSelf);

		night.OpenCratePanel();
		Host.RunFor(0.5f);
		Assert.True(screens["crate"].activeSelf);
		night.EndNight();
		Assert.Equal(new[] { "crates", "night ended", "started 2" }, log.GetRange(3, 3));
		Assert.Equal(2, gm.WaveInfo.WaveNumber);
		Assert.Equal(6.5, gm.RemainingSeconds);
		Host.RunFor(1f);
		Assert.True(screens["hud"].activeSelf);
		Assert.False(screens["night"].activeSelf);

		KillAllCharacters();
		Host.RunFor(5f);
		Assert.Equal(new[] { "lost" }, log.GetRange(6, log.Count - 6));
		Assert.False(gm.WaveInfo.IsWaveRunning);
	}

	[Fact]
	public void StartWhileAWaveRunsIsIgnored()
	{
		RAGameManager gm = Game(10f);
		var started = new List<int>();
		gm.WaveStarted += started.Add;
		gm.StartNextWave();
		Host.RunFor(2f);
		gm.StartNextWave();
		Assert.Equal(new[] { 1 }, started);
		Assert.InRange(gm.RemainingSeconds, 7.9, 8.1);
	}

	/// <summary>Minutes and seconds are components: 3725 seconds show as 02:05.</summary>
	[Fact]
	public void TimerDropsTheHours()
	{
		RAGameManager gm = Game(3726.5f);
		Text timer = Make("Timer", typeof(Text), typeof(RemainingTimeDisplay)).GetComponent<Text>();
		Host.Frame();
		gm.StartNextWave();
		Host.RunFor(1.01f);
		Assert.Equal("02:05", timer.text);
	}
}

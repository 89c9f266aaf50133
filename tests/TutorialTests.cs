/*
 * Builds tutorials from screens with speech bubbles inside a small game scene that has pause,
 * pause menu and music managers. The first test follows a full run: time stops, tutorial music
 * plays and the pause menu stays shut. Next either finishes a line still being typed or moves on
 * to the next line or screen. The end restores time and music, saves the id as done and destroys
 * the tutorial, and a second tutorial with the same id removes itself without pausing. The second
 * test checks that TutorialInvincibility keeps the last of four survivors alive once three are
 * down, until the wave ends.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using ZENRIVAN.SaveX;
using ZENRIVAN.Sound;

/// <summary>Job 21: the tutorial - screens with speech bubbles, once per id, and the tutorial's invincibility.</summary>
public class TutorialTests : Part2Scene
{
	readonly AudioClip normalSong = Clip("normal", 30), tutorialSong = Clip("tutorial", 30);
	GameObject menuPanel;
	/// <summary>
	/// Counts OnTutorialEnd calls from every tutorial built in the current test.
	/// </summary>
	int ended;

	TutorialScreenEvent Screen(string name, params string[] lines)
	{
		GameObject screen = Off(name);
		GameObject bubble = Child(screen, name + " bubble", typeof(Text), typeof(SpeechBubble));
		With(bubble.GetComponent<SpeechBubble>(), "textReadyIcon", new GameObject(name + " ready"), "textStrings", lines,
			"speechSound", Sound(Clip("speech", 0.5f)));
		return new TutorialScreenEvent { tutorialScreen = screen, SpeechBubble = bubble.GetComponent<SpeechBubble>(), UnityEvent = new UnityEvent() };
	}

	Tutorial Tutorial(string id, params TutorialScreenEvent[] screens)
	{
		var onEnd = new UnityEvent();
		onEnd.AddListener(() => ended++);
		GameObject tutorial = Off("Tutorial", typeof(Tutorial));
		// doPause and autoStart make the tutorial start and pause the game by itself once it is
		// activated.
		With(tutorial.GetComponent<Tutorial>(), "_id", id, "tutorialScreens", screens, "doPause", true, "autoStart", true, "OnTutorialEnd", onEnd);
		tutorial.SetActive(true);
		return tutorial.GetComponent<Tutorial>();
	}

	void GameScene()
	{
		Make("Game", typeof(RAGameManager));
		Make("Pause", typeof(PauseManager));
		menuPanel = new GameObject("Pause panel");
		menuPanel.SetActive(false);
		With(New<PauseMenu>("Pause menu"), "menuPanel", menuPanel);
		With(Off("Music", typeof(MusicManager)).GetComponent<MusicManager>(), "gamePlayNormalMusic", new[] { normalSong },
			"tutorialMusic", new[] { tutorialSong }).gameObject.SetActive(true);
	}

	static string Said(TutorialScreenEvent screen) => screen.SpeechBubble.GetComponent<Text>().text;

	[Fact]
	public void TutorialPausesStepsThroughScreensAndLinesAndRunsOncePerId()
	{
		GameScene();
		// A fresh GUID keeps a "Done" mark saved by earlier runs from skipping this tutorial.
		string id = "test/" + Guid.NewGuid();
		TutorialScreenEvent welcome = Screen("Welcome", "speech/welcome", "speech/loot"), night = Screen("Night", "speech/night");
		Tutorial tutorial = Tutorial(id, welcome, night);
		Host.RunFor(0.6f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains(tutorialSong, MusicPlayer.Instance.CurrentPlaylist);
		Assert.True(welcome.tutorialScreen.activeSelf);
		Object.FindObjectOfType<PauseMenu>().SetMenuOpen(true);
		// While the tutorial runs, asking for the pause menu leaves its panel hidden.
		Assert.False(menuPanel.activeSelf);

		Host.RunFor(0.5f);
		Assert.NotEqual(Loca.Get("speech/welcome"), Said(welcome));
		// The first Next completes the line being typed; the second moves to the next line, which
		// has finished typing 1.6 seconds later.
		tutorial.Next();
		Assert.Equal(Loca.Get("speech/welcome"), Said(welcome));
		tutorial.Next();
		Host.RunFor(1.6f);
		Assert.Equal(Loca.Get("speech/loot"), Said(welcome));
		tutorial.Next();
		Assert.False(welcome.tutorialScreen.activeSelf);
		Assert.True(night.tutorialScreen.activeSelf);

		Host.Frame();
		tutorial.Next();
		// The night screen has one line: the first Next finishes typing it and the second ends the
		// tutorial.
		Assert.Equal(0, ended);
		tutorial.Next();
		Assert.Equal(1, ended);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains(normalSong, MusicPlayer.Instance.CurrentPlaylist);
		Assert.Equal("Done", SaveFactory.CryptedSaveFile.GetString(id, null));
		Host.Frame();
		// Unity's overloaded == reports a destroyed component as null.
		Assert.True(tutorial == null);

		Tutorial again = Tutorial(id, Screen("Welcome again", "speech/welcome"));
		Host.RunFor(1f);
		Assert.True(again == null);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AfterThreeSurvivorsAreDownTheLastIsKeptAliveUntilTheWaveIsWon()
	{
		CharacterBehaviour[] survivors = Survivors(4, Vector3.zero, new Type[0]);
		var game = RAGameManager.FindInstance();
		game.RoundLengthInSeconds = 1;
		game.StartNextWave();
		New<TutorialInvincibility>("Invincibility").EnableInvincibility();
		var lethal = new Damage { damage = 1000 };
		survivors[0].DealDamage(lethal, null);
		survivors[1].DealDamage(lethal, null);
		Assert.False(survivors[3].Invincible);
		survivors[2].DealDamage(lethal, null);
		Assert.True(survivors[3].Invincible);
		survivors[3].DealDamage(lethal, null);
		// The invincible fourth survivor outlives a hit of 1000; a round of 1 second lets the wave
		// end within the 1.1 seconds run, and that removes the invincibility.
		Assert.False(survivors[3].IsCompletelyDamaged);

		Host.RunFor(1.1f);
		Assert.False(game.WaveInfo.IsWaveRunning);
		Assert.False(survivors[3].Invincible);
	}
}

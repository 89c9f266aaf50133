/*
 * Checks the leaderboard and achievements against the local social platform, read back through
 * `Platform`. Losing a game, by setting every character's health to 0, submits the session's
 * points and raises the start and finish events. A highscore list shows the stored scores best
 * first, and rows format and trim their text. The highscore button signs in before showing the
 * leaderboard.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;
using ZENRIVAN.Social;

/// <summary>Job 24: leaderboard and achievements over the local social platform.</summary>
public class LeaderboardTests : Part2Scene
{
	/// <summary>
	/// Casts the active platform so the test can read what was reported and shown.
	/// </summary>
	static Local Platform => (Local)Social.Active;

	[Fact]
	public void ALostGameReportsTheSessionsPointsAndTellsTheResult()
	{
		Survivors(2, Vector3.zero, new System.Type[0]);
		var leaderboard = New<LeaderboardManager>("Leaderboard");
		bool started = false;
		bool? result = null;
		leaderboard.StartedSubmittinHighscore += () => started = true;
		leaderboard.FinishedSubmittingHighscore += r => result = r;
		var game = RAGameManager.FindInstance();
		game.StartNextWave();
		GameSessionStatsFactory.Instance.AddLootedParts(3);
		long points = GameSessionStatsFactory.Instance.Points;
		Host.Frame();
		// Nothing is reported while the game is still running.
		Assert.Empty(Platform.reportedScores);

		foreach (Character c in GameSettingsFactory.Instance.Characters) c.Stats.CurrentHealth = 0;
		Host.Frame();
		Assert.True(started);
		Assert.True(result);
		Score score = Assert.Single(Platform.reportedScores);
		Assert.Equal(points, score.value);
		Assert.Equal(LeaderboardManager.leaderboardId, score.leaderboardID);
	}

	// Two lost games; the list, when shown, signs in and shows their scores best first, and again in place of
	// the earlier rows when shown once more.
	[Fact]
	public void TheListShowsTheLostGamesScoresBestFirst()
	{
		// Each load of "Game" builds a fresh game manager and leaderboard, so every lost game
		// submits separately.
		Host.SetScene("Game", () => { Make("Game", typeof(RAGameManager)); New<LeaderboardManager>("Leaderboard"); });
		foreach (long parts in new[] { 1L, 3L })
		{
			SceneManager.LoadSceneAsync("Game");
			// Two frames let the async load finish before the wave starts.
			Host.Frame();
			Host.Frame();
			RAGameManager.FindInstance().StartNextWave();
			GameSessionStatsFactory.Instance.AddLootedParts(parts);
			foreach (Character c in GameSettingsFactory.Instance.Characters) c.Stats.CurrentHealth = 0;
			Host.Frame();
		}
		GameObject prefab = Host.CreatePrefab("Row");
		Host.CreatePrefab("Text").AddComponent<Text>().transform.SetParent(prefab.transform);
		Host.CreatePrefab("Highlight").AddComponent<Image>().transform.SetParent(prefab.transform);
		With(prefab.AddComponent<HighscoreUIEntry>(), "text", prefab.GetComponentInChildren<Text>(), "highlightBackground", prefab.GetComponentInChildren<Image>());
		Transform content = new GameObject("Content").transform;
		GameObject list = Off("Highscores", typeof(HighscoreUIList));
		With(list.GetComponent<HighscoreUIList>(), "entryPrefab", prefab.GetComponent<HighscoreUIEntry>(), "content", content);
		// Shown, hidden and shown again: the second showing must replace the rows, not add to
		// them.
		list.SetActive(true);
		list.SetActive(false);
		list.SetActive(true);
		Host.Frame();
		HighscoreUIEntry[] rows = content.GetComponentsInChildren<HighscoreUIEntry>();
		// The 3-part game scores 30 and the 1-part game 10; the 30 comes first.
		Assert.Equal(new[] { "<color=silver>1. Local User</color>\n<i>30</i>", "<color=silver>2. Local User</color>\n<i>10</i>" },
			System.Array.ConvertAll(rows, r => r.GetComponentInChildren<Text>().text));
		// The top row's highlight is fully opaque, the second row's half transparent.
		Assert.Equal((1f, 0.5f), (rows[0].GetComponentInChildren<Image>().color.a, rows[1].GetComponentInChildren<Image>().color.a));
	}

	[Fact]
	public void RowsCutNamesTo18AndBelowTheTopThreeLoseTheHighlightAndTheFormatMayBreakLines()
	{
		HighscoreUIEntry row = Row(out Text label, out Image background);
		// `<br>` in the format becomes a newline in the text.
		With(row, "format", "{{rank}}<br>{{name}} {{points}}");
		// Score 12 at rank 4; the name is cut to its first 18 characters, "Bartholomew Longna".
		row.Setup(new Score(LeaderboardManager.leaderboardId, 12, "1", 4), "Bartholomew Longname");
		Assert.Equal("4\nBartholomew Longna 12", label.text);
		Host.Frame();
		// Rank 4 is below the top three, so after a frame the highlight is destroyed and compares
		// equal to null.
		Assert.True(background == null);
	}

	[Fact]
	public void TheHighscoreButtonSignsInAndOpensTheLeaderboardAndAchievementsReportProgress()
	{
		New<HighscoreButton>("Highscores").ShowLeaderboard();
		Assert.True(Platform.localUser.authenticated);
		Assert.Equal(1, Platform.leaderboardUIShown);

		new ArchivementUnlocker().UnlockArchivement("first_night");
		Assert.Equal(1, Platform.achievementProgress["first_night"]);
	}

	static HighscoreUIEntry Row(out Text label, out Image background)
	{
		label = New<Text>("Row text");
		background = New<Image>("Highlight");
		return With(New<HighscoreUIEntry>("Row"), "text", label, "highlightBackground", background);
	}
}

using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;
using ZENRIVAN.Social;

/// <summary>Job 24: leaderboard and achievements over the local social platform.</summary>
public class LeaderboardTests : Part2Scene
{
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
		Assert.Empty(Platform.reportedScores);

		foreach (Character c in GameSettingsFactory.Instance.Characters) c.Stats.CurrentHealth = 0;
		Host.Frame();
		Assert.True(started);
		Assert.True(result);
		Score score = Assert.Single(Platform.reportedScores);
		Assert.Equal(points, score.value);
		Assert.Equal(LeaderboardManager.leaderboardId, score.leaderboardID);
	}

	[Theory]
	[InlineData(1, "Ann", "<color=silver>1. Ann</color>\n<i>900</i>", 1f)]
	[InlineData(2, "Bartholomew Longname", "<color=silver>2. Bartholomew Longna</color>\n<i>900</i>", 0.5f)]
	[InlineData(3, "Cy", "<color=silver>3. Cy</color>\n<i>900</i>", 1 / 3f)]
	public void RowsShowRankNameCutTo18AndPointsAndHighlightTheTopThree(int rank, string name, string text, float highlight)
	{
		HighscoreUIEntry row = Row(out Text label, out Image background);
		row.Setup(new Score(LeaderboardManager.leaderboardId, 900, "1", rank), name);
		Assert.Equal(text, label.text);
		Assert.Equal(highlight, background.color.a, 4);
	}

	[Fact]
	public void RowsBelowTheTopThreeLoseTheHighlightAndTheFormatMayBreakLines()
	{
		HighscoreUIEntry row = Row(out Text label, out Image background);
		With(row, "format", "{{rank}}<br>{{name}} {{points}}");
		row.Setup(new Score(LeaderboardManager.leaderboardId, 12, "1", 4), "Dee");
		Assert.Equal("4\nDee 12", label.text);
		Host.Frame();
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

/*
 * Reports the session's points to a leaderboard when the game is lost. It raises
 * StartedSubmittinHighscore first and passes FinishedSubmittingHighscore on as the callback for
 * when reporting completes.
 */
using System;
using ZENRIVAN.Social;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LeaderboardManager : MonoBehaviour
{
	public const string leaderboardId = "games.zaltavik.deadlydays.lead";

	private RAGameManager gameManager;

	public event Action<bool> FinishedSubmittingHighscore;

	public event Action StartedSubmittinHighscore;

	private void Start()
	{
		gameManager = UnityEngine.Object.FindObjectOfType<RAGameManager>();
		if (gameManager != null)
		{
			// The handler is added in Start and removed in OnDestroy, so it never outlives this
			// component. If the scene has no RAGameManager, no score is reported.
			gameManager.GameLost += OnGameOver;
		}
		ISocialPlatform instance = SocialPlatformFactory.Instance;
	}

	private void OnDestroy()
	{
		if (gameManager != null)
		{
			gameManager.GameLost -= OnGameOver;
		}
	}

	private void OnGameOver()
	{
		if (this.StartedSubmittinHighscore != null)
		{
			this.StartedSubmittinHighscore();
		}
		long score = GameSessionStatsFactory.Instance.Points;
		SocialAccess.Instance.ReportScore(score, leaderboardId, this.FinishedSubmittingHighscore);
	}
}

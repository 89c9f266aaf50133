using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using ZENRIVAN.Social;

/// <summary>
/// The game's leaderboard: each time it is shown, one row per score under the content parent, the
/// best first, in place of the rows shown before.
/// </summary>
public class HighscoreUIList : MonoBehaviour
{
	[SerializeField] HighscoreUIEntry entryPrefab;
	[SerializeField] Transform content;

	void OnEnable()
	{
		Clear();
		SocialAccess.Instance.LoadScores(LeaderboardManager.leaderboardId, Fill);
	}

	void Fill(IScore[] scores, IUserProfile[] users)
	{
		foreach (IScore score in scores.OrderBy(s => s.rank))
		{
			IUserProfile user = users.FirstOrDefault(u => u.id == score.userID);
			Instantiate(entryPrefab, content).Setup(score, user == null ? string.Empty : user.userName);
		}
	}

	void Clear()
	{
		// Destroy runs at frame end, so old rows stay present until then.
		foreach (Transform row in content)
		{
			Destroy(row.gameObject);
		}
	}
}

/*
 * Asks SocialAccess.Instance to show the leaderboard with a fixed ID.
 */
using UnityEngine;
using UnityEngine.UI;
using ZENRIVAN.Social;

public class HighscoreButton : MonoBehaviour
{

	public void ShowLeaderboard()
    {
        SocialAccess.Instance.ShowLeaderboard("YOUR_LEADERBOARD_ID");
    }
}

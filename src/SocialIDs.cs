/*
 * Constant identifiers for the iOS and Google Play highscore leaderboards.
 */
using UnityEngine;

public sealed class SocialIDs : MonoBehaviour
{
    public const string highscoreLeaderboardIos = "YOUR_IOS_LEADERBOARD_ID";
    public const string highscoreLeaderboardGplay = "YOUR_GPLAY_LEADERBOARD_ID";
}

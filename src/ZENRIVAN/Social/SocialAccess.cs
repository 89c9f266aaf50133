using System;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace ZENRIVAN.Social
{
    /// <summary>
    /// Leaderboard access through the social platform; the local user is signed in first where
    /// needed.
    /// </summary>
    public class SocialAccess
    {
        public static readonly SocialAccess Instance = new SocialAccess();

        /// <summary>
        /// The callback, when given, gets whether the score was reported.
        /// </summary>
        public void ReportScore(long score, string leaderboardId, Action<bool> callback)
        {
            authenticated(success =>
            {
                if (success)
                {
                    SocialPlatformFactory.Instance.ReportScore(score, leaderboardId, callback);
                }
                else if (callback != null)
                {
                    callback(false);
                }
            });
        }

        /// <summary>
        /// The platform's own leaderboard screen opens on its default board.
        /// </summary>
        public void ShowLeaderboard(string leaderboardId)
        {
            authenticated(success =>
            {
                if (success)
                {
                    SocialPlatformFactory.Instance.ShowLeaderboardUI();
                }
            });
        }

        /// <summary>
        /// The callback gets the board's scores and the players they belong to; it is not called
        /// when sign-in fails.
        /// </summary>
        public void LoadScores(string leaderboardId, Action<IScore[], IUserProfile[]> callback)
        {
            authenticated(success =>
            {
                if (success)
                {
                    SocialPlatformFactory.Instance.LoadScores(leaderboardId, scores =>
                        SocialPlatformFactory.Instance.LoadUsers(scores.Select(s => s.userID).ToArray(),
                            users => callback(scores, users)));
                }
            });
        }

        private static void authenticated(Action<bool> then)
        {
            var user = SocialPlatformFactory.Instance.localUser;
            if (user.authenticated)
            {
                then(true);
            }
            else
            {
                user.Authenticate(then);
            }
        }
    }
}

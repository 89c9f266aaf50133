using System;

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

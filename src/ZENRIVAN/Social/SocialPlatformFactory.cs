using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace ZENRIVAN.Social
{
    /// <summary>
    /// The device's social platform (game center or play games).
    /// </summary>
    public static class SocialPlatformFactory
    {
        public static ISocialPlatform Instance
        {
            get { return UnityEngine.Social.Active; }
        }
    }
}

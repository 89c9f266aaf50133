/*
 * Wraps Unity Ads as an ad platform asset. It initializes with the iOS or Android game ID, chosen
 * by runtime platform, and with the test flag. The preload methods do nothing. Both readiness
 * checks use the same Advertisement.IsReady call with no placement. Banners are not supported.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace ZENRIVAN.Ads.AdPlatforms
{
    [CreateAssetMenu(fileName = "Unity Ads Settings", menuName = "AdPlatforms/UnityAds")]
    public class UnityAdPlatform : AbstractAdPlatform
    {
        [SerializeField]
        private string gameIdAndroid;

        [SerializeField]
        private string gameIdIOS;

        [SerializeField]
        private bool testAds;

        public override string PlatformId => "unity";

        public override bool IsInterestialLoaded => Advertisement.IsReady();

        public override bool BannersSupported => false;

        public override bool SupportsInterestials => true;

        /// <summary>
        /// Uses the same check as interstitials: IsReady with no argument, which looks at the
        /// default placement.
        /// </summary>
        public override bool IsRewardedAdLoaded => IsInterestialLoaded;

        public override bool SupportsRewardedAds => true;

        public override void Initalize()
        {
            string gameID = Application.platform == RuntimePlatform.IPhonePlayer ? gameIdIOS : gameIdAndroid;

            Advertisement.Initialize(gameID, testAds);
        }

        public override void PreloadInterestial()
        {
        }

        public override void ShowInterestial()
        {
            // Show with no placement plays the default placement.
            Advertisement.Show();
        }

        public override void ShowBanner()
        {
        }

        public override void DestroyBanner()
        {
        }

        public override void ShowRewardedAd(Action<bool> onComplete)
        {
            var options = new ShowOptions()
            {
                resultCallback = (r) => onComplete(r == ShowResult.Finished)
            };
            Advertisement.Show("rewardedVideo", options);
        }

        public override void PreloadRewardedVideo()
        {
            PreloadInterestial();
        }
    }
}

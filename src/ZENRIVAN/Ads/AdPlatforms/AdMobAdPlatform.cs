/*
 * Wraps Google Mobile Ads as an ad platform asset. It uses the iOS unit IDs when running on iPhone
 * and the Android IDs otherwise. It holds at most one banner and one interstitial object, and
 * every load request carries the configured test device list. Rewarded video goes through the
 * SDK's shared RewardBasedVideoAd instance, so its load state and reward event are shared rather
 * than kept per asset.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

namespace ZENRIVAN.Ads.AdPlatforms
{
    [CreateAssetMenu(fileName = "AdMob Settings", menuName = "AdPlatforms/AdMob")]
    public class AdMobAdPlatform : AbstractAdPlatform
    {
        [SerializeField]
        private string androidAdUnitId;
        [SerializeField]
        private string androidInterestialUnitId;
        [SerializeField]
        private string androidRewardedAdUnitId;

        private BannerView bannerView;
        private InterstitialAd interstitalAd;

        [SerializeField]
        private string iosAdUnitId;
        [SerializeField]
        private string iosInterestialUnitId;
        [SerializeField]
        private string iosRewardedAdUnitId;

        /// <summary>
        /// Unity does not serialize readonly fields, so these keep their initial values of
        /// SmartBanner and Bottom.
        /// </summary>
        [SerializeField]
        private readonly AdSize adSize = AdSize.SmartBanner;

        [SerializeField]
        private readonly AdPosition bannerAdLocation = AdPosition.Bottom;

        [SerializeField]
        private string[] testDevices;
        private EventHandler<Reward> lastOnRewardCallback;

        public override string PlatformId => "admob";

        public override bool IsInterestialLoaded => interstitalAd != null && interstitalAd.IsLoaded();

        public override bool BannersSupported => true;

        public override bool SupportsInterestials => true;

        public override bool IsRewardedAdLoaded => RewardBasedVideoAd.Instance.IsLoaded();

        public override bool SupportsRewardedAds => true;

        /// <summary>
        /// No setup happens here. Loading starts in the preload methods.
        /// </summary>
        public override void Initalize()
        {
        }

        /// <summary>
        /// Each call destroys the previous InterstitialAd and builds a new one, so the ad object in
        /// use is always the latest one loaded.
        /// </summary>
        public override void PreloadInterestial()
        {
            string adUnitId = Application.platform == RuntimePlatform.IPhonePlayer ? iosInterestialUnitId : androidInterestialUnitId;
            if (interstitalAd != null)
            {
                interstitalAd.Destroy();
            }
            interstitalAd = new InterstitialAd(adUnitId);

            interstitalAd.LoadAd(createRequest());
        }

        private AdRequest createRequest()
        {
            var request = new AdRequest.Builder().Build();
            request.TestDevices.AddRange(testDevices);
            return request;
        }

        public override void ShowInterestial()
        {
            // Requires an earlier PreloadInterestial call, which is what creates interstitalAd.
            interstitalAd.Show();
        }

        public override void ShowBanner()
        {
            string adUnitId = Application.platform == RuntimePlatform.IPhonePlayer ? iosAdUnitId : androidAdUnitId;

            // An existing banner is left as it is, so repeat calls neither reload nor re-show it.
            // DestroyBanner clears the field so that the next call builds a new one.
            if (bannerView != null) { return; }

            bannerView = new BannerView(adUnitId, adSize, bannerAdLocation);

            bannerView.LoadAd(createRequest());
            bannerView.Show();
        }

        public override void DestroyBanner()
        {
            if (bannerView == null) { return; }

            bannerView.Destroy();
            bannerView = null;
        }

        public override void ShowRewardedAd(Action<bool> onComplete)
        {
            var videoAd = RewardBasedVideoAd.Instance;
            // Only the handler from the previous call is removed, so at most one reward handler
            // from this asset stays attached to the shared instance.
            if (lastOnRewardCallback != null)
            {
                videoAd.OnAdRewarded -= lastOnRewardCallback;
            }
            // onComplete is only ever called with true, and only when the SDK reports a reward.
            EventHandler<Reward> rewardCallback = (sender, reward) =>
            {
                onComplete(true);
            };
            videoAd.OnAdRewarded += rewardCallback;
            lastOnRewardCallback = rewardCallback;

            videoAd.Show();
        }

        public override void PreloadRewardedVideo()
        {
            string adUnitId = Application.platform == RuntimePlatform.IPhonePlayer ? iosRewardedAdUnitId : androidRewardedAdUnitId;

            RewardBasedVideoAd.Instance.LoadAd(createRequest(), adUnitId);
        }
    }
}

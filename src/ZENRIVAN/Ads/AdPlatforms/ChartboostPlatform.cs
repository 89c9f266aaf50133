/*
 * Wraps the Chartboost SDK's static API as an ad platform asset and uses the default location for
 * every cache, check and show call. Banners are not supported, and their methods do nothing. Each
 * rewarded ad call attaches new handlers to four Chartboost events, replacing the previous set,
 * and turns those events into a single true or false result.
 */
using ChartboostSDK;
using System;
using UnityEngine;

namespace ZENRIVAN.Ads.AdPlatforms
{
    [CreateAssetMenu(fileName = "Chartboost Settings", menuName = "AdPlatforms/Chartboost")]
    public class ChartboostPlatform : AbstractAdPlatform
    {
        /// <summary>
        /// Each access returns CBLocation.Default, so interstitials and rewarded videos use the
        /// same location.
        /// </summary>
        private CBLocation location => CBLocation.Default;
        private Action<CBLocation> lastClickRewardCallback;
        private Action<CBLocation> lastCloseRewardCallback;
        private Action<CBLocation, int> lastCompleteRewardCallback;
        private Action<CBLocation> lastDismissRewardCallback;

        public override string PlatformId => "chartboost";

        public override bool IsInterestialLoaded => Chartboost.hasInterstitial(location);

        public override bool BannersSupported => false;

        public override bool SupportsInterestials => true;

        public override bool IsRewardedAdLoaded => Chartboost.hasRewardedVideo(location);

        public override bool SupportsRewardedAds => true;

        public override void Initalize()
        {
            Chartboost.Create();
        }

        public override void PreloadInterestial()
        {
            Chartboost.cacheInterstitial(location);
        }

        public override void ShowInterestial()
        {
            Chartboost.showInterstitial(location);
        }

        public override void ShowBanner()
        {
        }

        public override void DestroyBanner()
        {
        }

        public override void ShowRewardedAd(Action<bool> onShowedAd)
        {
            // All four handlers are assigned together, so a non-null completion handler means the
            // other three were also set and can be removed.
            if (lastCompleteRewardCallback != null)
            {
                Chartboost.didCompleteRewardedVideo -= lastCompleteRewardCallback;
                Chartboost.didClickRewardedVideo -= lastClickRewardCallback;
                Chartboost.didDismissRewardedVideo -= lastDismissRewardCallback;
                Chartboost.didCloseRewardedVideo -= lastCloseRewardCallback;
            }

            // Completion reports true; a dismiss or close before it reports false. A click earns
            // nothing. Each viewing reports once, so the close after a completion is not reported.
            bool reported = false;
            // reported is captured once per call, so a new call starts out unreported while the
            // older handlers are already detached.
            Action<bool> report = (result) =>
            {
                if (!reported)
                {
                    reported = true;
                    onShowedAd(result);
                }
            };
            Action<CBLocation, int> onComplete = (l, r) => report(true);
            Chartboost.didCompleteRewardedVideo += onComplete;
            lastCompleteRewardCallback = onComplete;

            // Clicks get an empty handler, which is tracked like the others so the next call
            // removes it.
            Action<CBLocation> onClicked = (l) => { };
            Chartboost.didClickRewardedVideo += onClicked;
            lastClickRewardCallback = onClicked;

            Action<CBLocation> onDismissed = (l) => report(false);
            Chartboost.didDismissRewardedVideo += onDismissed;
            lastDismissRewardCallback = onDismissed;

            Action<CBLocation> onClosed = (l) => report(false);
            Chartboost.didCloseRewardedVideo += onClosed;
            lastCloseRewardCallback = onClosed;

            // The handlers are in place before the show call, so events raised by this viewing
            // reach report.
            Chartboost.showRewardedVideo(location);
        }

        public override void PreloadRewardedVideo()
        {
            Chartboost.cacheRewardedVideo(location);
        }
    }
}

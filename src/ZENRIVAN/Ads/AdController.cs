using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZENRIVAN.Ads.AdPlatforms;

namespace ZENRIVAN.Ads
{
    /// <summary>
    /// Shows ads through the platform assets listed on it, which it initializes. A rewarded ad comes
    /// from the highest-priority platform that has one loaded; an interstitial from a platform drawn
    /// by its share of the priorities (priority 2 of a total 5 gives a 2/5 chance).
    /// </summary>
    public class AdController : GameObjectSingleton<AdController>
    {
        [SerializeField]
        private List<AbstractAdPlatform> availablePlatforms = new List<AbstractAdPlatform>();

        private readonly List<KeyValuePair<AbstractAdPlatform, float>> weightedPlatforms = new List<KeyValuePair<AbstractAdPlatform, float>>();
        private AbstractAdPlatform interstitialPlatform;

        public List<AbstractAdPlatform> AvailablePlatforms { get { return availablePlatforms; } }

        public bool IsRewardedAdLoaded { get { return rewardedPlatform != null; } }

        public bool IsInterestialLoaded { get { return interstitialPlatform != null && interstitialPlatform.IsInterestialLoaded; } }

        private AbstractAdPlatform rewardedPlatform
        {
            get
            {
                return availablePlatforms.Where(p => p.SupportsRewardedAds && p.IsRewardedAdLoaded)
                    .OrderByDescending(p => p.Priority).FirstOrDefault();
            }
        }

        private void Awake()
        {
            foreach (var platform in availablePlatforms)
            {
                platform.Initalize();
            }

            UpdateWeightedPlatforms();
        }

        public void UpdateWeightedPlatforms()
        {
            var platforms = availablePlatforms.Where(p => p.SupportsInterestials).ToList();
            float totalPriority = platforms.Sum(p => p.Priority);
            weightedPlatforms.Clear();
            weightedPlatforms.AddRange(platforms.Select(p => new KeyValuePair<AbstractAdPlatform, float>(p, p.Priority / totalPriority)));
        }

        /// <summary>
        /// Every platform that can show one loads a rewarded ad.
        /// </summary>
        public void PreloadRewardedVideo()
        {
            foreach (var platform in availablePlatforms.Where(p => p.SupportsRewardedAds))
            {
                platform.PreloadRewardedVideo();
            }
        }

        /// <summary>
        /// The callback gets false at once when no platform has a rewarded ad loaded.
        /// </summary>
        public void ShowRewardedAd(Action<bool> onShowedAd)
        {
            var platform = rewardedPlatform;
            if (platform == null)
            {
                onShowedAd(false);
                return;
            }

            platform.ShowRewardedAd(onShowedAd);
        }

        /// <summary>
        /// Draws the platform for the next interstitial and lets it load one.
        /// </summary>
        public void PreloadInterestial()
        {
            interstitialPlatform = null;
            var draw = UnityEngine.Random.value;
            foreach (var weighted in weightedPlatforms)
            {
                interstitialPlatform = weighted.Key;
                draw -= weighted.Value;
                if (draw < 0f)
                {
                    break;
                }
            }

            if (interstitialPlatform != null)
            {
                interstitialPlatform.PreloadInterestial();
            }
        }

        public void ShowInterestial()
        {
            interstitialPlatform.ShowInterestial();
            PreloadInterestial();
        }
    }
}

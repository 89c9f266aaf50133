/*
 * Defines what every ad network asset implements: an ID, a serialized priority, and support flags,
 * load checks and show or preload calls for interstitials, banners and rewarded ads. Priority is
 * the only concrete state. It is stored in the asset and can also be changed at runtime.
 */
using System;
using UnityEngine;

namespace ZENRIVAN.Ads.AdPlatforms
{
    public abstract class AbstractAdPlatform : ScriptableObject, IAdPlatform, IAdMethods
    {
        [SerializeField]
        private int priority;

        public abstract string PlatformId { get; }

        public int Priority { get => priority; set => priority = value; }

        public abstract bool IsInterestialLoaded { get; }

        public abstract void Initalize();

        public abstract bool SupportsInterestials { get; }

        public abstract void PreloadInterestial();

        public abstract void ShowInterestial();

        public abstract bool BannersSupported { get; }

        public abstract void ShowBanner();
        public abstract void DestroyBanner();

        public abstract void ShowRewardedAd(Action<bool> onShowedAd);
        public abstract bool IsRewardedAdLoaded { get; }
        public abstract void PreloadRewardedVideo();
        public abstract bool SupportsRewardedAds { get; }
    }
}

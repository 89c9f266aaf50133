using System;

namespace ZENRIVAN.Ads
{
    /// <summary>
    /// The ads an ad network loads and shows.
    /// </summary>
    public interface IAdMethods
    {
        bool IsInterestialLoaded { get; }
        void PreloadInterestial();
        void ShowInterestial();
        void ShowBanner();
        void DestroyBanner();
        void ShowRewardedAd(Action<bool> onShowedAd);
        bool IsRewardedAdLoaded { get; }
        void PreloadRewardedVideo();
    }
}

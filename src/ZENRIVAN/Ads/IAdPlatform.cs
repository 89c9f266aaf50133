namespace ZENRIVAN.Ads
{
    /// <summary>
    /// What an ad network is: its id, its priority and the features it supports.
    /// </summary>
    public interface IAdPlatform
    {
        string PlatformId { get; }
        int Priority { get; set; }
        void Initalize();
        bool SupportsInterestials { get; }
        bool BannersSupported { get; }
        bool SupportsRewardedAds { get; }
    }
}

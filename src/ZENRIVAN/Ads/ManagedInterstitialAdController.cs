/*
 * Decides after each game whether to show an interstitial, based on two saved counters: total
 * games played and games since the last interstitial. The gap it requires between ads starts high
 * and shrinks as more games are played, until it reaches the minimum.
 */
using UnityEngine;
using System.Linq;
using ZENRIVAN.Ads.AdPlatforms;
using ZENRIVAN.SaveX;

namespace ZENRIVAN.Ads
{
    public class ManagedInterstitialAdController : MonoBehaviour
    {
        [SerializeField]
        private int defaultGamesBetweenInterAds = 10;
        [SerializeField]
        private int minGamesBetweenInterAds = 2;
        [SerializeField]
        private int startUpsUntilMinGamesBetweenInterAds = 20;

        private void Start()
        {
            PreloadInterestial();
        }

        //store a value that persists over app restarts

        private static int NumPlayedGames
        {
            get { return SaveFactory.SaveFile.GetInt("played_games", 0); }
        }

        private static int NumGamesSinceLastFullscreenAd
        {
            get { return SaveFactory.SaveFile.GetInt("games_since_last_int_ad", 0); }
        }

        private bool ShouldShowInterestialAd
        {
            get
            {
                // balance01 falls from 1 at zero games to 0 at
                // startUpsUntilMinGamesBetweenInterAds and goes negative after that, where Max
                // holds the gap at the minimum. With the defaults and 10 games played, balance01
                // is 0.5 and the required gap is max(2, 12*0.5) = 6.
                float balance01 = 1 - ((float)NumPlayedGames / startUpsUntilMinGamesBetweenInterAds);

                return NumGamesSinceLastFullscreenAd >= Mathf.Max(minGamesBetweenInterAds,
                    (minGamesBetweenInterAds + defaultGamesBetweenInterAds) * balance01);
            }
        }

        public void ShowInterestial()
        {
            if (ShouldShowInterestialAd && AdController.Instance.IsInterestialLoaded)
            {
                AdController.Instance.ShowInterestial();
                SaveFactory.SaveFile.SetInt("games_since_last_int_ad", 0);
            }

            // This also runs after an ad is shown, so the counter that was just reset ends at 1.
            // played_games grows on every call.
            SaveFactory.SaveFile.SetInt("games_since_last_int_ad", NumGamesSinceLastFullscreenAd + 1);
            SaveFactory.SaveFile.SetInt("played_games", NumPlayedGames + 1);
        }

        public void PreloadInterestial()
        {
            AdController.Instance.PreloadInterestial();
        }
    }
}

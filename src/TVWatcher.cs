/*
 * Shows a rewarded ad and, only when the ad reports success, runs the reward, marks the round,
 * preloads the next ad, raises TVWatchingComplete and then calls the success callback.
 */
using System;
using ZENRIVAN.Ads;
using UnityEngine;

public class TVWatcher : MonoBehaviour {
    public bool WatchedTvThisRound;

    public bool IsRewardedAdAvailable {
        get {
            return AdController.Instance.IsRewardedAdLoaded;
        }
    }

    public event Action TVWatchingComplete;

    public void StartWatchTV(Action rewardAction, Action successCallback) {
        // With no ad loaded the request only triggers a preload and neither action runs, so the
        // user has to click again.
        if (!IsRewardedAdAvailable) {
            AdController.Instance.PreloadRewardedVideo();
            return;
        }

        AdController.Instance.ShowRewardedAd((result) => {
            if (!result) {
                return;
            }

            SuccesfullyWatchedTv(rewardAction);
            if (successCallback != null) {
                successCallback();
            }
        });
    }

    private void SuccesfullyWatchedTv(Action rewardAction) {
        WatchedTvThisRound = true;
        rewardAction();
        AdController.Instance.PreloadRewardedVideo();
        if (TVWatchingComplete != null) TVWatchingComplete();
    }
}

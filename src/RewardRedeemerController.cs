/*
 * Scene-scoped singleton that calls Redeem on a reward bundle first, then plays the bundle's
 * display sequence. The optional callback receives the same bundle only after that sequence
 * completes.
 */
using System;
using UnityEngine;

public class RewardRedeemerController : GameObjectSingleton<RewardRedeemerController> {
    protected override bool dontDestroyOnLoad {
        get {
            return false;
        }
    }

    RewardDisplayManager rewardDisplay;

    void Awake() {
        rewardDisplay = RewardDisplayManager.Instance;
    }

    public void RedeemBundle(RewardBundle bundle, Action<RewardBundle> callback = null) {
        bundle.Redeem();

        rewardDisplay.StartRewardSequence(bundle, () => {
            if (callback != null)
                callback(bundle);
        });
    }
}

/*
 * Plays a rewarded ad through TVWatcher and, on success, redeems a scrap reward plus an optional
 * parts reward, sized by the TV upgradable's level. The watcher buttons also poll RewardedAmount
 * for display, so what they show and what is granted come from the same calculation.
 */
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using static GameBalance;
using PS.Games.RA.Game.RewardSystem;
using UnityEngine;

public class PartsAndScrapTvWatcher : MonoBehaviour {
    [SerializeField]
    private PartsRewardType partsRewardType;
    [SerializeField]
    private ScrapRewardType scrapRewardType;
    [SerializeField]
    private Upgradable tvUpgradable;
    [SerializeField]
    private TVWatcher tvWatcher;

    public void StartWatchTV(string callerId, System.Action callback) {
        tvWatcher.StartWatchTV(() => provideReward(callerId), callback);
    }

    private void provideReward(string callerId) {
        List<RewardDefinition> rewardDefinitions = new List<RewardDefinition>();

        GameEconomyAmount rewardedAmount = RewardedAmount();
        
        // Scrap is always included; parts are added only when the computed amount is above zero.
        rewardDefinitions.Add(new RewardDefinition{ RewardType = scrapRewardType, Arguments = { Amount = rewardedAmount.Scrap } });
        
        if (rewardedAmount.Parts > 0) { 
            rewardDefinitions.Add(new RewardDefinition { RewardType = partsRewardType, Arguments = { Amount = rewardedAmount.Parts } });
        }
        
        Reward[] rewards = rewardDefinitions.Select(d => new Reward(d)).ToArray();
        RewardBundle bundle = new RewardBundle(rewards);

        GameAnalyticsHelper.ItemType = "tv_reward";
        GameAnalyticsHelper.ItemId = callerId;
        
        GameObjectSingleton<RewardRedeemerController>.Instance.RedeemBundle(bundle);
    }

    public GameEconomyAmount RewardedAmount() {
        var level = tvUpgradable.CurrentLevel;
        // Level 3 gives 15 scrap and (long)1.5 = 1 part; level 1 gives 0 parts. These numbers come
        // before FactorizedAmount is applied.
        int scrapAmount = 5 * level;
        long partsAmount = (long)(0.5f * level);
        return PrestigeGameAmountMultiplicatorFactory.Instance.FactorizedAmount(new GameEconomyAmount {
            Parts = partsAmount, Scrap = scrapAmount
        });
    }
}

/*
 * Loot for a tombstone: picks one of the configured amounts at random and passes it through the
 * prestige factory's AddAmount. It then plays feedback, logs analytics and records session stats
 * for parts and scrap separately.
 */
using static GameBalance;
using GameAnalyticsSDK;
using UnityEngine;

public class TombstoneReward : AbstractCurrencyLoot {

    [SerializeField]
    private GameEconomyAmount[] currencyAmounts;

    protected override void lootImpl() {
        GameEconomyAmount loot = PrestigeGameAmountMultiplicatorFactory.Instance.AddAmount(
            currencyAmounts[Random.Range(0, currencyAmounts.Length)]);

        lootAnimation();
        float startDelay = 0;
        if (loot.Parts > 0) {
            PartsWorldSpaceFeedback.Instance.ShowPointsEmission(transform.position, loot.Parts, 0, null);
            // Scrap feedback starts 0.25 s later, but only when parts feedback was shown first.
            startDelay = 0.25f;
            GameAnalyticsHelper.Resource(GAResourceFlowType.Source, "parts", loot.Parts, "maploot", "tombstone");
            GameSessionStatsFactory.Instance.AddLootedParts(loot.Parts);
        }
        if (loot.Scrap > 0) {
            ScrapWorldSpaceFeedback.Instance.ShowPointsEmission(transform.position, loot.Scrap, startDelay, null);
            GameAnalyticsHelper.Resource(GAResourceFlowType.Source, "scrap", loot.Scrap, "maploot", "tombstone");
            GameSessionStatsFactory.Instance.AddLootedScrap(loot.Scrap);
        }
    }
    
}

/*
 * Shows found scrap against the scrap available in the round, taken from a CurrencyLooter and
 * refreshed on its LootInformationUpdated event, with an optional shake.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;

public sealed class FoundScrapOverview : MonoBehaviour
{
    IScrapLootStats lootStats;
    Text text;
    [SerializeField] bool doAnimate = false;


    void Start()
    {
        lootStats = Object.FindObjectOfType<CurrencyLooter>();
        text = GetComponent<Text>();
        // With no looter in the scene, there is no subscription and the text stays as it is.
        if (lootStats == null)
        {
            return;
        }
       lootStats.LootInformationUpdated += LootStatsUpdated;
       LootStatsUpdated();
    }

    void LootStatsUpdated()
    {
        text.text = lootStats.AlreadyFoundScrap + " / " + lootStats.ScrapAvailableInRound;
        if (doAnimate)
        {
            // Killing the shake and resetting the scale stops repeated updates from compounding
            // the scale.
            text.transform.DOKill();
            text.transform.localScale = Vector3.one;
            text.transform.DOShakeScale(0.5f, 0.2f, 10);
        }
    }
}

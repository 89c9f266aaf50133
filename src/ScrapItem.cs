/*
 * Currency pickup that doubles parts while the daily boost is on and then applies the prestige
 * multiplier. For each currency that is above zero, it shows world-space feedback, sends an
 * analytics source event and adds the amount to the session stats.
 */
using UnityEngine;

public class ScrapItem : AbstractCurrencyLoot
{
	[SerializeField]
	private GameBalance.GameEconomyAmount currencyAmount;

	public GameBalance.GameEconomyAmount CurrencyAmount { get { return currencyAmount; } set { currencyAmount = value; } }

	protected override void lootImpl()
	{
		var originalLoot = CurrencyAmount;
		// For example, 5 parts with the boost active become 10 before the prestige multiplier is
		// applied.
		if(DailyPartBoost.BoostActivated)
		{
			originalLoot.Parts *= 2;
		}
		GameBalance.GameEconomyAmount amount = PrestigeGameAmountMultiplicatorFactory.Instance.AddAmount(originalLoot);

		lootAnimation();
		float scrapDelay = 0;
		if (amount.Parts > 0)
		{
			PartsWorldSpaceFeedback.Instance.ShowPointsEmission(myTransform.position, amount.Parts);
			// When parts were shown, scrap feedback gets a delay of 0.25 so the two emissions are
			// staggered.
			scrapDelay = 0.25f;
			GameAnalyticsHelper.Resource(GameAnalyticsSDK.GAResourceFlowType.Source, "parts", amount.Parts, "maploot", "partsitem");
			GameSessionStatsFactory.Instance.AddLootedParts(amount.Parts);
		}
		if (amount.Scrap > 0)
		{
			ScrapWorldSpaceFeedback.Instance.ShowPointsEmission(myTransform.position, amount.Scrap, scrapDelay);
			GameAnalyticsHelper.Resource(GameAnalyticsSDK.GAResourceFlowType.Source, "scrap", amount.Scrap, "maploot", "scrapitem");
			GameSessionStatsFactory.Instance.AddLootedScrap(amount.Scrap);
		}
	}
}

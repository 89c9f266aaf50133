/*
 * Checks that balances change, show in their texts, and survive a new run through the save file.
 * The test sets up a parts giver and the texts that mirror balances, listens to the parts balance,
 * then gives parts, adds crowbars, upgrades prestige, adds scrap, saves and starts over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZENRIVAN.SaveX;

// Job 9: balances, their texts, kept in the save file.
public class BalanceTests : Part1Scene
{
	[Fact]
	public void AmountsAddShowAndAreKept()
	{
		var give = Live<GiveParts>("amount", 1500);
		Text part = Live<Text>(), scrap = Live<Text>(), capacity = Live<Text>(), crowbars = Live<Text>();
		Live<TokenCostText>("costProvider", PrestigeManager.Instance, "partText", part, "scrapText", scrap);
		Live<CrateOverViewTopBar>("capacityText", capacity, "remainingCrowbarText", crowbars);
		var changes = new List<float>();
		Parts.BalanceChanged += changes.Add;
		Host.Frame();
		// Initial texts: part cost 1000, scrap cost 0, capacity 2, no crowbars.
		Assert.Equal(("1000", "0", "2", "0"), (part.text, scrap.text, capacity.text, crowbars.text));

		give.GivePartsToPlayer();
		give.GivePartsToPlayer();
		// Each event carries the new total, not the change: 1500, then 3000.
		Assert.Equal(new[] { 1500f, 3000f }, changes);
		GameBalance.Instance.CrowbarBalance.AddAmount(2);
		Assert.Equal("2", crowbars.text);
		// The upgrade spends 1000 of the 3000 parts, which leaves 2000; after 0.6 s the part cost
		// text also reads 2000.
		PrestigeManager.Instance.TryUpgrade();
		Host.RunFor(0.6f);
		Assert.Equal("2000", part.text);
		Scrap.AddAmount(7.5f);
		// Saved before NewRun, so the final amounts can only come from the save file.
		SaveFactory.SaveFile.Save();
		NewRun();
		Assert.Equal((2000f, 7.5f, 2f), (Parts.Amount, Scrap.Amount, GameBalance.Instance.CrowbarBalance.Amount));
	}
}

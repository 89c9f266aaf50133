using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZENRIVAN.SaveX;

/// <summary>Job 9: balances, their texts and their reports.</summary>
public class BalanceTests : Part1Scene
{
	[Fact]
	public void AmountsAddRaiseChangesShowInTextsAndAreKept()
	{
		GameObject give = Off("Give", typeof(GiveParts));
		Set(give.GetComponent<GiveParts>(), "amount", 1500);
		give.SetActive(true);
		Text part = Comp<Text>(), scrap = Comp<Text>(), capacity = Comp<Text>(), crowbars = Comp<Text>();
		GameObject cost = Off("Cost", typeof(TokenCostText));
		Set(Set(Set(cost.GetComponent<TokenCostText>(), "costProvider", PrestigeManager.Instance), "partText", part), "scrapText", scrap);
		cost.SetActive(true);
		GameObject bar = Off("Bar", typeof(CrateOverViewTopBar));
		Set(Set(bar.GetComponent<CrateOverViewTopBar>(), "capacityText", capacity), "remainingCrowbarText", crowbars);
		bar.SetActive(true);
		var changes = new List<float>();
		Parts.BalanceChanged += changes.Add;
		Host.Frame();
		Assert.Equal(("1000", "0", "2", "0"), (part.text, scrap.text, capacity.text, crowbars.text));

		give.GetComponent<GiveParts>().GivePartsToPlayer();
		give.GetComponent<GiveParts>().GivePartsToPlayer();
		Assert.Equal(new[] { 1500f, 3000f }, changes);
		GameBalance.Instance.CrowbarBalance.AddAmount(2);
		Assert.Equal("2", crowbars.text);
		PrestigeManager.Instance.TryUpgrade();
		Host.RunFor(0.6f);
		Assert.Equal("2000", part.text);

		Scrap.AddAmount(7.5f);
		SaveFactory.SaveFile.Save();
		NewRun();
		Assert.Equal((2000f, 7.5f, 2f), (Parts.Amount, Scrap.Amount, GameBalance.Instance.CrowbarBalance.Amount));
	}
}

/*
 * Checks looting by click: a click on loot takes it instead of reaching the tool, and a blocked
 * layer stops the tool. Prestige and the daily boost scale parts, each loot kind pays its own
 * reward, and floating amount texts appear and fade. Each test builds a loot scene, places items,
 * clicks at world positions and compares balances and points before and after.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZENRIVAN.Games.RA.Game.CrateSystem;

// Job 8: looting by click, hints, the loot kinds and their spawners.
public class LootingTests : Part1Scene
{
	[Fact]
	public void ClickLootsOrFiresTheTool()
	{
		RAGameManager gm = Game();
		CurrencyLooter looter = LootScene(new Vector3(2, 2), gm);
		Text found = Make("Found", typeof(Text), typeof(FoundScrapOverview)).GetComponent<Text>();
		GameObject building = Make("Building", typeof(CircleCollider2D));
		// Layer 11 matches the tool's blocking mask 1 << 11, so a click on the building must not
		// fire the tool.
		building.layer = 11;
		building.transform.position = new Vector3(-3, -1);
		GameObject tool = Off("Tool", typeof(ClickerUsable), typeof(LayerPositionValidator));
		var clicks = new List<Vector3>();
		Set(tool.GetComponent<ClickerUsable>(), "positionValidatorProvider", Set(tool.GetComponent<LayerPositionValidator>(), "blockingLayers", (LayerMask)(1 << 11)));
		Get<Vector3UnityEvent>(tool.GetComponent<ClickerUsable>(), "eventOnMousePosition").AddListener(clicks.Add);
		tool.SetActive(true);
		int starts = 0;
		looter.StartingLootingCurrency += () => starts++;
		Host.Frame();
		gm.StartNextWave();
		Live<HintGenerator>("hintArrow", Host.CreatePrefab("Hint")).AddHintArrowToEverything();
		// Starting the wave puts a hint arrow on each of the 8 scrap items.
		Assert.Equal(8, System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "Hint(Clone)" && t.parent.GetComponent<ScrapItem>()).Length);
		Assert.Equal("0 / 8", found.text);
		float scrap = Scrap.Amount;
		long points = GameSessionStatsFactory.Instance.Points;

		// A lone item: the click that loots it must not reach the tool either.
		ScrapAt(new Vector3(5, 3));
		Click(new Vector3(5, 3));
		Assert.Equal(("1 / 8", scrap + 1, points + 1, 1, 0), (found.text, Scrap.Amount, GameSessionStatsFactory.Instance.Points, starts, clicks.Count));
		// The building blocks this click, so only the click at (3, -1) reaches the tool, once, at
		// that spot.
		Click(new Vector3(-3, -1));
		Click(new Vector3(3, -1));
		Assert.Equal(0f, Vector3.Distance(new Vector3(3, -1), Assert.Single(clicks)), 4);
		// Neither click looted anything or started another looting.
		Assert.Equal((scrap + 1, 1), (Scrap.Amount, starts));
	}

	// The daily boost doubles parts, then each prestige level above 1 adds half: 3 parts at level 2 with the
	// boost give 9; a part counts 10 points, scrap 1. The amounts rise over the loot.
	[Fact]
	public void BoostAndPrestigeMultiplyParts()
	{
		LootScene(new Vector3(50, 50));
		Parts.AddAmount(1000);
		// 1000 parts pay for the upgrade to level 2.
		Assert.True(PrestigeManager.Instance.TryUpgrade());
		DailyPartBoost.BoostActivated = true;
		ScrapAt(new Vector3(1, 1), 2, 3);
		float parts = Parts.Amount, scrap = Scrap.Amount;
		long points = GameSessionStatsFactory.Instance.Points;
		Click(new Vector3(1, 1));
		// 9 parts × 10 + 3 scrap × 1 = 93 points.
		Assert.Equal((parts + 9, scrap + 3, points + 93), (Parts.Amount, Scrap.Amount, GameSessionStatsFactory.Instance.Points));
		Assert.Contains(GameAnalyticsSDK.GameAnalytics.ResourceEvents, e => e.currency == "parts" && e.amount == 9);
		Host.RunFor(0.5f);
		// 0.5 s after the loot, the floating texts read +9 and +3; 1 s later they are gone.
		Assert.Equal(new[] { "+9", "+3" }, System.Array.ConvertAll(Object.FindObjectsOfType<Text>(), t => t.text));
		Host.RunFor(1f);
		Assert.Empty(Object.FindObjectsOfType<Text>());
	}

	[Fact]
	public void EachLootKindGivesItsOwn()
	{
		LootScene(new Vector3(50, 50));
		LootCrateType crateType = ScriptableObject.CreateInstance<LootCrateType>();
		Live<LootCrateManager>("crateTypes", new[] { crateType });
		var crowbar = Prefab("Crowbar", LootLayer, typeof(CircleCollider2D), typeof(CrowbarLoot)).GetComponent<CrowbarLoot>();
		// The tombstone pays 2 parts and 3 scrap.
		Set(Loot<TombstoneReward>(new Vector3(-2, 0)), "currencyAmounts", new[] { new GameBalance.GameEconomyAmount { Parts = 2, Scrap = 3 } }).gameObject.SetActive(true);
		Set(Loot<SearchableContainer>(new Vector3(2, 0)), "possibleContents", new AbstractCurrencyLoot[] { crowbar }).gameObject.SetActive(true);
		float parts = Parts.Amount, scrap = Scrap.Amount;
		Click(new Vector3(-2, 0));
		Click(new Vector3(2, 0));
		// After two clicks on the container, the crowbar it holds has raised the crowbar balance
		// to 1.
		Click(new Vector3(2, 0));
		Assert.Equal((parts + 2, scrap + 3, 1f), (Parts.Amount, Scrap.Amount, GameBalance.Instance.CrowbarBalance.Amount));
		Set(Loot<LootCrateWorldObject>(new Vector3(0, 3)), "crateType", crateType).gameObject.SetActive(true);
		Click(new Vector3(0, 3));
		// The crate in the world becomes a single locked crate in the manager.
		Assert.True(Assert.Single(LootCrateManager.FindInstance().LootCrates).IsLocked);
	}
}

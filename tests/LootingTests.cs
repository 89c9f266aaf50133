using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using ZENRIVAN.Games.RA.Game.CrateSystem;

/// <summary>Job 8: looting by click, the loot kinds and their spawners.</summary>
public class LootingTests : Part1Scene
{
	class RightHalfOnly : MonoBehaviour, IPositionValidator
	{
		public bool ValidPosition(Vector3 position) => position.x > 0;
	}

	[Fact]
	public void ClickOnLootCreditsAndCountsClicksElsewhereFireTheTool()
	{
		RAGameManager gm = Game();
		CurrencyLooter looter = LootScene(new Vector3(2, 2), gm);
		Text found = Make("Found", typeof(Text), typeof(FoundScrapOverview)).GetComponent<Text>();
		GameObject tool = Off("Tool", typeof(ClickerUsable), typeof(RightHalfOnly));
		var clicks = new List<Vector3>();
		var clicked = new Vector3UnityEvent();
		clicked.AddListener(clicks.Add);
		Set(Set(tool.GetComponent<ClickerUsable>(), "eventOnMousePosition", clicked), "positionValidatorProvider", tool.GetComponent<RightHalfOnly>());
		tool.SetActive(true);
		int starts = 0;
		looter.StartingLootingCurrency += () => starts++;
		Host.Frame();
		gm.StartNextWave();
		Assert.Equal("0 / 8", found.text);
		float scrap = Scrap.Amount;
		long points = GameSessionStatsFactory.Instance.Points;

		Click(new Vector3(2, 2));
		Assert.Equal("1 / 8", found.text);
		Assert.Equal(scrap + 1, Scrap.Amount);
		Assert.Equal(points + 1, GameSessionStatsFactory.Instance.Points);
		Assert.Equal(1, starts);
		Assert.Empty(clicks);
		Click(new Vector3(-3, -1));
		Click(new Vector3(3, -1));
		Assert.Equal(0f, Vector3.Distance(new Vector3(3, -1), Assert.Single(clicks)), 4);
		Assert.Equal(scrap + 1, Scrap.Amount);
		Assert.Equal(1, starts);
	}

	/// <summary>The daily boost doubles parts, then each prestige level above 1 adds half: 3 parts at
	/// level 2 with the boost give 9; a part counts 10 points, scrap 1.</summary>
	[Fact]
	public void DailyBoostAndPrestigeMultiplyLootedParts()
	{
		LootScene(new Vector3(50, 50));
		Parts.AddAmount(1000);
		Assert.True(PrestigeManager.Instance.TryUpgrade());
		DailyPartBoost.BoostActivated = true;
		var item = Loot<ScrapItem>(new Vector3(1, 1));
		item.CurrencyAmount = new GameBalance.GameEconomyAmount { Parts = 3, Scrap = 2 };
		item.gameObject.SetActive(true);
		float parts = Parts.Amount, scrap = Scrap.Amount;
		long points = GameSessionStatsFactory.Instance.Points;
		Click(new Vector3(1, 1));
		Assert.Equal((parts + 9, scrap + 3), (Parts.Amount, Scrap.Amount));
		Assert.Equal(points + 93, GameSessionStatsFactory.Instance.Points);
		Assert.Contains(GameAnalyticsSDK.GameAnalytics.ResourceEvents, e => e.currency == "parts" && e.amount == 9);
		Host.RunFor(0.5f);
		Assert.Equal(new[] { "+9", "+3" }, System.Array.ConvertAll(Object.FindObjectsOfType<Text>(), t => t.text));
		Host.RunFor(1f);
		Assert.Empty(Object.FindObjectsOfType<Text>());
	}

	[Fact]
	public void EachLootKindGivesItsOwn()
	{
		RAGameManager gm = Game();
		LootScene(new Vector3(50, 50), gm);
		LootCrateType crateType = ScriptableObject.CreateInstance<LootCrateType>();
		crateType.name = "wooden";
		Set(Comp<LootCrateManager>(), "crateTypes", new[] { crateType });
		GameObject cratePrefab = Prefab("Crate", LootLayer, typeof(CircleCollider2D), typeof(LootCrateWorldObject));
		Set(cratePrefab.GetComponent<LootCrateWorldObject>(), "crateType", crateType);
		GameObject crowbarPrefab = Prefab("Crowbar", LootLayer, typeof(CircleCollider2D), typeof(CrowbarLoot));
		var tomb = Loot<TombstoneReward>(new Vector3(-2, 0));
		Set(tomb, "currencyAmounts", new[] { new GameBalance.GameEconomyAmount { Parts = 2, Scrap = 3 } }).gameObject.SetActive(true);
		var locker = Loot<SearchableContainer>(new Vector3(2, 0));
		Set(locker, "possibleContents", new AbstractCurrencyLoot[] { crowbarPrefab.GetComponent<CrowbarLoot>() }).gameObject.SetActive(true);
		float parts = Parts.Amount, scrap = Scrap.Amount, crowbars = GameBalance.Instance.CrowbarBalance.Amount;

		Click(new Vector3(-2, 0));
		Assert.Equal((parts + 2, scrap + 3), (Parts.Amount, Scrap.Amount));
		Click(new Vector3(2, 0));
		Click(new Vector3(2, 0));
		Assert.Equal(crowbars + 1, GameBalance.Instance.CrowbarBalance.Amount);

		// Bonus loot: a crate allowed for the wave, the skin crate and a crowbar, on the spawners' points.
		GameObject crates = Off("Crates", typeof(CrateItemSpawner), typeof(CrowbarItemSpawner), typeof(BonusSpawns));
		Transform point = Make("Point").transform;
		point.position = new Vector3(0, 3);
		var late = new CrateItemSpawner.CrateFromWave { fromWave = 5, cratePrefab = null };
		var early = new CrateItemSpawner.CrateFromWave { fromWave = 1, cratePrefab = cratePrefab.GetComponent<LootCrateWorldObject>() };
		Set(Set(Set(crates.GetComponent<CrateItemSpawner>(), "crates", new[] { late, early }), "skinCratePrefab", cratePrefab.GetComponent<LootCrateWorldObject>()), "spawnPoints", new[] { point });
		Set(Set(crates.GetComponent<CrowbarItemSpawner>(), "crowbarPrefab", crowbarPrefab.GetComponent<CrowbarLoot>()), "spawnPoints", new[] { point });
		crates.SetActive(true);
		gm.StartNextWave();
		crates.GetComponent<BonusSpawns>().SpawnBonusLoot();
		Assert.Equal(2, Object.FindObjectsOfType<LootCrateWorldObject>().Length);
		Assert.Single(Object.FindObjectsOfType<CrowbarLoot>());
		Click(new Vector3(0, 3));
		Assert.Single(LootCrateManager.FindInstance().LootCrates);
		Assert.True(LootCrateManager.FindInstance().LootCrates[0].IsLocked);
	}

	[Fact]
	public void HintsGoOnLoot()
	{
		GameObject hint = Host.CreatePrefab("Hint"), special = Host.CreatePrefab("Special");
		GameObject go = Off("Hints", typeof(HintGenerator));
		Set(Set(go.GetComponent<HintGenerator>(), "hintArrow", hint), "specialHintArrow", special);
		go.SetActive(true);
		var scrap = Loot<ScrapItem>(new Vector3(1, 1));
		var crowbar = Loot<CrowbarLoot>(new Vector3(2, 1));
		scrap.gameObject.SetActive(true);
		crowbar.gameObject.SetActive(true);
		go.GetComponent<HintGenerator>().AddHintToLoot(scrap);
		go.GetComponent<HintGenerator>().AddHintToLoot(crowbar);
		Assert.Equal(scrap.transform, GameObject.Find("Hint(Clone)").transform.parent);
		Assert.Equal(crowbar.transform.position, GameObject.Find("Special(Clone)").transform.position);
	}
}

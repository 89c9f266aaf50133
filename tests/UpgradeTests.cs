/*
 * Checks Upgradable buildings: the unlock price, the level cost formula, the level cap and
 * spending Parts. It also checks the UpgradePanel texts and stamps after a click on the building,
 * the ShopHint, GenericUpgrader events at a given level and an analytics resource event. Finally
 * the saved level is loaded through UpgradePersistency after Host.Reset and NewRun. Building
 * returns the building unactivated, with any extra components, so the caller can configure them
 * before SetActive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// Job 10: upgrades - cost, purchase, panel, hint, persistence and level events.
public class UpgradeTests : Part1Scene
{
	static Upgradable Building(string id, int maxLevel, float unlockCost = 0f, params System.Type[] more)
	{
		GameObject go = Off(id, typeof(CircleCollider2D), typeof(Upgradable));
		foreach (System.Type t in more) go.AddComponent(t);
		// The unlockCost argument is stored as baseCategoryUnlockCost.
		return With(go.GetComponent<Upgradable>(), "id", id, "maxLevel", maxLevel, "baseCategoryUnlockCost", unlockCost);
	}

	static UpgradePanel Panel()
	{
		GameObject go = Off("Panel", typeof(UpgradePanel));
		var p = go.GetComponent<UpgradePanel>();
		// Each named panel field gets its own fresh Text or GameObject, so the checks can read
		// each one back by field name.
		foreach (string f in "costText currentLevelText nextlevelText nameText description".Split()) Set(p, f, Live<Text>());
		foreach (string f in "levelHolder maxHolder unlockHolder nameHolder descriptionHolder priceHolder defaultPanel".Split()) Set(p, f, Make(f));
		With(p, "upgradeButton", Live<Button>(), "animator", Live<Animator>(), "lockImage", Live<Image>());
		go.SetActive(true);
		return p;
	}

	[Fact]
	public void PanelPurchaseAndSavedLevel()
	{
		Upgradable u = Building("base", 3, 0f, typeof(UpgradeDescriptions), typeof(GenericUpgrader));
		u.transform.position = new Vector3(2, 1);
		Set(u.GetComponent<UpgradeDescriptions>(), "descriptions", new[] { new UpgradeDescriptions.DescriptionForLevel { level = 2, description = "upgradable/base/description" } });
		var reached = new List<int>();
		var atTwo = new UnityEvent();
		atTwo.AddListener(() => reached.Add(u.CurrentLevel));
		With(u.GetComponent<GenericUpgrader>(), "upgradable", u, "usableProgression", new[] { new GenericUpgrader.UsableProgression { upgradeLevel = 2, upgradeEvent = atTwo } });
		// Activated only after the descriptions and the upgrader are set.
		u.gameObject.SetActive(true);
		Live<UpgradePersistency>();
		UpgradePanel p = Panel();
		string text(string field) => Get<Text>(p, field).text;
		bool on(string field) => Get<GameObject>(p, field).activeSelf;
		var button = Get<Button>(p, "upgradeButton");
		GameObject hint = Make("Hint", typeof(ShopHint));
		Live<BaseUpgrader>("upgradePanel", p);
		Host.RunFor(0.6f);
		Assert.False(hint.activeSelf);

		Click(new Vector3(2, 1));
		// Clicking at the building's position (2, 1) opens the panel at level 1, with level 2 next
		// at a cost of 2 = ceil(2 * 1 * 1.5^0).
		Assert.Equal(("Base", "1", "2", "2", true), (text("nameText"), text("currentLevelText"), text("nextlevelText"), text("costText"), on("levelHolder")));
		Assert.StartsWith("From level 2", text("description"));
		// With no parts the purchase fails: the NoStamp flag is set, the hint appears and the
		// level stays at 1.
		button.onClick.Invoke();
		Assert.Equal((true, true, 1), (Get<Animator>(p, "animator").GetBool("NoStamp"), hint.activeSelf, u.CurrentLevel));
		Parts.AddAmount(10);
		button.onClick.Invoke();
		// 10 parts minus the cost of 2 leave 8, and the next level now costs ceil(2 * 2 * 1.5^1) =
		// 6.
		Assert.Equal((2, 8f, "6", true), (u.CurrentLevel, Parts.Amount, text("costText"), Get<Animator>(p, "animator").GetBool("YesStamp")));
		Assert.Equal(new[] { 2 }, reached);
		Assert.Contains(GameAnalyticsSDK.GameAnalytics.ResourceEvents, e => e.currency == "parts" && e.amount == 2 && e.itemId == "base");
		Parts.AddAmount(4);
		button.onClick.Invoke();
		// The 12 parts cover the 6, so the building reaches level 3, its maximum; the max holder
		// shows and the button is hidden.
		Assert.Equal((3, true, false), (u.CurrentLevel, on("maxHolder"), button.gameObject.activeSelf));

		// The next start loads the saved level.
		Host.Reset();
		// The rebuilt building is given no level, so level 3 can only come from what
		// UpgradePersistency saved.
		NewRun();
		Upgradable again = Building("base", 3);
		again.gameObject.SetActive(true);
		Live<UpgradePersistency>();
		var gui = Live<UpgradeGUI>("upgradePanel", p = Panel());
		Host.Frame();
		gui.ShowUpgradePanel(again);
		Host.RunFor(0.6f);
		Assert.Equal((3, true), (again.CurrentLevel, on("maxHolder")));
	}

	// A locked building costs its unlock price first; then ceil(base * L * (1.5 * f)^(L-1)), e.g. base 2, f 1,
	// level 3: 14. Levels stop at the maximum.
	[Fact]
	public void CostUnlockAndMaxRules()
	{
		Upgradable u = Building("forge", 4, 4.2f);
		u.gameObject.SetActive(true);
		// The unlock price of 4.2 shows as a next cost of 5, so 4.9 parts are refused and 5 are
		// accepted.
		Assert.Equal((0, false, 5f), (u.CurrentLevel, u.IsUnlocked, u.NextLevelCost));
		Parts.AddAmount(4.9f);
		Assert.False(u.TryUpgrade());
		Parts.AddAmount(0.1f);
		Assert.True(u.TryUpgrade());
		Assert.Equal((1, true, 2f, 0f), (u.CurrentLevel, u.IsUnlocked, u.NextLevelCost, Parts.Amount));
		u.SetUpgradeLevel(3);
		Assert.Equal(14f, u.NextLevelCost);
		u.SetUpgradeLevel(9);
		Parts.AddAmount(1000);
		// Level 9 is held at the maximum of 4, and an upgrade past it fails without spending
		// anything.
		Assert.Equal((4, false, 1000f), (u.CurrentLevel, u.TryUpgrade(), Parts.Amount));
	}
}

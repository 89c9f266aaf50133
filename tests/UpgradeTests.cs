using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 10: upgrades - cost, purchase, panel, hint, persistence and level events.</summary>
public class UpgradeTests : Part1Scene
{
	static Upgradable Building(string id, int maxLevel, float unlockCost = 0f, params System.Type[] more)
	{
		GameObject go = Off(id, new[] { typeof(CircleCollider2D), typeof(Upgradable) });
		foreach (System.Type t in more) go.AddComponent(t);
		var u = Set(Set(Set(go.GetComponent<Upgradable>(), "id", id), "maxLevel", maxLevel), "baseCategoryUnlockCost", unlockCost);
		Set(u, "meta", ScriptableObject.CreateInstance<UpgradableMeta>());
		return u;
	}

	class Panel
	{
		public UpgradePanel panel;
		public Text cost, level, next, name, description;
		public GameObject levelHolder, maxHolder, unlockHolder;
		public Button button;
		public Animator animator;
	}

	static Panel UpgradePanel()
	{
		GameObject go = Off("Panel", typeof(UpgradePanel));
		var p = new Panel { panel = go.GetComponent<UpgradePanel>(), cost = Label(), level = Label(), next = Label(), name = Label(), description = Label(),
			levelHolder = Make("Level"), maxHolder = Make("Max"), unlockHolder = Make("Unlock"), button = Comp<Button>(), animator = Comp<Animator>() };
		foreach (var (field, value) in new (string, object)[] { ("costText", p.cost), ("currentLevelText", p.level), ("nextlevelText", p.next),
			("nameText", p.name), ("description", p.description), ("levelHolder", p.levelHolder), ("maxHolder", p.maxHolder), ("unlockHolder", p.unlockHolder),
			("upgradeButton", p.button), ("animator", p.animator), ("nameHolder", Make("Name")), ("descriptionHolder", Make("Descr")),
			("priceHolder", Make("Price")), ("lockImage", Comp<Image>()), ("defaultPanel", Make("Default")) })
			Set(p.panel, field, value);
		go.SetActive(true);
		return p;
	}

	[Fact]
	public void ClickedBuildingShowsItsPanelAPurchaseSpendsPartsAndLevelsAreKept()
	{
		Upgradable u = Building("base", 3, 0f, typeof(UpgradeDescriptions), typeof(GenericUpgrader), typeof(UpgradeRepresentation));
		u.transform.position = new Vector3(2, 1);
		Set(u.GetComponent<UpgradeDescriptions>(), "descriptions", new[] { new UpgradeDescriptions.DescriptionForLevel { level = 2, description = "upgradable/base/description" } });
		var reached = new List<int>();
		var atTwo = new UnityEvent();
		atTwo.AddListener(() => reached.Add(u.CurrentLevel));
		Set(Set(u.GetComponent<GenericUpgrader>(), "upgradable", u), "usableProgression", new[] { new GenericUpgrader.UsableProgression { upgradeLevel = 2, upgradeEvent = atTwo } });
		GameObject small = Host.CreatePrefab("Small"), big = Host.CreatePrefab("Big");
		Set(Set(Set(u.GetComponent<UpgradeRepresentation>(), "upgradable", u), "boundSpecifier", Comp<SpriteRenderer>()), "representations", new[] {
			new UpgradeRepresentation.RepresentationPrefabStart { RepresentationPrefab = small, StartUpgradeLevel = 1 },
			new UpgradeRepresentation.RepresentationPrefabStart { RepresentationPrefab = big, StartUpgradeLevel = 3 } });
		u.gameObject.SetActive(true);
		Comp<UpgradePersistency>();
		Panel p = UpgradePanel();
		GameObject hint = Make("Hint", typeof(ShopHint));
		GameObject clicker = Off("Clicker", typeof(BaseUpgrader));
		Set(clicker.GetComponent<BaseUpgrader>(), "upgradePanel", p.panel);
		clicker.SetActive(true);
		Host.RunFor(0.6f);
		Assert.False(hint.activeSelf);
		Assert.NotNull(GameObject.Find("Small(Clone)"));

		Click(new Vector3(2, 1));
		Assert.Equal(("Base", "1", "2", "2"), (p.name.text, p.level.text, p.next.text, p.cost.text));
		Assert.StartsWith("From level 2", p.description.text);
		Assert.True(p.levelHolder.activeSelf);
		p.button.onClick.Invoke();
		Assert.True(p.animator.GetBool("NoStamp"));
		Assert.True(hint.activeSelf);
		Assert.Equal(1, u.CurrentLevel);

		Parts.AddAmount(10);
		p.button.onClick.Invoke();
		Assert.Equal((2, 8f, "6"), (u.CurrentLevel, Parts.Amount, p.cost.text));
		Assert.True(p.animator.GetBool("YesStamp"));
		Assert.Equal(new[] { 2 }, reached);
		Assert.Contains(GameAnalyticsSDK.GameAnalytics.ResourceEvents, e => e.currency == "parts" && e.amount == 2 && e.itemId == "base");
		Parts.AddAmount(4);
		p.button.onClick.Invoke();
		Assert.Equal(3, u.CurrentLevel);
		Assert.True(p.maxHolder.activeSelf);
		Assert.False(p.button.gameObject.activeSelf);
		Host.RunFor(1.1f);
		Assert.Null(GameObject.Find("Small(Clone)"));
		Assert.NotNull(GameObject.Find("Big(Clone)"));
		Assert.NotEmpty(AstarPath.active.updatedBounds);

		// The next start: the saved level is loaded, and the GUI shows it after its screen tween.
		Host.Reset();
		NewRun();
		Upgradable again = Building("base", 3);
		again.gameObject.SetActive(true);
		Comp<UpgradePersistency>();
		Panel p2 = UpgradePanel();
		GameObject gui = Off("GUI", typeof(UpgradeGUI));
		Set(gui.GetComponent<UpgradeGUI>(), "upgradePanel", p2.panel);
		gui.SetActive(true);
		Host.Frame();
		Assert.Equal(3, again.CurrentLevel);
		gui.GetComponent<UpgradeGUI>().ShowUpgradePanel(again);
		Host.RunFor(0.6f);
		Assert.True(p2.maxHolder.activeSelf);
	}

	/// <summary>A locked building costs its unlock price first; then ceil(base * L * (1.5 * f)^(L-1)), e.g. base 2,
	/// f 1, level 3: 14. Levels stop at the maximum.</summary>
	[Fact]
	public void CostUnlockAndMaxRules()
	{
		Upgradable u = Building("forge", 4, 4.2f);
		u.gameObject.SetActive(true);
		Assert.Equal((0, false, 5f), (u.CurrentLevel, u.IsUnlocked, u.NextLevelCost));
		Parts.AddAmount(4.9f);
		Assert.False(u.TryUpgrade());
		Parts.AddAmount(0.1f);
		Assert.True(u.TryUpgrade());
		Assert.Equal((1, true, 2f, 0f), (u.CurrentLevel, u.IsUnlocked, u.NextLevelCost, Parts.Amount));
		u.SetUpgradeLevel(3);
		Assert.Equal(14f, u.NextLevelCost);
		u.SetUpgradeLevel(9);
		Assert.Equal(4, u.CurrentLevel);
		Parts.AddAmount(1000);
		Assert.False(u.TryUpgrade());
		Assert.Equal(1000f, Parts.Amount);
	}

	[Fact]
	public void CategoryButtonLightsUpWhenAffordable()
	{
		Upgradable u = Building("tv", 2);
		u.gameObject.SetActive(true);
		GameObject go = Off("Category", typeof(UpgradeCategoryButton));
		Image background = Comp<Image>();
		Set(Set(Set(Set(go.GetComponent<UpgradeCategoryButton>(), "icon", Comp<Image>()), "background", background), "toggle", Comp<Toggle>()), "upgradePossibleColor", Color.green);
		go.SetActive(true);
		go.GetComponent<UpgradeCategoryButton>().Setup(u);
		Assert.Equal(Color.white, background.color);
		Parts.AddAmount(2);
		Assert.Equal(Color.green, background.color);
		u.SetUpgradeLevel(2);
		Parts.AddAmount(100);
		Assert.Equal(Color.white, background.color);
	}
}

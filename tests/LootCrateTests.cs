/*
 * Checks loot crates from the save file through the overview list and opening window to their
 * rewards. Crates are added by throwaway managers and must be restored after a reset. A row prefab
 * with four buttons and two texts is built so the list can make rows. The test then drives
 * unlocking, speed-up taps, crowbar unlock and opening, and finally checks that the rewards are
 * paid once and the rows follow.
 */
using PS.Games.RA.Game.RewardSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZENRIVAN.Games.RA.Game.CrateSystem;

// Job 12: loot crates from the save file to their rewards.
public class LootCrateTests : Part1Scene
{
	/// <summary>
	/// Each child is made as a prefab and parented under `parent`, so the children keep the order
	/// of these calls.
	/// </summary>
	static T Under<T>(GameObject parent) where T : Component
	{
		var c = Prefab(typeof(T).Name, 0, typeof(T)).GetComponent<T>();
		c.transform.SetParent(parent.transform);
		return c;
	}

	[Fact]
	public void CratesKeptUnlockedAndOpened()
	{
		var type = ScriptableObject.CreateInstance<LootCrateType>();
		type.name = "wooden";
		// A new manager on every call: the two crates added below only meet again through the save
		// file.
		LootCrateManager Manager() => Live<LootCrateManager>("crateTypes", new[] { type });
		var bundle = ScriptableObject.CreateInstance<RewardBundleDefinition>();
		Set(bundle, "rewards", new[] { new RewardDefinition { RewardType = ScriptableObject.CreateInstance<PartsRewardType>(), Arguments = { Amount = 5 } },
			new RewardDefinition { RewardType = ScriptableObject.CreateInstance<ScrapRewardType>(), Arguments = { Amount = 7 } } });
		// 60 s to unlock; opening gives 5 parts and 7 scrap.
		With(type, "unlockDuration", Set(ScriptableObject.CreateInstance<ScriptableDuration>(), "durationInSeconds", 60L), "rewards", bundle);
		Manager().AddCrate(type);
		Manager().AddCrate(type);
		Host.Reset();
		NewRun();
		LootCrateManager manager = Manager();
		Assert.Equal(2, manager.LootCrates.Count);

		Live<RewardDisplayManager>("panel", Make("Panel"), "rewardIcon", Live<Image>(), "rewardAmountText", Live<Text>());
		GameObject window = Off("Window", typeof(CrateOpenWindow), typeof(CanvasGroup));
		Button open = Live<Button>();
		With(window.GetComponent<CrateOpenWindow>(), "button", open, "targetTransform", Make("Target").transform, "crateManager", manager);
		window.SetActive(true);
		GameObject look = Prefab("Look", 0, typeof(Animator), typeof(LootCrateInstanceRepresentation));
		GameObject row = Prefab("Row", 0, typeof(CrateOverviewUIInstance));
		var r = row.GetComponent<CrateOverviewUIInstance>();
		// Button indices follow this order: [0] crowbar unlock, [1] loot, [2] open, [3] time
		// boost.
		foreach (string b in new[] { "crowbarUnlockButton", "lootButton", "openButton", "timeBoostButton" }) Set(r, b, Under<Button>(row));
		With(r, "remainingTimeText", Under<Text>(row), "boostButtonText", Under<Text>(row), "crateRepresetationPrefab", look, "crateRepresentationTarget", row.transform);
		var list = Live<CrateOverviewUIList>("crateManager", manager, "crateUIInstancePrefab", r);
		GameObject menu = Off("Menu", typeof(CrateMenuButton));
		Object.Instantiate(look, menu.transform);
		GameObject indicator = Make("Indicator");
		With(menu.GetComponent<CrateMenuButton>(), "indicator", indicator, "lootCrateManager", manager);
		menu.SetActive(true);
		Host.Frame();
		Button[] buttons(int i) => list.GetComponentsInChildren<CrateOverviewUIInstance>()[i].GetComponentsInChildren<Button>(true);
		Text time(int i) => list.GetComponentsInChildren<CrateOverviewUIInstance>()[i].GetComponentsInChildren<Text>(true)[0];
		// 60 s shows as 00:01:00; the indicator is off while no crate is unlocked.
		Assert.Equal(("00:01:00", false), (time(0).text, indicator.activeSelf));

		buttons(0)[2].onClick.Invoke();
		// Unlocking also schedules a notification under key 100.
		Assert.Equal((true, true), (manager.LootCrates[0].IsUnlocking, NotificationsManager.Instance.Scheduled.ContainsKey(100)));
		for (int i = 0; i < 3; i++) buttons(0)[1].onClick.Invoke();
		Host.RunFor(0.6f);
		// 0.6 s alone would leave 59.4 s, so the range 55–57 shows the three taps took time off.
		Assert.InRange(manager.LootCrates[0].RemainingSeconds, 55, 57);
		Assert.StartsWith("00:00:5", time(0).text);
		buttons(1)[0].onClick.Invoke();
		// Without a crowbar, the crowbar button leaves the crate locked.
		Assert.True(manager.LootCrates[1].IsLocked);
		GameBalance.Instance.CrowbarBalance.AddAmount(1);
		buttons(1)[0].onClick.Invoke();
		// With one crowbar the crate unlocks and the crowbar is spent.
		Assert.Equal((true, 0f), (manager.LootCrates[1].IsUnlocked, GameBalance.Instance.CrowbarBalance.Amount));
		menu.GetComponent<CrateMenuButton>().CheckCrates();
		Assert.Equal((true, true), (indicator.activeSelf, menu.GetComponentInChildren<Animator>().GetBool("waiting")));
		list.Rebuild();
		Host.Frame();
		// After the rebuild the first row shows an unlocked crate.
		Assert.True(list.GetComponentInChildren<LootCrateInstanceRepresentation>().InstanceToRepresent.IsUnlocked);

		float parts = Parts.Amount, scrap = Scrap.Amount;
		buttons(0)[1].onClick.Invoke();
		Host.RunFor(2.1f);
		open.onClick.Invoke();
		open.onClick.Invoke(); // a second tap while it opens redeems nothing more
		Host.RunFor(1.6f);
		// Rewards are paid once: +5 parts and +7 scrap, and one crate is left.
		Assert.Equal((parts + 5, scrap + 7, 1), (Parts.Amount, Scrap.Amount, manager.LootCrates.Count));
		Host.RunFor(3.1f);
		Assert.Single(list.GetComponentsInChildren<CrateOverviewUIInstance>());
		// After 3.1 s more the list has one row, and the remaining crate is still unlocking.
		Assert.True(manager.LootCrates[0].IsUnlocking);
	}
}

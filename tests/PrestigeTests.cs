/*
 * Checks the prestige panel, the year texts, the price, the badge level and the shake and counter
 * animators together. Parts are added and the upgrade button clicked; the cost starts at 1000
 * parts and doubles with each year.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 15: prestige (the years).
public class PrestigeTests : Part1Scene
{
	/// <summary>
	/// Makes a Text and a live T that points at it through field. With next it also sets
	/// showNextYear to true. Otherwise the same field is simply set twice to the same Text.
	/// </summary>
	static Text Shown<T>(string field, bool next = false) where T : Component
	{
		Text text = Live<Text>();
		Live<T>(field, text, next ? "showNextYear" : field, next ? (object)true : text);
		return text;
	}

	// Costs 1000 parts, doubling with every year.
	[Fact]
	public void PrestigeCostLevelAndDisplays()
	{
		Live<PrestigeManager>();
		Text cost = Live<Text>();
		Button button = Live<Button>();
		var panel = Live<PrestigePanel>("costText", cost, "upgradeButton", button, "animator", Live<Animator>());
		Text year = Shown<PrestigeLevelTextUI>("text"), next = Shown<PrestigeLevelTextUI>("text", true), price = Shown<PrestigePrice>("prestigePrice");
		Animator shake = Make("Shake", typeof(Animator), typeof(ShakeIfPrestigeAvailable)).GetComponent<Animator>();
		Animator counter = Make("Counter", typeof(Animator), typeof(YearCounterState)).GetComponent<Animator>();
		var badge = Live<PrestigeBadgeLevel>();
		Host.Frame();
		panel.ShowPrestigePanel(true);
		Assert.Equal((true, "1K", "1000", "Year 1", "Year 2", 1), (Get<Animator>(panel, "animator").GetBool("YearPanelState"), cost.text, price.text, year.text, next.text, badge.BadgeLvl));

		// 600 of the 1000 parts is not enough: the click changes nothing and both animators show
		// prestige unavailable. At 1200 it becomes available, and the click leaves 200 and raises
		// the cost to 2000.
		Parts.AddAmount(600);
		button.onClick.Invoke();
		Assert.Equal((1, 600f, false, false), (PrestigeManager.Instance.CurrentPrestigeLevel, Parts.Amount, shake.GetBool("canPrestige"), counter.GetBool("prestigeState")));
		Parts.AddAmount(600);
		Assert.Equal((true, true), (shake.GetBool("canPrestige"), counter.GetBool("prestigeState")));
		button.onClick.Invoke();
		Assert.Equal((2, 200f, "2K", "2000"), (PrestigeManager.Instance.CurrentPrestigeLevel, Parts.Amount, cost.text, price.text));
		Assert.Equal(("Year 2", "Year 3", 2, false, false), (year.text, next.text, badge.BadgeLvl, shake.GetBool("canPrestige"), counter.GetBool("prestigeState")));
	}
}

/*
 * BadgePartRepresentation picks, from states in any order, the one with the highest BadgeLevel not
 * above UserLevelFactory's level, and colours its Image from that state. It hides the badge when
 * no enabled state fits. It follows changes to the level while running.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = BadgePartRepresentation.BadgeStateForLevel;

/// <summary>Job 16: user level and badges.</summary>
public class UserBadgeTests : Part2Scene
{
	static readonly Color Blue = new Color(0, 0, 1);

	static State At(int level, Color color, bool enabled = true) =>
		new State { BadgeLevel = level, Enabled = enabled, Color = Asset<BadgeColor>("color", color) };

	static GameObject Badge(params State[] states)
	{
		var level = New<UserBadgeLevel>("User level");
		GameObject badge = Off("Badge", typeof(Image), typeof(BadgePartRepresentation));
		With(badge.GetComponent<BadgePartRepresentation>(), "badgeLevel", level, "badgeStates", states,
			"colorablePart", badge.GetComponent<Image>());
		badge.SetActive(true);
		return badge;
	}

	[Fact]
	public void BadgeShowsTheStateOfTheHighestLevelNotAboveTheUserLevelAndFollowsIt()
	{
		UserLevelFactory.Instance.Level = 4;
		// The states are listed out of order, and level 4 picks the level 3 state, so the choice
		// goes by level, not by list position.
		GameObject badge = Badge(At(5, Color.red), At(1, Color.green), At(3, Blue));
		Host.RunFor(0.6f);
		Near(Blue, badge.GetComponent<Image>().color);

		UserLevelFactory.Instance.Level = 7;
		Host.RunFor(0.6f);
		Near(Color.red, badge.GetComponent<Image>().color);
		Assert.True(badge.activeSelf);

		// Hidden below every state, then shown again when the level rises.
		UserLevelFactory.Instance.Level = 0;
		Host.Frame();
		Assert.False(badge.activeSelf);
		UserLevelFactory.Instance.Level = 3;
		Host.RunFor(0.6f);
		Assert.True(badge.activeSelf);
		Near(Blue, badge.GetComponent<Image>().color);
	}

	[Theory]
	[InlineData(0)] // no state fits: the default state hides the badge
	[InlineData(2)] // the fitting state is a disabled one
	public void BadgeHidesWithoutAnEnabledStateForTheLevel(int userLevel)
	{
		UserLevelFactory.Instance.Level = userLevel;
		// At level 2 the level 2 state wins over level 1 even though it is disabled, so the badge
		// hides.
		GameObject badge = Badge(At(1, Color.green), At(2, Color.white, false));
		Host.Frame();
		Assert.False(badge.activeSelf);
	}
}

/*
 * Drives three tactics against survivors that carry the regroup, flee and enemy attack handlers:
 * regroup to a rally point, flee to the base, and focus on one enemy. Each check reads the
 * survivor's AIPathDD destination to see which order wins. Small builders create the rally token,
 * the base, zombies that stay still and the focus tactic, all searching layer mask 1. The tests
 * cover a tap routed through the clicker tool, toggling an order by giving it twice, a rally point
 * ending on arrival or at a new wave, the flee icon, and focus moving between enemies.
 */
using Pathfinding;
using UnityEngine;
using Xunit;

/// <summary>Job 17: tactics, the taps on the map that steer survivors.</summary>
public class TacticsTests : Part2Scene
{
	/// <summary>
	/// Handler components passed to Survivors for every survivor here; FleeToBaseHandler is also
	/// read directly to see whether a flee order is running.
	/// </summary>
	static readonly System.Type[] handlers = { typeof(RegroupHandler), typeof(FleeToBaseHandler), typeof(EnemyAttackHandler) };

	/// <summary>
	/// Where the survivor's path is heading; every tactic check compares against this point.
	/// </summary>
	static Vector3 Destination(CharacterBehaviour survivor) => survivor.GetComponent<AIPathDD>().destination;

	static RegroupTactic Rally(out RegroupToken token)
	{
		GameObject rally = Off("Rally point", typeof(CircleCollider2D), typeof(RegroupToken));
		token = With(rally.GetComponent<RegroupToken>(), "characterLayerMask", (LayerMask)1);
		rally.SetActive(true);
		return With(New<RegroupTactic>("Regroup"), "regroupToken", token);
	}

	static BaseCharacterTarget Base(Vector3 at)
	{
		GameObject home = Make("Base", typeof(CircleCollider2D), typeof(BaseCharacterTarget));
		home.transform.position = at;
		return home.GetComponent<BaseCharacterTarget>();
	}

	static StupidEnemy Zombie(Vector3 at)
	{
		GameObject zombie = Make("Zombie", typeof(CircleCollider2D), typeof(StupidEnemy));
		zombie.transform.position = at;
		// A speed of zero keeps each zombie where it was placed, so its position stays a fixed
		// target for the destination checks.
		return With(zombie.GetComponent<StupidEnemy>(), "speed", 0f);
	}

	static EnemyFocusTactic Focus(out Transform effect)
	{
		GameObject tactic = Off("Focus", typeof(EnemyFocusTactic));
		effect = new GameObject("Focus effect").transform;
		// The tactic is enabled only after its mask and effect are set, so its enable-time code
		// sees them.
		With(tactic.GetComponent<EnemyFocusTactic>(), "layerMask", (LayerMask)1, "focusEffect", effect);
		tactic.SetActive(true);
		return tactic.GetComponent<EnemyFocusTactic>();
	}

	[Fact]
	public void TapsSetAndClearTheRallyPointToggleFleeingAndFocusAnEnemy()
	{
		CharacterBehaviour survivor = Survivors(1, Vector3.zero, handlers)[0];
		RegroupTactic regroup = Rally(out RegroupToken token);
		// The clicker tool turns a tap into the world point for the tactic, as the scene wires it.
		Make("Camera", typeof(Camera)).transform.position = new Vector3(5, 0, -10);
		Make("Clicker", typeof(WorldMouseClicker));
		var onTap = new Vector3UnityEvent();
		onTap.AddListener(regroup.RegroupForPos);
		With(New<ClickerUsable>("Tool"), "eventOnMousePosition", onTap);
		var home = Base(new Vector3(-6, 0, 0));
		Host.Frame();

		Host.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
		Host.PressMouseButton(0);
		Host.RunFor(0.1f);
		Assert.True(token.Active);
		Near(new Vector3(5, 0, 0), token.Position);
		Near(token.Position, Destination(survivor));

		// Tapping the position of the active rally point again clears it.
		regroup.RegroupForPos(token.Position);
		Assert.False(token.gameObject.activeSelf);

		var flee = New<FleeToBaseTactic>("Flee");
		With(flee, "layerMask", (LayerMask)1);
		// The first order starts fleeing and heads the survivor to the base; the same order given
		// again ends it.
		flee.SendToBase(survivor.Position);
		Assert.True(survivor.GetComponent<FleeToBaseHandler>().Active);
		Near(home.Position, Destination(survivor));
		flee.SendToBase(survivor.Position);
		Assert.False(survivor.GetComponent<FleeToBaseHandler>().Active);

		new WeaponInstance { WeaponType = Asset<WeaponItem>("Range", 1f) }.Equip(survivor);
		StupidEnemy near = Zombie(survivor.Position + new Vector3(0, 4, 0)), far = Zombie(survivor.Position + new Vector3(0, -8, 0));
		Host.Frame();
		// With a ranged weapon equipped, the zombie 4 units away is chosen over the one 8 units
		// away.
		Near(near.Position, Destination(survivor));
		EnemyFocusTactic focus = Focus(out _);
		focus.TryMarkImportant(far.Position);
		// Marking raises the enemy's priority from 2 to 200 and pulls the survivor onto it.
		// Marking the same enemy again drops it back to 2, removes its EnemyFocusToken and returns
		// the survivor to the nearer zombie.
		Assert.Equal(200, far.Priority);
		Near(far.Position, Destination(survivor));
		focus.TryMarkImportant(far.Position);
		Assert.Equal(2, far.Priority);
		Assert.Null(far.GetComponent<EnemyFocusToken>());
		Near(near.Position, Destination(survivor));

		// A tap on open ground sets the rally point and the busy survivor turns to it at once.
		regroup.RegroupForPos(new Vector3(6, 6, 0));
		Near(token.Position, Destination(survivor));
	}

	[Fact]
	public void RallyPointEndsWhenEveryLivingSurvivorArrivedAndAtTheNextWave()
	{
		CharacterBehaviour[] survivors = Survivors(2, Vector3.zero, handlers);
		RegroupTactic regroup = Rally(out RegroupToken token);
		regroup.RegroupForPos(new Vector3(5, 0, 0));
		Host.RunFor(0.5f);
		Assert.True(token.Active);
		Host.RunFor(3f);
		Assert.False(token.gameObject.activeSelf);
		// Arrival means every living survivor is within the token's radius of its position.
		Assert.All(survivors, s => Assert.True(Vector3.Distance(s.Position, token.Position) <= token.Radius));

		regroup.RegroupForPos(new Vector3(-9, 0, 0));
		Assert.True(token.Active);
		// Starting the next wave clears a rally point that nobody has reached yet.
		RAGameManager.FindInstance().StartNextWave();
		Assert.False(token.gameObject.activeSelf);
	}

	[Fact]
	public void FleeOrderEndsAtTheBaseAndTheIconShowsItMeanwhile()
	{
		CharacterBehaviour survivor = Survivors(1, Vector3.zero, handlers, prefab =>
		{
			GameObject icon = Host.CreatePrefab("Flee icon");
			icon.transform.SetParent(prefab.transform);
			With(icon.AddComponent<FleeToBaseHandlerIcon>(), "sprite", icon.AddComponent<SpriteRenderer>());
		})[0];
		var home = Base(new Vector3(3, 0, 0));
		var flee = With(New<FleeToBaseTactic>("Flee"), "layerMask", (LayerMask)1);
		var icon = survivor.GetComponentInChildren<SpriteRenderer>();
		Host.Frame();
		// The icon is hidden before any order, shown while the flee runs, and hidden again once
		// the survivor is within 0.5 units of the base.
		Assert.False(icon.enabled);

		flee.SendToBase(survivor.Position);
		Host.Frame();
		Assert.True(icon.enabled);
		Host.RunFor(3f);
		Assert.True(Vector3.Distance(home.Position, survivor.Position) < 0.5f);
		Assert.False(survivor.GetComponent<FleeToBaseHandler>().Active);
		Assert.False(icon.enabled);
	}

	[Fact]
	public void FocusAndItsEffectMoveToTheNextEnemyTapped()
	{
		Survivors(1, Vector3.zero, handlers);
		StupidEnemy first = Zombie(new Vector3(4, 0, 0)), second = Zombie(new Vector3(-4, 0, 0));
		EnemyFocusTactic focus = Focus(out Transform effect);
		// The effect stays hidden until an enemy is first focused.
		Assert.False(effect.gameObject.activeSelf);

		focus.TryMarkImportant(first.Position);
		focus.TryMarkImportant(second.Position);
		// Focusing a second enemy resets the first to priority 2 and moves the effect under the
		// second.
		Assert.Equal(2, first.Priority);
		Assert.Equal(200, second.Priority);
		Assert.Same(second.transform, effect.parent);
		Assert.True(effect.gameObject.activeSelf);
	}
}

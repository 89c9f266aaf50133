using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Job 13: missions, their memory and its scopes.
public class MissionTests : Part1Scene
{
	static T Mission<T>(string id, int difficulty, string field, object value, ScopeType scope = ScopeType.Always, float duration = 0)
		where T : AbstractObjectiveDefinition
	{
		return W(ScriptableObject.CreateInstance<T>(), "id", id, "difficulty", difficulty, "description", id, field, value, "scope", new GameObjectiveScope { scopeType = scope, duration = duration });
	}

	static ObjectiveSystem Missions(params AbstractObjectiveDefinition[] missions)
	{
		var sources = System.Array.ConvertAll(missions, m => Set(ScriptableObject.CreateInstance<SimpleObjectiveSource>(), "objectives", new[] { m }));
		return Live<ObjectiveSystem>("objectiveSource", Set(ScriptableObject.CreateInstance<CompositeObjectiveSource>(), "subSources", sources), "numActiveObjectives", 2, "missionsPerUserLevel", 1);
	}

	// The easiest missions are drawn first; a completed one is replaced from another source.
	[Fact]
	public void MissionsAreDrawnTrackGameEventsCompleteAndAreKept()
	{
		RAGameManager gm = Game(1.5f);
		Live<WaveBasedZombieSpawner>("zombiePrefabs", new[] { Prefab("Zombie", ZombieLayer, typeof(StupidEnemy)).GetComponent<StupidEnemy>() });
		Comp<KillObserver>();
		Host.Frame();
		ObjectiveSystem system = Missions(Mission<KillObjectiveDefinition>("kill", 1, "quantity", 2), Mission<PointsObjectiveDefinition>("points", 2, "quantity", 5),
			Mission<ReachDayObjectiveDefinition>("day", 3, "dayToReach", 2));
		var completed = new System.Collections.Generic.List<string>();
		system.ObjectiveState.ObjectiveCompleted += o => completed.Add(o.Id);
		Host.Frame();
		gm.StartNextWave();
		foreach (StupidEnemy z in Object.FindObjectsOfType<StupidEnemy>()) z.DealDamage(new Damage { damage = 100 }, null);
		Host.RunFor(1.1f);
		Assert.Empty(completed);
		foreach (StupidEnemy z in Object.FindObjectsOfType<StupidEnemy>()) z.DealDamage(new Damage { damage = 100 }, null);
		Assert.Equal(new[] { "kill" }, completed);
		Assert.Equal(2, UserLevelFactory.Instance.Level);
		GameSessionStatsFactory.Instance.AddLootedScrap(5);
		Host.RunFor(0.6f);
		gm.StartNextWave();
		Assert.Equal(new[] { "kill", "points", "day" }, completed);
		Assert.Equal(4, UserLevelFactory.Instance.Level);

		Host.Reset();
		NewRun();
		ObjectiveSystem again = Missions();
		Host.Frame();
		Assert.Equal(completed, again.ObjectiveState.CompletedObjectiveIds);
	}

	// A missing key counts 0; an unparsable value reads 0, not the default; Delete raises no change.
	[Fact]
	public void MemoryCountsAndForgets()
	{
		var memory = new GameObjectiveMemory("m");
		int changes = 0;
		memory.DataChanged += m => changes++;
		memory.Increase("kills", 2L);
		memory.Increase("kills", 3L);
		Assert.Equal((5L, 2), (memory.RememberLong("kills"), changes));
		memory.InjectSerialized("kills", "x");
		Assert.Equal(0L, memory.RememberLong("kills", 7));
		memory.Delete("kills");
		Assert.Equal((7L, 3), (memory.RememberLong("kills", 7), changes));
	}

	// Always: kept in the crypted save as "<id>_<key>"; Games: cleared on the n-th load of the "Game" scene; Days:
	// at the n-th wave start of that game; Seconds: after that time. A clear reports to the owner.
	[Fact]
	public void ScopesDecideHowLongMemoryLives()
	{
		GameObjectiveScopeEnforcer enforcer = GameObjectiveScopeEnforcer.Instance;
		GameObjectiveMemory always = new GameObjectiveMemory("a"), games = new GameObjectiveMemory("g"), days = new GameObjectiveMemory("d"), seconds = new GameObjectiveMemory("s");
		var cleared = new List<string>();
		foreach (var (m, scope) in new[] { (always, ScopeType.Always), (games, ScopeType.Games), (days, ScopeType.Days), (seconds, ScopeType.Seconds) })
		{
			enforcer.EnforceScope("n", m, new GameObjectiveScope { scopeType = scope, duration = 2 }, () => cleared.Add(m.Id));
			m.Increase("n", 4L);
		}
		RAGameManager gm = Game(0.1f);
		Object.DontDestroyOnLoad(gm);
		SceneManager.LoadSceneAsync("Game");
		Host.RunFor(1.5f);
		Assert.Empty(cleared);
		gm.StartNextWave();
		Host.RunFor(0.6f);
		Assert.Equal(new[] { "s" }, cleared);
		gm.StartNextWave();
		SceneManager.LoadSceneAsync("Game");
		Host.Frame();
		Host.Frame();
		Assert.Equal(new[] { "s", "d", "g" }, cleared);
		Assert.Equal((4L, 0L, 0L, 0L), (always.RememberLong("n"), games.RememberLong("n"), days.RememberLong("n"), seconds.RememberLong("n")));
		NewRun();
		var again = new GameObjectiveMemory("a");
		enforcer.EnforceScope("n", again, new GameObjectiveScope { scopeType = ScopeType.Always });
		Assert.Equal(4L, again.RememberLong("n"));
	}

	// Without user interaction every gain in a wave counts (25 then 5 make 30); losses and gains outside a wave
	// do not. With it, only gains from a loot the player started count, here as loot actions.
	[Fact]
	public void CurrencyLootCountsGainsOfTheWave()
	{
		RAGameManager gm = Game();
		CurrencyLooter looter = LootScene(new Vector3(50, 50), gm);
		var amount = Mission<CurrencyLootObjectiveDefinition>("loot", 1, "targetQuantity", 100f);
		var actions = W(Mission<CurrencyLootObjectiveDefinition>("looted", 1, "targetQuantity", 4f), "lootActionsInsteadOfAmount", true, "needsUserInteraction", true);
		Set(amount, "needsUserInteraction", false);
		Host.Frame();
		amount.StartObjective();
		actions.StartObjective();
		Scrap.AddAmount(50);
		gm.StartNextWave();
		Scrap.AddAmount(25);
		Scrap.AddAmount(5);
		Scrap.AddAmount(-10);
		ScrapAt(new Vector3(1, 1), 2);
		Click(new Vector3(1, 1));
		Assert.Equal((0.32f, 0.25f), (amount.Progress, actions.Progress));
	}
}

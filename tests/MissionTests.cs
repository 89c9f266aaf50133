using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Job 13: missions, their memory and its scopes.
public class MissionTests : Part1Scene
{
	static T Mission<T>(string id, int difficulty, string field, object value) where T : ScriptableObject =>
		With(ScriptableObject.CreateInstance<T>(), "id", id, "difficulty", difficulty, "description", id, field, value, "scope", new GameObjectiveScope { scopeType = ScopeType.Always });

	static ObjectiveSystem Missions(params AbstractObjectiveDefinition[] missions)
	{
		var sources = System.Array.ConvertAll(missions, m => Set(ScriptableObject.CreateInstance<SimpleObjectiveSource>(), "objectives", new[] { m }));
		return Live<ObjectiveSystem>("objectiveSource", Set(ScriptableObject.CreateInstance<CompositeObjectiveSource>(), "subSources", sources), "numActiveObjectives", 2, "missionsPerUserLevel", 1);
	}

	// The easiest missions are drawn first; a completed one is replaced from another source.
	[Fact]
	public void MissionsDrawnTrackedAndKept()
	{
		RAGameManager gm = Game(1.5f);
		Live<WaveBasedZombieSpawner>("zombiePrefabs", new[] { Prefab("Zombie", ZombieLayer, typeof(StupidEnemy)).GetComponent<StupidEnemy>() });
		Live<KillObserver>();
		Host.Frame();
		ObjectiveSystem system = Missions(Mission<KillObjectiveDefinition>("kill", 1, "quantity", 2), Mission<PointsObjectiveDefinition>("points", 2, "quantity", 5),
			Mission<ReachDayObjectiveDefinition>("day", 3, "dayToReach", 2));
		var completed = new List<string>();
		system.ObjectiveState.ObjectiveCompleted += o => completed.Add(o.Id);
		Host.Frame();
		gm.StartNextWave();
		for (int i = 0; i < 2; i++)
		{
			Assert.Empty(completed);
			foreach (StupidEnemy z in Object.FindObjectsOfType<StupidEnemy>()) z.DealDamage(new Damage { damage = 100 }, null);
			Host.RunFor(1.1f - i);
		}
		Assert.Equal(("kill", 2), (string.Join(",", completed), UserLevelFactory.Instance.Level));
		GameSessionStatsFactory.Instance.AddLootedScrap(5);
		Host.RunFor(0.6f);
		gm.StartNextWave();
		Assert.Equal(("kill,points,day", 4), (string.Join(",", completed), UserLevelFactory.Instance.Level));

		Host.Reset();
		NewRun();
		ObjectiveSystem again = Missions();
		Host.Frame();
		Assert.Equal(completed, again.ObjectiveState.CompletedObjectiveIds);
	}

	// A goal passed in one step completes: the level jumps past it, the parts overshoot, the day was passed before the
	// start, more missions were completed than asked.
	[Fact]
	public void MissionsPastTheirGoalComplete()
	{
		RAGameManager gm = Game(0.1f);
		Parts.AddAmount(25);
		Missions(Mission<OwnPartsObjectiveDefinition>("own", 1, "quantity", 10f), Mission<OwnPartsObjectiveDefinition>("more", 2, "quantity", 40f));
		Host.Frame();
		gm.StartNextWave();
		var missions = new AbstractObjectiveDefinition[] { Mission<ReachLevelObjectiveDefinition>("level", 1, "levelToReach", 2),
			Mission<OwnPartsObjectiveDefinition>("parts", 1, "quantity", 30f), Mission<ReachDayObjectiveDefinition>("day", 1, "dayToReach", 1),
			Mission<CompleteNumMissionsObjectiveDefinition>("num", 1, "quantity", 1) };
		foreach (var m in missions) m.StartObjective();
		Parts.AddAmount(20);
		Host.RunFor(0.2f);
		gm.StartNextWave();
		Assert.Equal(new[] { true, true, true, true }, System.Array.ConvertAll(missions, m => m.Completed));
	}

	// A missing key counts 0; an unparsable value reads 0, not the default; Delete raises no change.
	[Fact]
	public void MemoryCountsAndForgets()
	{
		var memory = new GameObjectiveMemory("m");
		int changes = 0;
		memory.DataChanged += m => changes++;
		memory.Increase("k", 2L);
		memory.Increase("k", 3L);
		Assert.Equal((5L, 2), (memory.RememberLong("k"), changes));
		memory.InjectSerialized("k", "x");
		Assert.Equal(0L, memory.RememberLong("k", 7));
		memory.Delete("k");
		Assert.Equal((7L, 3), (memory.RememberLong("k", 7), changes));
	}

	// Always: kept in the crypted save as "<id>_<key>"; Games: cleared on the n-th load of the "Game" scene; Days:
	// at the n-th wave start of the loaded game's own manager; Seconds: after that time. A clear reports to the owner.
	[Fact]
	public void ScopesDecideHowLongMemoryLives()
	{
		var enforcer = GameObjectiveScopeEnforcer.Instance;
		var memories = new List<GameObjectiveMemory>();
		var cleared = new List<string>();
		foreach (ScopeType scope in new[] { ScopeType.Always, ScopeType.Games, ScopeType.Days, ScopeType.Seconds })
		{
			var m = new GameObjectiveMemory(scope.ToString());
			enforcer.EnforceScope("n", m, new GameObjectiveScope { scopeType = scope, duration = 2 }, () => cleared.Add(m.Id));
			m.Increase("n", 4L);
			memories.Add(m);
		}
		RAGameManager gm = null;
		Host.SetScene("Game", () => gm = Game(0.1f));
		SceneManager.LoadSceneAsync("Game");
		Host.RunFor(1.5f);
		Assert.Empty(cleared);
		gm.StartNextWave();
		Host.RunFor(0.6f);
		Assert.Equal("Seconds", string.Join(",", cleared));
		gm.StartNextWave();
		SceneManager.LoadSceneAsync("Game");
		Host.Frame();
		Host.Frame();
		Assert.Equal("Seconds,Days,Games", string.Join(",", cleared));
		Assert.Equal(new[] { 4L, 0, 0, 0 }, memories.ConvertAll(m => m.RememberLong("n")));
		NewRun();
		var again = new GameObjectiveMemory("Always");
		enforcer.EnforceScope("n", again, new GameObjectiveScope { scopeType = ScopeType.Always });
		Assert.Equal(4L, again.RememberLong("n"));
	}

	// The first game after start counts its days: "Game" is loaded as the menu loads it, and its kill mission of 2 days
	// forgets day 1's kills when day 2 starts.
	[Fact]
	public void TheFirstGamesKillMissionForgetsItsKillsAfterItsDays()
	{
		var kill = Set(Mission<KillObjectiveDefinition>("kill", 1, "quantity", 5), "scope", new GameObjectiveScope { scopeType = ScopeType.Days, duration = 2 });
		RAGameManager gm = null;
		Host.SetScene("Game", () =>
		{
			gm = Game(1.5f);
			Live<WaveBasedZombieSpawner>("zombiePrefabs", new[] { Prefab("Zombie", ZombieLayer, typeof(StupidEnemy)).GetComponent<StupidEnemy>() }, "zombiesInFirstWave", 2, "secondsBetweenSpawns", 0.1f);
			Live<KillObserver>();
			Missions(kill);
		});
		SceneManager.LoadSceneAsync("Game");
		Host.Frame();
		Host.Frame();
		gm.StartNextWave();
		Host.RunFor(0.3f);
		foreach (StupidEnemy z in Object.FindObjectsOfType<StupidEnemy>()) z.DealDamage(new Damage { damage = 100 }, null);
		Assert.Equal(0.4f, kill.Progress);
		Host.RunFor(1.5f);
		gm.StartNextWave();
		Assert.Equal(0f, kill.Progress);
	}

	// Without user interaction every gain in a wave counts (25 then 5 make 30); losses and gains outside a wave
	// do not. With it, only gains from a loot the player started count, here as loot actions.
	[Fact]
	public void CurrencyLootCountsGainsOfTheWave()
	{
		RAGameManager gm = Game();
		LootScene(new Vector3(50, 50), gm);
		var amount = Set(Mission<CurrencyLootObjectiveDefinition>("loot", 1, "targetQuantity", 100f), "needsUserInteraction", false);
		var actions = Set(Mission<CurrencyLootObjectiveDefinition>("looted", 1, "targetQuantity", 4f), "lootActionsInsteadOfAmount", true);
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

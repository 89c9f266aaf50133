using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Job 13: missions, their memory and its scopes.</summary>
public class MissionTests : Part1Scene
{
	static T Mission<T>(string id, int difficulty, string field, object value, ScopeType scope = ScopeType.Always, float duration = 0)
		where T : AbstractObjectiveDefinition
	{
		var m = ScriptableObject.CreateInstance<T>();
		Set(Set(Set(m, "id", id), "difficulty", difficulty), "description", id);
		return Set(Set(m, field, value), "scope", new GameObjectiveScope { scopeType = scope, duration = duration });
	}

	static ObjectiveSystem Missions(params AbstractObjectiveDefinition[] missions)
	{
		var sources = System.Array.ConvertAll(missions, m => Set(ScriptableObject.CreateInstance<SimpleObjectiveSource>(), "objectives", new[] { m }));
		GameObject go = Off("Missions", typeof(ObjectiveSystem));
		Set(Set(Set(go.GetComponent<ObjectiveSystem>(), "objectiveSource", Set(ScriptableObject.CreateInstance<CompositeObjectiveSource>(), "subSources", sources)),
			"numActiveObjectives", 2), "missionsPerUserLevel", 1);
		go.SetActive(true);
		return go.GetComponent<ObjectiveSystem>();
	}

	/// <summary>The easiest missions are drawn first; a completed one is replaced from another source.</summary>
	[Fact]
	public void MissionsAreDrawnTrackGameEventsCompleteAndAreKept()
	{
		RAGameManager gm = Game(1.5f);
		GameObject spawner = Off("Spawner", typeof(WaveBasedZombieSpawner));
		Set(spawner.GetComponent<WaveBasedZombieSpawner>(), "zombiePrefabs", new[] { Prefab("Zombie", ZombieLayer, typeof(StupidEnemy)).GetComponent<StupidEnemy>() });
		spawner.SetActive(true);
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
}

/*
 * Checks WaveBasedZombieSpawner and zombie behaviour. A wave spawns zombies over time that hurt
 * the survivor, KillObserver reports each kill once, and zombies are gone after the wave. Credits
 * scenes run a given wave without a game manager. FreezeBomb holds the zombies inside its radius,
 * and the ExplosiveZombies event arms only zombies spawned while it runs. Spawner builds an
 * unactivated spawner at (4, 0) with one zombie prefab on the zombie layer and an optional extra
 * component.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job 4: zombie waves.
public class ZombieWaveTests : Part1Scene
{
	static WaveBasedZombieSpawner Spawner(System.Type more = null)
	{
		GameObject go = Off("Spawner", typeof(WaveBasedZombieSpawner));
		if (more != null) go.AddComponent(more);
		go.transform.position = new Vector3(4, 0);
		return With(go.GetComponent<WaveBasedZombieSpawner>(), "zombiePrefabs", new[] { Prefab("Zombie", ZombieLayer, typeof(CircleCollider2D), typeof(StupidEnemy)).GetComponent<StupidEnemy>() });
	}

	[Fact]
	public void WaveZombiesHurtAreReportedAndCleared()
	{
		RAGameManager gm = Game(8f);
		WaveBasedZombieSpawner spawner = Spawner();
		spawner.gameObject.SetActive(true);
		var observer = Live<KillObserver>();
		CharacterBehaviour s = Survivor(Vector3.zero);
		var spawned = new List<IDamagable>();
		var killed = new List<IDamagable>();
		spawner.SpawnedDamagable += spawned.Add;
		observer.DestroyedDamagable += killed.Add;
		Host.Frame();

		gm.StartNextWave();
		// Starting the wave spawns the first zombie at once; by 4.5 seconds there are five, and
		// the survivor has dropped below its starting 150 health.
		Assert.Single(spawned);
		Host.RunFor(4.5f);
		Assert.Equal((5, true), (spawned.Count, s.Character.Stats.CurrentHealth < 150));
		var zombie = (StupidEnemy)spawned[0];
		zombie.DealDamage(new Damage { damage = 60 }, s);
		// The zombie survives 60 damage; after two more hits of 40 it is reported exactly once,
		// and it is destroyed by the next frame.
		Assert.Empty(killed);
		zombie.DealDamage(new Damage { damage = 40 }, s);
		zombie.DealDamage(new Damage { damage = 40 }, s);
		Assert.Equal(new IDamagable[] { zombie }, killed);
		Host.Frame();
		Assert.False(zombie);
		Host.RunFor(4f);
		// Running past the end of the 8 second wave leaves the spawn count at five and no zombie
		// alive.
		Assert.Equal((5, 0), (spawned.Count, Object.FindObjectsOfType<StupidEnemy>().Length));
	}

	// Without a game manager (credits) the spawner runs the given wave: wave 3 brings 5 + 3 * 2.
	[Fact]
	public void CreditsSpawnTheirWave()
	{
		WaveBasedZombieSpawner spawner = Spawner(typeof(CreditsStartSpawningOnStart));
		Set(spawner.GetComponent<CreditsStartSpawningOnStart>(), "wave", 3);
		spawner.gameObject.SetActive(true);
		Host.RunFor(15f);
		// 15 seconds is enough for all eleven zombies of wave 3 to appear.
		Assert.Equal(11, Object.FindObjectsOfType<StupidEnemy>().Length);
	}

	// A freeze bomb stops the zombies in its radius (StopMoving) for its duration, with the effect on them.
	[Fact]
	public void FrozenZombiesStandForTheirTime()
	{
		FreezeBomb bomb = Live<FreezeBomb>("explosion", Host.CreatePrefab("Boom"), "freezeEffect", Host.CreatePrefab("Ice"), "duration", 2f, "variableSound", Sound());
		Survivor(new Vector3(-5, 0));
		StupidEnemy frozen = Zombie(new Vector3(1, 0)), free = Zombie(new Vector3(0, 3));
		bomb.Explode(0f, 0, null);
		Host.RunFor(1.5f);
		// The zombie at (1, 0) is inside the radius: it stays at x 1 with the Ice copy parented to
		// it, while the one at (0, 3) walks toward the survivor at (-5, 0). After the 2 second
		// duration it moves again and the effect is gone.
		Assert.Equal((1f, true), (frozen.transform.position.x, GameObject.Find("Ice(Clone)").transform.parent == frozen.transform));
		Assert.True(free.transform.position.x < -0.5f);
		Host.RunFor(1f);
		Assert.Equal((true, null), (frozen.transform.position.x < 0.9f, GameObject.Find("Ice(Clone)")));
	}

	// The exploding-zombies event (job 14) arms every zombie spawned while it runs: its death hurts the
	// survivors around it once. After the event, new zombies are plain.
	[Fact]
	public void ExplosiveZombiesEventArmsTheZombiesSpawnedWhileItRuns()
	{
		GameObject bomb = Prefab("Bomb", 0, typeof(Explodable));
		With(bomb.GetComponent<Explodable>(), "explosion", Host.CreatePrefab("Boom"), "layermask", (LayerMask)SurvivorMask, "variableSound", Sound());
		var explosive = Set(ScriptableObject.CreateInstance<ExplosiveZombies>(), "bombPrefab", bomb.GetComponent<Explodable>());
		CharacterBehaviour near = Survivor(new Vector3(5, 0)), far = Survivor(new Vector3(9, 0));
		WaveBasedZombieSpawner spawner = Spawner();
		spawner.gameObject.SetActive(true);
		Host.Frame();
		explosive.StartEvent();
		spawner.StartSpawning(1);
		StupidEnemy zombie = Object.FindObjectOfType<StupidEnemy>();
		Host.Frame();
		zombie.DealDamage(new Damage { damage = 100 }, null);
		zombie.DealDamage(new Damage { damage = 100 }, null);
		// Two hits of 100 kill the zombie next to the spawner. The blast takes the survivor at (5,
		// 0) from 150 to 100, leaves the one at (9, 0) untouched, and the Explodable is gone.
		Assert.Equal((100, 150, false), (near.Character.Stats.CurrentHealth, far.Character.Stats.CurrentHealth, (bool)Object.FindObjectOfType<Explodable>()));

		explosive.CleanupEvent();
		Host.RunFor(1.1f);
		// After cleanup, the one zombie spawned in the next 1.1 seconds has no ExplodeOnDeath.
		Assert.Null(Assert.Single(Object.FindObjectsOfType<StupidEnemy>()).GetComponent<ExplodeOnDeath>());
	}
}

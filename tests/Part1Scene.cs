/*
 * Base class of the part-1 tests. It builds the shared scene pieces: live components with fields
 * wired before they wake, survivor and zombie objects on fixed layers, loot, a loot scene, and
 * mouse clicks at world points. The constructor clears the daily boost flag and the recorded
 * resource events, then adds a camera, so no test sees state left by the one before. Fields are
 * set by name through reflection, so a misspelt name fails only when the test runs.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Scene builders of the part-1 tests (jobs 1-15). Each test starts as a fresh install.
public abstract class Part1Scene : SceneTest
{
	/// <summary>
	/// Zombies, survivors and loot use layers 8, 9 and 10. The masks are the matching single bits:
	/// 1 &lt;&lt; 8 = 256 and 1 &lt;&lt; 9 = 512.
	/// </summary>
	protected const int ZombieLayer = 8, SurvivorLayer = 9, LootLayer = 10, ZombieMask = 1 << 8, SurvivorMask = 1 << 9;

	protected Part1Scene()
	{
		DailyPartBoost.BoostActivated = false;
		GameAnalyticsSDK.GameAnalytics.ResourceEvents.Clear();
		Live<Camera>();
	}

	/// <summary>
	/// Reads a public or non-public instance field by name. GetField returns null for an unknown
	/// name, so a wrong name throws NullReferenceException here.
	/// </summary>
	protected static T Get<T>(object o, string field) =>
		(T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);

	protected static IBalance Parts => GameBalance.Instance.PartsBalance;
	protected static IBalance Scrap => GameBalance.Instance.ScrapBalance;

	// A live T on its own object, fields wired (name/value pairs) before its Awake.
	protected static T Live<T>(params object[] pairs) where T : Component
	{
		// Created inactive so With sets the pairs before SetActive(true) runs Awake and OnEnable.
		GameObject go = Off(typeof(T).Name, typeof(T));
		With(go.GetComponent<T>(), pairs);
		go.SetActive(true);
		return go.GetComponent<T>();
	}

	protected static ScrapItem ScrapAt(Vector3 at, int scrap = 1, long parts = 0)
	{
		var item = Loot<ScrapItem>(at);
		// The amount is assigned while the item is still inactive, so it is in place when the item
		// wakes.
		item.CurrencyAmount = new GameBalance.GameEconomyAmount { Scrap = scrap, Parts = parts };
		item.gameObject.SetActive(true);
		return item;
	}

	protected static GameObject Prefab(string name, int layer, params Type[] components)
	{
		GameObject go = Host.CreatePrefab(name);
		go.layer = layer;
		foreach (Type c in components) go.AddComponent(c);
		return go;
	}

	protected static RAGameManager Game(float round = 90f) => Live<RAGameManager>("roundLengthInSeconds", round);

	/// <summary>
	/// A one-second mono clip: 44100 samples at 44100 Hz.
	/// </summary>
	protected static VariableSound Sound() =>
		Set(ScriptableObject.CreateInstance<VariableSound>(), "sourceClips", new[] { AudioClip.Create("clip", 44100, 1, 44100, false) });

	protected static WeaponItem Weapon(float range = 0f, int damage = 25, GameObject bullet = null)
	{
		var w = ScriptableObject.CreateInstance<WeaponItem>();
		// Ranged and melee damage share the same value. Two shots per clip at two attacks a second
		// empty the clip in one second, followed by a one-second reload.
		w.Range = range; w.RangedDamage = w.MeleeDamage = damage; w.AmmoInClip = 2; w.ReloadDuration = 1f;
		w.AttacksPerSeconds = 2f; w.BulletPrefab = bullet; w.BulletSpeed = 10f; w.BulletLifeTime = 2f;
		return w;
	}

	protected static GameObject SurvivorPrefab()
	{
		GameObject p = Prefab("Survivor", SurvivorLayer, typeof(CircleCollider2D), typeof(CharacterBehaviour), typeof(AIPathDD),
			typeof(AudioSource), typeof(AttackExecuter), typeof(EnemyAttackHandler), typeof(CurrencyLootBehaviour));
		// Survivors target both zombies and loot. The int mask is cast because LayerMask converts
		// from int.
		Set(p.GetComponent<CharacterBehaviour>(), "targetLayers", (LayerMask)(ZombieMask | 1 << LootLayer));
		Set(p.GetComponent<CurrencyLootBehaviour>(), "enemyLayerMask", (LayerMask)ZombieMask);
		p.GetComponent<CircleCollider2D>().radius = 0.3f;
		// The swing is parented under the survivor prefab, so every instance carries it as a
		// child.
		Prefab("Swing", SurvivorLayer, typeof(SpriteRenderer), typeof(MeleeAttackRepresentation)).transform.SetParent(p.transform);
		return p;
	}

	// A live survivor with its own character (luck -10: never a crit) and, if given, a weapon.
	protected static CharacterBehaviour Survivor(Vector3 at, WeaponItem weapon = null, GameObject prefab = null)
	{
		var s = UnityEngine.Object.Instantiate(prefab ?? SurvivorPrefab(), at, Quaternion.identity).GetComponent<CharacterBehaviour>();
		s.AssignCharacter(new Character(new CharacterStats(150, 150, 50, 50, 10, -10), new CharacterRepresentation()));
		if (weapon != null) new WeaponInstance { WeaponType = weapon }.Equip(s);
		return s;
	}

	protected static StupidEnemy Zombie(Vector3 at, float speed = 1f, int priority = 2)
	{
		// Built inactive so speed and priority are in place before the enemy wakes.
		GameObject go = Off("Zombie", typeof(CircleCollider2D), typeof(StupidEnemy));
		go.layer = ZombieLayer;
		go.transform.position = at;
		go.GetComponent<CircleCollider2D>().radius = 0.3f;
		With(go.GetComponent<StupidEnemy>(), "speed", speed, "priority", priority);
		go.SetActive(true);
		return go.GetComponent<StupidEnemy>();
	}

	// Loot scene: manager, the loot's emissions, clicker, the round's scrap spawner (at spawnAt), looter.
	protected static CurrencyLooter LootScene(Vector3 spawnAt, RAGameManager gm = null)
	{
		if (gm == null) Game();
		GameObject emission = Host.CreatePrefab("Emission");
		Host.CreatePrefab("Label").AddComponent<Text>().transform.SetParent(emission.transform);
		Live<PartsWorldSpaceFeedback>("emissionPrefab", emission);
		Live<ScrapWorldSpaceFeedback>("emissionPrefab", emission);
		Live<WorldMouseClicker>();
		Transform point = Make("Point").transform;
		point.position = spawnAt;
		GameObject scrap = Prefab("Scrap", LootLayer, typeof(CircleCollider2D), typeof(ScrapItem));
		// Zero position variation and zero parts chance mean each spawn is a scrap item exactly at
		// spawnAt.
		Live<CurrencyItemSpawner>("scrapItemPrefab", scrap.GetComponent<ScrapItem>(), "spawnPoints", new[] { point }, "positionVariation", 0f, "partsChance", 0f);
		return Live<CurrencyLooter>();
	}

	protected static T Loot<T>(Vector3 at) where T : AbstractCurrencyLoot
	{
		GameObject go = Off(typeof(T).Name, typeof(CircleCollider2D), typeof(T));
		go.layer = LootLayer;
		go.transform.position = at;
		return go.GetComponent<T>();
	}

	// A click on the world point (the camera at the origin, 10 units high).
	protected static void Click(Vector3 world)
	{
		// Maps a world point to screen pixels for a view 5 units in half-height. World y from -5
		// to 5 maps to 0 to Screen.height, and x is scaled by height/width to keep the aspect
		// ratio. On 1920x1080, world (0, 0) gives (960, 540) and world y 5 gives 1080.
		Host.SetMousePosition(new Vector3((world.x * Screen.height / Screen.width / 5f + 1f) / 2f * Screen.width, (world.y / 5f + 1f) / 2f * Screen.height));
		Host.PressMouseButton(0);
		Host.Frame();
	}

	protected static bool RunUntil(Func<bool> condition, float seconds)
	{
		// Steps frames of 1/60 s until the condition holds or the time runs out, then returns a
		// final check of the condition. For example, 1 second allows about 60 frames.
		for (float t = 0; t < seconds && !condition(); t += 1f / 60f) Host.Frame();
		return condition();
	}
}

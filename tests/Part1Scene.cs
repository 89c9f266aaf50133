using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using ZENRIVAN.SaveX;

/// <summary>
/// Scene builders of the part-1 tests (jobs 1-15). Each test starts as a fresh install: the save files and
/// balances, which the game caches for the whole process, are read again from the test's own data folder.
/// </summary>
public abstract class Part1Scene : SceneTest
{
	protected const int ZombieLayer = 8, SurvivorLayer = 9, LootLayer = 10;
	protected const int ZombieMask = 1 << ZombieLayer, SurvivorMask = 1 << SurvivorLayer, LootMask = 1 << LootLayer;

	protected Part1Scene()
	{
		NewRun();
		DailyPartBoost.BoostActivated = false;
		GameAnalyticsSDK.GameAnalytics.ResourceEvents.Clear();
		new GameObject("Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
	}

	/// <summary>As a new start of the game: the save files and balances are read again from disk.</summary>
	protected static void NewRun()
	{
		foreach (var (type, field) in new[] { (typeof(SaveFactory), "_saveFile"), (typeof(SaveFactory), "_cryptedSaveFile"), (typeof(GameBalance), "_instance") })
			type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	protected static IBalance Parts => GameBalance.Instance.PartsBalance;
	protected static IBalance Scrap => GameBalance.Instance.ScrapBalance;

	/// <summary>An inactive object, so its fields can be wired before Awake; SetActive(true) starts it.</summary>
	protected static GameObject Off(string name, params Type[] components)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		foreach (Type c in components) go.AddComponent(c);
		return go;
	}

	protected static T Comp<T>(params Type[] more) where T : Component
	{
		var types = new Type[more.Length + 1];
		types[0] = typeof(T);
		more.CopyTo(types, 1);
		return Make(typeof(T).Name, types).GetComponent<T>();
	}

	protected static GameObject Prefab(string name, int layer, params Type[] components)
	{
		GameObject go = Host.CreatePrefab(name);
		go.layer = layer;
		foreach (Type c in components) go.AddComponent(c);
		return go;
	}

	protected static RAGameManager Game(float roundSeconds = 90f)
	{
		var gm = Comp<RAGameManager>();
		gm.RoundLengthInSeconds = roundSeconds;
		return gm;
	}

	protected static void KillAllCharacters()
	{
		foreach (Character c in GameSettingsFactory.Instance.Characters) c.Stats.CurrentHealth = 0;
	}

	protected static VariableSound Sound()
	{
		var s = ScriptableObject.CreateInstance<VariableSound>();
		return Set(s, "sourceClips", new[] { AudioClip.Create("clip", 44100, 1, 44100, false) });
	}

	protected static WeaponItem Weapon(float range = 0f, int damage = 25, GameObject bullet = null)
	{
		var w = ScriptableObject.CreateInstance<WeaponItem>();
		w.Range = range; w.RangedDamage = damage; w.MeleeDamage = damage; w.AmmoInClip = 2; w.ReloadDuration = 1f;
		w.AttacksPerSeconds = 2f; w.BulletPrefab = bullet; w.BulletSpeed = 10f; w.BulletLifeTime = 2f;
		return w;
	}

	/// <summary>The survivor prefab as the game scene has it (see the class authors' notes).</summary>
	protected static GameObject SurvivorPrefab()
	{
		GameObject p = Prefab("Survivor", SurvivorLayer, typeof(CircleCollider2D), typeof(CharacterBehaviour));
		Set(p.GetComponent<CharacterBehaviour>(), "targetLayers", (LayerMask)(ZombieMask | LootMask));
		foreach (Type t in new[] { typeof(AIPathDD), typeof(AudioSource), typeof(AttackExecuter), typeof(EnemyAttackHandler), typeof(CurrencyLootBehaviour) })
			p.AddComponent(t);
		Set(p.GetComponent<CurrencyLootBehaviour>(), "enemyLayerMask", (LayerMask)ZombieMask);
		p.GetComponent<CircleCollider2D>().radius = 0.3f;
		GameObject swing = Prefab("Swing", SurvivorLayer, typeof(SpriteRenderer), typeof(MeleeAttackRepresentation));
		swing.transform.SetParent(p.transform);
		return p;
	}

	/// <summary>A live survivor with its own character (luck -10: never a crit) and, if given, a weapon.</summary>
	protected static CharacterBehaviour Survivor(Vector3 at, WeaponItem weapon = null, GameObject prefab = null)
	{
		var s = UnityEngine.Object.Instantiate(prefab ?? SurvivorPrefab(), at, Quaternion.identity).GetComponent<CharacterBehaviour>();
		s.AssignCharacter(new Character(new CharacterStats(150, 150, 50, 50, 10, -10), new CharacterRepresentation { Name = "Jack" }));
		if (weapon != null) new WeaponInstance { WeaponType = weapon }.Equip(s);
		return s;
	}

	protected static StupidEnemy Zombie(Vector3 at, float speed = 1f, int priority = 2)
	{
		GameObject go = Off("Zombie", typeof(CircleCollider2D), typeof(StupidEnemy));
		go.layer = ZombieLayer;
		go.transform.position = at;
		go.GetComponent<CircleCollider2D>().radius = 0.3f;
		Set(Set(go.GetComponent<StupidEnemy>(), "speed", speed), "priority", priority);
		go.SetActive(true);
		return go.GetComponent<StupidEnemy>();
	}

	/// <summary>The parts and scrap emissions the loot shows (a prefab with a Text child).</summary>
	protected static void Feedback()
	{
		GameObject emission = Host.CreatePrefab("Emission");
		Host.CreatePrefab("Label").AddComponent<Text>().transform.SetParent(emission.transform);
		Set(Comp<PartsWorldSpaceFeedback>(), "emissionPrefab", emission);
		Set(Comp<ScrapWorldSpaceFeedback>(), "emissionPrefab", emission);
	}

	/// <summary>Loot scene: wave manager, clicker, the round's scrap spawner (one point at spawnAt) and the looter.</summary>
	protected static CurrencyLooter LootScene(Vector3 spawnAt, RAGameManager gm = null)
	{
		if (gm == null) Game();
		Feedback();
		Comp<WorldMouseClicker>();
		Transform point = Make("Point").transform;
		point.position = spawnAt;
		GameObject go = Off("Spawner", typeof(CurrencyItemSpawner));
		var spawner = go.GetComponent<CurrencyItemSpawner>();
		Set(Set(Set(Set(spawner, "scrapItemPrefab", ScrapPrefab()), "spawnPoints", new[] { point }), "positionVariation", 0f), "partsChance", 0f);
		go.SetActive(true);
		return Comp<CurrencyLooter>();
	}

	protected static ScrapItem ScrapPrefab()
	{
		GameObject p = Prefab("Scrap", LootLayer, typeof(CircleCollider2D), typeof(ScrapItem));
		p.GetComponent<CircleCollider2D>().isTrigger = true;
		return p.GetComponent<ScrapItem>();
	}

	protected static T Loot<T>(Vector3 at, int layer = LootLayer) where T : AbstractCurrencyLoot
	{
		GameObject go = Off(typeof(T).Name, typeof(CircleCollider2D), typeof(T));
		go.layer = layer;
		go.GetComponent<CircleCollider2D>().isTrigger = true;
		go.transform.position = at;
		return go.GetComponent<T>();
	}

	/// <summary>A click on the world point (the camera at the origin shows 10 units of height).</summary>
	protected static void Click(Vector3 world)
	{
		float size = Camera.main.orthographicSize;
		Host.SetMousePosition(new Vector3((world.x / (size * Screen.width / Screen.height) + 1f) / 2f * Screen.width,
			(world.y / size + 1f) / 2f * Screen.height));
		Host.PressMouseButton(0);
		Host.Frame();
	}

	protected static Text Label() => Comp<Text>();

	/// <summary>Frames until the condition holds or the seconds are over; whether it holds.</summary>
	protected static bool RunUntil(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds && !condition(); t += 1f / 60f) Host.Frame();
		return condition();
	}
}

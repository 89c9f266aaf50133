// The start: does the host's part for the play scene. It builds the scene's objects from the game's classes,
// wired as the scene file would wire them, then drives the engine stand-in's frame loop: the start button,
// one wave, a click on a scrap item, the night. Everything printed is computed by the game's code.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Wiring;

/// <summary>
/// Main puts every scene object under one inactive root and switches it on once. Only then are the
/// log handlers added, and frames are driven until the wave ends.
/// </summary>
public static class Program
{
	/// <summary>
	/// Layer numbers are bit positions, since the masks below are built as 1 &lt;&lt; layer:
	/// SurvivorLayer 8 is bit value 256 and BulletLayer 12 is 4096.
	/// </summary>
	const int SurvivorLayer = 8, ZombieLayer = 9, LootLayer = 10, BaseLayer = 11, BulletLayer = 12;
	static GameObject scene;

	static void Main()
	{
		// CreateTempSubdirectory makes a new, uniquely named folder on each run, so nothing an
		// earlier run wrote under persistentDataPath is read back.
		Application.persistentDataPath = Directory.CreateTempSubdirectory("example").FullName;
		// The scene loads inactive: its fields are set before any Awake, as a scene file's are.
		scene = new GameObject("Game");
		scene.SetActive(false);

		// Prefabs.
		var bullet = Prefab("Bullet", BulletLayer);
		bullet.AddComponent<CircleCollider2D>().radius = 0.1f;
		bullet.AddComponent<Bullet>();
		var pistol = ScriptableObject.CreateInstance<WeaponItem>();
		pistol.name = "pistol";
		pistol.Range = 6; pistol.RangedDamage = 25; pistol.AttacksPerSeconds = 2; pistol.AmmoInClip = 8;
		pistol.ReloadDuration = 1.5f; pistol.BulletPrefab = bullet; pistol.BulletSpeed = 12; pistol.BulletLifeTime = 1;

		var survivor = Prefab("Survivor", SurvivorLayer);
		survivor.AddComponent<CircleCollider2D>().radius = 0.3f;
		survivor.AddComponent<Rigidbody2D>();
		// The survivor targets zombies, loot and the base: 512 + 1024 + 2048 = 3584. The survivor
		// and bullet layers are left out.
		Set(survivor.AddComponent<CharacterBehaviour>(), "targetLayers", (LayerMask)(1 << ZombieLayer | 1 << LootLayer | 1 << BaseLayer));
		survivor.AddComponent<AIPathDD>();
		survivor.AddComponent<AudioSource>();
		survivor.AddComponent<AttackExecuter>();
		survivor.AddComponent<EnemyAttackHandler>();
		Set(survivor.AddComponent<CurrencyLootBehaviour>(), "enemyLayerMask", (LayerMask)(1 << ZombieLayer));
		var swing = Prefab("Swing", 0, survivor);
		swing.AddComponent<SpriteRenderer>();
		swing.AddComponent<MeleeAttackRepresentation>();

		var zombie = Prefab("Zombie", ZombieLayer);
		zombie.AddComponent<CircleCollider2D>().radius = 0.3f;
		zombie.AddComponent<Rigidbody2D>();
		zombie.AddComponent<StupidEnemy>();

		var scrap = Prefab("Scrap", LootLayer);
		scrap.AddComponent<CircleCollider2D>().isTrigger = true;
		scrap.AddComponent<ScrapItem>();

		var emission = Prefab("Emission");
		emission.AddComponent<Text>();

		// Scene objects.
		var camera = Place("Main Camera", new Vector3(0, 0, -10)).AddComponent<Camera>();
		// The camera sits 10 units behind the plane at the origin. ToScreen reads the view through
		// its ScreenToWorldPoint, so orthographicSize 15 decides how much world the screen spans.
		camera.orthographicSize = 15;
		var game = Place("GameManager", Vector3.zero).AddComponent<RAGameManager>();
		game.RoundLengthInSeconds = 60;
		var night = game.gameObject.AddComponent<NightMode>();
		Place("GameSettings", Vector3.zero).AddComponent<GameSettingsFactory>();
		Set(Place("Weapon store", Vector3.zero).AddComponent<EndlessWeaponContainer>(), "weapon", pistol);
		var survivors = Set(Place("SurvivorSpawner", Vector3.zero).AddComponent<SurvivorSpawner>(), "characterPrefab", survivor);
		Set(survivors, "spawnpoints", new[] { Point(-2, 1), Point(2, 1), Point(-1, -2), Point(1, -2) });
		// The spawner takes an array of StupidEnemy components, so the prefab's component is
		// passed, not its GameObject.
		var zombies = Set(Place("ZombieSpawner", Vector3.zero).AddComponent<WaveBasedZombieSpawner>(), "zombiePrefabs", new[] { zombie.GetComponent<StupidEnemy>() });
		Set(zombies, "spawnPoints", new[] { Point(14, 7), Point(14, -7) });
		var kills = Place("KillObserver", Vector3.zero).AddComponent<KillObserver>();
		var items = Set(Place("ScrapSpawner", Vector3.zero).AddComponent<CurrencyItemSpawner>(), "scrapItemPrefab", scrap.GetComponent<ScrapItem>());
		Set(items, "spawnPoints", new[] { Point(-5, 4), Point(-22, -10), Point(-20, 10) });
		var looter = Place("Looter", Vector3.zero);
		looter.AddComponent<WorldMouseClicker>();
		var currencyLooter = looter.AddComponent<CurrencyLooter>();
		Set(Place("Scrap feedback", Vector3.zero).AddComponent<ScrapWorldSpaceFeedback>(), "emissionPrefab", emission);
		Set(Place("Parts feedback", Vector3.zero).AddComponent<PartsWorldSpaceFeedback>(), "emissionPrefab", emission);
		var building = Place("Base", new Vector3(0, 3), BaseLayer);
		var upgradable = building.AddComponent<Upgradable>();
		// Set returns the component it was given, which is why calls nest: the inner call sets id
		// and the outer one sets maxLevel on the same Upgradable.
		Set(Set(upgradable, "id", "base"), "maxLevel", 10);
		Set(Set(building.AddComponent<BaseUpgradeEffect>(), "upgradable", upgradable), "scrapPerLevel", 5f);
		// The project's layer collision matrix: bullets pass each other.
		Physics2D.IgnoreLayerCollision(BulletLayer, BulletLayer);
		// The log handlers are added only after this line, so anything the game raises while the
		// scene switches on is not logged.
		scene.SetActive(true);

		// What the player sees.
		game.WaveStarted += w => Log($"wave {w} started: hold out {game.RemainingSeconds:0} s");
		game.WaveWon += w => Log($"wave {w} won");
		game.GameLost += () => Log("game lost: every survivor is dead");
		night.NightStarted += () => Log("night started");
		survivors.FinishedSpawning += s => Log("survivors: " + string.Join(", ", s.Select(c => $"{c.Name} at {c.transform.position}")));
		zombies.SpawnedDamagable += z => Log("a zombie comes");
		int killed = 0;
		// killed lives in the closure and is incremented inside the log call, so the printed count
		// and the final summary read the same counter.
		kills.DestroyedDamagable += z => Log($"zombie killed ({++killed})");
		currencyLooter.LootInformationUpdated += () => Log($"scrap found {currencyLooter.AlreadyFoundScrap} / {currencyLooter.ScrapAvailableInRound}");
		GameBalance.Instance.ScrapBalance.BalanceChanged += a => Log($"scrap balance {a}");
		GameBalance.Instance.PartsBalance.BalanceChanged += a => Log($"parts balance {a}");
		foreach (var c in GameSettingsFactory.Instance.Characters)
			c.Stats.WeaponEquipped += w => Log($"{c.Representation.Name} takes a {w.WeaponType.name}");

		Host.Frame();
		Log("the start button is pressed");
		game.StartNextWave();
		Host.RunFor(10);

		// The player taps the scrap item farthest from the base.
		var item = UnityEngine.Object.FindObjectsOfType<ScrapItem>().OrderBy(i => i.Position.magnitude).LastOrDefault();
		if (item == null) Log("no scrap item left to click");
		else
		{
			Log($"the player clicks the scrap item at {item.Position} ({game.RemainingSeconds:0} s left)");
			// The click is given in screen coordinates, so the item's world position goes through
			// ToScreen first.
			Host.SetMousePosition(ToScreen(camera, item.Position));
			Host.PressMouseButton(0);
		}
		// Both outcomes set the flag, so the frame loop stops whether the wave is won or every
		// survivor dies. These handlers run after the logging ones, since they were added later.
		bool over = false;
		game.WaveWon += w => over = true;
		game.GameLost += () => over = true;
		while (!over) Host.Frame();
		Host.RunFor(1);

		foreach (var c in GameSettingsFactory.Instance.Characters)
			Log($"{c.Representation.Name}: {(c.Stats.IsDead ? "dead" : $"health {c.Stats.CurrentHealth}/{c.Stats.MaxHealth}")}");
		Log($"zombies killed {killed}, scrap found {currencyLooter.AlreadyFoundScrap} / {currencyLooter.ScrapAvailableInRound}, "
			+ $"balances: scrap {GameBalance.Instance.ScrapBalance.Amount}, parts {GameBalance.Instance.PartsBalance.Amount}, "
			+ $"points {GameSessionStatsFactory.Instance.Points}");
		Log($"{upgradable.Name} level {upgradable.CurrentLevel}, next level {upgradable.NextLevelCost} parts");
	}

	/// <summary>
	/// The time is right-aligned in five places with one decimal, so 12.34 s prints as [ 12.3 s].
	/// </summary>
	static void Log(string line) => Console.WriteLine($"[{Time.time,5:0.0} s] {line}");

	/// <summary>
	/// The object is parented under the scene root before the position is set, so the given value
	/// is a world position. With the root at the origin, it equals the local one.
	/// </summary>
	static GameObject Place(string name, Vector3 position, int layer = 0)
	{
		var go = new GameObject(name) { layer = layer };
		go.transform.SetParent(scene.transform);
		go.transform.position = position;
		return go;
	}

	static Transform Point(float x, float y) => Place("Point", new Vector3(x, y)).transform;

	/// <summary>
	/// Prefabs come from Host.CreatePrefab and are not under the scene root. A parent makes this
	/// prefab a child of another, as Swing is of Survivor.
	/// </summary>
	static GameObject Prefab(string name, int layer = 0, GameObject parent = null)
	{
		var go = Host.CreatePrefab(name);
		go.layer = layer;
		if (parent != null) go.transform.SetParent(parent.transform);
		return go;
	}

	/// <summary>Where a world point shows on the screen (the camera maps screen to world linearly).</summary>
	static Vector3 ToScreen(Camera camera, Vector3 world)
	{
		// origin is the world point at the bottom-left screen corner, and size is the world span
		// of the whole screen. A point a quarter of that span right of origin maps to x =
		// Screen.width / 4, and z is dropped.
		Vector3 origin = camera.ScreenToWorldPoint(Vector3.zero);
		Vector3 size = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height)) - origin;
		return new Vector3((world.x - origin.x) / size.x * Screen.width, (world.y - origin.y) / size.y * Screen.height);
	}
}

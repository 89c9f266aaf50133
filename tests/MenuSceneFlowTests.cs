/*
 * Drives the menu's zombie spawner, the splash-to-menu transition and the game-count objective
 * scopes through frames of the test host. It checks positions, active flags, loaded scene names
 * and stored objective keys. Scene loads are asynchronous, so every load is followed by two frames
 * before anything is checked.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Job 26: the menu's zombies, and the flow between scenes behind the loading screen.</summary>
public class MenuSceneFlowTests : Part2Scene
{
	/// <summary>
	/// Starts an asynchronous load and advances two frames. The assertions after each call pass
	/// only if the scene's load callbacks have run by then.
	/// </summary>
	static void Load(string scene)
	{
		SceneManager.LoadSceneAsync(scene);
		Host.Frame();
		Host.Frame();
	}

	[Fact]
	public void MenuZombiesWalkTheirDistanceThenGoBackToThePoolForTheNextSpawn()
	{
		GameObject prefab = Host.CreatePrefab("Menu zombie");
		prefab.AddComponent<MenuZombie>();
		// SpawnPoint is a private nested type, so the one-element array is built by reflection.
		// This makes the array's element type match the spawner's field.
		Type pointType = typeof(MenuZombieSpawner).GetNestedType("SpawnPoint", BindingFlags.NonPublic);
		Array points = Array.CreateInstance(pointType, 1);
		points.SetValue(With(Activator.CreateInstance(pointType), "distanceToWalk", 2f, "walkLeft", true, "SpawnTransform", new GameObject("Edge").transform), 0);
		With(New<MenuZombieSpawner>("Spawner"), "possibleZombies", new[] { prefab.GetComponent<MenuZombie>() },
			"spawnPoints", points, "spawnRate", 1f, "parentTransform", new GameObject("Zombies").transform);
		Host.Frame();
		var zombie = UnityEngine.Object.FindObjectOfType<MenuZombie>();
		// The edge object sits at the origin and walkLeft moves the zombie towards negative x.
		// After 0.3 s it is between -1.5 and -0.5. By 0.8 s it has walked its 2 units and is back
		// in the pool, inactive.
		Host.RunFor(0.3f);
		Assert.InRange(zombie.transform.position.x, -1.5f, -0.5f);
		Host.RunFor(0.5f);
		Assert.False(zombie.gameObject.activeSelf);
		// A spawnRate of 1 brings the pooled zombie back within the next 0.3 s. Assert.Single
		// below shows the same instance is reused rather than a second one made.
		Host.RunFor(0.3f);
		Assert.True(zombie.gameObject.activeSelf);
		Assert.InRange(zombie.transform.position.x, -1.5f, 0f);
		Assert.True(zombie.transform.localScale.x < 0); // a reused zombie still faces left
		Assert.Single(UnityEngine.Object.FindObjectsOfType<MenuZombie>());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheMenuLoadsBehindTheLoadingScreenAfterTheDelayOrAtAKey(bool key)
	{
		// The loading screen starts hidden. The test watches it switch on when the menu load
		// starts, then off again once the menu's HideLoadingScreen has run.
		GameObject transitions = Make("Transitions", typeof(TransitionManager));
		GameObject screen = Child(transitions, "Loading screen");
		screen.SetActive(false);
		With(transitions.GetComponent<TransitionManager>(), "loadingScreen", screen);
		string loaded = null;
		SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;
		Host.SetScene("Main Menu", () => Make("Menu", typeof(HideLoadingScreen)));
		With(New<DelayedLoadMenu>("Splash"), "delay", 3f);
		// With a 3 s delay nothing has loaded at 1 s. Either a key press or 2.1 s more (3.1 s in
		// total) starts the load.
		Host.RunFor(1f);
		Assert.Null(loaded);
		if (key) Host.PressAnyKey();
		else Host.RunFor(2.1f);
		// The screen shows one frame before the scene load completes on the following frame.
		Host.Frame();
		Assert.True(screen.activeSelf);
		Host.Frame();
		Assert.Equal("Main Menu", loaded);
		Host.RunFor(0.6f);
		Assert.False(screen.activeSelf);
	}

	[Fact]
	public void LoadingTheGameSceneCountsAGameForObjectiveMemory()
	{
		// The two objectives have game-count scopes of 1 and 2. Loading Main Menu counts no game
		// and each Game load counts one. So "one" is dropped, running its reset callback once,
		// after the first game, and "two" after the second.
		var memory = new GameObjectiveMemory("test");
		memory.Memorize("one", 1L);
		memory.Memorize("two", 2L);
		int resets = 0;
		GameObjectiveScopeEnforcer.Instance.EnforceScope("one", memory, new GameObjectiveScope { scopeType = ScopeType.Games, duration = 1 }, () => resets++);
		GameObjectiveScopeEnforcer.Instance.EnforceScope("two", memory, new GameObjectiveScope { scopeType = ScopeType.Games, duration = 2 });
		Load("Main Menu");
		Assert.Equal(2, memory.Store.Count);
		Load("Game");
		Assert.Equal(new[] { "two" }, memory.Store.Keys);
		Assert.Equal(1, resets);
		Load("Game");
		Assert.Empty(memory.Store);
	}
}

/*
 * Starting a wave fills the spawn points with one survivor per game character and leaves alone a
 * scene survivor that carries its own character. A character that died is not respawned on the
 * next wave. The spawner's FinishedSpawning event is recorded after each wave, the capacity text
 * shows living survivors over the total, and every survivor's position is checked against the
 * spawn points.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 2: survivors spawned for the game's characters.
public class SurvivorTests : Part1Scene
{
	[Fact]
	public void WaveStartSpawnsMissingSurvivors()
	{
		RAGameManager gm = Game(0.5f);
		Transform[] points = { Make("P1").transform, Make("P2").transform };
		points[0].position = new Vector3(5, 0);
		points[1].position = new Vector3(-5, 0);
		var spawner = Live<SurvivorSpawner>("characterPrefab", SurvivorPrefab(), "spawnpoints", points);
		Live<SurvivorManager>();
		Text text = Live<Text>();
		Live<SurvivorCapacityInfoText>("text", text);
		// A scene survivor with its own character is kept.
		GameObject custom = Off("Custom");
		Object.Instantiate(SurvivorPrefab(), custom.transform).gameObject.AddComponent<CustomCharacterInitializer>();
		custom.SetActive(true);
		var finished = new List<CharacterBehaviour[]>();
		spawner.FinishedSpawning += s => finished.Add(s.ToArray());
		Host.Frame();
		Assert.Equal("4 / 4", text.text);

		gm.StartNextWave();
		CharacterBehaviour[] survivors = Object.FindObjectsOfType<CharacterBehaviour>();
		List<Character> characters = GameSettingsFactory.Instance.Characters;
		// Five in all: the one still parented under Custom, told apart by its max health, and the
		// unparented ones, which must match the game's characters one to one.
		Assert.Equal((5, 1000000), (survivors.Length, survivors.Single(s => s.transform.parent).Character.Stats.MaxHealth));
		Assert.Equal(characters.ToHashSet(), survivors.Where(s => !s.transform.parent).Select(s => s.Character).ToHashSet());
		Assert.Equal(survivors.ToHashSet(), finished.Single().ToHashSet());
		Assert.All(survivors, s => Assert.Contains(s.transform.position, points.Select(p => p.position)));

		// Setting the character's health to zero is enough for its survivor to be destroyed within
		// one frame and for the capacity text to drop to 3 / 4.
		CharacterBehaviour dying = survivors.First(s => s.Character == characters[0]);
		characters[0].Stats.CurrentHealth = 0;
		Host.Frame();
		Assert.Equal((false, "3 / 4"), ((bool)dying, text.text));
		Host.RunFor(0.6f);
		// The remaining survivors are moved off the spawn points, so the next check proves the new
		// wave placed them back rather than leaving them where they were.
		foreach (CharacterBehaviour s in survivors.Where(s => s)) s.transform.position = new Vector3(0, 9);
		gm.StartNextWave();
		Host.Frame();
		CharacterBehaviour[] now = Object.FindObjectsOfType<CharacterBehaviour>();
		Assert.Equal(survivors.Where(s => s != dying).ToHashSet(), now.ToHashSet());
		Assert.All(now, s => Assert.Contains(s.transform.position, points.Select(p => p.position)));
		Assert.Equal(2, finished.Count);
		// A dead character gets no new survivor.
		Assert.DoesNotContain(finished[1], s => s.Character == characters[0]);
	}
}

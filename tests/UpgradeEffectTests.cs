using System.Linq;
using UnityEngine;
using Xunit;

// Job 11: what the base, fireplace and gym levels do.
public class UpgradeEffectTests : Part1Scene
{
	static Upgradable AtLevel(int level, System.Type effect)
	{
		GameObject go = Off(effect.Name, typeof(Upgradable), effect);
		Set(go.GetComponent<Upgradable>(), "maxLevel", 10);
		Set(go.GetComponents<MonoBehaviour>().Last(), "upgradable", go.GetComponent<Upgradable>());
		go.SetActive(true);
		go.GetComponent<Upgradable>().SetUpgradeLevel(level);
		return go.GetComponent<Upgradable>();
	}

	// Base level 3 at 5 scrap a level pays 15, once; the gym at level 4 gives 70 strength and agility, 192 stamina
	// and 250 health; the fireplace at level 2 heals 20 at night end.
	[Fact]
	public void BaseGymAndFireplace()
	{
		RAGameManager gm = Game(0.5f);
		NightMode night = Live<NightMode>();
		Live<SurvivorSpawner>("characterPrefab", SurvivorPrefab(), "spawnpoints", new[] { Make("P").transform });
		Set(AtLevel(3, typeof(BaseUpgradeEffect)).GetComponent<BaseUpgradeEffect>(), "scrapPerLevel", 5f);
		AtLevel(2, typeof(FirePlaceHealing));
		AtLevel(4, typeof(FitnessUpgrader));
		Host.Frame();
		float scrap = Scrap.Amount;

		gm.StartNextWave();
		Assert.Equal(scrap + 15, Scrap.Amount);
		CharacterStats stats = GameSettingsFactory.Instance.Characters[0].Stats;
		Assert.Equal((70, 70, 192, 192, 250, 250), (stats.Strength, stats.Agility, stats.MaxStamina, stats.CurrentStamina, stats.MaxHealth, stats.CurrentHealth));
		stats.CurrentHealth = 100;
		stats.CurrentStamina = 185;
		Host.RunFor(0.6f);
		night.EndNight();
		Assert.Equal((120, 192), (stats.CurrentHealth, stats.CurrentStamina));
		Assert.Equal(2, gm.WaveInfo.WaveNumber);
		Assert.Equal(scrap + 15, Scrap.Amount);
	}
}

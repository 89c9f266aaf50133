using UnityEngine;
using Xunit;

/// <summary>Job 3: a survivor's choice of target, movement, fighting, looting and death.</summary>
public class SurvivorAITests : Part1Scene
{
	[Fact]
	public void SurvivorFightsTheZombieFirstThenRunsToTheLootAndLootsIt()
	{
		CurrencyLooter looter = LootScene(new Vector3(50, 50));
		CharacterBehaviour s = Survivor(Vector3.zero, Weapon());
		StupidEnemy zombie = Zombie(new Vector3(3, 0));
		var loot = Loot<ScrapItem>(new Vector3(-3, 0));
		loot.CurrencyAmount = new GameBalance.GameEconomyAmount { Scrap = 5 };
		loot.gameObject.SetActive(true);
		float scrap = Scrap.Amount;

		Host.RunFor(0.3f);
		Assert.True(s.transform.position.x > 0.2f);
		Assert.True(RunUntil(() => !zombie || !loot, 8f));
		Assert.False(zombie);
		Assert.True(loot);
		Assert.InRange(s.Character.Stats.CurrentHealth, 1, 149);
		Host.RunFor(0.2f);
		Assert.True(s.IsRunning);
		Assert.True(RunUntil(() => !loot, 3f));
		Assert.Equal(scrap + 5, Scrap.Amount);
		Assert.Equal(1, looter.AlreadyFoundScrap);

		int health = s.Character.Stats.CurrentHealth;
		s.Invincible = true;
		s.DealDamage(new Damage { damage = 1000 }, null);
		Host.Frame();
		Assert.Equal(health, s.Character.Stats.CurrentHealth);
		s.Invincible = false;
		s.DealDamage(new Damage { damage = 1000 }, null);
		Host.Frame();
		Assert.False(s);
	}

	/// <summary>An enemy is wanted by its priority plus nearness 1 / (1 + distance).</summary>
	[Fact]
	public void HigherPriorityEnemyWinsOverANearerOne()
	{
		CharacterBehaviour s = Survivor(Vector3.zero, Weapon(range: 0.1f));
		Zombie(new Vector3(2, 0), speed: 0f, priority: 2);
		StupidEnemy wanted = Zombie(new Vector3(0, -6), speed: 0f, priority: 3);
		Host.RunFor(0.5f);
		Assert.True(s.transform.position.y < -0.5f);
		Assert.Equal(0f, s.transform.position.x, 3);
		Assert.True(wanted);
	}

	[Fact]
	public void UnarmedSurvivorLeavesZombiesAndLootAlone()
	{
		LootScene(new Vector3(50, 50));
		CharacterBehaviour s = Survivor(Vector3.zero);
		Zombie(new Vector3(3, 0), speed: 0f);
		Loot<ScrapItem>(new Vector3(-3, 0)).gameObject.SetActive(true);
		Host.RunFor(1f);
		Assert.Equal(Vector3.zero, s.transform.position);
	}

	/// <summary>Near loot a survivor runs (2 faster), unless its stamina is negative; zero still runs.</summary>
	[Theory]
	[InlineData(0, true)]
	[InlineData(-1, false)]
	public void RunningNeedsStaminaNotBelowZero(int stamina, bool runs)
	{
		LootScene(new Vector3(50, 50));
		CharacterBehaviour s = Survivor(Vector3.zero, Weapon());
		s.Character.Stats.CurrentStamina = stamina;
		var loot = Loot<ScrapItem>(new Vector3(-4, 0));
		loot.gameObject.SetActive(true);
		Host.RunFor(0.5f);
		Assert.Equal(runs, s.IsRunning);
		Assert.Equal(runs ? 3.5f : 1.5f, s.GetComponent<AIPathDD>().maxSpeed, 3);
	}

	/// <summary>Loot is wanted by 1 + nearness * threat, where n enemies around it give a threat of 1 / n.</summary>
	[Fact]
	public void LootAmongEnemiesLosesToFartherSafeLoot()
	{
		LootScene(new Vector3(50, 50));
		CharacterBehaviour s = Survivor(Vector3.zero, Weapon());
		s.Character.Stats.Perception = 2;
		Loot<ScrapItem>(new Vector3(-2.5f, 0)).gameObject.SetActive(true);
		Zombie(new Vector3(-3.5f, 0), speed: 0f);
		Zombie(new Vector3(-3.5f, 0.5f), speed: 0f);
		Loot<ScrapItem>(new Vector3(2.6f, 0)).gameObject.SetActive(true);
		Host.RunFor(0.5f);
		Assert.True(s.transform.position.x > 0.5f);
	}
}

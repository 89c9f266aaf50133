using UnityEngine;
using Xunit;

// Job 3: a survivor's choice of target, movement, fighting, looting and death.
public class SurvivorAITests : Part1Scene
{
	[Fact]
	public void FightsThenRunsToLootAndLoots()
	{
		CurrencyLooter looter = LootScene(new Vector3(50, 50));
		CharacterBehaviour s = Survivor(Vector3.zero, Weapon());
		StupidEnemy zombie = Zombie(new Vector3(3, 0));
		ScrapItem loot = ScrapAt(new Vector3(-3, 0), 5);
		float scrap = Scrap.Amount;
		Host.RunFor(0.3f);
		Assert.True(s.transform.position.x > 0.2f);
		Assert.True(RunUntil(() => !zombie || !loot, 8f));
		Assert.Equal((false, true), ((bool)zombie, (bool)loot));
		Assert.InRange(s.Character.Stats.CurrentHealth, 1, 149);
		Host.RunFor(0.2f);
		Assert.True(s.IsRunning);
		Assert.True(RunUntil(() => !loot, 3f));
		Assert.Equal((scrap + 5, 1), (Scrap.Amount, looter.AlreadyFoundScrap));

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

	// An enemy is wanted by its priority plus nearness 1 / (1 + distance); an unarmed survivor wants nothing.
	[Fact]
	public void PriorityWinsUnarmedStay()
	{
		CharacterBehaviour s = Survivor(Vector3.zero, Weapon(0.1f)), unarmed = Survivor(new Vector3(0, 3));
		Zombie(new Vector3(2, 0), 0f);
		Zombie(new Vector3(0, -6), 0f, 3);
		Host.RunFor(0.5f);
		Assert.Equal((0f, true), (s.transform.position.x, s.transform.position.y < -0.5f));
		Assert.Equal(new Vector3(0, 3), unarmed.transform.position);
	}

	// Near loot a survivor runs (2 faster), unless its stamina is negative; zero still runs.
	[Theory]
	[InlineData(0, true)]
	[InlineData(-1, false)]
	public void RunningNeedsStaminaNotBelowZero(int stamina, bool runs)
	{
		LootScene(new Vector3(50, 50));
		CharacterBehaviour s = Survivor(Vector3.zero, Weapon());
		s.Character.Stats.CurrentStamina = stamina;
		ScrapAt(new Vector3(-4, 0));
		Host.RunFor(0.5f);
		Assert.Equal((runs, runs ? 3.5f : 1.5f), (s.IsRunning, s.GetComponent<AIPathDD>().maxSpeed));
	}

	// Loot is wanted by 1 + nearness * threat, where n enemies around it give a threat of 1 / n.
	[Fact]
	public void LootAmongEnemiesLosesToFartherSafeLoot()
	{
		LootScene(new Vector3(50, 50));
		CharacterBehaviour s = Survivor(Vector3.zero, Weapon());
		s.Character.Stats.Perception = 2;
		ScrapAt(new Vector3(-2.5f, 0));
		Zombie(new Vector3(-3.5f, 0), 0f);
		Zombie(new Vector3(-3.5f, 0.5f), 0f);
		ScrapAt(new Vector3(2.6f, 0));
		Host.RunFor(0.5f);
		Assert.True(s.transform.position.x > 0.5f);
	}
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 5: weapons, attacks and each bullet kind.
public class WeaponTests : Part1Scene
{
	// A second in (an attack needs its interval since the start), perception 100 (no spread), own AI off (the test
	// attacks as the EnemyAttackHandler would); equips the weapon.
	static WeaponInstance Ready(CharacterBehaviour s, WeaponItem item)
	{
		Host.RunFor(1.1f);
		s.enabled = false;
		s.Character.Stats.Perception = 100;
		var weapon = new WeaponInstance { WeaponType = item };
		weapon.Equip(s);
		return weapon;
	}

	static List<int> Hits(StupidEnemy zombie)
	{
		var hits = new List<int>();
		zombie.ReceivedDamage += (d, damage) => hits.Add(damage.damage);
		return hits;
	}

	[Fact]
	public void RangedShotsKeepFireRateClipAndReloadAndTheBulletHits()
	{
		GameObject bullet = Prefab("Bullet", 11, typeof(CircleCollider2D), typeof(Bullet));
		CharacterBehaviour s = Survivor(Vector3.zero);
		Image fill = Live<Image>(), icon = Live<Image>();
		With(s.gameObject.AddComponent<AmmoRepresentation>(), "ammoFill", fill, "ammoImage", icon);
		StupidEnemy zombie = Zombie(new Vector3(4, 0), 0f);
		WeaponInstance weapon = Ready(s, Weapon(6f, 25, bullet));
		void shoot() => weapon.ExecuteRangedAttack(s.Character, zombie.Position);

		shoot();
		shoot();
		Assert.Equal((1, 0.5f, 1, 149), (weapon.CurrentAmmoInClip, fill.fillAmount, Object.FindObjectsOfType<Bullet>().Length, s.Character.Stats.CurrentStamina));
		Host.RunFor(0.6f);
		Assert.Equal((0.75f, 0), (zombie.RemainingLifePercentage, Object.FindObjectsOfType<Bullet>().Length));
		shoot();
		Assert.Equal((-1, 0f), (weapon.CurrentAmmoInClip, fill.fillAmount));
		Host.RunFor(0.6f);
		shoot();
		Assert.Equal(-1, weapon.CurrentAmmoInClip);
		Host.RunFor(0.5f);
		shoot();
		Assert.Equal((1, 0.5f, true), (weapon.CurrentAmmoInClip, fill.fillAmount, icon.gameObject.activeSelf));
	}

	// Melee: strength / 10 adds to the damage, the first enemy in range takes it, the others a 0 hit; one strike
	// a second, and each try spends stamina, hit or miss.
	[Fact]
	public void MeleeHitsTheFirstEnemyInRangeAndSpendsStamina()
	{
		CharacterBehaviour s = Survivor(Vector3.zero);
		StupidEnemy first = Zombie(new Vector3(0.5f, 0), 0f), second = Zombie(new Vector3(-0.5f, 0), 0f);
		List<int> hits = Hits(second);
		WeaponInstance weapon = Ready(s, Weapon(0f, 20));
		weapon.ExecuteMeleeAttack(s.Character);
		weapon.ExecuteMeleeAttack(s.Character);
		Assert.Equal((0.75f, 0, 149), (first.RemainingLifePercentage, hits.Single(), s.Character.Stats.CurrentStamina));
		first.transform.position = second.transform.position = new Vector3(9, 9);
		Host.RunFor(1.05f);
		weapon.ExecuteMeleeAttack(s.Character);
		Assert.Equal(148, s.Character.Stats.CurrentStamina);
	}

	// Damage is the crit (double, at luck / 10 >= roll 0..99), times DamageMultiplier, plus a fifth per prestige
	// level above 1: 10 * 2 * 3 = 60, at level 3 84.
	[Fact]
	public void CritMultiplierAndPrestigeScaleTheDamage()
	{
		Parts.AddAmount(3000);
		Assert.True(PrestigeManager.Instance.TryUpgrade() && PrestigeManager.Instance.TryUpgrade());
		CharacterBehaviour s = Survivor(Vector3.zero);
		s.Character.Stats.Luck = 990;
		s.Character.Stats.Strength = 0;
		var hits = new List<Damage>();
		Zombie(new Vector3(0.5f, 0), 0f).ReceivedDamage += (d, damage) => hits.Add(damage);
		WeaponInstance weapon = Ready(s, Weapon(0f, 10));
		s.GetComponent<AttackExecuter>().DamageMultiplier = 3;
		weapon.ExecuteMeleeAttack(s.Character);
		Assert.Equal((84, true), (hits.Single().damage, hits.Single().isCrit));
	}

	// Shoots the bullet (layer 11: bullets never hit each other) along x at zombies at the points; their hits.
	static List<int>[] Shoot(GameObject bullet, int damage, params Vector3[] zombies)
	{
		Physics2D.IgnoreLayerCollision(11, 11);
		if (bullet.GetComponent<CircleCollider2D>() == null) bullet.AddComponent<CircleCollider2D>().radius = 0.1f;
		CharacterBehaviour s = Survivor(Vector3.zero);
		var hits = zombies.Select(at => Hits(Zombie(at, 0f))).ToArray();
		Ready(s, Weapon(9f, damage, bullet)).ExecuteRangedAttack(s.Character, new Vector2(1, 0));
		Host.RunFor(1f);
		return hits;
	}

	[Fact]
	public void PlainBulletStopsAtTheFirstHit()
	{
		var hits = Shoot(Prefab("Bullet", 11, typeof(Bullet)), 25, new Vector3(3, 0), new Vector3(3.7f, 0));
		Assert.Equal((25, 0), (hits[0].Single(), hits[1].Count));
	}

	[Fact]
	public void RailGunBulletPiercesEveryone()
	{
		var hits = Shoot(Prefab("Rail", 11, typeof(RailGunBullet)), 25, new Vector3(3, 0), new Vector3(4, 0));
		Assert.Equal((25, 25), (hits[0].Single(), hits[1].Single()));
		Assert.NotNull(Object.FindObjectOfType<RailGunBullet>());
	}

	// numberOfBullets 4 and damage 10: 5 pellets (one unspread) of 10 / 4 = 2.
	[Fact]
	public void ShotgunSplitsTheDamageOverItsPellets()
	{
		GameObject shotgun = Prefab("Shotgun", 11, typeof(CircleCollider2D), typeof(ShotgunBullet));
		GameObject pellet = Prefab("Pellet", 11, typeof(CircleCollider2D), typeof(Bullet));
		pellet.GetComponent<CircleCollider2D>().radius = 0.1f;
		With(shotgun.GetComponent<ShotgunBullet>(), "shotgunPelletPrefab", pellet, "numberOfBullets", 4, "sprayVariation", 10);
		Assert.Equal(new[] { 2, 2, 2, 2, 2 }, Shoot(shotgun, 10, new Vector3(2, 0))[0]);
		Assert.Null(Object.FindObjectOfType<ShotgunBullet>());
	}

	[Fact]
	public void RocketExplodesOnTheFirstHitDamagingAllAround()
	{
		GameObject rocket = Prefab("Rocket", 11, typeof(Rocket));
		With(rocket.GetComponent<Rocket>(), "explosion", Host.CreatePrefab("Boom"), "layermask", (LayerMask)ZombieMask, "variableSound", Sound());
		// It touches the first two at once: one explosion.
		var hits = Shoot(rocket, 25, new Vector3(3, 0.2f), new Vector3(3, -0.2f), new Vector3(4.5f, 0), new Vector3(5.5f, 0));
		Assert.Equal((25, 25, 25, 0), (hits[0].Single(), hits[1].Single(), hits[2].Single(), hits[3].Count));
		Assert.Null(Object.FindObjectOfType<Rocket>());
	}

	[Fact]
	public void LightningJumpsToAnotherEnemy()
	{
		GameObject lightning = Prefab("Lightning", 11, typeof(LightningBullet));
		With(lightning.GetComponent<LightningBullet>(), "JumpRange", 3f, "numberOfJumps", 1);
		Assert.All(Shoot(lightning, 25, new Vector3(3, 0), new Vector3(3, 2.5f)), h => Assert.Equal(25, h.First()));
	}
}

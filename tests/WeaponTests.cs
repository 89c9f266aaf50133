using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 5: weapons, attacks and each bullet kind.</summary>
public class WeaponTests : Part1Scene
{
	[Fact]
	public void RangedShotsKeepFireRateClipAndReloadAndTheBulletHits()
	{
		GameObject bullet = Prefab("Bullet", 11, typeof(CircleCollider2D), typeof(Bullet));
		bullet.GetComponent<CircleCollider2D>().radius = 0.1f;
		CharacterBehaviour s = Survivor(Vector3.zero);
		var ammo = s.gameObject.AddComponent<AmmoRepresentation>();
		Image fill = Comp<Image>(), icon = Comp<Image>();
		Set(Set(ammo, "ammoFill", fill), "ammoImage", icon);
		StupidEnemy zombie = Zombie(new Vector3(4, 0), speed: 0f);
		Ready(s);
		var weapon = new WeaponInstance { WeaponType = Weapon(6f, 25, bullet) };
		weapon.Equip(s);
		void shoot() => weapon.ExecuteRangedAttack(s.Character, zombie.Position);

		shoot();
		shoot();
		Assert.Equal(1, weapon.CurrentAmmoInClip);
		Assert.Equal(0.5f, fill.fillAmount);
		Assert.Single(Object.FindObjectsOfType<Bullet>());
		Assert.Equal(149, s.Character.Stats.CurrentStamina);
		Host.RunFor(0.6f);
		Assert.Equal(0.75f, zombie.RemainingLifePercentage);
		Assert.Empty(Object.FindObjectsOfType<Bullet>());

		shoot();
		Assert.Equal(-1, weapon.CurrentAmmoInClip);
		Assert.Equal(0f, fill.fillAmount);
		Host.RunFor(0.6f);
		shoot();
		Assert.Equal(-1, weapon.CurrentAmmoInClip);
		Host.RunFor(0.5f);
		shoot();
		Assert.Equal(1, weapon.CurrentAmmoInClip);
		Assert.Equal(0.5f, fill.fillAmount);
		Assert.True(icon.gameObject.activeSelf);
	}

	/// <summary>Melee: strength / 10 adds to the damage, the first enemy in range takes it, the others a 0 hit;
	/// one strike a second, and each try spends stamina, hit or miss.</summary>
	[Fact]
	public void MeleeHitsTheFirstEnemyInRangeAndSpendsStamina()
	{
		CharacterBehaviour s = Survivor(Vector3.zero);
		StupidEnemy first = Zombie(new Vector3(0.5f, 0), speed: 0f), second = Zombie(new Vector3(-0.5f, 0), speed: 0f);
		var hits = new List<int>();
		second.ReceivedDamage += (d, damage) => hits.Add(damage.damage);
		Ready(s);
		var weapon = new WeaponInstance { WeaponType = Weapon(0f, 20) };
		weapon.Equip(s);

		weapon.ExecuteMeleeAttack(s.Character);
		weapon.ExecuteMeleeAttack(s.Character);
		Assert.Equal(0.75f, first.RemainingLifePercentage);
		Assert.Equal(new[] { 0 }, hits);
		Assert.Equal(149, s.Character.Stats.CurrentStamina);
		first.transform.position = second.transform.position = new Vector3(9, 9);
		Host.RunFor(1.05f);
		weapon.ExecuteMeleeAttack(s.Character);
		Assert.Equal(148, s.Character.Stats.CurrentStamina);
	}

	/// <summary>Damage is the crit (double, at luck / 10 >= roll 0..99), times DamageMultiplier, then
	/// plus a fifth per prestige level above 1: 10 * 2 * 3 = 60, at level 3 84.</summary>
	[Fact]
	public void CritMultiplierAndPrestigeScaleTheDamage()
	{
		Parts.AddAmount(3000);
		Assert.True(PrestigeManager.Instance.TryUpgrade() && PrestigeManager.Instance.TryUpgrade());
		CharacterBehaviour s = Survivor(Vector3.zero);
		s.Character.Stats.Luck = 990;
		s.Character.Stats.Strength = 0;
		StupidEnemy zombie = Zombie(new Vector3(0.5f, 0), speed: 0f);
		var hits = new List<Damage>();
		zombie.ReceivedDamage += (d, damage) => hits.Add(damage);
		Ready(s);
		s.GetComponent<AttackExecuter>().DamageMultiplier = 3;
		var weapon = new WeaponInstance { WeaponType = Weapon(0f, 10) };
		weapon.Equip(s);
		weapon.ExecuteMeleeAttack(s.Character);
		Assert.Equal(84, hits.Single().damage);
		Assert.True(hits.Single().isCrit);
	}

	/// <summary>A second into the game (an attack needs its interval since the start), perception 100 (no
	/// spread); the survivor's own AI is off, as the test makes the attacks its EnemyAttackHandler would.</summary>
	static void Ready(CharacterBehaviour s)
	{
		Host.RunFor(1.1f);
		s.enabled = false;
		s.Character.Stats.Perception = 100;
	}

	/// <summary>Shoots the bullet prefab from the origin along x at zombies placed at the points; their hits.</summary>
	static List<int>[] Shoot(GameObject bullet, int damage, params Vector3[] zombies)
	{
		// The project's collision matrix: bullets (layer 11) never hit each other.
		Physics2D.IgnoreLayerCollision(11, 11);
		if (bullet.GetComponent<CircleCollider2D>() == null) bullet.AddComponent<CircleCollider2D>().radius = 0.1f;
		CharacterBehaviour s = Survivor(Vector3.zero);
		var hits = zombies.Select(at =>
		{
			var list = new List<int>();
			Zombie(at, speed: 0f).ReceivedDamage += (d, dmg) => list.Add(dmg.damage);
			return list;
		}).ToArray();
		Ready(s);
		var weapon = new WeaponInstance { WeaponType = Weapon(9f, damage, bullet) };
		weapon.Equip(s);
		weapon.ExecuteRangedAttack(s.Character, new Vector2(1, 0));
		Host.RunFor(1f);
		return hits;
	}

	[Fact]
	public void PlainBulletStopsAtTheFirstHit()
	{
		var hits = Shoot(Prefab("Bullet", 11, typeof(Bullet)), 25, new Vector3(3, 0), new Vector3(3.7f, 0));
		Assert.Equal(new[] { 25 }, hits[0]);
		Assert.Empty(hits[1]);
	}

	[Fact]
	public void RailGunBulletPiercesEveryone()
	{
		var hits = Shoot(Prefab("Rail", 11, typeof(RailGunBullet)), 25, new Vector3(3, 0), new Vector3(4, 0));
		Assert.All(hits, h => Assert.Equal(new[] { 25 }, h));
		Assert.NotNull(Object.FindObjectOfType<RailGunBullet>());
	}

	/// <summary>numberOfBullets 4 and damage 10: 5 pellets (one unspread) of 10 / 4 = 2.</summary>
	[Fact]
	public void ShotgunSplitsTheDamageOverItsPellets()
	{
		GameObject shotgun = Prefab("Shotgun", 11, typeof(CircleCollider2D), typeof(ShotgunBullet));
		GameObject pellet = Prefab("Pellet", 11, typeof(CircleCollider2D), typeof(Bullet));
		pellet.GetComponent<CircleCollider2D>().radius = 0.1f;
		Set(Set(Set(shotgun.GetComponent<ShotgunBullet>(), "shotgunPelletPrefab", pellet), "numberOfBullets", 4), "sprayVariation", 10);
		var hits = Shoot(shotgun, 10, new Vector3(2, 0));
		Assert.Equal(new[] { 2, 2, 2, 2, 2 }, hits[0]);
		Assert.Null(Object.FindObjectOfType<ShotgunBullet>());
	}

	[Fact]
	public void RocketExplodesOnTheFirstHitDamagingAllAround()
	{
		GameObject rocket = Prefab("Rocket", 11, typeof(Rocket));
		Set(Set(Set(rocket.GetComponent<Rocket>(), "explosion", Host.CreatePrefab("Boom")), "layermask", (LayerMask)ZombieMask), "variableSound", Sound());
		var hits = Shoot(rocket, 25, new Vector3(3, 0), new Vector3(4.5f, 0), new Vector3(5.5f, 0));
		Assert.Equal(new[] { 25 }, hits[0]);
		Assert.Equal(new[] { 25 }, hits[1]);
		Assert.Empty(hits[2]);
		Assert.Null(Object.FindObjectOfType<Rocket>());
	}

	[Fact]
	public void LightningJumpsToAnotherEnemy()
	{
		GameObject lightning = Prefab("Lightning", 11, typeof(LightningBullet));
		Set(Set(lightning.GetComponent<LightningBullet>(), "JumpRange", 3f), "numberOfJumps", 1);
		var hits = Shoot(lightning, 25, new Vector3(3, 0), new Vector3(3, 2.5f));
		Assert.All(hits, h => Assert.Equal(25, h.First()));
	}

	[Fact]
	public void FreezeBombStopsZombiesInItsRadius()
	{
		GameObject bomb = Off("Bomb", typeof(FreezeBomb));
		Set(Set(Set(Set(bomb.GetComponent<FreezeBomb>(), "explosion", Host.CreatePrefab("Boom")), "freezeEffect", Host.CreatePrefab("Ice")), "duration", 2f), "variableSound", Sound());
		bomb.SetActive(true);
		Survivor(new Vector3(-5, 0));
		StupidEnemy frozen = Zombie(new Vector3(1, 0)), free = Zombie(new Vector3(0, 3));
		bomb.GetComponent<FreezeBomb>().Explode(0f, 0, null);
		Host.RunFor(1f);
		Assert.Equal(1f, frozen.transform.position.x);
		Assert.NotNull(GameObject.Find("Ice(Clone)"));
		Assert.True(free.transform.position.x < -0.5f);
		Host.RunFor(1.5f);
		Assert.True(frozen.transform.position.x < 0.9f);
		Assert.Null(GameObject.Find("Ice(Clone)"));
	}
}

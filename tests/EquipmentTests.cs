using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 7: armor, utilities and the weapon icon.</summary>
public class EquipmentTests : Part1Scene
{
	static ArmorInstance Armor(CharacterBehaviour s, int armorValue, int blockAmount, float speedReduction = 0f)
	{
		var item = ScriptableObject.CreateInstance<ArmorItem>();
		Set(Set(Set(item, "armorValue", armorValue), "blockAmount", blockAmount), "speedReduction", speedReduction);
		var armor = new ArmorInstance { ArmorType = item };
		armor.Equip(s);
		return armor;
	}

	[Fact]
	public void ArmorAbsorbsAndSlowsUtilitiesBoostAndTheWeaponIconShows()
	{
		GameObject prefab = SurvivorPrefab();
		var icon = Prefab("Icon", 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		icon.transform.SetParent(prefab.transform);
		Set(prefab.AddComponent<InventoryIngameRepresentation>(), "weaponRenderer", icon);
		CharacterBehaviour s = Survivor(Vector3.zero, prefab: prefab);
		Host.Frame();
		Armor(s, 3, 12, 0.8f);
		s.DealDamage(new Damage { damage = 10 }, null);
		Assert.Equal(143, s.Character.Stats.CurrentHealth);
		Host.Frame();
		// (0.8 * (1 - 50 / 100) + 50 / 100) * 1
		Assert.Equal(0.9f, s.GetComponent<AIPathDD>().maxSpeed, 4);

		var utility = ScriptableObject.CreateInstance<UtilityItem>();
		utility.BoostAmount = 5;
		Set(utility, "boostedStats", new[] { StatType.Agility, StatType.Luck, StatType.Agility, StatType.Health });
		new UtilityInstance(utility).Equip(s);
		CharacterStats stats = s.Character.Stats;
		Assert.Equal((60, -5, 148, 150), (stats.Agility, stats.Luck, stats.CurrentHealth, stats.MaxHealth));

		WeaponItem weapon = Weapon();
		weapon.WeaponIcon = new Sprite();
		new WeaponInstance { WeaponType = weapon }.Equip(s);
		Assert.Same(weapon.WeaponIcon, s.GetComponentsInChildren<SpriteRenderer>().Single(r => !r.GetComponent<MeleeAttackRepresentation>()).sprite);
	}

	/// <summary>While the block pool covers a hit, the armor value comes off it (not below 0) and the pool
	/// loses the whole hit; a hit bigger than the rest of the pool goes through in full.</summary>
	[Fact]
	public void ArmorBlockPool()
	{
		CharacterBehaviour s = Survivor(Vector3.zero);
		ArmorInstance armor = Armor(s, 3, 12);
		Assert.Equal(0f, armor.ReduceDamage(2));
		Assert.Equal(7f, armor.ReduceDamage(10));
		Assert.Equal(0f, armor.RemainingBlockAmount);
		Assert.Equal(5f, armor.ReduceDamage(5));
	}
}

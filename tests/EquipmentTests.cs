using System.Linq;
using UnityEngine;
using Xunit;

// Job 7: armor, utilities and the weapon icon.
public class EquipmentTests : Part1Scene
{
	static ArmorInstance Armor(CharacterBehaviour s, int armorValue, int blockAmount, float speedReduction = 0f)
	{
		var armor = new ArmorInstance { ArmorType = With(ScriptableObject.CreateInstance<ArmorItem>(), "armorValue", armorValue, "blockAmount", blockAmount, "speedReduction", speedReduction) };
		armor.Equip(s);
		return armor;
	}

	[Fact]
	public void ArmorUtilityAndWeaponIcon()
	{
		GameObject prefab = SurvivorPrefab();
		var icon = Prefab("Icon", 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		icon.transform.SetParent(prefab.transform);
		Set(prefab.AddComponent<InventoryIngameRepresentation>(), "weaponRenderer", icon);
		CharacterBehaviour s = Survivor(Vector3.zero, prefab: prefab);
		CharacterStats stats = s.Character.Stats;
		Host.Frame();
		Armor(s, 3, 12, 0.8f);
		s.DealDamage(new Damage { damage = 10 }, null);
		Host.Frame();
		// Speed (0.8 * (1 - strength 50 / 100) + agility 50 / 100) * 1.
		Assert.Equal((143, 0.9f), (stats.CurrentHealth, s.GetComponent<AIPathDD>().maxSpeed));

		var utility = ScriptableObject.CreateInstance<UtilityItem>();
		utility.BoostAmount = 5;
		new UtilityInstance(Set(utility, "boostedStats", new[] { StatType.Agility, StatType.Luck, StatType.Agility, StatType.Health })).Equip(s);
		Assert.Equal((60, -5, 148, 150), (stats.Agility, stats.Luck, stats.CurrentHealth, stats.MaxHealth));
		WeaponItem weapon = Weapon();
		weapon.WeaponIcon = new Sprite();
		new WeaponInstance { WeaponType = weapon }.Equip(s);
		Assert.Same(weapon.WeaponIcon, s.GetComponentsInChildren<SpriteRenderer>().Single(r => !r.GetComponent<MeleeAttackRepresentation>()).sprite);
	}

	// While the block pool covers a hit, the armor value comes off it (not below 0) and the pool loses the whole
	// hit; a hit bigger than the rest of the pool goes through in full.
	[Fact]
	public void ArmorBlockPool()
	{
		ArmorInstance armor = Armor(Survivor(Vector3.zero), 3, 12);
		Assert.Equal((0f, 7f, 0f, 5f), (armor.ReduceDamage(2), armor.ReduceDamage(10), armor.RemainingBlockAmount, armor.ReduceDamage(5)));
	}
}

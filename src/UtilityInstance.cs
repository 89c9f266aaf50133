/*
 * Stat boost: the constructor copies the stat list and amount from a UtilityItem asset, and Equip
 * adds that amount to each listed stat on the character, logging each change.
 */
using UnityEngine;

public class UtilityInstance : IEquipable
{
	[SerializeField]
	private int amount;

	private UtilityItem utilityItemType;

	private StatType[] boostedStats;

	public Sprite Icon
	{
		get { return UtilityItemType.Icon; }
	}

	public UtilityItem UtilityItemType
	{
		get { return utilityItemType; }
	}

	public UtilityInstance(UtilityItem type)
	{
		utilityItemType = type;
		boostedStats = type.BoostedStats;
		amount = type.BoostAmount;
	}

	public void Equip(CharacterBehaviour character)
	{
		// Nothing records that a boost was applied, so each Equip call adds again, and a stat
		// listed twice is boosted twice. Health and stamina change the current values.
		foreach (var stat in boostedStats)
		{
			switch (stat)
			{
				case StatType.Agility:
					character.Character.Stats.Agility += amount;
					break;
				case StatType.Health:
					character.Character.Stats.CurrentHealth += amount;
					break;
				case StatType.Stamina:
					character.Character.Stats.CurrentStamina += amount;
					break;
				case StatType.Strength:
					character.Character.Stats.Strength += amount;
					break;
				case StatType.Perception:
					character.Character.Stats.Perception += amount;
					break;
				case StatType.Luck:
					character.Character.Stats.Luck += amount;
					break;
				// Any other StatType value changes nothing but is still logged.
				default:
					break;
			}
			Debug.Log(character.Character.Representation.Name + " boosted his " + stat.ToString() + " by " + amount + ".");
		}
	}
}

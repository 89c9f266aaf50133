/*
 * Inspector-created asset defining a stat boost: its amount, the stats it affects, rank, drop
 * chance and icon. UtilityInstance copies BoostAmount when it is constructed, so later edits to
 * the amount don't reach existing instances.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Utility", menuName = "Equipment/UtilityItem", order = 1)]
public class UtilityItem : ScriptableObject
{

    [SerializeField]
    private int boostAmount;

	[SerializeField]
	private StatType[] boostedStats;

	[SerializeField]
	private int itemRank;

	[SerializeField]
	[Range(1, 100)]
	private int dropChance;

    [SerializeField]
	private Sprite icon;

	public Sprite Icon { get { return icon; } set { icon = value; } }

	public int DropChance { get { return dropChance; } set { dropChance = value; } }

	public int BoostAmount { get { return boostAmount; } set { boostAmount = value; } }

	/// <summary>
	/// Returns the serialized array itself, and UtilityInstance keeps this same reference.
	/// </summary>
	public StatType[] BoostedStats {get {return boostedStats; }}

	public int ItemRank { get { return itemRank; } set { itemRank = value; } }
}

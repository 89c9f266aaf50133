/*
 * Inspector-created asset describing a kind of armor; ArmorInstance reads BlockAmount when
 * equipped and ArmorValue on each hit. Name, icon, speed reduction and block values are read-only,
 * while ItemRank and dropChance can be changed from code.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Armor", menuName = "Equipment/Armor", order = 1)]
public class ArmorItem : ScriptableObject
{
    [SerializeField]
    private string armorName;


    [SerializeField]
    private int armorValue;

    [SerializeField]
    private int blockAmount;
    public int ArmorValue { get { return armorValue; } }

    [SerializeField]
    private float speedReduction;

    [SerializeField]
    private Sprite icon;

    [SerializeField]
    private int itemRank;

    /// <summary>
    /// Public field with no property; the Range attribute limits it to 1 to 100 in the Inspector.
    /// </summary>
    [Range(1, 100)]
    public int dropChance;

    public float SpeedReduction { get { return speedReduction; } }

    public string ArmorName { get { return armorName; } }

    public int BlockAmount { get { return blockAmount; } }

    public Sprite Icon { get { return icon; } }

    public int ItemRank { get { return itemRank; } set { itemRank = value; } }
}

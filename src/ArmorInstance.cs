/*
 * Tracks one equipped piece of armor: Equip refills its block budget from the ArmorItem asset and
 * puts it in the character's armor slot, and ReduceDamage spends that budget as hits are absorbed.
 */
using UnityEngine;

public class ArmorInstance : IEquipable
{


    public ArmorItem ArmorType { get; set; }
    public float RemainingBlockAmount { get; private set; }

    public Sprite Icon { get { return ArmorType.Icon; } }

    public void Equip(CharacterBehaviour character)
    {
        RemainingBlockAmount = ArmorType.BlockAmount;
        character.Character.Stats.ArmorSlot = this;
    }

    /// <summary>
    /// A hit is reduced only if it fits in the remaining budget, by ArmorValue and never below
    /// zero; e.g. budget 10, armor 3, hit 5 returns 2 and leaves 5. A larger hit passes unchanged.
    /// </summary>
    public float ReduceDamage(float inputDamage)
    {
        float returnDamage = inputDamage;
        if (RemainingBlockAmount >= inputDamage)
        {

            returnDamage = inputDamage - ArmorType.ArmorValue;
            if (returnDamage < 0)
            {
                returnDamage = 0;

            }
            RemainingBlockAmount -= Mathf.Clamp(inputDamage, 0, inputDamage);
        }
        return returnDamage;

    }
}

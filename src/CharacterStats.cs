using System;

/// <summary>
/// Health, stamina and the attributes of a character, plus its equipment slots.
/// </summary>
public class CharacterStats
{
    private WeaponInstance weaponItemSlot;

    public int MaxHealth { get; set; }
    public int CurrentHealth { get; set; }
    public int MaxStamina { get; set; }
    public int CurrentStamina { get; set; }
    public int Strength { get; set; }
    public int Agility { get; set; }
    public int Perception { get; set; }
    public int Luck { get; set; }

    /// <summary>
    /// A critical hit deals double damage.
    /// </summary>
    public int CritMultiplier { get { return 2; } }

    public bool IsDead { get { return CurrentHealth <= 0; } }

    public ArmorInstance ArmorSlot { get; set; }

    public event Action<WeaponInstance> WeaponEquipped;
    public event Action WeaponDropped;

    public WeaponInstance WeaponItemSlot
    {
        get { return weaponItemSlot; }
        set
        {
            weaponItemSlot = value;
            if (value == null)
            {
                if (WeaponDropped != null)
                    WeaponDropped();
            }
            else if (WeaponEquipped != null)
            {
                WeaponEquipped(value);
            }
        }
    }

    public CharacterStats(int health, int stamina, int strength, int agility, int perception, int luck)
    {
        MaxHealth = CurrentHealth = health;
        MaxStamina = CurrentStamina = stamina;
        Strength = strength;
        Agility = agility;
        Perception = perception;
        Luck = luck;
    }

    /// <summary>
    /// Worn armor reduces the hit first; the rest is taken from health.
    /// </summary>
    public void ApplyDamage(int damage, IDamageDealer damageDealer)
    {
        if (ArmorSlot != null)
        {
            damage = (int)ArmorSlot.ReduceDamage(damage);
        }
        CurrentHealth -= damage;
    }
}

using UnityEngine;

/// <summary>
/// Shared asset with a weapon's values; a Range of 0 makes it a melee-only weapon.
/// </summary>
[CreateAssetMenu(fileName = "Weapon", menuName = "Equipment/Weapon", order = 1)]
public class WeaponItem : ScriptableObject
{
    public Sprite WeaponIcon;

    public float Range;
    public int RangedDamage;
    public float AttacksPerSeconds = 1f;
    public int AmmoInClip;
    public float ReloadDuration;
    public GameObject BulletPrefab;
    public float BulletSpeed;
    public float BulletLifeTime;
    /// <summary>
    /// Optional shell ejection, a pooled PixelExplosion.
    /// </summary>
    public GameObject BulletShell;
    public VariableSound ShootSound;

    public float MeleeRange = 1f;
    public int MeleeDamage;
    public float MeleeAttacksPerSeconds = 1f;
    public VariableSound MeleeSound;
}

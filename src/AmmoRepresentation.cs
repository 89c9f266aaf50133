/*
 * Shows the equipped weapon's clip as a fill bar. It follows the character's stats for equip and
 * drop events and moves its shot subscription to each newly equipped weapon. The fill is
 * recomputed after every shot. The ammo image is hidden on drop and for weapons whose type has a
 * Range of zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmmoRepresentation : MonoBehaviour
{
    [SerializeField]
    private Image ammoFill;
    [SerializeField]
    private Image ammoImage;
    private CharacterStats charStats;
    private WeaponInstance weapon;

    private void Start()
    {
        charStats = GetComponent<CharacterBehaviour>().Character.Stats;
        charStats.WeaponEquipped += listenToWeapon;
        charStats.WeaponDropped += disableAmmoRep;
    }

    private void OnDestroy()
    {
        // charStats is only set in Start, so it is still null if the object is destroyed before
        // Start has run.
        if (charStats != null)
        {
            charStats.WeaponEquipped -= listenToWeapon;
            charStats.WeaponDropped -= disableAmmoRep;
        }
    }

    private void disableAmmoRep()
    {
        ammoImage.gameObject.SetActive(false);
    }

    private void listenToWeapon(WeaponInstance equippedWeapon)
    {
        // Detaches from the previous weapon first, so only the current weapon's shots move the
        // bar.
        if (weapon != null)
        {
            weapon.hasShot -= updateAmmo;
        }
        // The weapon is read from the stats slot; the event argument itself is not used.
        weapon = charStats.WeaponItemSlot;
        weapon.hasShot += updateAmmo;

        ammoImage.gameObject.SetActive(weapon.WeaponType.Range != 0);

        updateAmmo();
    }

    private void updateAmmo()
    {
        // The float cast keeps the division fractional: 3 of 12 rounds gives 0.25 rather than
        // integer 0.
        ammoFill.fillAmount = weapon.CurrentAmmoInClip / (float)weapon.MaxAmmoInClip;
    }
}

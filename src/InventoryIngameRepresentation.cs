/*
 * Shows the equipped weapon's icon on a sprite renderer by subscribing to the character's
 * WeaponEquipped event in Start and unsubscribing in OnDestroy.
 */
using UnityEngine;

public class InventoryIngameRepresentation : MonoBehaviour
{
    private Character character;

    [SerializeField]
    private SpriteRenderer weaponRenderer;
    void Start()
    {
        CharacterBehaviour behaviour = GetComponent<CharacterBehaviour>();
        character = behaviour.Character;
        behaviour.Character.Stats.WeaponEquipped += Stats_WeaponEquipped;
    }

    void OnDestroy()
    {
        character.Stats.WeaponEquipped -= Stats_WeaponEquipped;
    }

    private void Stats_WeaponEquipped(WeaponInstance equippedWeapon)
    {
        // A null weapon leaves the current sprite in place; hideWeapon is the only shown way to
        // clear it.
        if (equippedWeapon != null)
        {
            weaponRenderer.sprite = equippedWeapon.WeaponType.WeaponIcon;
        }



    }

    public void hideWeapon()
    {
        weaponRenderer.sprite = null;

    }

}

using UnityEngine;

/// <summary>
/// The base's weapon store that never runs empty: every unarmed survivor within reach takes a weapon
/// from it. Teleported survivors arrive here.
/// </summary>
public class EndlessWeaponContainer : MonoBehaviour
{
    [SerializeField]
    private WeaponItem weapon;

    [SerializeField]
    private float reach = 3f;

    public Vector3 Position
    {
        get { return transform.position; }
    }

    private void Update()
    {
        foreach (var survivor in FindObjectsOfType<CharacterBehaviour>())
        {
            if (survivor.Character.Stats.WeaponItemSlot != null || Vector3.Distance(survivor.transform.position, Position) > reach)
                continue;

            new WeaponInstance { WeaponType = weapon }.Equip(survivor);
        }
    }
}

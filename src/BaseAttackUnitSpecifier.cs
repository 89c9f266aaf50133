/*
 * Collects the BaseAttackable components beneath this object and switches all their GameObjects on
 * or off together, starting hidden.
 */
using UnityEngine;

public class BaseAttackUnitSpecifier : MonoBehaviour
{
    public BaseAttackable[] Attackables { get; private set; }

    void Awake()
    {
        Attackables = GetComponentsInChildren<BaseAttackable>();
        Deactivate();
    }

    public void Activate()
    {
        foreach (var attackable in Attackables)
            attackable.gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        // Guards calls that arrive before Awake has collected the attackables.
        if (Attackables == null)
            return;
        foreach (var attackable in Attackables)
            attackable.gameObject.SetActive(false);
    }
}

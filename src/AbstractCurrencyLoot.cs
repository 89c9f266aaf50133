using UnityEngine;

/// <summary>
/// Loot on the map that a click or a survivor takes. Loot runs lootImpl once and removes the
/// object at the end of the frame, so a click in the same frame still finds it under the cursor.
/// </summary>
public abstract class AbstractCurrencyLoot : MonoBehaviour, ICharacterTarget
{
    [SerializeField]
    private VariableSound lootSound;

    protected Transform myTransform;
    private bool looted;

    public Vector3 Position
    {
        get { return myTransform.position; }
    }

    protected virtual void Awake()
    {
        myTransform = transform;
    }

    public void Loot()
    {
        if (looted) return;
        looted = true;
        lootImpl();
        Destroy(gameObject);
    }

    protected abstract void lootImpl();

    /// <summary>
    /// Plays the pick-up sound where the loot lies.
    /// </summary>
    protected void lootAnimation()
    {
        if (lootSound != null)
        {
            GameObjectSingleton<SoundSpawner>.Instance.PlaySound(lootSound, myTransform.position);
        }
    }
}

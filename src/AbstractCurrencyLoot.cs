using UnityEngine;

/// <summary>
/// Loot on the map that a click or a survivor takes. Loot runs lootImpl once and takes the object
/// out of the scene at once, so no other survivor or click of the same frame takes it again.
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
        gameObject.SetActive(false);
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

/*
 * At Start it subscribes to its own IDamagable's hits. Only the hit that leaves it completely
 * damaged matters: that hit places a pool instance of ExplosionPrefab here and explodes it with
 * the set radius and damage.
 */
using UnityEngine;

/// <summary>
/// Sets off a pooled explosion where its zombie dies.
/// </summary>
public class ExplodeOnDeath : MonoBehaviour
{
    public Explodable ExplosionPrefab;

    [SerializeField]
    private float radius = 2f;

    [SerializeField]
    private int damage = 50;

    private IDamagable damagable;

    private void Start()
    {
        damagable = GetComponent<IDamagable>();
        damagable.ReceivedDamage += onReceivedDamage;
    }

    private void OnDestroy()
    {
        if (damagable != null)
            damagable.ReceivedDamage -= onReceivedDamage;
    }

    private void onReceivedDamage(IDamagable damaged, Damage hit)
    {
        if (!damaged.IsCompletelyDamaged)
            return;

        Transform explosion = GameObjectSingleton<DDPoolFactory>.Instance.Pool.RequestInstance(ExplosionPrefab.transform);
        explosion.position = transform.position;
        // The dealer passed is the dead object itself when it is an IDamageDealer, otherwise null.
        explosion.GetComponent<Explodable>().Explode(radius, damage, damaged as IDamageDealer);
    }
}

/*
 * Area blast on a pooled object: Explode stores the given radius and damage and spawns the effect.
 * It then damages every IDamagable on the layer mask within the radius, with knockback pointing
 * from the center toward each target. Finally it plays the sound through the shared SoundSpawner
 * and returns its own transform to the pool.
 */
using UnityEngine;

public class Explodable : MonoBehaviour
{
    [SerializeField]
    protected int damage;

    [SerializeField]
    private LayerMask layermask;
    [SerializeField]
    protected float explosionRadius = 2;
    [SerializeField]
    protected GameObject explosion;

    [SerializeField]
    protected VariableSound variableSound;

    [SerializeField]
    protected AudioSource audioSource;

    public virtual void Explode(float rad, int damage, IDamageDealer damageDealer)
    {
        // The parameter shadows the field; the damage dealt below uses the parameter.
        this.damage = damage;
        explosionRadius = rad;
        Transform currentTransform = transform;
        Vector3 position = currentTransform.position;
        Instantiate(explosion, position, currentTransform.rotation);
        var roundEnemies = Physics2D.OverlapCircleAll(position, explosionRadius, layermask);
        foreach (var enemy in roundEnemies)
        {
            var damagable = enemy.GetComponent<IDamagable>();
            if (damagable == null)
                continue;

            Vector3 knockbackDirection = enemy.transform.position - position;
            damagable.DealDamage(new Damage { damage = damage, isCrit = false, direction = knockbackDirection }, damageDealer);

        }
        GameObjectSingleton<SoundSpawner>.Instance.PlaySound(variableSound, position);
        // The object goes back to the pool rather than being destroyed, so its damage and radius
        // fields keep their last values until the next Explode overwrites them.
        GameObjectSingleton<DDPoolFactory>.Instance.Pool.ReturnInstance(currentTransform);

    }
}

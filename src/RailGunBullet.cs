/*
 * Piercing projectile: like Bullet, it ignores the shooter-side colliders and moves in
 * FixedUpdate. A collision only damages the IDamagable that was hit and does not stop or destroy
 * the bullet, so only its lifetime running out removes it.
 */
using UnityEngine;

public class RailGunBullet : AbstractBullet, IShootable
{
    private IDamageDealer damageOrigin;

	public void ShootBullet(Collider2D[] ignoreColliders, Vector3 dir, float tspeed, Damage dam,float lifeT, IDamageDealer damageDealer)
    {
        Collider2D myCollider = GetComponent<Collider2D>();

        foreach (var collider in ignoreColliders)
        {
            Physics2D.IgnoreCollision(myCollider, collider);
        }

        direction = dir;
        travelSpeed = tspeed;
        damage = dam;
        isShot = true;
        lifeTime = lifeT;
        damageOrigin = damageDealer;

    }

    /// <summary>
    /// Every collision event deals the full stored damage again, so touching the same target twice
    /// hits it twice.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {

        var takingDamage = collision.collider.GetComponent<IDamagable>();
        if (takingDamage != null)
        {
            takingDamage.DealDamage(damage, damageOrigin);
        }
    }
    void Update()
    {
        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0)
        {
            Destroy(gameObject);
        }
    }
    void FixedUpdate()
    {
        moveBullet();
    }
}

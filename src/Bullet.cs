/*
 * Single straight projectile: ShootBullet turns off collisions with the given colliders and loads
 * direction, speed, damage and lifetime into AbstractBullet's fields. FixedUpdate moves it, and it
 * is destroyed on its first collision or when its lifetime runs out.
 */
using UnityEngine;

public class Bullet : AbstractBullet, IShootable
{
    private IDamageDealer damageOrigin;
    public void ShootBullet(Collider2D[] ignoreColliders, Vector3 dir, float tspeed, Damage dam, float lifeT,IDamageDealer damageDealer)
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

    void Start()
    {
        // Pushes it back on z and one direction vector forward; this relies on ShootBullet having
        // set direction beforehand, as it does when called right after Instantiate.
        transform.Translate(new Vector3(0, 0, -2));

        transform.Translate(direction);

 
    }

    void OnCollisionEnter2D(Collision2D collision)
    {

        var takingDamage = collision.collider.GetComponent<IDamagable>();
        if (takingDamage != null)
        {
            takingDamage.DealDamage(damage, damageOrigin);
        }

        // Destroyed on any collision, including with colliders that have no IDamagable.
        Destroy(gameObject);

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

/*
 * Fires a bullet in a direction with speed, damage, lifetime and dealer, skipping the given
 * colliders.
 */
using UnityEngine;

public interface IShootable
{
    void ShootBullet(Collider2D[] ignoreColliders, Vector3 dir, float tspeed, Damage dam, float lifeT, IDamageDealer damageDealer);
}

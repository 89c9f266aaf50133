using UnityEngine;

/// <summary>
/// Shared state of every projectile; a shot projectile moves along its direction at its travel speed.
/// </summary>
public abstract class AbstractBullet : MonoBehaviour
{
    protected Vector3 direction;
    protected float travelSpeed;
    protected Damage damage;
    protected bool isShot;
    protected float lifeTime;

    protected void moveBullet()
    {
        if (!isShot)
            return;

        transform.position += direction.normalized * travelSpeed * Time.deltaTime;
    }
}

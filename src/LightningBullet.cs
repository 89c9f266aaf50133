/*
 * Chain-lightning projectile: each collision damages the IDamagable that was hit, then turns
 * toward a random IEnemy within JumpRange. That enemy is never the one just hit or one of the
 * shooter-side colliders, and each jump is counted. When no target is left, or once numberOfJumps
 * is reached, it is destroyed three seconds later unless its lifetime ends first. It never calls
 * IgnoreCollision, so collisions with the shooter-side colliders still occur and are skipped in
 * code instead.
 */
using Sirenix.OdinInspector;
using System.Collections;
using System.Linq;
using UnityEngine;

public class LightningBullet : AbstractBullet, IShootable
{

	[SerializeField]
	private float JumpRange;
	[SerializeField]
	private int numberOfJumps;
	private int currentJumps;

	/// <summary>
	/// Holds the whole ignore list from AttackExecuter, not only the shooter's own collider.
	/// </summary>
	private Collider2D[]  shooterCollider;

	private IDamageDealer damageOrigin;
	public void ShootBullet(Collider2D[] ignoreColliders, Vector3 dir, float tspeed, Damage dam,float lifeT, IDamageDealer damageDealer)
	{
		shooterCollider = ignoreColliders;
        direction = dir;
		travelSpeed = tspeed;
		damage = dam;

		isShot = true;
        lifeTime = lifeT;
        damageOrigin = damageDealer;

    }

	void OnCollisionEnter2D(Collision2D collision)
	{
	    if (shooterCollider.Contains(collision.collider))
	        return;

		var takingDamage = collision.collider.GetComponent<IDamagable>();
		if (takingDamage != null)
		{
			takingDamage.DealDamage(damage, damageOrigin);
		}

		var roundEnemies = Physics2D.OverlapCircleAll(transform.position, JumpRange);

		// takingDamage is compared by reference, so the object just hit is excluded when it is
		// also an IEnemy.
		var jumpTargets = roundEnemies.Where(c => shooterCollider.Contains(c)==false).Select(c => c.GetComponent<IEnemy>()).Where(c=>c!=null && c!=takingDamage).Select(c=>c).ToArray();

		if (jumpTargets.Length > 0)
		{
			Vector3 target = jumpTargets[Random.Range(0, jumpTargets.Length)].Position;
			direction = target - transform.position;
			currentJumps++;
           
		}
		else
		{
			direction = direction.normalized;
			// Both this branch and the jump-limit check can start a delayed destroy on the same
			// collision, and later collisions can start more; whichever finishes first destroys
			// the object.
			StartCoroutine(delayedDestroy());
		}
		if (currentJumps >= numberOfJumps)
		{
		    StartCoroutine(delayedDestroy());
		}
	}

    private IEnumerator delayedDestroy()
	{
		yield return new WaitForSeconds(3f);
		Destroy(gameObject);

	}


	void Update()
	{
		// Lifetime expiry destroys it at once, regardless of any pending delayed destroy.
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

/*
 * Explosive projectile: ShootBullet loads the shot parameters and skips IgnoreCollision when it
 * gets no list. Update moves the rocket and, once it has been shot, counts down its lifetime. Any
 * collision or lifetime expiry calls Explode, which spawns the effect and applies the stored
 * damage to every IDamagable in explosionRadius on the layer mask. Explode then plays the sound
 * and destroys the rocket.
 */
using System.Linq;
using UnityEngine;

public class Rocket : AbstractBullet, IShootable
{
	[SerializeField]
	private AudioSource audioSource;
	[SerializeField]
	private float explosionRadius = 2;
	[SerializeField]
	private GameObject explosion;

	[SerializeField]
	private VariableSound variableSound;

	[SerializeField]
	private LayerMask layermask;

	private IDamageDealer damageOrigin;

	/// <summary>
	/// Set by the first Explode and never reset.
	/// </summary>
	private bool exploded;

	public void ShootBullet(Collider2D[] ignoreColliders, Vector3 dir, float tspeed, Damage dam,float lifeT, IDamageDealer damageDealer)
	{
        if (ignoreColliders != null)
        {
            Collider2D myCollider = GetComponent<Collider2D>();

            foreach (var collider in ignoreColliders)
            {
                Physics2D.IgnoreCollision(myCollider, collider);
            }
        }

		direction = dir;
		travelSpeed = tspeed;
		damage = dam;
		isShot = true;

		lifeTime = lifeT;
		damageOrigin = damageDealer;


    }
	void playVariableSound(VariableSound varSound)
	{
		if (varSound == null)
			return;

		RandomizedSound _newDamageSound = varSound.GetNewSound();
		if (_newDamageSound.clip == null)
			return;
		audioSource.clip = _newDamageSound.clip;
		audioSource.pitch = _newDamageSound.pitch;
		audioSource.volume = _newDamageSound.volume;
		audioSource.loop = false;
		audioSource.Play();
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		Explode();
	}
	public void Explode()
	{
		// Destroy waits for the frame's end, so a second collision or the lifetime's end in the same
		// frame must not explode it again.
		if (exploded)
			return;
		exploded = true;
		Instantiate(explosion, transform.position, transform.rotation);
		var roundEnemies = Physics2D.OverlapCircleAll(transform.position, explosionRadius, layermask);

		// Every target in the radius gets the same stored Damage, including the direction it was
		// fired with rather than a direction away from the blast.
		var damagables = roundEnemies.Select(c => c.GetComponent<IDamagable>()).Where(c => c != null).ToArray();

		foreach (var damagable in damagables)
		{
		    damagable.DealDamage(damage,damageOrigin);
		}

		GameObjectSingleton<SoundSpawner>.Instance.PlaySound(variableSound, transform.position);
        Destroy(gameObject);

	}

	void Start()
	{

	    // Steps one direction vector ahead at spawn; this relies on ShootBullet having run first.
	    transform.Translate(direction);
	}

	void Update()
	{
        // Unlike the other bullets, it moves in Update, once per frame; the lifetime only counts
        // down after ShootBullet has set isShot.
        moveBullet();
	    if (isShot)
	    {
	        lifeTime -= Time.deltaTime;
	        if (lifeTime <= 0)
	        {
	            Explode();
	        }
	    }
	}
}

/*
 * Explodes by spawning the explosion effect and stopping every StupidEnemy within explosionRadius
 * for the set duration. Each stopped enemy gets an attached freeze effect. It then plays a sound
 * and destroys the bomb.
 */
using System.Linq;
using UnityEngine;

public class FreezeBomb : Explodable
{
    [SerializeField] private float duration;
    [SerializeField] private GameObject freezeEffect;


    public override void Explode(float rad, int damage, IDamageDealer damageDealer)
    {
        Instantiate(explosion, transform.position, transform.rotation);

        var surrounding = Physics2D.OverlapCircleAll(transform.position, explosionRadius);

        var enemiesInRange = surrounding.Select(c => c.GetComponent<StupidEnemy>())
            .Where(t => t != null)
            .ToArray();


        foreach (var stupidEnemy in enemiesInRange)
        {
            stupidEnemy.StopMoving(duration);

            // The effect is parented to the enemy and removed after the same duration passed to
            // StopMoving.
            var freezeAnimation = Instantiate(freezeEffect, stupidEnemy.transform);
            Destroy(freezeAnimation, duration);
        }


        GameObjectSingleton<SoundSpawner>.Instance.PlaySound(variableSound, transform.position);
        Destroy(gameObject);
    }
}

/*
 * While active, hooks every wave-based zombie spawner found in the scene so each spawned enemy
 * gets an ExplodeOnDeath component using the configured bomb prefab; cleanup unhooks the same
 * spawners.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Events/ExplosiveZombies")]
public class ExplosiveZombies : AbstractGameEvent
{
    [SerializeField] Explodable bombPrefab;

    WaveBasedZombieSpawner[] zombieSpawners;

    public override void CleanupEvent()
    {
        foreach (var spawner in zombieSpawners)
        {
            // Unsubscribes from the spawners found at start, so enemies spawned afterwards stay
            // unchanged.
            spawner.SpawnedDamagable -= onSpawn;
        }
    }

    void resolveDependencies()
    {
        zombieSpawners = FindObjectsOfType<WaveBasedZombieSpawner>();
    }

    public override void StartEvent()
    {
        resolveDependencies();

        foreach (var spawner in zombieSpawners)
        {
            spawner.SpawnedDamagable += onSpawn;
        }
    }

    void onSpawn(IDamagable damagable)
    {
        StupidEnemy zombie = damagable as StupidEnemy;
        ExplodeOnDeath bombsAway = zombie.gameObject.AddComponent<ExplodeOnDeath>();
        bombsAway.ExplosionPrefab = bombPrefab;
    }

}

/*
 * Every WaveBasedZombieSpawner found at Start is watched, and each damagable a spawner announces
 * gets a hit handler. The first hit that leaves it completely damaged removes that handler and
 * raises DestroyedDamagable once for it.
 */
using System;
using UnityEngine;

/// <summary>
/// Reports every zombie of the scene's spawners that is killed.
/// </summary>
public class KillObserver : MonoBehaviour
{
    private WaveBasedZombieSpawner[] spawners;

    public event Action<IDamagable> DestroyedDamagable;

    private void Start()
    {
        spawners = FindObjectsOfType<WaveBasedZombieSpawner>();
        foreach (var spawner in spawners)
        {
            spawner.SpawnedDamagable += observe;
        }
    }

    private void OnDestroy()
    {
        if (spawners == null)
            return;
        foreach (var spawner in spawners)
        {
            if (spawner != null)
                spawner.SpawnedDamagable -= observe;
        }
    }

    private void observe(IDamagable damagable)
    {
        damagable.ReceivedDamage += onReceivedDamage;
    }

    private void onReceivedDamage(IDamagable damagable, Damage damage)
    {
        if (!damagable.IsCompletelyDamaged)
            return;

        // Unsubscribing before raising the event keeps later hits on an already dead zombie from
        // counting it again.
        damagable.ReceivedDamage -= onReceivedDamage;
        if (DestroyedDamagable != null)
            DestroyedDamagable(damagable);
    }
}

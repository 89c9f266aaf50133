using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a wave's zombies one after another at random spawn points; every wave brings more. In the
/// game scene it starts with each wave and clears its zombies when the wave is won.
/// </summary>
public class WaveBasedZombieSpawner : MonoBehaviour
{
    [SerializeField]
    private StupidEnemy[] zombiePrefabs;

    [SerializeField]
    private Transform[] spawnPoints;

    [SerializeField]
    private int zombiesInFirstWave = 5;

    [SerializeField]
    private int additionalZombiesPerWave = 3;

    [SerializeField]
    private float secondsBetweenSpawns = 1f;

    private RAGameManager gameManager;
    private readonly List<StupidEnemy> spawnedZombies = new List<StupidEnemy>();

    public event Action<IDamagable> SpawnedDamagable;

    private void Start()
    {
        // Without a game manager (credits) the spawner only runs when told to.
        gameManager = RAGameManager.FindInstance();
        if (gameManager != null)
        {
            gameManager.WaveStarted += StartSpawning;
            gameManager.WaveWon += clearWave;
        }
    }

    private void OnDestroy()
    {
        if (gameManager != null)
        {
            gameManager.WaveStarted -= StartSpawning;
            gameManager.WaveWon -= clearWave;
        }
    }

    public void StartSpawning(int wave)
    {
        // Wave 1 brings 5, wave 2 brings 8, wave 3 brings 11.
        StartCoroutine(spawn(zombiesInFirstWave + (wave - 1) * additionalZombiesPerWave));
    }

    private IEnumerator spawn(int count)
    {
        var wait = new WaitForSeconds(secondsBetweenSpawns);
        for (int i = 0; i < count; i++)
        {
            // Without spawn points the zombies come out of the spawner itself.
            Transform point = spawnPoints.Length == 0 ? transform : spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)];
            StupidEnemy zombie = Instantiate(zombiePrefabs[UnityEngine.Random.Range(0, zombiePrefabs.Length)], point.position, point.rotation);
            spawnedZombies.Add(zombie);
            if (SpawnedDamagable != null)
                SpawnedDamagable(zombie);
            yield return wait;
        }
    }

    private void clearWave(int wave)
    {
        StopAllCoroutines();
        foreach (var zombie in spawnedZombies)
        {
            if (zombie != null)
                Destroy(zombie.gameObject);
        }
        spawnedZombies.Clear();
    }
}

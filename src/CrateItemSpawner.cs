using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Puts crates on the map: a random one of those allowed from the current wave on, or the skin
/// crate.
/// </summary>
public class CrateItemSpawner : MonoBehaviour
{
    [Serializable]
    public class CrateFromWave
    {
        public int fromWave;
        public LootCrateWorldObject cratePrefab;
    }

    [SerializeField]
    private CrateFromWave[] crates;

    [SerializeField]
    private LootCrateWorldObject skinCratePrefab;

    [SerializeField]
    private Transform[] spawnPoints;

    /// <summary>
    /// Draws with equal weight among the crates whose fromWave is not above the wave; none when no
    /// crate is allowed yet.
    /// </summary>
    public void SpawnRandomCrate(int wave)
    {
        var allowed = crates.Where(c => c.fromWave <= wave).ToArray();
        if (allowed.Length == 0) return;
        spawn(allowed[Random.Range(0, allowed.Length)].cratePrefab);
    }

    public void SpawnSkinCrate()
    {
        spawn(skinCratePrefab);
    }

    private void spawn(LootCrateWorldObject prefab)
    {
        Instantiate(prefab, spawnPoints[Random.Range(0, spawnPoints.Length)].position, Quaternion.identity);
    }
}

using UnityEngine;

/// <summary>
/// Puts a crowbar on one of its spawn points.
/// </summary>
public class CrowbarItemSpawner : MonoBehaviour
{
    [SerializeField]
    private CrowbarLoot crowbarPrefab;

    [SerializeField]
    private Transform[] spawnPoints;

    public void SpawnCrowbar()
    {
        Instantiate(crowbarPrefab, spawnPoints[Random.Range(0, spawnPoints.Length)].position, Quaternion.identity);
    }
}

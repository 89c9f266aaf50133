/*
 * Starts this object's spawner at the configured wave on start.
 */
using UnityEngine;

public class CreditsStartSpawningOnStart : MonoBehaviour
{
    [SerializeField]
    private int wave = 5;

    void Start()
    {
        GetComponent<WaveBasedZombieSpawner>().StartSpawning(wave);
    }
}

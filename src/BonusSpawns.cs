/*
 * Fetches the game manager, then spawns bonus loot through spawners found in the scene: a random
 * crate for the current wave, a skin crate and a crowbar. The manager is fetched first because
 * crate spawning reads its wave number.
 */
using UnityEngine;

public class BonusSpawns : MonoBehaviour
{
    private RAGameManager manager;


    public void SpawnBonusLoot()
    {
        this.manager = RAGameManager.FindInstance();
        this.spawnBonusCrates();
        this.spawnBonusCrowbar();
    }

    private void spawnBonusCrowbar()
    {
        var spawner = FindObjectOfType<CrowbarItemSpawner>();
        spawner.SpawnCrowbar();
    }

    private void spawnBonusCrates()
    {
        var spawner = FindObjectOfType<CrateItemSpawner>();
        var waveNumber = manager.WaveInfo.WaveNumber;
        spawner.SpawnRandomCrate(waveNumber);
        spawner.SpawnSkinCrate();
    }
}

/*
 * Tiered modifier event that rolls once on start and may spawn a random crate for the current wave
 * number; cleanup does nothing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Modifiers/BonusCrateChance")]
public class BonusCrateChance : AbstractGameEvent, TieredEvent {
    [SerializeField] float chance;

    RAGameManager manager;
    CrateItemSpawner spawner;

    [SerializeField] int tier;

    public int Tier => tier;

    public override void CleanupEvent()
    {
    }

    void resolveDependencies()
    {
        spawner = FindObjectOfType<CrateItemSpawner>();
        manager = RAGameManager.FindInstance();
    }

    public override void StartEvent()
    {
        resolveDependencies();

        checkForBonusCrate();
    }

    void checkForBonusCrate()
    {
        // Uniform roll in [0, 1]; for example, with chance 0.25 a crate spawns when the roll is
        // 0.25 or below.
        var rand = Random.Range(0, 1f);

        if (rand <= chance)
            spawner.SpawnRandomCrate(manager.WaveInfo.WaveNumber);
    }

}

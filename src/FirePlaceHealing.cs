/*
 * Heals every spawned survivor's health and stamina whenever night ends. The amount follows the
 * upgradable's level and is refreshed each time it is upgraded.
 */
using UnityEngine;

public class FirePlaceHealing : MonoBehaviour {
    private int healAmount;
    private NightMode night;
    private SurvivorSpawner survivorSpawner;
    [SerializeField]
    private Upgradable upgradable;

    private void Start() {
        survivorSpawner = FindObjectOfType<SurvivorSpawner>();
        night = FindObjectOfType<NightMode>();
        night.NightEnded += heal;
        upgradable.WasUpgraded += upgradeForLevel;
        upgradeForLevel(upgradable.CurrentLevel);
    }

    private void upgradeForLevel(int level) {
        // A locked upgradable gives 0; otherwise level 2 heals 20. IsUnlocked is read after the
        // new level is stored, so the first unlock already counts.
        healAmount = !upgradable.IsUnlocked ? 0 : level*10;
    }

    private void heal() {
        foreach(var survivor in survivorSpawner.SpawnedSurvivors) {
            survivor.Character.Stats.CurrentStamina += healAmount;
            survivor.Character.Stats.CurrentHealth += healAmount;

            // Both stats are capped at their maximum after the heal is added.
            if (survivor.Character.Stats.CurrentHealth >= survivor.Character.Stats.MaxHealth) {
                survivor.Character.Stats.CurrentHealth = survivor.Character.Stats.MaxHealth;
            }
            if (survivor.Character.Stats.CurrentStamina >= survivor.Character.Stats.MaxStamina) {
                survivor.Character.Stats.CurrentStamina = survivor.Character.Stats.MaxStamina;
            }
        }
    }
}

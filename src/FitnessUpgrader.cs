/*
 * After the survivor spawner finishes, sets each spawned survivor's strength, agility, max stamina
 * and max health from the upgradable's current level, and does nothing while it is locked.
 */
using UnityEngine;

public class FitnessUpgrader : MonoBehaviour {

    RAGameManager gameManager;
    SurvivorSpawner survivorSpawner;
    [SerializeField]
    private Upgradable upgradable;

    void Start() {
        survivorSpawner = FindObjectOfType<SurvivorSpawner>();
        var spawner = FindObjectOfType<SurvivorSpawner>();
        spawner.FinishedSpawning += (n) => performFitnessEffect(upgradable.CurrentLevel);
    }
    
    void performFitnessEffect(int level) {
        if (!upgradable.IsUnlocked)
            return;

        foreach (var survivor in survivorSpawner.SpawnedSurvivors) {
            var stats = survivor.Character.Stats;
            // Example for level 4: strength and agility 70, max stamina 192, max health 250.
            // Current values are refilled only when a maximum actually changed.
            stats.Strength = 50 + (int)((level / 10f) * 50);
            stats.Agility = 50 + (int)((level / 10f) * 50);
            var oldMaxStamina = stats.MaxStamina;
            stats.MaxStamina = 150 + (int)((level / 10f) * 105);
            if (stats.MaxStamina != oldMaxStamina) {
                stats.CurrentStamina = stats.MaxStamina;
            }

            var oldMaxHealth = stats.MaxHealth;
            stats.MaxHealth = 150 + (level*25);
            if (stats.MaxHealth != oldMaxHealth) {
                stats.CurrentHealth = stats.MaxHealth;
            }
        }
    }
}

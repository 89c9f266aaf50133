/*
 * Makes every spawned survivor that exists and is alive re-evaluate its target, looking up the
 * spawner on each call.
 */
using UnityEngine;

public class TacticHelpers {

    public static void ForceTargetReEvaluationOfCharacters() {
        SurvivorSpawner spawner = GameObject.FindObjectOfType<SurvivorSpawner>();
        foreach (var survivor in spawner.SpawnedSurvivors) {
            if(survivor != null && !survivor.Character.Stats.IsDead) {
                survivor.ReEvaluateTarget();
            }
        }
    }
    
}

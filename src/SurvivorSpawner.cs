/*
 * At each wave start, creates an instance for every living character that has none and keeps the
 * existing CharacterBehaviours. It then moves all of them to random spawn points and raises
 * FinishedSpawning with the full list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class SurvivorSpawner : MonoBehaviour {
    [SerializeField] private GameObject characterPrefab;
    [SerializeField] private Transform[] spawnpoints;
    public CharacterBehaviour[] SpawnedSurvivors { get; set; }

    private void Start() {
        RAGameManager.FindInstance().WaveStarted += InstanceOnWaveStarted;
    }

    private void InstanceOnWaveStarted(int wave) {
        SpawnSurvivors();
    }

    public void SpawnSurvivors() {
        var characters = GameSettingsFactory.Instance.Characters;
        var currentlyAliveCharacters = FindObjectsOfType<CharacterBehaviour>();
        
        // Survivors still alive are kept and only living characters without a living behaviour get
        // a new instance.
        var spawnedSurvivors = new List<CharacterBehaviour>(currentlyAliveCharacters);
        foreach (var character in characters) {
            // Copied to a local so the lambda captures this iteration's character.
            var character1 = character;
            if (character.Stats.IsDead || currentlyAliveCharacters.Any(c => c.Character == character1)) continue;
            
            GameObject survivor = Instantiate(characterPrefab);
            positionCharacter(survivor);
            
            var characterBehaviour = survivor.GetComponent<CharacterBehaviour>();
            characterBehaviour.AssignCharacter(character);
            spawnedSurvivors.Add(characterBehaviour);
        }
        SpawnedSurvivors = spawnedSurvivors.ToArray();

        foreach (var characterBehaviour in SpawnedSurvivors) {
            var survivor = characterBehaviour.gameObject;
            // Toggling active around the move makes every survivor, old or new, rerun its disable
            // and enable callbacks at the new spawn point.
            survivor.SetActive(false);
            positionCharacter(survivor);
            survivor.SetActive(true);
        }

        // The null-conditional skips the call when there are no subscribers.
        FinishedSpawning?.Invoke(SpawnedSurvivors);
    }

    private void positionCharacter(GameObject survivor) {
        // The integer Range excludes the maximum, so the index lies in 0 to Length-1, and several
        // survivors can share a point.
        var spawnpoint = spawnpoints[UnityEngine.Random.Range(0, spawnpoints.Length)];
        survivor.transform.SetPositionAndRotation(spawnpoint.position, spawnpoint.rotation);
    }

    public event Action<IEnumerable<CharacterBehaviour>> FinishedSpawning;
}

/*
 * Ignored ids pile up across Ignore calls, duplicates included, until Initialize clears them.
 * Draws skip them, but FindObjective searches every objective by Id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Draws one of its objectives at random, leaving out the ignored ids.
/// </summary>
[CreateAssetMenu(menuName = "RA/Objectives/Simple Source")]
public class SimpleObjectiveSource : ScriptableObject, IGameObjectiveSource
{
    [SerializeField] AbstractObjectiveDefinition[] objectives;
    readonly List<string> ignored = new List<string>();

    public IGameObjective GetNextObjective()
    {
        var candidates = objectives.Where(o => !ignored.Contains(o.Id)).ToArray();
        if (candidates.Length == 0)
            return null;
        // Random.Range with int bounds excludes the maximum, so with 3 candidates the index is 0,
        // 1 or 2. When no candidate is left, the draw returns null above.
        return candidates[Random.Range(0, candidates.Length)];
    }

    public IGameObjective FindObjective(string Id)
    {
        return objectives.FirstOrDefault(o => o.Id == Id);
    }

    public void Ignore(string[] objectiveIds)
    {
        ignored.AddRange(objectiveIds);
    }

    public void Initialize()
    {
        ignored.Clear();
    }
}

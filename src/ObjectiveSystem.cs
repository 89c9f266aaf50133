using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZENRIVAN.SaveX;

/// <summary>
/// Runs the missions: draws them from its source, starts them, replaces each completed one with a
/// new draw and keeps the running and completed ids in the save file. The user level rises by one
/// for every missionsPerUserLevel completed missions.
/// </summary>
public class ObjectiveSystem : MonoBehaviour
{
    public class State
    {
        internal readonly List<string> completedIds = new List<string>();

        public string[] CompletedObjectiveIds { get { return completedIds.ToArray(); } }

        public event Action<IGameObjective> ObjectiveCompleted;

        internal void complete(IGameObjective objective)
        {
            completedIds.Add(objective.Id);
            if (ObjectiveCompleted != null)
            {
                ObjectiveCompleted(objective);
            }
        }
    }

    private const string saveKey = "objectives";

    [SerializeField]
    private CompositeObjectiveSource objectiveSource;

    [SerializeField]
    private int numActiveObjectives = 3;

    [SerializeField]
    private int missionsPerUserLevel = 3;

    private readonly List<IGameObjective> running = new List<IGameObjective>();

    public State ObjectiveState { get; } = new State();

    private void Awake()
    {
        // The scope enforcer must exist before this scene's load is reported, or it never hooks the
        // first game's manager and that game's days are not counted.
        _ = GameObjectiveScopeEnforcer.Instance;
    }

    private void Start()
    {
        objectiveSource.Initialize();
        var saved = JsonUtility.FromJson<ObjectiveSerializationContainer>(SaveFactory.SaveFile.GetString(saveKey, "{}"));
        // Running and completed missions are never drawn again.
        objectiveSource.Ignore(saved.Objectives.Select(o => o.Id).ToArray());
        ObjectiveState.completedIds.AddRange(saved.Objectives.Where(o => o.Completed).Select(o => o.Id));
        foreach (var dto in saved.Objectives.Where(o => !o.Completed))
        {
            var objective = objectiveSource.FindObjective(dto.Id);
            if (objective != null)
            {
                begin(objective);
            }
        }

        fill();
        save();
    }

    private void OnDestroy()
    {
        foreach (var objective in running)
        {
            objective.ProgressChanged -= onProgress;
            objective.CleanUp();
        }
    }

    private void fill()
    {
        while (running.Count < numActiveObjectives)
        {
            var next = objectiveSource.GetNextObjective();
            if (next == null)
            {
                // Only the source left out of this draw has missions left: draw from all.
                objectiveSource.IgnoreOnNextDraw(null);
                next = objectiveSource.GetNextObjective();
            }

            if (next == null)
            {
                return;
            }

            objectiveSource.Ignore(new[] { next.Id });
            begin(next);
        }
    }

    private void begin(IGameObjective objective)
    {
        running.Add(objective);
        objective.ProgressChanged += onProgress;
        objective.StartObjective();
        Debug.Log("Mission: " + objective.Description);
        // A mission whose goal is already reached completes at once.
        onProgress(objective);
    }

    private void onProgress(IGameObjective objective)
    {
        if (!(objective.Completed || objective.Progress >= 1f) || !running.Remove(objective))
        {
            return;
        }

        objective.ProgressChanged -= onProgress;
        objective.CleanUp();
        Debug.Log("Mission completed: " + objective.Description);
        ObjectiveState.complete(objective);
        // The user level follows the completed count, so a completion raised from inside another
        // one never counts twice.
        var level = 1 + ObjectiveState.completedIds.Count / missionsPerUserLevel;
        if (level > UserLevelFactory.Instance.Level)
        {
            UserLevelFactory.Instance.Level = level;
        }

        // The replacement comes from another source than the completed mission, where one has any.
        objectiveSource.IgnoreOnNextDraw(objectiveSource.Sources.FirstOrDefault(s => s.FindObjective(objective.Id) != null));
        fill();
        save();
    }

    private void save()
    {
        var container = new ObjectiveSerializationContainer();
        container.Objectives.AddRange(ObjectiveState.completedIds.Select(id => new ObjectiveDTO { Id = id, Completed = true }));
        container.Objectives.AddRange(running.Select(o => new ObjectiveDTO { Id = o.Id }));
        SaveFactory.SaveFile.SetString(saveKey, JsonUtility.ToJson(container));
        SaveFactory.SaveFile.Save();
    }
}

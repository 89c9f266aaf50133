using System;
using UnityEngine;

/// <summary>
/// Base of the mission assets. A subclass tracks its own progress between startImpl and
/// cleanUpImpl; its memory lives as long as the scope says.
/// </summary>
public abstract class AbstractObjectiveDefinition : ScriptableObject, IGameObjective
{
    static readonly string[] scopeFormats = { "in {0} games", "in {0} days", "in {0} seconds", "" };

    [SerializeField]
    private string id;

    [SerializeField]
    private int difficulty;

    [SerializeField]
    private string description;

    [SerializeField]
    protected GameObjectiveScope scope;

    protected GameObjectiveMemory memory;

    private bool completed;

    public string Id { get { return id; } }

    public int Difficulty { get { return difficulty; } }

    public string Description { get { return formatDescription(description); } }

    public bool Active { get; private set; }

    /// <summary>
    /// Set by InjectCompleted; the ObjectiveSystem also completes an objective whose progress
    /// reached 1.
    /// </summary>
    public bool Completed { get { return completed; } }

    public float Progress { get { return Mathf.Clamp01(TrackedProgress); } }

    protected abstract float TrackedProgress { get; }

    public event Action<IGameObjective> ProgressChanged;

    protected abstract string formatDescription(string input);

    protected abstract void startImpl();

    protected abstract void cleanUpImpl();

    public void StartObjective()
    {
        // The memory is kept by the asset, so progress of a scope longer than one game survives
        // the next start.
        if (memory == null)
        {
            memory = new GameObjectiveMemory(id);
        }

        Active = true;
        startImpl();
    }

    public void CleanUp()
    {
        Active = false;
        cleanUpImpl();
    }

    public void InjectCompleted()
    {
        completed = true;
    }

    protected void notifiyAboutProgress()
    {
        if (ProgressChanged != null)
        {
            ProgressChanged(this);
        }
    }

    /// <summary>
    /// Registers the memory slot with the enforcer; when the scope ends the slot is cleared and
    /// the cleared progress is reported.
    /// </summary>
    protected void startScope(string key)
    {
        GameObjectiveScopeEnforcer.Instance.EnforceScope(key, memory, scope, notifiyAboutProgress);
    }

    protected string scopeString(GameObjectiveScope objectiveScope)
    {
        return string.Format(scopeFormats[(int) objectiveScope.scopeType], objectiveScope.duration);
    }
}

using UnityEngine;

/// <summary>
/// Base of the modifier assets. The GameEventManager starts an event and cleans it up when the
/// wave it ran in is won.
/// </summary>
public abstract class AbstractGameEvent : ScriptableObject
{
    [SerializeField]
    private string eventName;

    public string EventName { get { return eventName; } }

    public bool Active { get; protected set; }

    public abstract void StartEvent();

    public abstract void CleanupEvent();
}

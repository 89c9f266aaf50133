using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Which events can be drawn from which wave on, and how likely a wave gets a random event.
/// </summary>
[CreateAssetMenu(menuName = "RA/Events/Event Progression")]
public class GameEventProgression : ScriptableObject
{
    [Serializable]
    public struct EventFromWave
    {
        public AbstractGameEvent gameEvent;
        public int fromWave;
    }

    [SerializeField]
    private float eventProbability;

    [SerializeField]
    private EventFromWave[] events;

    public float EventProbability { get { return eventProbability; } }

    public AbstractGameEvent[] AvailableEvents(int wave)
    {
        return events.Where(e => e.fromWave <= wave).Select(e => e.gameEvent).ToArray();
    }
}

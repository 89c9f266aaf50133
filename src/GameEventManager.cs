using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the added events until the wave is won, then cleans them all up and raises
/// EventsFinished, also when no event ran.
/// </summary>
public class GameEventManager : MonoBehaviour
{
    private readonly List<AbstractGameEvent> runningEvents = new List<AbstractGameEvent>();
    private RAGameManager gameManager;

    public event Action EventsFinished;

    private void Start()
    {
        gameManager = RAGameManager.FindInstance();
        gameManager.WaveWon += OnWaveWon;
    }

    private void OnDestroy()
    {
        if (gameManager != null)
        {
            gameManager.WaveWon -= OnWaveWon;
        }
    }

    public void AddEvent(AbstractGameEvent gameEvent)
    {
        runningEvents.Add(gameEvent);
        gameEvent.StartEvent();
    }

    private void OnWaveWon(int wave)
    {
        foreach (var gameEvent in runningEvents)
        {
            gameEvent.CleanupEvent();
        }

        // Cleared before the announcement, so an event added by a listener runs in the next wave.
        runningEvents.Clear();
        if (EventsFinished != null)
        {
            EventsFinished();
        }
    }
}

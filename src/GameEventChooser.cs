/*
 * Each time the event manager reports its events finished, decides whether to add a random event
 * for the current wave. Wave 1 never gets one, waves too close to the last event are skipped, and
 * otherwise the progression's probability decides.
 */
using System.Collections;
using UnityEngine;

public class GameEventChooser:MonoBehaviour {
    RAGameManager gameManager;
    GameEventManager eventManager;

    [SerializeField] GameEventProgression gameEventProgression;
    int lastEventWave = -1;
    [SerializeField] int minWavesBetweenEvents = 1;

    void OnEnable()
    {
        gameManager = RAGameManager.FindInstance();
        eventManager = FindObjectOfType<GameEventManager>();

        if (gameManager == null)
            return;

        eventManager.EventsFinished += getNextEvent;
    }

    void getNextEvent()
    {
        StartCoroutine(nextEvent(gameManager.WaveInfo.WaveNumber));
    }

    IEnumerator nextEvent(int waveNum)
    {
        if (waveNum == 1)
            yield break;

        // With lastEventWave 3 and a minimum of 1, wave 4 is skipped (4 - 3 = 1) and wave 5 may
        // qualify.
        if (waveNum - lastEventWave <= minWavesBetweenEvents)
            yield break;

        if (Random.value < gameEventProgression.EventProbability)
        {
            var newEvent = chooseRandomEvent(waveNum);
            lastEventWave = waveNum;
            eventManager.AddEvent(newEvent);
        }
    }

    AbstractGameEvent chooseRandomEvent(int forWave)
    {
        var availableEvents = gameEventProgression.AvailableEvents(forWave);
        return availableEvents[Random.Range(0, availableEvents.Length)];
    }
}

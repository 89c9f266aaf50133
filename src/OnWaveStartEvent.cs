/*
 * Raises an inspector UnityEvent a configurable number of seconds after each wave start reported
 * by the game manager. The wave number is ignored. Every start launches its own coroutine, so wave
 * starts closer together than the delay each still fire.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class OnWaveStartEvent : MonoBehaviour
{
    [SerializeField]
    private UnityEvent waveStartedEvent;

    private RAGameManager gameManager;

    [SerializeField]
    private float delay;


    private void OnEnable()
    {
        this.gameManager = RAGameManager.FindInstance();
        this.gameManager.WaveStarted += this.InvokeEvent;
    }

    private void OnDisable()
    {
        this.gameManager.WaveStarted -= this.InvokeEvent;
    }

    private void InvokeEvent(int wave)
    {
        this.StartCoroutine(this.delayedEvent());
    }

    private IEnumerator delayedEvent()
    {
        // WaitForSeconds uses scaled time, so the delay stalls while the time scale is zero.
        yield return new WaitForSeconds(this.delay);
        this.waveStartedEvent.Invoke();
    }
}

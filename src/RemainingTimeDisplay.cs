/*
 * Shows the wave number when a wave starts, then replaces it every second with the remaining round
 * time, fading the text to a warning color near the end.
 */
using System;
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public sealed class RemainingTimeDisplay : MonoBehaviour
{
    private RAGameManager gameManager;
    private Text text;
    private string RemainingTimeString
    {
        get
        {
            TimeSpan timeSpan = TimeSpan.FromSeconds(gameManager.RemainingSeconds);
            // TimeSpan.Minutes drops whole hours, so 125 seconds reads "02:05" and 3700 seconds
            // reads "01:40".
            return $"{timeSpan.Minutes:d2}:{timeSpan.Seconds:d2}";
        }
    }


    [SerializeField]
    private Color Color3;

    private void Start()
    {
        text = GetComponent<Text>();
        gameManager = RAGameManager.FindInstance();
        gameManager.WaveStarted += InstanceOnWaveStarted;
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so the text is looked up here too.
        GetComponent<Text>().DOColor(Color.white, .5f);
    }

    private void InstanceOnWaveStarted(int wave)
    {
        text.text = wave.ToString();
        // Each wave start launches another timer coroutine; Unity stops them all when the object
        // is disabled.
        StartCoroutine(timerUpdate());
    }

    private IEnumerator timerUpdate()
    {
        WaitForSeconds second = new WaitForSeconds(1f);
        while (true)
        {
            // The wave number stays up for the first second.
            yield return second;
            text.text = RemainingTimeString;
            // For a 60-second round the color changes once 19.8 seconds or fewer remain, and the
            // tween is restarted on every tick after that.
            if (gameManager.RemainingSeconds <= gameManager.RoundLengthInSeconds * .33f)
            {
                text.DOColor(Color3, .5f);
            }
        }
    }
}

/*
 * Plays cricket sounds at half of musicVolume at start and after each won wave, and stops them
 * when a wave starts, driven by RAGameManager events.
 */
using UnityEngine;

public class CricketSoundManager : MonoBehaviour
{
    RAGameManager gameManager;
    private AudioSource cricketsAudioSource;
    [SerializeField]
    private float musicVolume = 0.2f;

    void Start()
    {
        cricketsAudioSource = GetComponent<AudioSource>();

        gameManager = FindObjectOfType<RAGameManager>();

        // The wave argument is ignored, so zero is passed here.
        AddCrickets(0);
        gameManager.WaveStarted += RemoveCrickets;
        gameManager.WaveWon += AddCrickets;
    }

    void OnDestroy()
    {
        // Unsubscribing keeps the game manager from calling into this destroyed object.
        if (gameManager != null)
        {
            gameManager.WaveStarted -= RemoveCrickets;
            gameManager.WaveWon -= AddCrickets;
        }
    }

    void AddCrickets(int wave)
    {
        cricketsAudioSource.volume = musicVolume * .5f;
        cricketsAudioSource.Play();
    }

    void RemoveCrickets(int wave)
    {
        cricketsAudioSource.Stop();
    }
}

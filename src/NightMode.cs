using System;
using UnityEngine;

/// <summary>
/// The night between two waves: it starts when a wave is won; the scene's buttons open the crate
/// panel and end the night, which starts the next wave.
/// </summary>
public class NightMode : MonoBehaviour
{
    private RAGameManager gameManager;

    public event Action NightStarted;
    public event Action CratePanelOpened;
    public event Action NightEnded;

    private void Start()
    {
        gameManager = RAGameManager.FindInstance();
        gameManager.WaveWon += onWaveWon;
    }

    private void OnDestroy()
    {
        if (gameManager != null)
            gameManager.WaveWon -= onWaveWon;
    }

    private void onWaveWon(int wave)
    {
        if (NightStarted != null)
            NightStarted();
    }

    public void OpenCratePanel()
    {
        if (CratePanelOpened != null)
            CratePanelOpened();
    }

    public void EndNight()
    {
        if (NightEnded != null)
            NightEnded();
        gameManager.StartNextWave();
    }
}

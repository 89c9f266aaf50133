using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the waves: a wave lasts RoundLengthInSeconds of game time and is won when it runs out. The
/// game is lost when every game character is dead. The scene's start button and the end of the
/// night start the next wave.
/// </summary>
public class RAGameManager : MonoBehaviour
{
    public class WaveState
    {
        public int WaveNumber;
        public bool IsWaveRunning;
    }

    [SerializeField]
    private float roundLengthInSeconds = 90f;

    private readonly WaveState waveInfo = new WaveState();

    public WaveState WaveInfo { get { return waveInfo; } }

    public float RoundLengthInSeconds
    {
        get { return roundLengthInSeconds; }
        set { roundLengthInSeconds = value; }
    }

    public double RemainingSeconds { get; private set; }

    public event Action<int> WaveStarted;
    public event Action<int> WaveWon;
    public event Action GameLost;

    public static RAGameManager FindInstance()
    {
        return FindObjectOfType<RAGameManager>();
    }

    public void StartNextWave()
    {
        if (WaveInfo.IsWaveRunning)
            return;

        WaveInfo.WaveNumber++;
        WaveInfo.IsWaveRunning = true;
        RemainingSeconds = RoundLengthInSeconds;
        if (WaveStarted != null)
            WaveStarted(WaveInfo.WaveNumber);
    }

    private void Update()
    {
        if (!WaveInfo.IsWaveRunning)
            return;

        if (GameSettingsFactory.Instance.Characters.All(c => c.Stats.IsDead))
        {
            WaveInfo.IsWaveRunning = false;
            if (GameLost != null)
                GameLost();
            return;
        }

        RemainingSeconds -= Time.deltaTime;
        if (RemainingSeconds > 0)
            return;

        RemainingSeconds = 0;
        WaveInfo.IsWaveRunning = false;
        if (WaveWon != null)
            WaveWon(WaveInfo.WaveNumber);
    }
}

/// <summary>
/// Watcher button that allows one successful watch per wave: completing a watch hides it until the
/// game manager's next WaveStarted clears the flag.
/// </summary>
public class WaveBasedTVWatcherButton : AbstractTvWatcherButton {
    RAGameManager gameManager;
    bool watchedThisWave;

    protected override string callerId() {
        return "wave";
    }

    protected override void OnEnable() {
        base.OnEnable();
        gameManager = RAGameManager.FindInstance();
        // Subscribed on each enable and removed on disable, so handlers don't pile up.
        gameManager.WaveStarted += OnWaveStarted;
    }

    private void OnDisable() {
        gameManager.WaveStarted -= OnWaveStarted;
    }

    protected override void watchingComplete() {
        watchedThisWave = true;
    }

    protected override bool shouldHide() {
        return watchedThisWave;
    }

    void OnWaveStarted(int wave) {
        watchedThisWave = false;
    }
}

/*
 * Watcher button with a cooldown. The tick time of the last completed watch is saved under a fixed
 * key, and the ScriptableDuration asset decides whether enough time has passed. While cooling
 * down, the button is disabled and a countdown is shown; the extra objects are refreshed only on
 * start and after a watch.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeBasedWatcherButton : AbstractTvWatcherButton {
    const string persistencyKey = "last_timed_watcher_button_time";
    [SerializeField]
    private string buttonId;
    [SerializeField]
    private Text coolDownTime;
    [SerializeField]
    private ScriptableDuration timeSpan;
    [SerializeField]
    private GameObject[] additionalObjectsToActivateWhenAvailable;

    private bool AllowedToWatchTv {
        get {
            var lastTime = ZENRIVAN.SaveX.SaveFactory.SaveFile.GetLong(persistencyKey);
            return timeSpan.DurationFinished(lastTime);
        }
    }

    private void Start() {
        setVisibilityOfAdditionalObjects(AllowedToWatchTv);
    }

    private void setVisibilityOfAdditionalObjects(bool visible) {
        for (int i = 0; i < additionalObjectsToActivateWhenAvailable.Length; i++)
            additionalObjectsToActivateWhenAvailable[i].SetActive(visible);
    }

    private void Update() {
        if (!AllowedToWatchTv) {
            button.enabled = false;
            coolDownTime.gameObject.SetActive(true);
            var lastTime = ZENRIVAN.SaveX.SaveFactory.SaveFile.GetLong(persistencyKey);
            var remainingTime = timeSpan.RemainingSeconds(lastTime);
            var ts = TimeSpan.FromSeconds(remainingTime);
            // Only minutes and seconds are formatted, so 185.4 s remaining shows as 03:05.
            coolDownTime.text = string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);
        } else {
            coolDownTime.gameObject.SetActive(false);
            button.enabled = true;
        }
    }

    protected override string callerId() {
        return "timebased";
    }

    protected override void watchingComplete() {
        // The timestamp is written and saved before the visibility refresh, so AllowedToWatchTv
        // already reads the new time there.
        ZENRIVAN.SaveX.SaveFactory.SaveFile.SetLong(persistencyKey, ScriptableDuration.NowTicks);
        ZENRIVAN.SaveX.SaveFactory.SaveFile.Save();
        setVisibilityOfAdditionalObjects(AllowedToWatchTv);
    }

    protected override bool shouldHide() {
        return !AllowedToWatchTv;
    }
}

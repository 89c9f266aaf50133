/*
 * Asset holding a fixed duration in seconds, measured against UTC tick timestamps.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Scriptable Duration")]
public class ScriptableDuration : ScriptableObject {
    [SerializeField]
    private long durationInSeconds;

    public long DurationInSeconds {
        get {
            return durationInSeconds;
        }
    }

    public double RemainingSeconds(long startTicks) {
        // Ticks are 100 ns each. With 300 s and a start 120 s ago this returns 180, and the result
        // goes negative once the time is up.
        return DurationInSeconds - System.TimeSpan.FromTicks(NowTicks - startTicks).TotalSeconds;
    }

    public static long NowTicks {
        get {
            return System.DateTime.UtcNow.Ticks;
        }
    }

    public bool DurationFinished(long start) {
        return RemainingSeconds(start) <= 0;
    }
}

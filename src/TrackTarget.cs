/*
 * On start, registers this transform with the scene's Tracker.
 */
using UnityEngine;

public class TrackTarget : MonoBehaviour
{
    private Tracker tracker;

    private void Start()
    {
        tracker = FindObjectOfType<Tracker>();

        this.tracker.StartTracking(transform);
    }
}

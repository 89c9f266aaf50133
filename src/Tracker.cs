using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives every tracked unit an arrow around this HUD element that points from the camera towards the
/// unit and shows its health.
/// </summary>
public class Tracker : MonoBehaviour
{
    [SerializeField]
    private TrackArrowState arrowPrefab;

    /// <summary>
    /// Distance of the arrows from this element's centre.
    /// </summary>
    [SerializeField]
    private float radius = 100f;

    private readonly Dictionary<Transform, TrackArrowState> arrows = new Dictionary<Transform, TrackArrowState>();

    public void StartTracking(Transform unit)
    {
        TrackArrowState arrow = Instantiate(arrowPrefab, transform);
        arrow.Setup(unit.GetComponent<IDamagable>());
        arrows.Add(unit, arrow);
    }

    private void LateUpdate()
    {
        Vector3 cameraPosition = Camera.main.transform.position;
        foreach (var tracked in arrows)
        {
            // A dead unit's arrow stays where it was and plays its death animation.
            if (tracked.Key == null || tracked.Value == null)
                continue;

            Vector2 direction = tracked.Key.position - cameraPosition;
            float angle = Vector2.Angle(Vector2.up, direction) * (direction.x > 0 ? -1f : 1f);
            Transform arrowTransform = tracked.Value.transform;
            arrowTransform.localPosition = direction.normalized * radius;
            arrowTransform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }
}

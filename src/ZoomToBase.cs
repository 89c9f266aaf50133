using DG.Tweening;
using UnityEngine;

/// <summary>
/// Moves the main camera onto the base (upgrade mode) or back onto the map.
/// </summary>
public class ZoomToBase : MonoBehaviour
{
    [SerializeField]
    private Transform baseView;

    [SerializeField]
    private Transform mapView;

    [SerializeField]
    private float duration = 0.5f;

    public void LockToBase()
    {
        moveCameraTo(baseView.position);
    }

    public void LockToMap()
    {
        moveCameraTo(mapView.position);
    }

    private void moveCameraTo(Vector3 position)
    {
        Transform cameraTransform = Camera.main.transform;
        // The camera keeps its own depth.
        position.z = cameraTransform.position.z;
        cameraTransform.DOKill();
        cameraTransform.DOMove(position, duration);
    }
}

using UnityEngine;

/// <summary>
/// A tool may be used at a tapped world position unless a collider of the blocking layers (for
/// instance buildings) lies under it.
/// </summary>
public class LayerPositionValidator : MonoBehaviour, IPositionValidator
{
    [SerializeField] private LayerMask blockingLayers;

    public bool ValidPosition(Vector3 position)
    {
        return Physics2D.OverlapPoint(position, blockingLayers.value) == null;
    }
}

using UnityEngine;

/// <summary>
/// Tells a tool whether a clicked world position may be used.
/// </summary>
public interface IPositionValidator
{
    bool ValidPosition(Vector3 position);
}

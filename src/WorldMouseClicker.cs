using UnityEngine;

/// <summary>
/// Turns this frame's click into a point in the world.
/// </summary>
public class WorldMouseClicker : MonoBehaviour
{
    public bool TryGetWorldPosition(out Vector3 position)
    {
        if (!Input.GetMouseButtonDown(0))
        {
            position = Vector3.zero;
            return false;
        }

        position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        position.z = 0f;
        return true;
    }
}

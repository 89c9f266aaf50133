using UnityEngine;

public static class PathfindingHelper
{
    /// <summary>
    /// The nearest walkable point of the scene's graph to the given position.
    /// </summary>
    public static Vector3 ClosestPosition(Vector3 position)
    {
        return AstarPath.active.GetNearest(position).position;
    }
}

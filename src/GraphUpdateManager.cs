using UnityEngine;

/// <summary>
/// Rescans the walkable graph where the world changed, e.g. where a building grew.
/// </summary>
public class GraphUpdateManager : GameObjectSingleton<GraphUpdateManager>
{
    protected override bool dontDestroyOnLoad
    {
        get { return false; }
    }

    public void UpdateBounds(Bounds bounds)
    {
        AstarPath.active.UpdateGraphs(bounds);
    }
}

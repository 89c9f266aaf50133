using Pathfinding;

/// <summary>
/// The game's own path follower for survivors.
/// </summary>
public class AIPathDD : AIPath
{
}

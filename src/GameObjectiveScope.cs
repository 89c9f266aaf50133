/// <summary>
/// How long an objective's memory lives. A struct, so every registration with the
/// GameObjectiveScopeEnforcer counts down its own copy of the duration.
/// </summary>
[System.Serializable]
public struct GameObjectiveScope
{
    public ScopeType scopeType;
    public float duration;
}

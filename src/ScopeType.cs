/// <summary>
/// What the lifetime of an objective's memory is counted in.
/// </summary>
public enum ScopeType
{
    Games,
    Days,
    Seconds,
    Always
}

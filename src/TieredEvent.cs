/// <summary>
/// An event that comes in tiers; its name shows the tier in place of "{{tier}}".
/// </summary>
public interface TieredEvent
{
    int Tier { get; }
}

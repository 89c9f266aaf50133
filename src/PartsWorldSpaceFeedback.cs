/// <summary>
/// Parts gained on the map.
/// </summary>
public class PartsWorldSpaceFeedback : WorldSpaceFeedback<PartsWorldSpaceFeedback>
{
}

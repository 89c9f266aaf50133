/// <summary>
/// Scrap gained on the map.
/// </summary>
public class ScrapWorldSpaceFeedback : WorldSpaceFeedback<ScrapWorldSpaceFeedback>
{
}

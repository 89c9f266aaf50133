/// <summary>
/// Marks a source to be left out of the next draw.
/// </summary>
public interface IIgnoreSubsource
{
    void IgnoreOnNextDraw(IGameObjectiveSource source);
}

/// <summary>
/// An objective source made of sub-sources, exposing them and the last one.
/// </summary>
public interface ICompositeObjectiveSource
{
    IGameObjectiveSource[] Sources { get; }
    IGameObjectiveSource LastSource { get; }
}

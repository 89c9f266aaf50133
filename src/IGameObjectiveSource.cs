/// <summary>
/// Hands out objectives one at a time, finds one by id and skips ignored ids.
/// </summary>
public interface IGameObjectiveSource
{
    IGameObjective GetNextObjective();
    IGameObjective FindObjective(string Id);
    void Ignore(string[] objectives);
    void Initialize();
}

/// <summary>
/// One saved objective: a running one, or a completed one.
/// </summary>
[System.Serializable]
public class ObjectiveDTO
{
    public string Id;
    public bool Completed;
}

/// <summary>
/// Holds one UserLevel, created when the class loads and shared by all callers.
/// </summary>
public static class UserLevelFactory
{
    public static readonly UserLevel Instance = new UserLevel();
}

/// <summary>
/// Holds the one GameSessionStats of the app, made on first use.
/// </summary>
public static class GameSessionStatsFactory
{
    private static GameSessionStats _instance;

    public static GameSessionStats Instance
    {
        get { return _instance ?? (_instance = new GameSessionStats()); }
    }
}

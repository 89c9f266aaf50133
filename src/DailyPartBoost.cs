/// <summary>
/// While activated, parts found on the map count double (see ScrapItem).
/// </summary>
public static class DailyPartBoost
{
    public static bool BoostActivated { get; set; }
}

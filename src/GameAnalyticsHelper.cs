using GameAnalyticsSDK;

/// <summary>
/// Reports currency flows to GameAnalytics. ItemType and ItemId tag the rewards redeemed next
/// (set by the TV watcher and the crate window), since reward types do not know their source.
/// </summary>
public static class GameAnalyticsHelper
{
    public static string ItemType;
    public static string ItemId;

    public static void Resource(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
    {
        GameAnalytics.NewResourceEvent(flowType, currency, amount, itemType, itemId);
    }
}

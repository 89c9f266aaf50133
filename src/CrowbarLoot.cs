using GameAnalyticsSDK;

/// <summary>
/// A crowbar lying on the map; taking it adds one crowbar.
/// </summary>
public class CrowbarLoot : AbstractCurrencyLoot
{
    protected override void lootImpl()
    {
        lootAnimation();
        GameAnalyticsHelper.Resource(GAResourceFlowType.Source, "crowbars", 1f, "maploot", "crowbar");
        GameBalance.Instance.CrowbarBalance.AddAmount(1f);
    }
}

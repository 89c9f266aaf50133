/// <summary>
/// Scales looted and rewarded amounts by the prestige level: every level above 1 adds half of the
/// base amount.
/// </summary>
public class PrestigeGameAmountMultiplicatorFactory
{
    private const float bonusPerLevel = 0.5f;

    public static readonly PrestigeGameAmountMultiplicatorFactory Instance = new PrestigeGameAmountMultiplicatorFactory();

    /// <summary>
    /// Example: 10 scrap at level 3 gives 20.
    /// </summary>
    public GameBalance.GameEconomyAmount FactorizedAmount(GameBalance.GameEconomyAmount amount)
    {
        var factor = 1f + bonusPerLevel * (PrestigeManager.FindInstance().CurrentPrestigeLevel - 1);
        return new GameBalance.GameEconomyAmount
        {
            Parts = (long) (amount.Parts * factor),
            Scrap = (int) (amount.Scrap * factor)
        };
    }

    /// <summary>
    /// Credits the scaled amount to the balances and returns it.
    /// </summary>
    public GameBalance.GameEconomyAmount AddAmount(GameBalance.GameEconomyAmount amount)
    {
        var factorized = FactorizedAmount(amount);
        if (factorized.Parts > 0)
        {
            GameBalance.Instance.PartsBalance.AddAmount(factorized.Parts);
        }

        if (factorized.Scrap > 0)
        {
            GameBalance.Instance.ScrapBalance.AddAmount(factorized.Scrap);
        }

        return factorized;
    }
}

/// <summary>
/// Something with a price, shown by TokenCostText.
/// </summary>
public interface ICost
{
    GameBalance.GameEconomyAmount Cost { get; }
}

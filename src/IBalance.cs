using System;

/// <summary>
/// One currency the player owns. BalanceChanged passes the new amount.
/// </summary>
public interface IBalance
{
    float Amount { get; }
    void AddAmount(float amount);
    event Action<float> BalanceChanged;
}

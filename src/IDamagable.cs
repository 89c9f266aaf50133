/*
 * Takes damage from a dealer, reports remaining life and raises an event per hit.
 */
using System;

public interface IDamagable
{
    void DealDamage(Damage damage, IDamageDealer damageDealer);
    bool IsCompletelyDamaged { get; }
    float RemainingLifePercentage { get; }
    event Action<IDamagable, Damage> ReceivedDamage;
}

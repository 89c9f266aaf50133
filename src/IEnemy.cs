/// <summary>
/// A zombie survivors attack; a higher Priority makes survivors prefer it.
/// </summary>
public interface IEnemy : ICharacterTarget
{
    void DealDamage(Damage damage, IDamageDealer damageDealer);
    int Priority { get; set; }
}

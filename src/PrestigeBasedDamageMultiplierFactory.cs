/// <summary>
/// Raises dealt damage by the prestige level: every level above 1 adds a fifth of the damage.
/// </summary>
public class PrestigeBasedDamageMultiplierFactory
{
    private const float bonusPerLevel = 0.2f;

    public static readonly PrestigeBasedDamageMultiplierFactory Instance = new PrestigeBasedDamageMultiplierFactory();

    /// <summary>
    /// Example: 10 damage at level 3 gives 14.
    /// </summary>
    public int IncreaseDamage(int damage)
    {
        return (int) (damage * (1f + bonusPerLevel * (PrestigeManager.FindInstance().CurrentPrestigeLevel - 1)));
    }
}

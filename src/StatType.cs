/// <summary>
/// The character stats a utility item can boost.
/// </summary>
public enum StatType
{
    Health,
    Stamina,
    Strength,
    Agility,
    Perception,
    Luck
}

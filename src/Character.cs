/// <summary>
/// One survivor of the game: its stats and how it is shown.
/// </summary>
public class Character
{
    public CharacterStats Stats { get; private set; }
    public CharacterRepresentation Representation { get; private set; }

    public Character(CharacterStats stats, CharacterRepresentation representation)
    {
        Stats = stats;
        Representation = representation;
    }
}

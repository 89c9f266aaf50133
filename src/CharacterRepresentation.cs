/// <summary>
/// Holds the character's display name, which any caller can set.
/// </summary>
public class CharacterRepresentation
{
    public string Name { get; set; }
}

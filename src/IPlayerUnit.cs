/// <summary>
/// Marks a unit on the player's side.
/// </summary>
public interface IPlayerUnit
{
}

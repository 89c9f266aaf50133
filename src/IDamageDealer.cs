/// <summary>
/// Marks whatever deals damage: survivors, zombies and explosions.
/// </summary>
public interface IDamageDealer
{
}

using UnityEngine;

namespace ZENRIVAN.Games.RA.Game.CrateSystem
{
    /// <summary>
    /// The crate given for reaching a new level; unlike crates found on the map it is not
    /// announced by the world loot banner.
    /// </summary>
    [CreateAssetMenu(menuName = "RA/Crates/Level Up Crate")]
    public class LevelUpCrate : LootCrateType
    {
    }
}

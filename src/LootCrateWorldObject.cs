using UnityEngine;
using ZENRIVAN.Games.RA.Game.CrateSystem;

/// <summary>
/// A crate found on the map; taking it puts a locked crate of its type into the crate list.
/// </summary>
public class LootCrateWorldObject : AbstractCurrencyLoot
{
    [SerializeField]
    private LootCrateType crateType;

    protected override void lootImpl()
    {
        lootAnimation();
        LootCrateManager.FindInstance().AddCrate(crateType);
    }
}

using System;

/// <summary>
/// Scrap found against scrap spawned in the current round.
/// </summary>
public interface IScrapLootStats
{
    int ScrapAvailableInRound { get; }
    int AlreadyFoundScrap { get; }
    event Action LootInformationUpdated;
}

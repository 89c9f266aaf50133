/*
 * Handles loot the player clicks. Each frame it asks WorldMouseClicker for a world position,
 * checks that point for currency loot, raises StartingLootingCurrency and loots it. It counts the
 * scrap found this round and resets the count to zero whenever CurrencyItemSpawner spawns items.
 * LootInformationUpdated is raised on every change so listeners can refresh.
 */
using System;
using UnityEngine;

public class CurrencyLooter : MonoBehaviour, IScrapLootStats
{
	private CurrencyItemSpawner _currencyItemSpawner;

	public int ScrapAvailableInRound { get { return _currencyItemSpawner.AvailableScrap; } }
	public int AlreadyFoundScrap { get; private set; }
	public event Action LootInformationUpdated;

	public event Action StartingLootingCurrency;
	WorldMouseClicker worldMouseClicker;

	private void Awake()
	{
		worldMouseClicker = GameObject.FindObjectOfType<WorldMouseClicker>();
	}
	private void Update()
	{
        Vector3 pos;
		// Frames without a world position from the clicker do nothing.
		if(!worldMouseClicker.TryGetWorldPosition(out pos))
		{
			return;
		}

        clickToLootCurrency(pos);
	}

    private void clickToLootCurrency(Vector3 pos)
    {
		AbstractCurrencyLoot loot = LootAtPosition(pos);
		if (loot == null) { return; }

		if (StartingLootingCurrency != null)
		{
			StartingLootingCurrency();
		}

		loot.Loot();

		if (loot is ScrapItem)
		{
			ScrapLooted();
		}
    }

	/// <summary>
	/// Public so that the AI looting in CurrencyLootBehaviour adds to the same count.
	/// </summary>
	public void ScrapLooted()
	{
		AlreadyFoundScrap++;
		if (LootInformationUpdated != null)
		{
			LootInformationUpdated();
		}
	}
	private void Start()
	{
		_currencyItemSpawner = FindObjectOfType<CurrencyItemSpawner>();
		_currencyItemSpawner.CurrencyItemsSpawned += CurrencyItemsSpawned;
    }
    private void CurrencyItemsSpawned()
    {
        AlreadyFoundScrap = 0;
        if (LootInformationUpdated != null)
        {
            LootInformationUpdated();
        }
    }

	public AbstractCurrencyLoot LootAtPosition(Vector3 pos)
	{
		// A ray with zero direction checks only the given point. Null is returned when nothing is
		// hit or when the hit collider has no AbstractCurrencyLoot.
		var hit = Physics2D.Raycast(pos, Vector2.zero);
		if(hit.collider == null) return null;
        return hit.collider.GetComponent<AbstractCurrencyLoot>();
		
	}
}

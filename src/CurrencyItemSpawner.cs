using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the round's scrap items when a wave starts. Items left from the last round are
/// removed first, so AvailableScrap counts exactly the items of this round.
/// </summary>
public class CurrencyItemSpawner : MonoBehaviour
{
    [SerializeField]
    private ScrapItem scrapItemPrefab;

    [SerializeField]
    private Transform[] spawnPoints;

    [SerializeField]
    private float positionVariation = 1f;

    [SerializeField]
    private int itemsPerRound = 8;

    [SerializeField]
    private int scrapPerItem = 1;

    /// <summary>
    /// Chance of an item to also hold one part.
    /// </summary>
    [SerializeField]
    [Range(0f, 1f)]
    private float partsChance = 0.1f;

    private readonly List<ScrapItem> spawnedItems = new List<ScrapItem>();

    public int AvailableScrap { get; private set; }

    public event Action CurrencyItemsSpawned;

    private void Start()
    {
        RAGameManager.FindInstance().WaveStarted += spawnItems;
    }

    private void spawnItems(int wave)
    {
        foreach (var item in spawnedItems)
        {
            if (item != null) Destroy(item.gameObject);
        }
        spawnedItems.Clear();

        for (int i = 0; i < itemsPerRound; i++)
        {
            // A random spawn point, moved up to positionVariation on both axes.
            Vector3 position = spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)].position
                + new Vector3(UnityEngine.Random.Range(-positionVariation, positionVariation), UnityEngine.Random.Range(-positionVariation, positionVariation));
            ScrapItem item = Instantiate(scrapItemPrefab, position, Quaternion.identity);
            item.CurrencyAmount = new GameBalance.GameEconomyAmount
            {
                Scrap = scrapPerItem,
                Parts = UnityEngine.Random.value < partsChance ? 1 : 0
            };
            spawnedItems.Add(item);
        }

        AvailableScrap = spawnedItems.Count;
        if (CurrencyItemsSpawned != null)
        {
            CurrencyItemsSpawned();
        }
    }
}

using System;
using UnityEngine;

/// <summary>
/// The modifier slot machine: a play costs parts, and the price rises with every play. It draws
/// one of the events available for the current wave and hands it to the GameEventManager.
/// </summary>
public class ModifierSlotMachine : MonoBehaviour
{
    [SerializeField]
    private GameEventProgression possibleEvents;

    [SerializeField]
    private long basePrice = 10;

    [SerializeField]
    private long priceIncreasePerPlay = 10;

    private int timesPlayed;
    private RAGameManager gameManager;
    private GameEventManager eventManager;

    public GameEventProgression PossibleEvents { get { return possibleEvents; } }

    public long CurrentPrice { get { return basePrice + priceIncreasePerPlay * timesPlayed; } }

    /// <summary>
    /// False from a play until the slot machine screen has shown the result.
    /// </summary>
    public bool CanBePlayed { get; set; } = true;

    public event Action<AbstractGameEvent> NewModifierRandomed;

    public event Action NotEnoughParts;

    private void Start()
    {
        gameManager = RAGameManager.FindInstance();
        eventManager = FindObjectOfType<GameEventManager>();
    }

    /// <summary>
    /// The lever.
    /// </summary>
    public void Play()
    {
        if (!CanBePlayed)
        {
            return;
        }

        var parts = GameBalance.Instance.PartsBalance;
        if (parts.Amount < CurrentPrice)
        {
            if (NotEnoughParts != null)
            {
                NotEnoughParts();
            }

            return;
        }

        parts.AddAmount(-CurrentPrice);
        timesPlayed++;
        CanBePlayed = false;
        var available = possibleEvents.AvailableEvents(gameManager.WaveInfo.WaveNumber);
        var drawn = available[UnityEngine.Random.Range(0, available.Length)];
        eventManager.AddEvent(drawn);
        if (NewModifierRandomed != null)
        {
            NewModifierRandomed(drawn);
        }
    }
}

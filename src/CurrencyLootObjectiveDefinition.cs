/*
 * Adds up the gains of one currency balance in objective memory, and only while a wave is running.
 * `startImpl` looks up the game manager, the balance and, when user interaction is required, the
 * `CurrencyLooter`. It then subscribes to balance changes and the loot-start event. Each balance
 * change is measured against `beforeAmount`, the last recorded amount. When interaction is
 * required, only a change that follows a loot start is credited. Progress is the stored total
 * divided by `targetQuantity`.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Objectives/Currency Loot Objective")]
public class CurrencyLootObjectiveDefinition : AbstractObjectiveDefinition
{
    private const string memoryKey = "lootAmount";
    /// <summary>
    /// `OnStartingLoot` sets this flag, and every balance change clears it, so one loot start can
    /// credit at most the next change.
    /// </summary>
    private bool _startedLoot;
    private IBalance balanceToTrack;
    /// <summary>
    /// This is the baseline that each balance change is compared against to find the gain.
    /// </summary>
    private float beforeAmount;
    [SerializeField]
    private CurrencyEnum currency;
    private CurrencyLooter currencyLooter;

    [SerializeField]
    private bool lootActionsInsteadOfAmount;

    [SerializeField]
    private bool needsUserInteraction = true;

    [SerializeField]
    private float targetQuantity;

    protected override float TrackedProgress
    {
        get
        {
            if (memory == null)
            {
                return 0f;
            }

            // For example, 150 stored with a `targetQuantity` of 300 gives 0.5.
            return memory.RememberFloat(memoryKey, 0f) / targetQuantity;
        }
    }

    private RAGameManager gameManager;

    protected override string formatDescription(string input)
    {
        input = input.Replace("{{quantity}}", targetQuantity.ToString());
        input = input.Replace("{{scope}}", scopeString(scope));
        return input;
    }

    protected override void startImpl()
    {
        gameManager = RAGameManager.FindInstance();
        // Each early return below leaves the objective without any event subscriptions.
        if (gameManager == null)
        {
            return;
        }

        var gameBalance = GameBalance.Instance;
        if (gameBalance == null)
        {
            return;
        }

        currencyLooter = FindObjectOfType<CurrencyLooter>();
        // The looter is only required when gains must follow a loot start.
        if (needsUserInteraction && currencyLooter == null)
        {
            return;
        }

        // The field is cleared before the switch, so a currency with no case leaves it null and
        // the method returns below.
        this.balanceToTrack = null;
        switch (this.currency)
        {
            case CurrencyEnum.Scrap:
                balanceToTrack = gameBalance.ScrapBalance;
                break;
            case CurrencyEnum.Parts:
                balanceToTrack = gameBalance.PartsBalance;
                break;
            case CurrencyEnum.Crowbars:
                balanceToTrack = gameBalance.CrowbarBalance;
                break;
        }

        if (balanceToTrack == null)
        {
            return;
        }

        balanceToTrack.BalanceChanged += OnBalanceChanged;
        if (needsUserInteraction)
        {
            currencyLooter.StartingLootingCurrency += OnStartingLoot;
        }

        // The baseline is captured here so that the first change is measured from the balance at
        // start.
        beforeAmount = balanceToTrack.Amount;

        startScope(memoryKey);
    }

    private void OnStartingLoot()
    {
        _startedLoot = true;
        beforeAmount = balanceToTrack.Amount;
    }

    private void OnBalanceChanged(float newAmount)
    {
        // Outside a running wave nothing is credited, but the baseline still moves. Currency
        // gained between waves is therefore never counted later.
        if (!gameManager.WaveInfo.IsWaveRunning)
        {
            beforeAmount = newAmount;
            return;
        }

        if (Active)
        {
            if (_startedLoot || !needsUserInteraction) // only track our own interaction to prevent cheating
            {
                // For example, a baseline of 40 and a new amount of 55 gives a diff of 15. A drop
                // gives a diff of zero or less, which adds nothing.
                var diff = newAmount - beforeAmount;
                if (diff > 0)
                {
                    if (Progress == 0f)
                    {
                        startScope(memoryKey);
                    }

                    memory.Increase(memoryKey, lootActionsInsteadOfAmount ? 1 : diff);
                    if (Progress >= 1f)
                    {
                        InjectCompleted();
                    }

                    notifiyAboutProgress();
                }
            }
        }

        // The flag is cleared even when the change was not credited, so a loot start only covers
        // the change right after it.
        _startedLoot = false;
        // The next change is measured from here, so a gain is never counted twice.
        beforeAmount = newAmount;
    }

    protected override void cleanUpImpl()
    {
        if (balanceToTrack != null)
        {
            balanceToTrack.BalanceChanged -= OnBalanceChanged;
        }

        // This condition mirrors the subscription in `startImpl`.
        if (needsUserInteraction && currencyLooter != null)
        {
            currencyLooter.StartingLootingCurrency -= OnStartingLoot;
        }
    }

    public enum CurrencyEnum
    {
        Scrap,
        Parts,
        Crowbars
    }
}

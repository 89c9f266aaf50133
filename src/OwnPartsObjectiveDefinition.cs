/*
 * Completes when the current parts balance reaches `quantity`, and reads `GameBalance` directly
 * instead of objective memory. The check runs again on every parts balance change, so progress
 * falls when parts are spent.
 */
using System;
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "RA/Objectives/Own Parts Objective")]
public class OwnPartsObjectiveDefinition : AbstractObjectiveDefinition
{
    [SerializeField]
    private float quantity;

    protected override float TrackedProgress
    {
        // For example, 30 parts with a `quantity` of 120 gives 0.25.
        get { return GameBalance.Instance.PartsBalance.Amount / quantity; }
    }

    protected override string formatDescription(string input)
    {
        // The invariant culture keeps a value such as 2.5 formatted with a dot, whatever the
        // device locale.
        input = input.Replace("{{quantity}}",quantity.ToString(System.Globalization.CultureInfo.InvariantCulture));
        return input;
    }

    protected override void cleanUpImpl()
    {
        GameBalance.Instance.PartsBalance.BalanceChanged -= OnBalanceChanged;
    }

    protected override void startImpl()
    {
        GameBalance.Instance.PartsBalance.BalanceChanged += OnBalanceChanged;
    }

    private void OnBalanceChanged(float amount)
    {
        if (TrackedProgress >= 1f)
        {
            InjectCompleted();
        }
        notifiyAboutProgress();
    }
}

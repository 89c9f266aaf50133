/*
 * Drives the prestigeState flag on the nearest Animator on this object or its parents. The flag is
 * true while the parts balance is at least the current prestige cost. Both balance changes and
 * prestige-level changes recheck it, since either side of the comparison can move.
 */
using UnityEngine;
using DG.Tweening;

public class YearCounterState : MonoBehaviour
{
	private readonly int shakeAnimId = Animator.StringToHash("prestigeState");
	private Animator animator;
    private PrestigeManager prestigeManager;
    private GameBalance gameBalance;


    private void OnEnable()
    {
        prestigeManager = FindObjectOfType<PrestigeManager>();
        prestigeManager.PrestigeLevelChanged += PrestigeChanged;
        gameBalance = GameBalance.Instance;
        gameBalance.PartsBalance.BalanceChanged += BalanceChanged;
    }

    private void OnDisable()
    {
        if (prestigeManager != null)
        {
            prestigeManager.PrestigeLevelChanged -= PrestigeChanged;
        }
        if (gameBalance != null)
        {
            gameBalance.PartsBalance.BalanceChanged -= BalanceChanged;
        }
    }

    private void Start()
    {
		animator = GetComponentInParent<Animator>();
		// Sets the flag once for the current balance, so the animator is correct before any event
		// arrives.
		BalanceChanged(gameBalance.PartsBalance.Amount);
    }

	private void BalanceChanged(float balance)
	{
		var prestigeCost = prestigeManager.Cost.Parts;
		// A balance of 150 against a cost of 120 sets the flag to true, and an equal balance also
		// counts as enough.
		if (balance >= prestigeCost)
		{
			animator.SetBool(shakeAnimId, true);
		}
		else
		{
			animator.SetBool(shakeAnimId, false);
		}
	}

	private void PrestigeChanged(int level)
	{
		var prestigeCost = prestigeManager.Cost.Parts;
		// Same test as BalanceChanged, but it uses the stored balance because a prestige change
		// can alter the cost.
		if (gameBalance.PartsBalance.Amount >= prestigeCost)
		{
			animator.SetBool(shakeAnimId, true);
		}
		else
		{
			animator.SetBool(shakeAnimId, false);
		}
	}
}

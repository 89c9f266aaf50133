/*
 * Fires the "canPrestige" animator trigger when the parts balance reaches the prestige cost in
 * parts, and rebinds the animator otherwise. It checks again on every parts balance change, on
 * every prestige level change, and once in Start. OnEnable adds both subscriptions and OnDisable
 * removes them.
 */
using UnityEngine;

public class ShakeIfPrestigeAvailable : MonoBehaviour
{
    private Animator animator;
    private PrestigeManager prestigeManager;
    private readonly int shakeAnimId = Animator.StringToHash("canPrestige");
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
        if(prestigeManager != null)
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
       
        // Unity runs OnEnable before Start, so gameBalance is already set when the first check
        // reads the current amount.
        animator = GetComponent<Animator>();
        BalanceChanged(gameBalance.PartsBalance.Amount);
    }

    private void BalanceChanged(float balance)
    {
        long prestigeCost = prestigeManager.Cost.Parts;
        if (balance >= prestigeCost)
        {
            animator.SetTrigger(shakeAnimId);
        }
        else
        {
            // Rebind resets the animator to its default state, which stops any shake.
            animator.Rebind();
        }
    }

    private void PrestigeChanged(int level)
    {
        long prestigeCost = prestigeManager.Cost.Parts;
        if (gameBalance.PartsBalance.Amount >= prestigeCost)
        {
            animator.SetTrigger(shakeAnimId);
        }
        else
        {
            animator.Rebind();
        }
    }
}

using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a redeemed bundle one reward after another (icon and "+amount"), then hides and calls
/// back. Waits in realtime, so it also runs while the game is paused.
/// </summary>
public class RewardDisplayManager : GameObjectSingleton<RewardDisplayManager>
{
    [SerializeField]
    private GameObject panel;

    [SerializeField]
    private Image rewardIcon;

    [SerializeField]
    private Text rewardAmountText;

    [SerializeField]
    private float secondsPerReward = 1.5f;

    protected override bool dontDestroyOnLoad
    {
        get { return false; }
    }

    public void StartRewardSequence(RewardBundle bundle, Action onFinished)
    {
        StartCoroutine(rewardSequence(bundle, onFinished));
    }

    private IEnumerator rewardSequence(RewardBundle bundle, Action onFinished)
    {
        panel.SetActive(true);
        foreach (var reward in bundle.Rewards)
        {
            rewardIcon.sprite = reward.Definition.RewardType.Icon;
            rewardAmountText.text = "+" + reward.Definition.Arguments.Amount;
            yield return new WaitForSecondsRealtime(secondsPerReward);
        }
        panel.SetActive(false);
        onFinished();
    }
}

/*
 * Keeps the crate overview's top bar in sync with the crowbar balance and shows a fixed crate
 * capacity. OnEnable subscribes to BalanceChanged and pushes the current amount at once; OnDisable
 * unsubscribes.
 */
using I2.Loc;
using ZENRIVAN.Games.RA.Game.CrateSystem;
using UnityEngine;
using UnityEngine.UI;
using RA.Global;
using BitStrap;

public class CrateOverViewTopBar : MonoBehaviour
{
	private CrowbarBalance balance;
	[SerializeField] Button buyCrowbarsButton;
	[SerializeField] Text capacityText, remainingCrowbarText;
	void OnEnable()
	{
		balance = GameBalance.Instance.CrowbarBalance;
		balance.BalanceChanged += CrowbarBalanceChanged;
		CrowbarBalanceChanged(balance.Amount);
	}

	void OnDisable()
	{
		if (balance != null)
			balance.BalanceChanged -= CrowbarBalanceChanged;
	}

	void Start()
	{
		UpdateCapacityText();
	}

	void UpdateCapacityText()
	{
		var maxCratesOnIsland = 2;
		capacityText.text = maxCratesOnIsland.ToString();
	}

	void CrowbarBalanceChanged(float crowbarAmount)
	{
		// The cast truncates toward zero, so 2.9 crowbars shows "2".
		remainingCrowbarText.text = ((int)crowbarAmount).ToString();
	}
}

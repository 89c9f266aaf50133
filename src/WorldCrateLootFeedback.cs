/*
 * Plays an on-screen banner whenever the crate manager adds a crate during a running wave, unless
 * it is a LevelUpCrate. The subscription follows enable and disable, and Awake parks the banner
 * off to the right.
 */
using DG.Tweening;
using ZENRIVAN.Games.RA.Game.CrateSystem;
using UnityEngine;

public class WorldCrateLootFeedback : MonoBehaviour
{
	[SerializeField] LootCrateManager crateManager;
	RAGameManager gameManager;

	void Awake()
	{
		gameManager = RAGameManager.FindInstance();
		hide();
	}

	protected void OnEnable()
	{
		crateManager.CrateAdded += OnCrateAdded;
	}
	protected void OnDisable()
	{
		crateManager.CrateAdded -= OnCrateAdded;
	}

	void OnCrateAdded(LootCrateInstance lootCrateInstance)
	{
		if (gameManager.WaveInfo.IsWaveRunning
		    && lootCrateInstance.CrateType is LevelUpCrate == false)
		{
			Show();

		}
	}

	void hide()
	{
		transform.localPosition = Vector3.right * 8000f;
	}

	public void Show()
	{
		gameObject.SetActive(true);
		transform.DOKill();
		// DOKill lets a crate added mid-animation restart the slide. The banner enters from the
		// left over 1 s, waits 2 s, then leaves to the right over 1 s.
		transform.localPosition = Vector3.left * 8000f;
		transform.DOLocalMove(Vector3.zero, 1f).SetEase(Ease.InOutBack).OnComplete(() =>
		{
			transform.DOLocalMove(Vector3.right * 8000f, 1f).SetEase(Ease.InOutBack).SetDelay(2f);
		});
	}
}

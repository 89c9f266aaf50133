/*
 * Runs the full-screen crate opening sequence. ShowForCrate moves a crate representation under
 * targetTransform, fades the canvas group in, bounces the crate in, and only then arms the button.
 * A tap plays the open animation, waits, opens the crate for its reward bundle, removes it from
 * the crate manager and passes the bundle to RewardRedeemerController, whose callback closes the
 * window and calls the caller's onComplete. Start must run before ShowForCrate, since it fetches
 * the canvas group used there. Hiding scales the window to zero instead of deactivating it.
 */
using System;
using BitStrap;
using DG.Tweening;
using ZENRIVAN.Games.RA.Game.CrateSystem;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class CrateOpenWindow : Singleton<CrateOpenWindow>
{
	[SerializeField] Button button;

	LootCrateInstanceRepresentation crateInstanceRepresentation;
	[SerializeField] Transform targetTransform;
	CanvasGroup myCanvasGroup;
	[SerializeField] private LootCrateManager crateManager;


	void Start()
	{
		myCanvasGroup = GetComponent<CanvasGroup>();
		hide();
	}

	void hide()
	{
		transform.localScale = Vector3.zero;
	}

	void show()
	{
		transform.localScale = Vector3.one;
	}

	public void ShowForCrate(LootCrateInstanceRepresentation crate, Action onComplete)
	{
		// Drops any listener left from an earlier crate, so a tap cannot open anything until the
		// new crate has finished animating in.
		button.onClick.RemoveAllListeners();
		show();
		this.crateInstanceRepresentation = crate;
		// Runs before the reparent below, so the incoming crate is not among the destroyed
		// children.
		clear();
		Animator crateAnimator = crateInstanceRepresentation.GetComponent<Animator>();
		// Rebind resets the Animator to its default state, so the open animation starts from the
		// beginning.
		crateAnimator.Rebind();
		crateInstanceRepresentation.StopAnimations();
		Transform crateInstanceTransform = crateInstanceRepresentation.transform;
		// The crate stays inactive while it is reparented and reset, and is shown again only after
		// its scale is zero, ready for the bounce.
		crateInstanceTransform.gameObject.SetActive(false);
		crateInstanceTransform.SetParent(targetTransform);
		crateInstanceTransform.localScale = Vector3.one;
		crateInstanceTransform.localPosition = Vector3.zero;
		crateInstanceTransform.localEulerAngles = Vector3.zero;
		myCanvasGroup.alpha = 0f;
		crateInstanceTransform.localScale = Vector3.zero;

		crateInstanceTransform.gameObject.SetActive(true);
		// Chain of a 1 s fade, then a 1 s bounce, then the button listener, so taps in roughly the
		// first 2 s do nothing.
		myCanvasGroup.DOFade(1f, 1f).SetEase(Ease.InOutExpo).OnComplete(() =>
		{
			crateInstanceTransform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBounce).OnComplete(() =>
			{
				button.onClick.AddListener(() => startOpenCrate(crateAnimator, onComplete));
			});
		});
	}

	public void Close()
	{
		// Alpha is left at 0 after the fade; ShowForCrate sets it again on the next use.
		myCanvasGroup.DOFade(0f, 0.5f).SetEase(Ease.InOutExpo).OnComplete(hide);
	}

	void startOpenCrate(Animator animator, Action onComplete)
	{
		// One tap opens the crate; further taps while it opens do nothing.
		button.onClick.RemoveAllListeners();
		crateInstanceRepresentation.PlayOpenAnimation();
		// The half-second delay lets PlayOpenAnimation take effect before the clip info is read.
		DOVirtual.DelayedCall(0.5f, () =>
		{
			// Length is the number of clips playing on layer 0, plus one, used as seconds; one
			// clip gives a 2 s wait.
			int openWaitSeconds = animator.GetCurrentAnimatorClipInfo(0).Length + 1;
			DOVirtual.DelayedCall(openWaitSeconds, () =>
			{
				LootCrateInstance crateInstance = crateInstanceRepresentation.InstanceToRepresent;
				// The bundle is taken from the instance before it is removed from the manager.
				RewardBundle rewardBundle = crateInstance.Open();
				crateManager.RemoveCrate(crateInstanceRepresentation.InstanceToRepresent);

				var rewardRedeemer = RewardRedeemerController.Instance;
				// Sets the shared analytics item type before the redemption starts.
				GameAnalyticsHelper.ItemType = "crate_reward";
				rewardRedeemer.RedeemBundle(rewardBundle, (redeemedBundle) =>
				{
					Close();
					if (onComplete != null)
					{
						onComplete();
					}
				});
			});
		});
	}


	void clear()
	{
		foreach (Transform child in targetTransform)
		{
			Destroy(child.gameObject);
		}
	}
}

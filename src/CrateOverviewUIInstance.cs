/*
 * Drives one card in the crate overview list for a single LootCrateInstance. Setup stores the
 * instance, spawns its crate representation and wires the open and crowbar buttons.
 * updateElementVisiblities is the central state switch: it resets every control, configures the
 * card for unlocked, unlocking or locked, reschedules the crate notification and starts the timer
 * while unlocking. When the timer reaches zero it calls that switch again, which turns the card
 * into its unlocked state. A tap on an unlocked card hands its representation to CrateOpenWindow
 * and destroys the card.
 */
using System;
using System.Linq;
using BitStrap;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using ZENRIVAN.Games.RA.Game.CrateSystem;
using RA.Global;
using UnityEngine.Analytics;

public class CrateOverviewUIInstance : MonoBehaviour
{
	[SerializeField] Text boostButtonText;
	LootCrateInstanceRepresentation crateInstanceRepresentation;
	[SerializeField] Button crowbarUnlockButton;
	Color initialTimeTextColor;
	LootCrateInstance instance;
	[SerializeField] Button lootButton;
	CrateOverviewUIList myList;
	[SerializeField] GameObject[] objectsToDeactivateOnComplete;
	[SerializeField] Button openButton;
	[SerializeField] Text remainingTimeText;
	[SerializeField] Button timeBoostButton;

	public void Setup(LootCrateInstance instance)
	{
		this.instance = instance;
		// Captured once here, so the green flash in reduceTime can restore the original color.
		initialTimeTextColor = remainingTimeText.color;
		setupCrateRepresentation();
		registerButtonEvents();
		// Used by openCrate's callback to rebuild the list after the crate has been opened.
		myList = GetComponentInParent<CrateOverviewUIList>();
	}

	void registerButtonEvents()
	{
		openButton.onClick.AddListener(openButtonClick);
		crowbarUnlockButton.onClick.AddListener(crowbarUnlockClick);
	}

	void crowbarUnlockClick()
	{
		// Requires a positive balance. One crowbar is deducted and logged as an analytics sink
		// before the unlock is forced.
		if  (GameBalance.Instance.CrowbarBalance.Amount <= 0f) return;

		GameAnalyticsHelper.Resource(GameAnalyticsSDK.GAResourceFlowType.Sink, "crowbars", 1f, "opencrate", "opencrate");
		GameBalance.Instance.CrowbarBalance.AddAmount(-1f);

		instance.ForceUnlock();
		updateElementVisiblities();
	}

	void openButtonClick()
	{
		// After StartUnlock the state switch takes the unlocking branch, which starts the timer.
		instance.StartUnlock();
		updateElementVisiblities();
	}

	static void updateNotifications()
	{
		// Finds the shortest remaining time among unlocking, unopened crates across the whole
		// manager. DefaultIfEmpty keeps Min from throwing on an empty set, and 0 then means there
		// is nothing to schedule. For example, crates at 120.7 s and 30.2 s schedule the
		// notification at 30 s after the cast.
		double firstCrateToBeReady = LootCrateManager.FindInstance().LootCrates
			.Where(l => l.IsUnlocking
			            && !l.WasOpened
			            && l.RemainingSeconds > 0d)
			.Select(l => l.RemainingSeconds).DefaultIfEmpty(0d).Min(l => l);
		if (firstCrateToBeReady > 0d)
		{
			// Schedule and Cancel use the same id, so each card recomputes and replaces the same
			// single notification.
			GameObjectSingleton<NotificationsManager>.Instance.Schedule((int)firstCrateToBeReady,Loca.Get("notifications/crate_ready_title"),Loca.Get("notifications/crate_ready_text"),100);
		}
		else
		{
			GameObjectSingleton<NotificationsManager>.Instance.Cancel(100);
		}
	}

	void setupCrateRepresentation()
	{
		// Uses the crate type's override UI instance when one is set, otherwise the serialized
		// default prefab, spawned under crateRepresentationTarget.
		Create.Prefab(instance.CrateType.CrateUIInstanceOverride == null
												? crateRepresetationPrefab
												: instance.CrateType.CrateUIInstanceOverride.gameObject,
												crateRepresentationTarget);

		// Passing true also finds the representation while it is inactive.
		crateInstanceRepresentation = GetComponentInChildren<LootCrateInstanceRepresentation>(true);
		crateInstanceRepresentation.Setup(instance);
		updateElementVisiblities();
	}

	void OnEnable()
	{
		// Coroutines stop when the object is disabled, so re-enabling restarts the timer. The
		// instance is null before Setup.
		if (instance != null && instance.IsUnlocking)
		{
			restartTimer();
		}
	}

	void restartTimer()
	{
		// Stops any running timer first, so two loops never update the same text.
		StopAllCoroutines();
		StartCoroutine(timerRoutine());
	}

	System.Collections.IEnumerator timerRoutine()
	{
		// Real-time waits ignore Time.timeScale; the wait object is created once and reused.
		var secondWait = new WaitForSecondsRealtime(0.5f);
		while (instance.RemainingSeconds > 0d)
		{
			updateRemainingTime();
			yield return secondWait;
		}
		// Once the time has run out, the state is checked again to switch the card's layout.
		updateElementVisiblities();

	}

	void updateRemainingTime()
	{
		TimeSpan timeLeft = TimeSpan.FromSeconds(instance.RemainingSeconds);
		string remainingTime;
		// For example, 3725 s shows "01:02:05", and 90061 s shows "001:01:01:01" with days
		// included.
		if (timeLeft.Days == 0)
			 remainingTime = string.Format("{0:d2}:{1:d2}:{2:d2}", timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
		else
		     remainingTime = string.Format("{0:d3}:{1:d2}:{2:d2}:{3:d2}", timeLeft.Days, timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
		remainingTimeText.text = remainingTime;
	}

	[SerializeField] GameObject crateRepresetationPrefab;
	[SerializeField] Transform crateRepresentationTarget;

	void updateElementVisiblities()
	{
		// Everything is reset first so each branch enables only its own controls, and the loot
		// button keeps a single action.
		crowbarUnlockButton.gameObject.SetActive(false);
		openButton.gameObject.SetActive(false);
		remainingTimeText.gameObject.SetActive(true);
		lootButton.onClick.RemoveAllListeners();
		if (instance.IsUnlocked)
		{
			remainingTimeText.gameObject.SetActive(false);
			foreach (GameObject toDeactivateOnComplete in objectsToDeactivateOnComplete)
			{
				// The objects are destroyed rather than hidden, so they do not come back for this
				// card.
				Destroy(toDeactivateOnComplete);
			}
			crateInstanceRepresentation.PlayWaitingForOpenAnimation();
			lootButton.onClick.AddListener(openCrate);
		}
		else if (instance.IsUnlocking)
		{
			crowbarUnlockButton.gameObject.SetActive(instance.CrateType.CrowbarOpenable);
			lootButton.onClick.AddListener(reduceTime);
		}
		else if (instance.IsLocked)
		{
			crowbarUnlockButton.gameObject.SetActive(instance.CrateType.CrowbarOpenable);
			openButton.gameObject.SetActive(true);
			updateRemainingTime();
		}
		updateNotifications();

		// The timer restarts only in the unlocking state.
		if (instance.IsUnlocked) return;
		if (!instance.IsUnlocking) return;

		restartTimer();
	}

	void reduceTime()
	{
		// Each loot tap while unlocking removes one second. DOKill stops the previous pulse and
		// tint, so rapid taps restart the 0.1 s effect instead of stacking it.
		instance.ReduceRemainingTime(1d);

		remainingTimeText.DOKill();
		remainingTimeText.transform.DOKill();
		remainingTimeText.transform.DOScale(Vector3.one * 0.9f, 0.1f).SetEase(Ease.InOutBack)
				.OnComplete(() => remainingTimeText.transform.localScale = Vector3.one);
		remainingTimeText.DOBlendableColor(Color.Lerp(Color.green, initialTimeTextColor, 0.3f), 0.1f).SetEase(Ease.InOutExpo)
				.OnComplete(() => remainingTimeText.color = initialTimeTextColor);
	}

	void openCrate()
	{
		// ShowForCrate reparents the representation right away, so it is no longer a child when
		// this card is destroyed below. When the window completes, the list is rebuilt.
		CrateOpenWindow.Instance.ShowForCrate(crateInstanceRepresentation, () =>
		{
			if (myList != null)
			{
				myList.Rebuild();
			}
		});

		ScrollRect rect = gameObject.GetComponentInParent<ScrollRect>();
		Destroy(gameObject);
		// Refreshes canvas layout when the card sits inside a scroll view.
		if(rect != null)
			Canvas.ForceUpdateCanvases();
	}
}

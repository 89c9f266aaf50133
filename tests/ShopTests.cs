/*
 * Checks opening and closing the shop, scrolling to a category, and what purchases pay. It also
 * checks the first-purchase double reward with its badge, and that a bought skin's button stops
 * opening the shop. Each test rebuilds the shop scene and reads scrap and parts before and after a
 * purchase attempt. A purchase pays only if the store was told to approve it first.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using ZENRIVAN.SaveX;

/// <summary>Job 23: the shop, purchases (the store answers unpaid unless a test approves one) and skins.</summary>
public class ShopTests : Part2Scene
{
	/// <summary>
	/// A unique skin id per test, so a skin unlocked by an earlier test doesn't count.
	/// </summary>
	readonly string skin = "skin-" + Guid.NewGuid();
	InAppRewarder store;
	ShopUI shop;
	GameObject loading;

	/// <summary>A fresh install: no purchase made yet; the shop under the Canvas, its store and the first-purchase badge.</summary>
	void ShopScene()
	{
		// Clears the first-purchase flag, so the first approved purchase in the test pays double.
		SaveFactory.CryptedSaveFile.SetInt("first_purchase_done", 0);
		store = With(New<InAppRewarder>("Store"), "products", new[] { new InAppRewarder.InAppProduct
			{ productId = "pack", amount = new GameBalance.GameEconomyAmount { Parts = 10, Scrap = 100 }, skinId = skin } });
		loading = new GameObject("Loading");
		shop = With(Child(new GameObject("Canvas"), "Shop", typeof(ShopUI)).GetComponent<ShopUI>(), "loading", loading, "rewarder", store,
			"scrollRect", New<ScrollRect>("Scroll"),
			"categoryPositions", new[] { new ShopCategoryScrollPosition { category = "skins", scrollPosition = 0.3f } });
		Make("First purchase bonus", typeof(BonusFirstPurchaseRepresentation));
	}

	static Button SkinButton(string id)
	{
		GameObject button = Off("Skin " + id, typeof(Button), typeof(SkinUIInstance), typeof(LockedSkinButton));
		With(button.GetComponent<SkinUIInstance>(), "skinId", id);
		button.SetActive(true);
		return button.GetComponent<Button>();
	}

	void TryToBuy()
	{
		// Loading must be visible right after Buy. The following frame lets the store's answer
		// arrive.
		shop.ShowLoading();
		store.Buy("pack");
		Assert.True(loading.activeSelf);
		Host.Frame();
	}

	float Scroll => GameObject.Find("Scroll").GetComponent<ScrollRect>().verticalNormalizedPosition;

	[Fact]
	public void ShopOpensAtACategoryAndAnUnpaidPurchaseOnlyShowsLoadingUntilItFails()
	{
		ShopScene();
		Button locked = SkinButton("locked-" + Guid.NewGuid());
		Host.Frame();
		Host.Frame();
		Assert.False(shop.gameObject.activeSelf);
		Assert.False(loading.activeSelf);

		// Clicking a locked skin opens the shop: after 0.6 s it is at full scale with the scroll
		// at 1. Opening at "skins" then moves the scroll to that category's 0.3.
		locked.onClick.Invoke();
		Host.RunFor(0.6f);
		Assert.True(shop.gameObject.activeSelf);
		Near(Vector3.one, shop.transform.localScale);
		Assert.Equal(1f, Scroll);
		shop.OpenShopAtCategory("skins");
		Host.RunFor(0.6f);
		Assert.Equal(0.3f, Scroll);

		float scrap = Scrap, parts = Parts;
		// An unapproved purchase hides loading, pays nothing, and leaves the first purchase and
		// its badge pending.
		TryToBuy();
		Assert.False(loading.activeSelf);
		Assert.Equal(scrap, Scrap);
		Assert.Equal(parts, Parts);
		Assert.True(InAppRewarder.CheckIfFirstPurchase());
		Assert.NotNull(GameObject.Find("First purchase bonus"));

		shop.CloseShop();
		Host.RunFor(0.6f);
		Assert.False(shop.gameObject.activeSelf);
	}

	[Fact]
	public void AnApprovedPurchasePaysDoubleTheFirstTimeUnlocksItsSkinAndEndsTheBonusBadge()
	{
		ShopScene();
		Button bought = SkinButton(skin);
		Host.Frame();
		float scrap = Scrap, parts = Parts;
		// The first approved pack of 100 scrap and 10 parts pays double: 200 and 20. The badge is
		// gone a frame later, and clicking the now-owned skin closes the shop instead of opening
		// it.
		StandInStore.ApproveNextPurchaseForTest("pack");
		TryToBuy();
		Assert.False(loading.activeSelf);
		Assert.Equal(scrap + 200, Scrap);
		Assert.Equal(parts + 20, Parts);
		Host.Frame();
		Assert.Null(GameObject.Find("First purchase bonus"));
		bought.onClick.Invoke();
		Host.Frame();
		Assert.False(shop.gameObject.activeSelf);

		// A second approved purchase pays the plain 100 scrap. The unapproved attempt after it
		// pays nothing.
		StandInStore.ApproveNextPurchaseForTest("pack");
		TryToBuy();
		Assert.Equal(scrap + 300, Scrap);
		TryToBuy();
		Assert.Equal(scrap + 300, Scrap);

		// A badge created after the first purchase destroys itself on its first frame.
		GameObject laterBadge = Make("Later bonus", typeof(BonusFirstPurchaseRepresentation));
		Host.Frame();
		Assert.True(laterBadge == null);
	}
}

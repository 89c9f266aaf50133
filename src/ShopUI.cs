/*
 * Runs the shop window: scale-in and scale-out animations, scrolling to the top or to a chosen
 * category, and a loading indicator hidden when the rewarder reports a purchase or a failure.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopUI : MonoBehaviour
{
    [SerializeField] ShopCategoryScrollPosition[] categoryPositions;

    [SerializeField] ScrollRect scrollRect;

    [SerializeField] GameObject loading;

    [SerializeField]
    InAppRewarder rewarder;

    // Use this for initialization
    void Start()
    {
        // A zero duration makes the initial close instant, so the shop starts hidden and inactive.
        closeShop(true);
        HideLoading();
        rewarder.PurchasedInApp += OnPurchasedInApp;
        rewarder.PurchaseInAppFailed += OnPurchaseFailed;
    }

    void OnPurchaseFailed(PurchaseFailureReason purchaseFailureReason)
    {
        Debug.Log(purchaseFailureReason);
        HideLoading();
    }

    void OnDestroy()
    {
        // The null check covers a rewarder that was never assigned or is already destroyed.
        if (rewarder == null)
        {
            return;
        }

        rewarder.PurchasedInApp -= OnPurchasedInApp;
        rewarder.PurchaseInAppFailed -= OnPurchaseFailed;
    }

    void OnPurchasedInApp()
    {
        HideLoading();
    }

    public void ShowLoading()
    {
        loading.SetActive(true);
    }

    public void HideLoading()
    {
        loading.SetActive(false);
    }

    public void OpenShop()
    {
        gameObject.SetActive(true);
        // The scroll reset waits until scaling finishes; a normalized vertical position of 1 is
        // the top of the content.
        gameObject.transform.DOScale(1f, .5f).SetEase(Ease.InOutExpo).OnComplete(() => { scrollRect.verticalNormalizedPosition = 1f; });
    }

    public void CloseShop()
    {
        closeShop();
    }

    void closeShop(bool immediate = false)
    {
        gameObject.transform.DOScale(0f, immediate ? 0f : .5f).SetEase(Ease.InOutExpo).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    public void OpenShopAtCategory(string category)
    {
        gameObject.SetActive(true);
        gameObject.transform.DOScale(1, .5f).SetEase(Ease.InOutExpo).OnComplete(delegate ()
        {
            // First throws InvalidOperationException inside the tween callback if no
            // categoryPositions entry matches the category.
            scrollRect.verticalNormalizedPosition = categoryPositions.Where(t => t.category == category).First().scrollPosition;
        });

    }
}

using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using ZENRIVAN.SaveX;

/// <summary>
/// Buys the shop's products in the store and hands out what a bought product holds. The first
/// purchase gives its reward twice; it is recorded in the crypted save file.
/// </summary>
public class InAppRewarder : MonoBehaviour
{
    [Serializable]
    public class InAppProduct
    {
        public string productId;
        public GameBalance.GameEconomyAmount amount;
        public string skinId;
    }

    private const string firstPurchaseKey = "first_purchase_done";

    [SerializeField]
    private InAppProduct[] products;

    public event Action PurchasedInApp;

    public event Action<PurchaseFailureReason> PurchaseInAppFailed;

    public static bool CheckIfFirstPurchase()
    {
        return SaveFactory.CryptedSaveFile.GetInt(firstPurchaseKey, 0) == 0;
    }

    /// <summary>
    /// The shop's buy buttons. The store answers later with the purchase or its failure.
    /// </summary>
    public void Buy(string productId)
    {
        StandInStore.InitiatePurchase(productId, onPurchased, (id, reason) =>
        {
            if (PurchaseInAppFailed != null)
            {
                PurchaseInAppFailed(reason);
            }
        });
    }

    private void onPurchased(string productId)
    {
        var product = products.First(p => p.productId == productId);
        var factor = CheckIfFirstPurchase() ? 2 : 1;
        GameBalance.Instance.PartsBalance.AddAmount(product.amount.Parts * factor);
        GameBalance.Instance.ScrapBalance.AddAmount(product.amount.Scrap * factor);
        SaveFactory.SaveFile.Save();
        if (!string.IsNullOrEmpty(product.skinId))
        {
            UnlockedSkins.Instance.Unlock(product.skinId);
        }

        SaveFactory.CryptedSaveFile.SetInt(firstPurchaseKey, 1);
        SaveFactory.CryptedSaveFile.Save();
        if (PurchasedInApp != null)
        {
            PurchasedInApp();
        }
    }
}

// Stand-in for UnityEngine.Purchasing (Unity IAP): the device's store. There is no store and no payment here:
// StandInStore.InitiatePurchase answers unpaid, on the next frame, through the failure callback with
// PurchaseFailureReason.PaymentDeclined.
// Tests only: StandInStore.ApproveNextPurchaseForTest(productId) lets the next purchase of that product
// succeed once. Nothing else can make a purchase succeed.
using System;

namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}

	public static class StandInStore
	{
		static string approvedProductId;

		static StandInStore() { Host.Resetting += () => approvedProductId = null; }

		public static void InitiatePurchase(string productId, Action<string> onPurchased, Action<string, PurchaseFailureReason> onFailed)
		{
			bool approved = productId == approvedProductId;
			if (approved) approvedProductId = null;
			StandInRunner.NextFrame(() =>
			{
				if (approved) onPurchased(productId);
				else onFailed(productId, PurchaseFailureReason.PaymentDeclined);
			});
		}

		public static void ApproveNextPurchaseForTest(string productId) { approvedProductId = productId; }
	}
}

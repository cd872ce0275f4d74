// Stand-in for Unity IAP: UnityEngine.Purchasing.PurchasingManager, the store controller that UnityPurchasing.Initialize
// hands to the game. There is no store on this machine, so no purchase is ever paid: InitiatePurchase leaves the
// purchase pending and the store answers at the next frame with OnPurchaseFailed (PurchasingUnavailable). Only a test
// may complete the latest pending purchase, by calling CompletePendingPurchase before that frame. Restoring finds
// nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class PurchasingManager : IStoreController, IExtensionProvider, IAppleExtensions
	{
		static PendingPurchase s_Pending;

		readonly IStoreListener m_Listener;

		readonly ProductCollection m_Products = new ProductCollection();

		internal PurchasingManager(IStoreListener listener, IEnumerable<ProductDefinition> products)
		{
			m_Listener = listener;
			foreach (ProductDefinition definition in products) m_Products.Add(definition);
		}

		public ProductCollection products { get { return m_Products; } }

		public void InitiatePurchase(Product product, string payload)
		{
			PendingPurchase pending = new PendingPurchase { store = this, product = product, payload = payload };
			s_Pending = pending;
			PlayerLoop.Later(() =>
			{
				if (pending.answered) return;
				pending.answered = true;
				if (s_Pending == pending) s_Pending = null;
				m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
			});
		}

		public void FetchAdditionalProducts(HashSet<ProductDefinition> products, Action successCallback, Action<InitializationFailureReason> failCallback)
		{
			foreach (ProductDefinition definition in products) m_Products.Add(definition);
			if (successCallback != null) PlayerLoop.Later(successCallback);
		}

		public T GetExtension<T>()
		{
			if (this is T) return (T)(object)this;
			return default(T);
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			if (callback != null) PlayerLoop.Later(() => callback(false));
		}

		// Test hook, the only way a purchase is paid here: completes the purchase that InitiatePurchase left pending, before
		// the store's failure answer at the next frame. The product gets a Google Play receipt that CrossPlatformValidator
		// accepts, and the game is asked to process the purchase. Returns false when no purchase is pending.
		public static bool CompletePendingPurchase()
		{
			PendingPurchase pending = s_Pending;
			if (pending == null || pending.answered) return false;
			pending.answered = true;
			s_Pending = null;
			pending.product.receipt = Security.CrossPlatformValidator.Issue(pending.product, pending.payload);
			pending.store.m_Listener.ProcessPurchase(new PurchaseEventArgs(pending.product));
			return true;
		}

		sealed class PendingPurchase
		{
			internal PurchasingManager store;

			internal Product product;

			internal string payload;

			internal bool answered;
		}
	}
}

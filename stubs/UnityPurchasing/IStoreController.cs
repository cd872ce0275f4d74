// Stand-in for Unity IAP: UnityEngine.Purchasing.IStoreController, the store's products and purchases.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase(Product product, string payload);

		void FetchAdditionalProducts(HashSet<ProductDefinition> products, Action successCallback, Action<InitializationFailureReason> failCallback);
	}
}

// Stand-in for Unity IAP: UnityEngine.Purchasing.Security.CrossPlatformValidator, which checks a purchase receipt on
// the device. The only genuine receipts here are those that this machine's store issued for a purchase a test
// completed (PurchasingManager.CompletePendingPurchase); Validate refuses every other receipt with an
// IAPSecurityException, as it refuses a forged one, and a receipt issued for another app.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing.Security
{
	public class CrossPlatformValidator
	{
		static readonly Dictionary<string, GooglePlayReceipt> s_Issued = new Dictionary<string, GooglePlayReceipt>();

		readonly string m_AppBundleId;

		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
			m_AppBundleId = appBundleId;
		}

		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			GooglePlayReceipt receipt;
			if (unityIAPReceipt == null || !s_Issued.TryGetValue(unityIAPReceipt, out receipt))
				throw new IAPSecurityException("The receipt was not issued by the store");
			if (receipt.packageName != m_AppBundleId)
				throw new IAPSecurityException("The receipt was issued for another app");
			return new IPurchaseReceipt[] { receipt };
		}

		// Writes the receipt of a purchase as Unity IAP writes a Google Play one, and remembers it as genuine.
		internal static string Issue(Product product, string payload)
		{
			string token = Guid.NewGuid().ToString("N");
			long time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			Dictionary<string, object> purchase = new Dictionary<string, object>
			{
				{ "orderId", "GPA." + token },
				{ "packageName", Application.identifier },
				{ "productId", product.definition.id },
				{ "purchaseTime", time },
				{ "purchaseState", 0 },
				{ "developerPayload", payload ?? string.Empty },
				{ "purchaseToken", token },
				{ "autoRenewing", product.definition.type == ProductType.Subscription }
			};
			Dictionary<string, object> data = new Dictionary<string, object>
			{
				{ "json", MiniJSON.Json.Serialize(purchase) },
				{ "signature", string.Empty }
			};
			string receipt = MiniJSON.Json.Serialize(new Dictionary<string, object>
			{
				{ "Store", "GooglePlay" },
				{ "TransactionID", token },
				{ "Payload", MiniJSON.Json.Serialize(data) }
			});
			s_Issued[receipt] = new GooglePlayReceipt(product.definition.id, "GPA." + token, Application.identifier, token, DateTimeOffset.FromUnixTimeMilliseconds(time).UtcDateTime);
			return receipt;
		}
	}
}

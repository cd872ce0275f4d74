// Stand-in for Unity IAP: UnityEngine.Purchasing.Security.CrossPlatformValidator, which checks a purchase receipt on
// the device. The only genuine receipts here are those that this machine's store issued for a purchase a test
// completed (PurchasingManager.CompletePendingPurchase); Validate refuses every other receipt with an
// IAPSecurityException, as it refuses a forged one, and a receipt issued for another app. Like Google Play, the store
// signs each purchase's data with its own key; a game server checks the signature with the public half.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine.Purchasing.Security
{
	public class CrossPlatformValidator
	{
		static readonly Dictionary<string, GooglePlayReceipt> s_Issued = new Dictionary<string, GooglePlayReceipt>();

		// The key this machine's store signs purchases with (PKCS#8, base64); only the store holds it.
		const string StoreSigningKey = "MIIEvAIBADANBgkqhkiG9w0BAQEFAASCBKYwggSiAgEAAoIBAQC2T2mjf+QF5BJ1vFncd7T7VCdQ3XvFvl7tFFOBbBxXo/Ha8/oJOCC2EYvi+LBa2ODKuq7F1ltgMAQnuDW4AmDTW2727fZTx8KbyF7JeZmuhS2gpmWeqZwmfEjg/IHTBMWPOXJ+RMwZHl+Wjl0H5a8o8/fZxEkbDxA6bwz8h07evqUzPpTwONcDa5B+3JmFOQxm2kGBiYkfC6UP+jpJCp6W0w3XgjUJvYvOj9+wv+0d547iNWzdD/uX5HX6jWGDoeQLB+dZbpT73152KMmxkgzNkMXVw9J2weipnHGNOAzumwnkw6AKbqhn4cmyJn21J82pZdnZOIzclLSIe7LorfdBAgMBAAECggEAC4xMzwnNih8v/8I0pPwpYoqQy2GdzGEdk5uBs9IcmrAsitrnRmJsrziKtlyPYZz/fDss0YsdXzxOmKxL+gIFW4E2rn1U6NCsZjOTTkrQ4WOkblrFin8IgGct/9Mu1aZY1BSZyOxkGBE699PzvTzSbN/4HeF9/TDlxvXJPYCRDkqrMSxnH43zekSGfU0ea+gD8VVj2AitJ6OUR4qIP8E/6lP6d4iSQ9M+RRGc7Y9yy25vJXHezktzSZp/FGAX4tLTQh1EdI9XSluM5P5O/LQ0tFRY+qUTn4OfEJiyYuttjTPnIY/m5Mc8VjLxforIPk3T04Ur/uEakd6/TSohtbSYMwKBgQDmHaygcWSawUPd+fQjjuxyGLAUYDxySV6cd6ZFyeLNPgSqcuwa0i7ZLKhVly5Ix5JUWEOs5Nfikr8puShaFmtxU+ffppOrc2IqFhby72xhRQDAsmmBDdymuA9hh/m1qxYh0/BmwOJGJQpuWzBYNjDVbgn2aCA1ZQSvhCKg5INXgwKBgQDK0STu9EOPxgGKSSO0ColEpXDOLeRySVl915EylZJcx0DByVk7B805At1+eJZpX0Eh9A3w7GG2Rl9QzVUBB9lnyRGaDWIVigQS/4d1WQXqvx3WDJ/6wVem54UlQfqYRYtvXCyrP/tgzCUeraewGbu3vLTcefNYJzV4CdDXqg026wKBgEqXu+mWWEJB+7ns2FLedY7Wqd0xBOcXGXAm6OMeekKFpAWMkzRuhXkonLiB9SLqbmig4+8bj0+GuijQOGBbfCCUTkmVObEOCfgSiQXezocJUyEjtEd9MtVoPLQk27Ej8Fyu0vK7+505TJRRQu6VQmcs8FXLkwU75bTvZDo7WMf5AoGANx0ITUrhRSOIbZyccCNg09+lPNHpv0jBYdn/YeCVSlL2/PILJmhjUze9Gs4ICZBR8bkRRMPndZG/+wQhMkuAv5w7BULXwYSkwMjhdXkAi57tq6n4mzqI6BkH7Gz2fQSA9Hz2wn57f/1ZpPGJnOgRQ8eq2jLldrII7Jq2PrS+LIsCgYB6Pv3l+hXDf0Pdca2xAgDhi2RGhbDD69+Kb/g0uftaw8NBAGbAD9sXyajAxuX+q5FekcYhbW6qgOrYuOoGsW2RZYxpEtgL6RVLmRsV+L2kg/Blgtr+R/0oo+nMYS37S8UOJ15oND85SLzGRIX8Xh9yX9MTV5HBUHB6QXU+Ec6+Vw==";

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
			string json = MiniJSON.Json.Serialize(purchase);
			Dictionary<string, object> data = new Dictionary<string, object>
			{
				{ "json", json },
				{ "signature", Sign(json) }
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

		// The purchase data's signature as Google Play writes it: SHA1withRSA, base64.
		static string Sign(string json)
		{
			using (RSA rsa = RSA.Create())
			{
				rsa.ImportPkcs8PrivateKey(Convert.FromBase64String(StoreSigningKey), out _);
				return Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(json), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
			}
		}
	}
}

// Stand-in for Unity IAP: UnityEngine.Purchasing.Security.GooglePlayReceipt, a validated Google Play purchase.
using System;

namespace UnityEngine.Purchasing.Security
{
	public class GooglePlayReceipt : IPurchaseReceipt
	{
		/// <summary>
		/// Ignores transactionID and purchaseToken in this stub; Unity's class keeps both as
		/// properties.
		/// </summary>
		public GooglePlayReceipt(string productID, string transactionID, string packageName, string purchaseToken, DateTime purchaseTime)
		{
			this.productID = productID;
			this.packageName = packageName;
			purchaseDate = purchaseTime;
		}

		public string productID { get; private set; }

		public string packageName { get; private set; }

		public DateTime purchaseDate { get; private set; }
	}
}

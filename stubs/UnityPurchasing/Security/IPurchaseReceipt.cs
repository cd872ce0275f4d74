// Stand-in for Unity IAP: UnityEngine.Purchasing.Security.IPurchaseReceipt, a purchase that a validated receipt proves.
using System;

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
		string productID { get; }

		DateTime purchaseDate { get; }
	}
}

// Stand-in for Unity IAP: UnityEngine.Purchasing.InitializationFailureReason, why the store could not be set up.
namespace UnityEngine.Purchasing
{
	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}
}

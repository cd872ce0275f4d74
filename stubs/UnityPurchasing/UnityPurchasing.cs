// Stand-in for Unity IAP: UnityEngine.Purchasing.UnityPurchasing, which sets the store up. The store here knows the
// configured products (with no price) and answers OnInitialized at the next frame; it takes no payment
// (see PurchasingManager).
namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			PurchasingManager manager = new PurchasingManager(listener, builder.m_Products);
			PlayerLoop.Later(() => listener.OnInitialized(manager, manager));
		}
	}
}

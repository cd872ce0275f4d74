// Stand-in for Unity IAP: UnityEngine.Purchasing.IStoreListener, the game's side of the store, which the store answers.
namespace UnityEngine.Purchasing
{
	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		void OnPurchaseFailed(Product i, PurchaseFailureReason p);

		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}
}

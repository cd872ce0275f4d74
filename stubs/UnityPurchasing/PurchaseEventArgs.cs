// Stand-in for Unity IAP: UnityEngine.Purchasing.PurchaseEventArgs, a purchase the store asks the game to process.
namespace UnityEngine.Purchasing
{
	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}
}

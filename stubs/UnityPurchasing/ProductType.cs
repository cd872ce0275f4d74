// Stand-in for Unity IAP: UnityEngine.Purchasing.ProductType, how a product is bought.
namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}
}

// Stand-in for Unity IAP: UnityEngine.Purchasing.ProductMetadata, what the store tells of a product. There is no store
// here to give a price, title or currency, so they are empty.
namespace UnityEngine.Purchasing
{
	public class ProductMetadata
	{
		internal ProductMetadata()
		{
			localizedPriceString = string.Empty;
			localizedTitle = string.Empty;
			isoCurrencyCode = string.Empty;
		}

		public string localizedPriceString { get; private set; }

		public string localizedTitle { get; private set; }

		public string isoCurrencyCode { get; private set; }
	}
}

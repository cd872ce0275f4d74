// Stand-in for Unity IAP: UnityEngine.Purchasing.Product, a product of the store and its receipt once bought.
namespace UnityEngine.Purchasing
{
	public class Product
	{
		internal Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
			availableToPurchase = true;
		}

		public ProductDefinition definition { get; private set; }

		public ProductMetadata metadata { get; private set; }

		public bool availableToPurchase { get; private set; }

		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

		public string receipt { get; internal set; }
	}
}

// Stand-in for Unity IAP: UnityEngine.Purchasing.ProductDefinition, a product's id and type. Two definitions with the
// same id are the same product.
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.type = type;
		}

		public string id { get; private set; }

		public ProductType type { get; private set; }

		public override bool Equals(object obj)
		{
			ProductDefinition other = obj as ProductDefinition;
			return other != null && id == other.id;
		}

		public override int GetHashCode() { return id == null ? 0 : id.GetHashCode(); }
	}
}

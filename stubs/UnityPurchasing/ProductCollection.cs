// Stand-in for Unity IAP: UnityEngine.Purchasing.ProductCollection, the products the store knows.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public class ProductCollection
	{
		readonly List<Product> m_Products = new List<Product>();

		public Product[] all { get { return m_Products.ToArray(); } }

		public Product WithID(string id) { return m_Products.FirstOrDefault(p => p.definition.id == id); }

		internal void Add(ProductDefinition definition)
		{
			if (WithID(definition.id) == null)
				m_Products.Add(new Product(definition, new ProductMetadata()));
		}
	}
}

// Stand-in for Unity IAP: UnityEngine.Purchasing.ConfigurationBuilder, the products and store settings that
// UnityPurchasing.Initialize sets the store up with.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ConfigurationBuilder
	{
		readonly List<IPurchasingModule> m_Modules;

		internal readonly HashSet<ProductDefinition> m_Products = new HashSet<ProductDefinition>();

		ConfigurationBuilder(List<IPurchasingModule> modules)
		{
			m_Modules = modules;
		}

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			List<IPurchasingModule> modules = new List<IPurchasingModule> { first };
			modules.AddRange(rest);
			return new ConfigurationBuilder(modules);
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			m_Products.Add(new ProductDefinition(id, id, type));
			return this;
		}

		// The settings of a store, from the first module that has them.
		public T Configure<T>()
		{
			foreach (IPurchasingModule module in m_Modules)
				if (module is T) return (T)module;
			throw new System.ArgumentException("No module configures " + typeof(T).Name);
		}
	}
}

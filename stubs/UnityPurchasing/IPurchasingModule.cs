// Stand-in for Unity IAP: UnityEngine.Purchasing.IPurchasingModule, a module that brings stores to the configuration.
namespace UnityEngine.Purchasing
{
	public interface IPurchasingModule
	{
	}
}

// Stand-in for Unity IAP: UnityEngine.Purchasing.IGooglePlayConfiguration, the settings of the Google Play store.
namespace UnityEngine.Purchasing
{
	public interface IGooglePlayConfiguration
	{
		void SetPublicKey(string key);
	}
}

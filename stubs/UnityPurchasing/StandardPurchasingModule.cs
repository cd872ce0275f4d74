// Stand-in for Unity IAP: UnityEngine.Purchasing.StandardPurchasingModule, the module of the platform's store. It takes
// the Google Play settings; there is no store on this machine behind it to use them.
namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule : IPurchasingModule, IGooglePlayConfiguration
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		StandardPurchasingModule() { }

		public static StandardPurchasingModule Instance() { return instance; }

		public void SetPublicKey(string key) { }
	}
}

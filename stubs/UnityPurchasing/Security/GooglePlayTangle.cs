// Stand-in for Unity IAP: UnityEngine.Purchasing.Security.GooglePlayTangle, the app's Google Play public key that Unity
// generates into a project. There is no Google Play key for this machine's store, so it is empty.
namespace UnityEngine.Purchasing.Security
{
	public class GooglePlayTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}
}

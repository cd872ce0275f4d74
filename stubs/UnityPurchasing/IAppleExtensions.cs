// Stand-in for Unity IAP: UnityEngine.Purchasing.IAppleExtensions, the App Store's extension.
using System;

namespace UnityEngine.Purchasing
{
	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}
}

/*
 * Purchase states and a callback interface; an implementer must supply all six methods, three for
 * product fetching and three for transactions.
 */
using UnityEngine;

namespace StarChef
{
	public enum SCInappState
	{
		eSCInappStateViewed = 0,
		eSCINappStatePurchased,
	}
	
	public interface SCInappPurchaseManagerDelegate
	{
		void ProductsFetchStarted();
		void ProductsFetchCompleted();
		void ProductsFetchFailed();
		void TransactionSuccessful();
		void TransactionFailed();
		void TransactionRemoved();
	}
}

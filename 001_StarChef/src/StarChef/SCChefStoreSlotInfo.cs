#pragma warning disable 168
#pragma warning disable 219
using System.Security.Cryptography;
using Neuron;
using UnityEngine.Purchasing.Security;

namespace StarChef
{
	/*
	 * This class is used for storing the information about the slots which had been used
	 * to sell the chef and the client populates the data in this object from the 
	 * the server respnse after getting the userchefs from the server
	 */
	
	public class SCChefStoreSlotInfo
	{
		public string mMongoId;
		public int mSlotID;
		public int mItermID;
		public int mSaleCount;
		public int mSalePrice;
		public int mSaleTime;
		public SCChefStoreSlotStates mSaleStatus;
		public bool mIsSentToServer;
		public string mUserId;
		public int mCreditedCoins;
		public string mPurchasedUserId;
		public string mPurchasedUserName;
		public string mPurchasedFBId;
		
		/// <summary>
		/// New slots start in the empty state; all other fields keep their defaults until filled
		/// from the server's user chef data.
		/// </summary>
		public SCChefStoreSlotInfo()
		{
			mSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty;
		}
	}
}

/*
 * Holds one transaction's item ID, count and amount, and converts them to and from JSON
 * dictionaries under the keys itm_id, cnt and amt.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCTransactionInfo
	{
		protected int mItemID;
		protected int mCount;
		protected int mAmount;
		
		public SCTransactionInfo()
		{
			mItemID = 0;
			mCount = 0;
			mAmount = 0;
		}
		~SCTransactionInfo()
		{
		}
		
		public void SetItemID(int inID)
		{
			mItemID = inID;
		}
		
		public int GetItemID()
		{
		  return mItemID;
		}
		
		public void SetCount(int inCount)
		{
			mCount = inCount;
		}
		
		public int GetCount()
		{
		  return mCount;
		}
		
		public void SetAmount(int inAmount)
		{
		    mAmount = inAmount;
		}
		
		public int GetAmount()
		{
		  return mAmount;
		}

		/// <summary>
		/// Keys absent from the input keep their current values, and a null input changes nothing.
		/// </summary>
		public virtual void LoadFromJson(Dictionary<string,object> inJsonValue)
		{
			if(inJsonValue != null)
			{
				if(inJsonValue.ContainsKey("itm_id"))
				{
					mItemID = Convert.ToInt32(inJsonValue["itm_id"]);
				}

				if(inJsonValue.ContainsKey("cnt"))
				{
					mCount = Convert.ToInt32(inJsonValue["cnt"]);
				}

				if(inJsonValue.ContainsKey("amt"))
				{
					mAmount = Convert.ToInt32(inJsonValue["amt"]);
				}
			}
		}
		
		/// <summary>
		/// Uses Dictionary.Add, so the writer must not already contain these keys.
		/// </summary>
		public virtual void SaveToJSONWriter(Dictionary<string,object> inWriter)
		{
			inWriter.Add("itm_id", GetItemID());
			inWriter.Add("cnt", GetCount());
			inWriter.Add("amt", GetAmount());
		}
	}
}

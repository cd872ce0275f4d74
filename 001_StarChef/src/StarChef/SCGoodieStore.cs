/*
 * Holds the purchasable goodie packs read from a JSON config. SCGoodieStoreConfigManager reads the
 * "trade_packs" array and hands each dictionary entry to a new SCGoodieStore, which parses its own
 * fields and an optional per-level goodie table. Callers reach the shared manager through
 * Instance, look up a pack by product id or list every id, then read the pack through its getters.
 * InitFromJSON must run before lookups find anything, and each call appends to the list rather
 * than replacing it.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// One pack. For any key missing from the JSON, its field keeps the constructor default: an
	/// empty string, zero or an empty level table.
	/// </summary>
	public class SCGoodieStore
	{
		protected string                	mGoodieStoreID;
		protected int                		mGoodieCount;
		protected float						mGoodieCost;
		protected string				 	mGoodieBoxName;
		protected int				 		mGoodieDiscountPercent;
		protected string					mGoodiePackImage;
		protected List<SCGoodieLvlMap>		mGoodieLvlMapInfo;
	
		public SCGoodieStore()
		{
			mGoodieStoreID 			= string.Empty;
			mGoodieCount 			= 0;
			mGoodieCost 			= 0;
			mGoodieBoxName 			= string.Empty;
			mGoodieDiscountPercent 	= 0;
			mGoodiePackImage		= string.Empty;
			mGoodieLvlMapInfo		= new List<SCGoodieLvlMap>();
		}
	
		~SCGoodieStore()
		{
		}

		/// <summary>
		/// Copies each key that is present into its field. String fields use "as string", so a
		/// value that is not a string is stored as null. Entries of "goodies_per_lvl" are appended
		/// in JSON order and default to level 0 and count 0 when "lvl" or "goodie_cnt" is absent.
		/// </summary>
		public void InitFromJSON(Dictionary<string, object> inJsonValue)
		{
			if(inJsonValue != null)
			{
				if(inJsonValue.ContainsKey("product_id"))
				{
					mGoodieStoreID = inJsonValue["product_id"] as string;
				}
				if(inJsonValue.ContainsKey("name"))
				{
					mGoodieBoxName = inJsonValue["name"] as string;
				}
				if(inJsonValue.ContainsKey("count"))
				{
					mGoodieCount = Convert.ToInt32(inJsonValue["count"]);
				}
				if(inJsonValue.ContainsKey("price"))
				{
					mGoodieCost = (float)Convert.ToDouble(inJsonValue["price"]);
				}
				if(inJsonValue.ContainsKey("disc"))
				{
					mGoodieDiscountPercent = Convert.ToInt32(inJsonValue["disc"]);
				}
				if(inJsonValue.ContainsKey("img"))
				{
					mGoodiePackImage = inJsonValue["img"] as string;
				}
				if(inJsonValue.ContainsKey("goodies_per_lvl"))
				{
					List<object> goodiesPerLvlList = inJsonValue["goodies_per_lvl"] as List<object>;
					for(int i= 0; i<goodiesPerLvlList.Count; i++)
					{
						Dictionary<string, object> goodieLvl = goodiesPerLvlList[i] as Dictionary<string,object>;
						SCGoodieLvlMap sCGoodieLvlMap = new SCGoodieLvlMap();
						sCGoodieLvlMap.mLevel = 0;
						sCGoodieLvlMap.mGoodieCnt = 0;
						if(goodieLvl.ContainsKey("lvl"))
						{
							sCGoodieLvlMap.mLevel = Convert.ToInt32(goodieLvl["lvl"]);
						}
						if(goodieLvl.ContainsKey("goodie_cnt"))
						{
							sCGoodieLvlMap.mGoodieCnt = Convert.ToInt32(goodieLvl["goodie_cnt"]);
						}
						mGoodieLvlMapInfo.Add(sCGoodieLvlMap);
					}
				}
			}
		}
		
		public string GetGoodieStoreID()
		{
			return mGoodieStoreID;
		}
		
		public int GetGoodieCount()
		{
			return mGoodieCount;
		}

		/// <summary>
		/// Returns the count of the last level entry whose level is at most inLvl, or the flat
		/// mGoodieCount when no entry qualifies. The scan stops at the first entry above inLvl, so
		/// the table must be in ascending level order. Example: with entries (1, 5) and (10, 8),
		/// inLvl 7 gives 5, inLvl 12 gives 8, and inLvl 0 gives mGoodieCount.
		/// </summary>
		public int GetGoodieCount(uint inLvl)
		{
			int goodieCount = mGoodieCount;
			for(int i=0; i<mGoodieLvlMapInfo.Count; i++)
			{
				SCGoodieLvlMap goodieLvlMap = mGoodieLvlMapInfo[i];
				if(goodieLvlMap.mLevel <= inLvl)
				{
					goodieCount = goodieLvlMap.mGoodieCnt;
				}
				else
				{
					break;
				}
			}
			return goodieCount;
		}
		
		public float GetGoodieCost()
		{
			return mGoodieCost;
		}
		
		public string GetGoodieBoxName()
		{
			return mGoodieBoxName;
		}
		
		public int GetGoodieDiscount()
		{
			return mGoodieDiscountPercent;
		}
		
		public string GetGoodiePackImage()
		{
			return mGoodiePackImage;
		}
	}

	/// <summary>
	/// Shared registry of goodie packs, kept in the order the config listed them.
	/// </summary>
	public class SCGoodieStoreConfigManager
	{
		protected 			List<SCGoodieStore> 	mGoodieStoreList;

		public SCGoodieStoreConfigManager()
		{
			mGoodieStoreList = new List<SCGoodieStore>();
		}

		private static readonly SCGoodieStoreConfigManager instance = new SCGoodieStoreConfigManager();
		
		public static SCGoodieStoreConfigManager Instance
		{
			get
			{
				return instance;
			}
		}

		~SCGoodieStoreConfigManager()
		{
			if(mGoodieStoreList != null)
			{
				mGoodieStoreList.Clear();
			}
		}

		/// <summary>
		/// Skips silently when the input, the "trade_packs" key, the array or an element is missing
		/// or not of the expected type. Packs are appended, so a second call keeps the earlier
		/// entries.
		/// </summary>
		public void InitFromJSON(Dictionary<string, object> inJsonValue)
		{
			if(inJsonValue != null)
			{
				if(inJsonValue.ContainsKey("trade_packs"))
				{
					List<object> goodieStoreArray = inJsonValue["trade_packs"] as List<object>;
					if(goodieStoreArray != null)
					{
						for(int i= 0; i<goodieStoreArray.Count; i++)
						{
							Dictionary<string, object> goodieStoreJsonDict = goodieStoreArray[i] as Dictionary<string,object>;
							if(goodieStoreJsonDict != null)
							{
								SCGoodieStore goodieStore = new SCGoodieStore();
								goodieStore.InitFromJSON(goodieStoreJsonDict);
								mGoodieStoreList.Add(goodieStore);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Linear search by exact product id. Returns the first match, or null when no pack has
		/// that id.
		/// </summary>
		public SCGoodieStore GetGoodieStoreDetailsForID(string inID)
		{
			SCGoodieStore goodieStore = null;
			for(int i =0; i < mGoodieStoreList.Count; ++i)
			{
				if(mGoodieStoreList[i].GetGoodieStoreID() == inID)
				{
					goodieStore = mGoodieStoreList[i];
					break;
				}
			}
			return goodieStore;
		}

		public List<string> GetAvailablePackIds()
		{
			List<string> availablePackIds = new List<string>();
			for(int i=0; i<mGoodieStoreList.Count; i++)
			{
				availablePackIds.Add(mGoodieStoreList[i].GetGoodieStoreID());
			}
			return availablePackIds;
		}
	}
}

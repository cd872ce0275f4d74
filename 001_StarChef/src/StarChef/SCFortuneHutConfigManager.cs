/*
 * Holds fortune hut configuration in one shared instance: reward tiers, reward items, bundles,
 * currencies and reward item picks. LoadFromJSON rebuilds each of the five lists from its own key
 * and hands every element to that type's LoadFromJson, keeping input order. The lookups below
 * search these lists by id or by level. SCFortuneHutRewardInfo calls back into Instance to resolve
 * its item and currency ids, so those helpers depend on this load having run. Every list is null
 * until the first LoadFromJSON with a non-null dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	public class SCFortuneHutConfigManager
	{
		#region member variables
		protected List<SCFortuneHutRewardInfo> mRewardInfos;
		protected List<SCFortuneHutRewardItemInfo> mRewardItemInfos;
		protected List<SCBundleInfo> mBundleInfos;
		protected List<SCCurrencyInfo> mCurrencyInfos;
		protected List<SCRewardItemPickInfo> mRewardItemPickInfos;
			
		private static readonly SCFortuneHutConfigManager instance = new SCFortuneHutConfigManager();
		#endregion
					
		#region constructor and destructor
		public SCFortuneHutConfigManager()
		{
		}
		public static SCFortuneHutConfigManager Instance
		{
			get
			{
				return instance;
			}
		}
		~SCFortuneHutConfigManager()
		{
		}
		#endregion
				
		#region LoadData
		/// <summary>
		/// Each list is replaced even when its key is absent, so a reload drops data for any
		/// section missing from the new input. A null dictionary keeps all previous data.
		/// </summary>
		public void LoadFromJSON(Dictionary<string, System.Object> inJsonValue)
		{
			if (null != inJsonValue)
			{
				//deserialize fortune hut reward infos
				mRewardInfos = new List<SCFortuneHutRewardInfo>();
				if (inJsonValue.ContainsKey("rwd_infs"))
				{
					List<System.Object> rewardInfos = inJsonValue["rwd_infs"] as List<System.Object>;
					for (int i = 0; i < rewardInfos.Count; i++)
					{
						SCFortuneHutRewardInfo rewardInfo = new SCFortuneHutRewardInfo();
						// Every element is expected to be a string-keyed dictionary. If the cast
						// yields null, LoadFromJson leaves the new object at its constructor
						// defaults.
						rewardInfo.LoadFromJson(rewardInfos[i] as Dictionary<string, System.Object>);
						mRewardInfos.Add(rewardInfo);
					}
				}
					
				//deserialize fortune hut reward item infos
				mRewardItemInfos = new List<SCFortuneHutRewardItemInfo>();
				if (inJsonValue.ContainsKey("rwd_itm_infs"))
				{
					List<System.Object> rewardItemInfos = inJsonValue["rwd_itm_infs"] as List<System.Object>;
					for (int i = 0; i < rewardItemInfos.Count; i++)
					{
						SCFortuneHutRewardItemInfo rewardItemInfo = new SCFortuneHutRewardItemInfo();
						rewardItemInfo.LoadFromJson(rewardItemInfos[i] as Dictionary<string, System.Object>);
						mRewardItemInfos.Add(rewardItemInfo);
					}
				}
					
				//deserialize bundle infos
				mBundleInfos = new List<SCBundleInfo>();
				if (inJsonValue.ContainsKey("b_sz_infs"))
				{
					List<System.Object> bundleInfos = inJsonValue["b_sz_infs"] as List<System.Object>;
					for (int i = 0; i < bundleInfos.Count; i++)
					{
						SCBundleInfo bundleInfo = new SCBundleInfo();
						bundleInfo.LoadFromJson(bundleInfos[i] as Dictionary<string, System.Object>);
						mBundleInfos.Add(bundleInfo);
					}
				}
					
				//deserialize currency infos
				mCurrencyInfos = new List<SCCurrencyInfo>();
				if (inJsonValue.ContainsKey("c_is"))
				{
					List<System.Object> currencyInfos = inJsonValue["c_is"] as List<System.Object>;
					for (int i = 0; i < currencyInfos.Count; i++)
					{
						SCCurrencyInfo currencyInfo = new SCCurrencyInfo();
						currencyInfo.LoadFromJson(currencyInfos[i] as Dictionary<string, System.Object>);
						mCurrencyInfos.Add(currencyInfo);
					}
				}
					
				//deserialize reward item pick infos
				mRewardItemPickInfos = new List<SCRewardItemPickInfo>();
				if (inJsonValue.ContainsKey("ri_p_infs"))
				{
					List<System.Object> rewardItemPickInfos = inJsonValue["ri_p_infs"] as List<System.Object>;
					for (int i = 0; i < rewardItemPickInfos.Count; i++)
					{
						SCRewardItemPickInfo rewardItemPickInfo = new SCRewardItemPickInfo();
						rewardItemPickInfo.LoadFromJson(rewardItemPickInfos[i] as Dictionary<string, System.Object>);
						mRewardItemPickInfos.Add(rewardItemPickInfo);
					}
				}
			}
		}
		#endregion
				
		#region Utilities
		/// <summary>
		/// Linear search that returns the first reward tier with this id, so an earlier duplicate
		/// wins; returns null when no tier has the id.
		/// </summary>
		public SCFortuneHutRewardInfo GetFortuneHutRewardInfoWithId(int inId)
		{
			SCFortuneHutRewardInfo rewardInfo = null;
			for (int i = 0; i < mRewardInfos.Count; i++)
			{
				if (mRewardInfos[i].GetId() == inId)
				{
					rewardInfo = mRewardInfos[i];
					break;
				}
			}
					
			return rewardInfo;
		}
				
		/// <summary>
		/// Scans from the end for the last tier whose level is at or below inLevel. With tiers at
		/// levels 1, 5 and 12, inLevel 7 yields the level-5 tier. Returns null when inLevel is
		/// below every tier.
		/// </summary>
		public SCFortuneHutRewardInfo GetFortuneHutRewardInfoForLevel(int inLevel)
		{
			SCFortuneHutRewardInfo rewardInfo = null;
			for (int i = mRewardInfos.Count - 1; i >= 0; i--)
			{
				if (mRewardInfos[i].GetLevel() <= inLevel)
				{
					rewardInfo = mRewardInfos[i];
					break;
				}
			}
					
			return rewardInfo;
		}
				
		/// <summary>
		/// This lookup and the three below follow the same first-match-by-id rule and return null
		/// when no entry matches.
		/// </summary>
		public SCFortuneHutRewardItemInfo GetFortuneHutRewardItemInfoWithId(int inId)
		{
			SCFortuneHutRewardItemInfo rewardItemInfo = null;
			for (int i = 0; i < mRewardItemInfos.Count; i++)
			{
				if (mRewardItemInfos[i].GetId() == inId)
				{
					rewardItemInfo = mRewardItemInfos[i];
					break;
				}
			}
					
			return rewardItemInfo;
		}
				
		public SCBundleInfo GetBundleInfoWithId(int inId)
		{
			SCBundleInfo bundleInfo = null;
			for (int i = 0; i < mBundleInfos.Count; i++)
			{
				if (mBundleInfos[i].GetId() == inId)
				{
					bundleInfo = mBundleInfos[i];
					break;
				}
			}
				
			return bundleInfo;
		}
				
		public SCCurrencyInfo GetCurrencyInfoWithId(int inId)
		{
			SCCurrencyInfo currencyInfo = null;
			for (int i = 0; i < mCurrencyInfos.Count; i++)
			{
				if (mCurrencyInfos[i].GetId() == inId)
				{
					currencyInfo = mCurrencyInfos[i];
					break;
				}
			}
					
			return currencyInfo;
		}
				
		public SCRewardItemPickInfo GetRewardItemPickInfoWithId(int inId)
		{
			SCRewardItemPickInfo rewardItemPickInfo = null;
			for (int i = 0; i < mRewardItemPickInfos.Count; i++)
			{
				if (mRewardItemPickInfos[i].GetId() == inId)
				{
					rewardItemPickInfo = mRewardItemPickInfos[i];
					break;
				}
			}
					
			return rewardItemPickInfo;
		}
		#endregion
	}
}

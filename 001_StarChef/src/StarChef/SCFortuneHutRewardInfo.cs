/*
 * Describes one fortune hut reward tier: its id, unlock level, trial count, a pick probability
 * distribution id, and three id lists that point into the config manager's currency, reward item
 * pick and reward item lists. LoadFromJson fills it from one element of the manager's reward list.
 * The helper getters resolve ids through SCFortuneHutConfigManager.Instance, so the manager must
 * already have loaded those sections.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCFortuneHutRewardInfo
	{
		#region member variables
		protected int mId;
		protected int mLevel;
		protected int mTrialCount;
		protected List<int> mRewardItemPickInfoIds;
		protected int mRewardItemPickProbDistId;
		protected List<int> mCurrencyIds;
		protected List<int> mRewardItemIds;
		#endregion
			
		#region constructor and destructor
		public SCFortuneHutRewardInfo()
		{
			mId = 0;
			mLevel = 0;
			mTrialCount = 0;
			mRewardItemPickProbDistId = 0;
		}
		~SCFortuneHutRewardInfo()
		{
		}
		#endregion
			
		#region LoadData
		/// <summary>
		/// Scalar fields keep their previous values when their keys are absent. The id lists are
		/// recreated on every call, so a missing key yields an empty list rather than null.
		/// </summary>
		public virtual void LoadFromJson(Dictionary<string, System.Object> inJsonValue)
		{
			if (null != inJsonValue)
			{
				if (inJsonValue.ContainsKey("id"))
				{
					mId = Convert.ToInt32(inJsonValue["id"]);
				}
					
				if (inJsonValue.ContainsKey("lvl"))
				{
					mLevel = Convert.ToInt32(inJsonValue["lvl"]);
				}
				
				if (inJsonValue.ContainsKey("t_cnt"))
				{
					mTrialCount = Convert.ToInt32(inJsonValue["t_cnt"]);
				}
						
				if (inJsonValue.ContainsKey("ri_p_pd"))
				{
					mRewardItemPickProbDistId = Convert.ToInt32(inJsonValue["ri_p_pd"]);
				}
						
				mCurrencyIds = new List<int>();
				if (inJsonValue.ContainsKey("cs"))
				{
					List<System.Object> rewards = inJsonValue["cs"] as List<System.Object>;
					for (int j = 0; j < rewards.Count; j++)
					{
						mCurrencyIds.Add(Convert.ToInt32(rewards[j]));
					}
				}
				
				mRewardItemPickInfoIds = new List<int>();
				if (inJsonValue.ContainsKey("ri_ps"))
				{
					List<System.Object> rewards = inJsonValue["ri_ps"] as List<System.Object>;
					for (int j = 0; j < rewards.Count; j++)
					{
						mRewardItemPickInfoIds.Add(Convert.ToInt32(rewards[j]));
					}
				}
				
				mCurrencyIds = new List<int>();
				if (inJsonValue.ContainsKey("cs"))
				{
					List<System.Object> rewards = inJsonValue["cs"] as List<System.Object>;
					for (int j = 0; j < rewards.Count; j++)
					{
						mCurrencyIds.Add(Convert.ToInt32(rewards[j]));
					}
				}
				
				mRewardItemIds = new List<int>();
				if (inJsonValue.ContainsKey("ris"))
				{
					List<System.Object> rewards = inJsonValue["ris"] as List<System.Object>;
					for (int j = 0; j < rewards.Count; j++)
					{
						mRewardItemIds.Add(Convert.ToInt32(rewards[j]));
					}
				}
			}
		}
		#endregion
			
		#region Getters
		public int GetId()
		{
			return this.mId;
		}
			
		public int GetLevel()
		{
			return this.mLevel;
		}
		
		public int GetTrialCount()
		{
			return mTrialCount;
		}
		
		/// <summary>
		/// This getter and the other list getters return the stored lists themselves, so changes a
		/// caller makes show up in this object.
		/// </summary>
		public List<int> GetRewardItemPickInfoIds()
		{
			return this.mRewardItemPickInfoIds;
		}
		
		public int GetRewardItemPickProbDistId()
		{
			return this.mRewardItemPickProbDistId;
		}
		
		public List<int> GetCurrencyIds()
		{
			return this.mCurrencyIds;
		}
		
		public List<int> GetRewardItemIds()
		{
			return this.mRewardItemIds;
		}
			
		/// <summary>
		/// Collects the distinct reward types of the listed items in order of first appearance.
		/// Items with types 2, 1, 2 give [2, 1].
		/// </summary>
		public List<int> GetItemTypes()
		{
			List<int> itemTypes = new List<int>();
			for (int i = 0; i < mRewardItemIds.Count; i++)
			{
				SCFortuneHutRewardItemInfo rewardItemInfo = SCFortuneHutConfigManager.Instance.GetFortuneHutRewardItemInfoWithId(mRewardItemIds[i]);
				if (!itemTypes.Contains(rewardItemInfo.GetRewardType()))
				{
					itemTypes.Add(rewardItemInfo.GetRewardType());
				}
			}
			
			return itemTypes;
		}
			
		/// <summary>
		/// Resolves each currency id to its currency info and then to its game entity, skipping ids
		/// that resolve to nothing. Returns the first one whose entity is a currency of the given
		/// subtype, or null when none matches.
		/// </summary>
		public SCCurrencyInfo GetCurrencyInfoWithEntitySubType(int inSubType)
		{
			SCCurrencyInfo result = null;
			for (int i = 0; i < GetCurrencyIds().Count; i++)
			{
				SCCurrencyInfo currencyInfo = SCFortuneHutConfigManager.Instance.GetCurrencyInfoWithId(GetCurrencyIds()[i]);
				if (currencyInfo != null)
				{
					SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)currencyInfo.GetEntityId());
					if (entity != null && entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeCurrency && (int)entity.GetEntitySubType() == inSubType)
					{
						result = currencyInfo;
						break;
					}
				}
			}
			
			return result;
		}
			
		/// <summary>
		/// When no listed item has this type, the result is a freshly constructed item whose id and
		/// type are 0, not null.
		/// </summary>
		public SCFortuneHutRewardItemInfo GetRewardItemInfoWithType(int inType)
		{
			SCFortuneHutRewardItemInfo resultInfo = new SCFortuneHutRewardItemInfo();
			for (int i = 0; i < mRewardItemIds.Count; i++)
			{
				SCFortuneHutRewardItemInfo rewardItemInfo = SCFortuneHutConfigManager.Instance.GetFortuneHutRewardItemInfoWithId(mRewardItemIds[i]);
				if (rewardItemInfo.GetRewardType() == inType)
				{
					resultInfo = rewardItemInfo;
					break;
				}
			}
			
			return resultInfo;
		}
		#endregion
	}
}

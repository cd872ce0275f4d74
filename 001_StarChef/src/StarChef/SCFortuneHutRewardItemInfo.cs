/*
 * Describes one fortune hut reward item: its id, reward type, entity type, entity ids, a level
 * offset, per-currency bundle-size distribution ids and bundle id lists keyed by bundle level.
 * LoadFromJson fills it from one element of the manager's item list. GetEntityIds(int, int)
 * filters the entity ids by unlock level through the game entity manager. GetBundleSizeIds returns
 * the bundle list for the highest bundle level not above the one requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace StarChef
{
	public class SCFortuneHutRewardItemInfo
	{
		#region member variables
		protected int mId;
		protected int mRewardType;
		protected int mEntityType;
		protected List<int> mEntityIds;
		protected int mLevelOffset;
		protected int mType;
		/// <summary>
		/// Maps a currency id to a probability distribution id.
		/// </summary>
		protected Dictionary<int, int> mBundleSizeProbDistInfos;
		/// <summary>
		/// Maps a bundle level to bundle ids; input entries that share a level are merged into one
		/// list.
		/// </summary>
		protected Dictionary<int, List<int>> mBundleSizeInfos;
		#endregion
			
		#region constructor and destructor
		public SCFortuneHutRewardItemInfo()
		{
			mId = 0;
			mEntityType = 0;//eSCGameEntityTypeUnknown
			mBundleSizeProbDistInfos = new Dictionary<int, int>();
			mBundleSizeInfos = new Dictionary<int, List<int>>();
			mLevelOffset = 0;
			mEntityIds = new List<int>();
		}
		~SCFortuneHutRewardItemInfo()
		{
		}
		#endregion
		
		#region Load Data
		public virtual void LoadFromJson(Dictionary<string, System.Object> inJsonValue)
		{
			if (null != inJsonValue)
			{
				if (inJsonValue.ContainsKey("id"))
				{
					mId = Convert.ToInt32(inJsonValue["id"]);
					
				}
				
				if (inJsonValue.ContainsKey("t"))
				{
					mRewardType = Convert.ToInt32(inJsonValue["t"]);
				}
					
				if (inJsonValue.ContainsKey("e_t"))
				{
					mEntityType = Convert.ToInt32(inJsonValue["e_t"]);
				}
				
				if (inJsonValue.ContainsKey("lvl_ofst"))
				{
					mLevelOffset = Convert.ToInt32(inJsonValue["lvl_ofst"]);
				}
				
				// A repeated currency id makes Add throw ArgumentException and stops the load part
				// way. Two entries that both omit c_id count as a repeat, since each falls back to
				// 0.
				mBundleSizeProbDistInfos = new Dictionary<int, int>();
				if (inJsonValue.ContainsKey("bsz_ps"))
				{
					List<System.Object> bundleSizeProbDist = inJsonValue["bsz_ps"] as List<System.Object>;
					for (int i = 0; i < bundleSizeProbDist.Count; i++)
					{
						int currencyId = 0;
						int probabilityDistributionId = 0;
						Dictionary<string, System.Object> data = bundleSizeProbDist[i] as Dictionary<string, System.Object>;
						if (data.ContainsKey("c_id"))
						{
							currencyId = Convert.ToInt32(data["c_id"]);
						}
						if (data.ContainsKey("p_id"))
						{
							probabilityDistributionId = Convert.ToInt32(data["p_id"]);
						}
						mBundleSizeProbDistInfos.Add(currencyId, probabilityDistributionId);
					}
				}
				
				mEntityIds = new List<int>();
				if (inJsonValue.ContainsKey("e_ids"))
				{
					List<System.Object> entityIds = inJsonValue["e_ids"] as List<System.Object>;
					for (int i = 0; i < entityIds.Count; i++)
					{
						mEntityIds.Add(Convert.ToInt32(entityIds[i]));
					}
				}
				
				mBundleSizeInfos = new Dictionary<int, List<int>>();
				if (inJsonValue.ContainsKey("b_szs"))
				{
					List<System.Object> bundleSizeInfos = inJsonValue["b_szs"] as List<System.Object>;
					for (int i = 0; i < bundleSizeInfos.Count; i++)
					{
						Dictionary<string, System.Object> data = bundleSizeInfos[i] as Dictionary<string, System.Object>;
						// Elements that are not dictionaries are skipped here.
						if (null != data)
						{
							int @bundleLevel = 0;
							List<int> bundleIds = new List<int>();
							if (data.ContainsKey("b_t"))
							{
								@bundleLevel = Convert.ToInt32(data["b_t"]);
							}
							
							if (data.ContainsKey("b_ids"))
							{
								List<System.Object> data2 = data["b_ids"] as List<System.Object>;
								for (int j = 0; j < data2.Count; j++)
								{
									bundleIds.Add(Convert.ToInt32(data2[j]));
								}
							}
							
							// Entries that repeat a bundle level are appended to that level's
							// list. Entries at level 2 with ids [4] and then [7] give level 2 the
							// list [4, 7].
							if (!mBundleSizeInfos.ContainsKey(@bundleLevel))
							{
								mBundleSizeInfos.Add(@bundleLevel, bundleIds);
							}
							else
							{
								mBundleSizeInfos[@bundleLevel].AddRange(bundleIds);
							}
						}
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
			
		public int GetRewardType()
		{
			return this.mRewardType;
		}
			
		public int GetEntityType()
		{
			return this.mEntityType;
		}
			
		/// <summary>
		/// Returns 0 for a currency that has no entry.
		/// </summary>
		public int GetBundleSizeProbabilityDistributionId(int inCurrencyId)
		{
			int id = 0;
			if (mBundleSizeProbDistInfos.ContainsKey(inCurrencyId))
			{
				id = mBundleSizeProbDistInfos[inCurrencyId];
			}
			
			return id;
		}
			
		public List<int> GetEntityIds()
		{
			return this.mEntityIds;
		}
		
		/// <summary>
		/// The lower bound is inLevel minus the offset only when both the offset and
		/// checkLevelLimit are positive; otherwise it is 0. With offset 3 and inLevel 10, entities
		/// whose effective unlock level is 7 to 10 are kept. Ids with no game entity are dropped.
		/// </summary>
		public List<int> GetEntityIds(int inLevel, int checkLevelLimit)
		{
			List<int> entityIds = new List<int>();
			int levelLimit = 0;
			if (mLevelOffset > 0 && checkLevelLimit > 0)
			{
				levelLimit = inLevel - mLevelOffset;
			}
			for (int i = 0; i < this.mEntityIds.Count; i++)
			{
				SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)this.mEntityIds[i]);
				if (entity != null)
				{
					int entityLevel = entity.GetUnlockLevel();
					
					// garden entities unlock relative to the garden restaurant's constructed level
					if ((entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe && entity.GetHarvestState() == (int)SCHarvestState.eSCHarvestStateSapling) ||
					    (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entity.GetEntitySubType() == (int)SCDecorativeSubTypes.eSCDecorativeSubTypesAnimalBushBlue || entity.GetEntitySubType() == (int)SCDecorativeSubTypes.eSCDecorativeSubTypesAnimalBushBlack || entity.GetEntitySubType() == (int)SCDecorativeSubTypes.eSCDecorativeSubTypesAnimalBushRed || entity.GetEntitySubType() == (int)SCDecorativeSubTypes.eSCDecorativeSubTypesBase)))
					{
						// The garden level is added to the unlock level. When no garden level has
						// been built, the entity is left out entirely.
						int gardenLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel();
						if (gardenLevel > 0)
						{
							entityLevel += gardenLevel;
						}
						else
						{
							continue;
						}
					}
					// Both ends are inclusive, and the result keeps the order of mEntityIds.
					if (levelLimit <= entityLevel && entityLevel <= inLevel)
					{
						entityIds.Add(this.mEntityIds[i]);
					}
				}
			}
			
			return entityIds;
		}
		
		public int GetLevelOffset()
		{
			return mLevelOffset;
		}
			
		public Dictionary<int, List<int>> GetBundleSizeInfos()
		{
			return this.mBundleSizeInfos;
		}
		
		/// <summary>
		/// Sorts a copy of the entries by bundle level and scans down for the highest level at or
		/// below inBundleLevel. With levels 1, 3 and 5, level 4 yields the level-3 list. Returns a
		/// new empty list when every level is higher; otherwise it returns the stored list itself.
		/// </summary>
		public List<int> GetBundleSizeIds(int inBundleLevel)
		{
			List<int> BundleSizeIds = new List<int>();
			List<KeyValuePair<int, List<int>>> bundleList = mBundleSizeInfos.ToList();
			bundleList.Sort((firstPair,nextPair)=>
			{return firstPair.Key.CompareTo(nextPair.Key);}); 
			for (int i = bundleList.Count - 1; i >= 0; i--)
			{
				if (bundleList[i].Key <= inBundleLevel)
				{
					BundleSizeIds = bundleList[i].Value;
					break;
				}
			}
				
			return BundleSizeIds;
		}
		#endregion
	}
}

/*
 * Parses VIP configuration from dictionaries and answers lookups on it. SCVIPBenefitConfig holds
 * one level's benefit amounts and per-benefit permanence flags. SCVIPConfigManager, a shared
 * instance, owns the list of level configs plus two price-bracket tables, one mapping IAP price to
 * VIP duration and one mapping it to VIP points. The manager's LoadFromJson must run before any
 * lookup, since until then every table is empty and lookups return null or 0. The level-by-points
 * lookup reads the user's point total from SCUserDetailsManager and walks levels upward from 1
 * through GetVIPLevelConfigWithLevel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// Each benefit pairs an integer amount, which decides availability, with a bool saying whether
	/// it is permanent; all start at 0 and false.
	/// </summary>
	public class SCVIPBenefitConfig
	{
		private int	    mId = 0;
		private bool	mPermanentIAPExtra = false;
		private bool	mPermanentGoodieTimeReduction = false;
		private bool	mPermanentSendGiftSlots = false;
		private bool	mPermanentAdsReward = false;
		private bool	mPermanentPlotExpansionMoneyBack = false;
		private bool	mPermanentApplianceMoneyBack = false;
		private bool	mPermanentDecorMoneyBack = false;
		private bool	mPermanentCookingTimeReduction = false;
		private bool	mPermanentPlantGrowthTimeReduction = false;
		private bool	mPermanentSpeedUpTimeMoneyBack = false;
		private bool	mUnlimitedVIPTime = false;

		private int	    mIAPExtraPercent = 0;
		private int	    mGoodieTimeReductionPercent = 0;
		private int	    mSendGiftSlots = 0;
		private int	    mAdsRewardMultiplier = 0;
		private int	    mPlotExpansionMoneyBackPercent = 0;
		private int	    mApplianceMoneyBackPercent = 0;
		private int	    mDecorMoneyBackPercent = 0;
		private int	    mCookingTimeReductionPercent = 0;
		private int	    mPlantGrowthTimeReductionPercent = 0;
		private int	    mSpeedUpTimeMoneyBackPercent = 0;

		public SCVIPBenefitConfig() : base()
		{
		}
		
		/// <summary>
		/// Keys come in pairs, such as "iap_p" for the amount and "p_iap" for the permanence flag,
		/// while "u_t" stands alone. Only present keys overwrite fields, so loading twice into one
		/// object merges both inputs. Convert.ToBoolean turns a nonzero number into true and parses
		/// the strings "true" and "false".
		/// </summary>
		public virtual void LoadFromJson(Dictionary<string, System.Object> inJsonValue)
		{
			if (inJsonValue != null)
			{
				if (inJsonValue.ContainsKey("id"))
				{
					mId = System.Convert.ToInt32(inJsonValue["id"]);
				}
				
				if (inJsonValue.ContainsKey("iap_p"))
				{
					mIAPExtraPercent = System.Convert.ToInt32(inJsonValue["iap_p"]);
				}
				if (inJsonValue.ContainsKey("p_iap"))
				{
					mPermanentIAPExtra = System.Convert.ToBoolean(inJsonValue["p_iap"]);
				}
				
				if (inJsonValue.ContainsKey("gd_gn_p"))
				{
					mGoodieTimeReductionPercent = System.Convert.ToInt32(inJsonValue["gd_gn_p"]);
				}
				if (inJsonValue.ContainsKey("p_gd_gn"))
				{
					mPermanentGoodieTimeReduction = System.Convert.ToBoolean(inJsonValue["p_gd_gn"]);
				}
				
				if (inJsonValue.ContainsKey("snd_gfts_slts"))
				{
					mSendGiftSlots = System.Convert.ToInt32(inJsonValue["snd_gfts_slts"]);
				}
				if (inJsonValue.ContainsKey("p_snd_gfts_slts"))
				{
					mPermanentSendGiftSlots = System.Convert.ToBoolean(inJsonValue["p_snd_gfts_slts"]);
				}
				
				if (inJsonValue.ContainsKey("plt_exp_p"))
				{
					mPlotExpansionMoneyBackPercent = System.Convert.ToInt32(inJsonValue["plt_exp_p"]);
				}
				if (inJsonValue.ContainsKey("p_plt_exp"))
				{
					mPermanentPlotExpansionMoneyBack = System.Convert.ToBoolean(inJsonValue["p_plt_exp"]);
				}
				
				if (inJsonValue.ContainsKey("ads_rwd_m"))
				{
					mAdsRewardMultiplier = System.Convert.ToInt32(inJsonValue["ads_rwd_m"]);
				}
				if (inJsonValue.ContainsKey("p_ads_rwd"))
				{
					mPermanentAdsReward = System.Convert.ToBoolean(inJsonValue["p_ads_rwd"]);
				}
				
				if (inJsonValue.ContainsKey("apl_p"))
				{
					mApplianceMoneyBackPercent = System.Convert.ToInt32(inJsonValue["apl_p"]);
				}
				if (inJsonValue.ContainsKey("p_apl"))
				{
					mPermanentApplianceMoneyBack = System.Convert.ToBoolean(inJsonValue["p_apl"]);
				}
				
				if (inJsonValue.ContainsKey("dcr_p"))
				{
					mDecorMoneyBackPercent = System.Convert.ToInt32(inJsonValue["dcr_p"]);
				}
				if (inJsonValue.ContainsKey("p_dcr"))
				{
					mPermanentDecorMoneyBack = System.Convert.ToBoolean(inJsonValue["p_dcr"]);
				}
				
				if (inJsonValue.ContainsKey("cook_t_p"))
				{
					mCookingTimeReductionPercent = System.Convert.ToInt32(inJsonValue["cook_t_p"]);
				}
				if (inJsonValue.ContainsKey("p_cook_t"))
				{
					mPermanentCookingTimeReduction = System.Convert.ToBoolean(inJsonValue["p_cook_t"]);
				}
				
				if (inJsonValue.ContainsKey("plant_t_p"))
				{
					mPlantGrowthTimeReductionPercent = System.Convert.ToInt32(inJsonValue["plant_t_p"]);
				}
				if (inJsonValue.ContainsKey("p_plant_t"))
				{
					mPermanentPlantGrowthTimeReduction = System.Convert.ToBoolean(inJsonValue["p_plant_t"]);
				}
				
				if (inJsonValue.ContainsKey("spd_mny_bk"))
				{
					mSpeedUpTimeMoneyBackPercent = System.Convert.ToInt32(inJsonValue["spd_mny_bk"]);
				}
				if (inJsonValue.ContainsKey("p_spd_up"))
				{
					mPermanentSpeedUpTimeMoneyBack = System.Convert.ToBoolean(inJsonValue["p_spd_up"]);
				}
				
				if (inJsonValue.ContainsKey("u_t"))
				{
					mUnlimitedVIPTime = System.Convert.ToBoolean(inJsonValue["u_t"]);
				}
			}
		}

		public int GetId()
		{
			return mId;
		}

		public int GetIAPExtraPercent()
		{
			return mIAPExtraPercent;
		}

		public int GetGoodieTimeReductionPercent()
		{
			return mGoodieTimeReductionPercent;
		}

		public int GetSendGiftSlots()
		{
			return mSendGiftSlots;
		}

		public int GetAdsRewardMultiplier()
		{
			return mAdsRewardMultiplier;
		}

		public int GetPlotExpansionMoneyBackPercent()
		{
			return mPlotExpansionMoneyBackPercent;
		}

		public int GetApplianceMoneyBackPercent()
		{
			return mApplianceMoneyBackPercent;
		}

		public int GetDecorMoneyBackPercent()
		{
			return mDecorMoneyBackPercent;
		}

		public int GetCookingTimeReductionPercent()
		{
			return mCookingTimeReductionPercent;
		}

		public int GetPlantGrowthTimeReductionPercent()
		{
			return mPlantGrowthTimeReductionPercent;
		}

		public int GetSpeedUpTimeMoneyBackPercent()
		{
			return mSpeedUpTimeMoneyBackPercent;
		}

		public bool IsBenefitUnlimitedVIPTimeAvailable()
		{
			return mUnlimitedVIPTime;
		}

		/// <summary>
		/// A benefit counts as available when its amount is above zero, so a config value of 0 or a
		/// negative number turns it off; a cooking time reduction of 15 is available, 0 is not.
		/// Unlimited VIP time has no amount and uses its flag directly. Enum values without a case
		/// return false.
		/// </summary>
		public bool IsBenefitAvailable(SCVIPBenefit inBenefit)
		{
			bool isAvailable = false;

			switch(inBenefit)
			{
			case SCVIPBenefit.eIAPExtra:
				isAvailable = (GetIAPExtraPercent() > 0);
				break;
			case SCVIPBenefit.eGoodieTimeReduction:
				isAvailable = (GetGoodieTimeReductionPercent() > 0);
				break;
			case SCVIPBenefit.eSendGiftSlots:
				isAvailable = (GetSendGiftSlots() > 0);
				break;
			case SCVIPBenefit.eAdsReward:
				isAvailable = (GetAdsRewardMultiplier() > 0);
				break;
			case SCVIPBenefit.ePlotExpansionMoneyBack:
				isAvailable = (GetPlotExpansionMoneyBackPercent() > 0);
				break;
			case SCVIPBenefit.mApplianceMoneyBack:
				isAvailable = (GetApplianceMoneyBackPercent() > 0);
				break;
			case SCVIPBenefit.mDecorMoneyBack:
				isAvailable = (GetDecorMoneyBackPercent() > 0);
				break;
			case SCVIPBenefit.mCookingTimeReduction:
				isAvailable = (GetCookingTimeReductionPercent() > 0);
				break;
			case SCVIPBenefit.mPlantGrowthTimeReduction:
				isAvailable = (GetPlantGrowthTimeReductionPercent() > 0);
				break;
			case SCVIPBenefit.mSpeedUpTimeMoneyBack:
				isAvailable = (GetSpeedUpTimeMoneyBackPercent() > 0);
				break;
			case SCVIPBenefit.mUnlimitedVIPTime:
				isAvailable = (IsBenefitUnlimitedVIPTimeAvailable());
				break;
			default:
				break;
			}
			
			return isAvailable;
		}

		/// <summary>
		/// Reads only the permanence flags and ignores the amounts, so a benefit can be reported
		/// permanent while IsBenefitAvailable returns false for it. Unlimited VIP time returns the
		/// same flag as its availability, so it is permanent exactly when it is available.
		/// </summary>
		public bool IsBenefitPermanent(SCVIPBenefit inBenefit)
		{
			bool isPermanent = false;

			switch(inBenefit)
			{
			case SCVIPBenefit.eIAPExtra:
				isPermanent = mPermanentIAPExtra;
				break;
			case SCVIPBenefit.eGoodieTimeReduction:
				isPermanent = mPermanentGoodieTimeReduction;
				break;
			case SCVIPBenefit.eSendGiftSlots:
				isPermanent = mPermanentSendGiftSlots;
				break;
			case SCVIPBenefit.eAdsReward:
				isPermanent = mPermanentAdsReward;
				break;
			case SCVIPBenefit.ePlotExpansionMoneyBack:
				isPermanent = mPermanentPlotExpansionMoneyBack;
				break;
			case SCVIPBenefit.mApplianceMoneyBack:
				isPermanent = mPermanentApplianceMoneyBack;
				break;
			case SCVIPBenefit.mDecorMoneyBack:
				isPermanent = mPermanentDecorMoneyBack;
				break;
			case SCVIPBenefit.mCookingTimeReduction:
				isPermanent = mPermanentCookingTimeReduction;
				break;
			case SCVIPBenefit.mPlantGrowthTimeReduction:
				isPermanent = mPermanentPlantGrowthTimeReduction;
				break;
			case SCVIPBenefit.mSpeedUpTimeMoneyBack:
				isPermanent = mPermanentSpeedUpTimeMoneyBack;
				break;
			case SCVIPBenefit.mUnlimitedVIPTime:
				isPermanent = IsBenefitUnlimitedVIPTimeAvailable();
				break;
			default:
				break;
			}
			
			return isPermanent;
		}
	}
	
	/// <summary>
	/// Level configs are kept in input order and found by a linear search on their level number.
	/// </summary>
	public class SCVIPConfigManager
	{
		private List<SCVIPLevelConfig>	mVIPLevelConfigs = null;
		
		//  Store for each range of IAPPrice and VIP duration
		private SortedDictionary<System.Int32, System.Int32>	mVIPDurationInfos = null;
		
		//  Store for each range IAPPrice and VIP points
		private SortedDictionary<System.Int32, System.Int32>	mVIPPointsInfos = null;
		
		public SCVIPConfigManager()
		{
			mVIPLevelConfigs = new List<SCVIPLevelConfig>();
			mVIPDurationInfos = new SortedDictionary<System.Int32, System.Int32>();
			mVIPPointsInfos = new SortedDictionary<System.Int32, System.Int32>();
		}
		
		/// <summary>
		/// Created on the first call to Instance and shared by every caller afterwards, including
		/// GetVIPLevelBasedOnPoints.
		/// </summary>
		private static SCVIPConfigManager _instance;
		
		public static SCVIPConfigManager Instance()
		{
			if (_instance == null)
			{
				_instance = new SCVIPConfigManager();
			}
			
			return _instance;
		}
		
		/// <summary>
		/// A null dictionary leaves every previous table untouched. Otherwise each of the three
		/// tables is cleared first, so a section missing from the input ends up empty instead of
		/// keeping old data.
		/// </summary>
		public virtual void LoadFromJson(Dictionary<string, System.Object> inJsonValue)
		{
			if (inJsonValue != null)
			{
				//  Read VIP level info
				mVIPLevelConfigs.Clear();
				if (inJsonValue.ContainsKey("vip_lvl_infs"))
				{
					// A section whose value is not a list casts to null and is skipped, leaving
					// that table empty.
					List<System.Object> infos = inJsonValue["vip_lvl_infs"] as List<System.Object>;
					if(infos != null)
					{
						for(int i = 0; i < infos.Count; i++)
						{
							// An element that is not a dictionary casts to null, which
							// SCVIPLevelConfig.LoadFromJson ignores, so such an element still adds
							// a level config with level 0 and default values.
							Dictionary<string, System.Object> info = infos[i] as Dictionary<string, System.Object>;
							SCVIPLevelConfig vipLevelConfig = new SCVIPLevelConfig();
							vipLevelConfig.LoadFromJson(info);
							mVIPLevelConfigs.Add(vipLevelConfig);
						}
					}
				}
				
				//  Read VIP duration info
				mVIPDurationInfos.Clear();
				if (inJsonValue.ContainsKey("vip_dur_infs"))
				{
					List<System.Object> infos = inJsonValue["vip_dur_infs"] as List<System.Object>;
					if(infos != null)
					{
						for(int i = 0; i < infos.Count; i++)
						{
							Dictionary<string, System.Object> info = infos[i] as Dictionary<string, System.Object>;
							// A missing "iap_p" or "d" key defaults to 0, so an entry without a
							// price becomes the bracket that starts at 0.
							int price = 0;
							int duration = 0;
							if(info.ContainsKey("iap_p"))
							{
								price = System.Convert.ToInt32(info["iap_p"]);
							}
							if(info.ContainsKey("d"))
							{
								duration = System.Convert.ToInt32(info["d"]);
							}
							// When two entries share a price, the first one read is kept and later
							// ones are dropped, since Add would throw on the duplicate key.
							if(!mVIPDurationInfos.ContainsKey(price))
							{
								mVIPDurationInfos.Add(price, duration);
							}
						}
					}
				}
				
				//  Read VIP points info
				mVIPPointsInfos.Clear();
				if (inJsonValue.ContainsKey("vip_pnt_infs"))
				{
					List<System.Object> infos = inJsonValue["vip_pnt_infs"] as List<System.Object>;
					if(infos != null)
					{
						for(int i = 0; i < infos.Count; i++)
						{
							Dictionary<string, System.Object> info = infos[i] as Dictionary<string, System.Object>;
							int price = 0;
							int points = 0;
							if(info.ContainsKey("iap_p"))
							{
								price = System.Convert.ToInt32(info["iap_p"]);
							}
							if(info.ContainsKey("p"))
							{
								points = System.Convert.ToInt32(info["p"]);
							}
							if(!mVIPPointsInfos.ContainsKey(price))
							{
								mVIPPointsInfos.Add(price, points);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the first config whose level equals inLevel, or null when none matches,
		/// including when nothing is loaded.
		/// </summary>
		public SCVIPLevelConfig GetVIPLevelConfigWithLevel(int inLevel)
		{
			SCVIPLevelConfig vipLevelConfig = null;
			
			for(int i = 0; i < mVIPLevelConfigs.Count; i++)
			{
				if(mVIPLevelConfigs[i].GetLevel() == inLevel)
				{
					vipLevelConfig = mVIPLevelConfigs[i];
					break;
				}
			}
			
			return vipLevelConfig;
		}
		
		/// <summary>
		/// Treats each key as the lower bound of a price bracket. The sorted keys are copied to a
		/// list and scanned from largest to smallest, and the value of the first key not above
		/// inPrice is returned. With brackets 0→7, 500→14 and 1000→30, a price of 750 skips 1000,
		/// matches 500 and returns 14, while a price of 1000 returns 30. A price below the smallest
		/// key, or an empty table, returns 0.
		/// </summary>
		public int GetVIPDurationForIAPPrice(int inPrice)
		{
			int duration = 0;
			
			if(mVIPDurationInfos.Count > 0)
			{
				System.Collections.Generic.List<int> durationKeyList = new System.Collections.Generic.List<int>(mVIPDurationInfos.Keys);
				for(int i = durationKeyList.Count-1; i >= 0; i--)
				{
					if(durationKeyList[i] <= inPrice)
					{
						duration = mVIPDurationInfos[durationKeyList[i]];
						break;
					}
				}
			}
			
			return duration;
		}
		
		/// <summary>
		/// Uses the same bracket search over the points table: with brackets 100→10 and 500→60, a
		/// price of 499 returns 10 and a price of 50 returns 0.
		/// </summary>
		public int GetVIPPointsForIAPPrice(int inPrice)
		{
			int points = 0;
			
			if(mVIPPointsInfos.Count > 0)
			{
				System.Collections.Generic.List<int> pointsKeyList = new System.Collections.Generic.List<int>(mVIPPointsInfos.Keys);
				for(int i = pointsKeyList.Count-1; i >= 0; i--)
				{
					if(pointsKeyList[i] <= inPrice)
					{
						points = mVIPPointsInfos[pointsKeyList[i]];
						break;
					}
				}
			}
			
			return points;
		}

		public int GetVIPTotalLevelCount()
		{
			return mVIPLevelConfigs.Count;
		}

		/// <summary>
		/// Checks levels 1, 2, 3 and so on up to the loaded count, stopping at the first level
		/// whose required points exceed the user's points and returning the level below it. With
		/// levels 1 to 3 requiring 0, 100 and 500 points, 250 points stops at level 3 and gives 2,
		/// while 600 points finishes the loop and gives 3. The result is 0 when level 1 is out of
		/// reach or no levels are loaded.
		/// </summary>
		public int GetVIPLevelBasedOnPoints()
		{
			int totalLevelCount = GetVIPTotalLevelCount ();
			int currentLevel = 0;

			for(int levelCount = 1; levelCount <= totalLevelCount; levelCount++)
			{
				// Levels are fetched by number, so the loop expects the loaded configs to use the
				// numbers 1 through the config count.
				SCVIPLevelConfig vipConfig = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(levelCount);

				if(SCUserDetailsManager.Instance.GetVIPPoints() < vipConfig.GetRequiredVIPPoints())
				{
					currentLevel = vipConfig.GetLevel() - 1;

					break;
				}

				currentLevel = vipConfig.GetLevel();
			}

			return currentLevel;
		}
	}
}

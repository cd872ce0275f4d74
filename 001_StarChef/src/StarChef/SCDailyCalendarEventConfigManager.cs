/*
 * Parses the daily calendar event section of a config dictionary into per-event info objects,
 * holds them in one process-wide map, and answers queries about them. InitFromJSON must run first.
 * It clears the map and refills it from the "cal_evnt" list, nesting cook-time reduction tiers,
 * reward days with level-based bundles, and level-based tuning under each event. The time-window
 * queries compare the game clock with each event's preview, start and end stamps after passing
 * those through SCUtilities.GetLocalTime, and they return the first event in config order that
 * fits. The per-event getters look an event up by id and return 0, an empty string or an empty
 * list when the id is unknown; the level-dependent getters pick the tier that matches the current
 * user level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace StarChef
{
	/// <summary>
	/// Holds one instance, reachable through Instance. The private constructor stops other code
	/// from creating a second map, so every caller reads the same loaded config.
	/// </summary>
	public class SCDailyCalendarEventConfigManager
	{
		// Singleton instance
		private static readonly SCDailyCalendarEventConfigManager instance = new SCDailyCalendarEventConfigManager();
		
		/// <summary>
		/// Maps the event id (a boxed int) to its SCDailyCalendarEventInfo, in the order the events
		/// appeared in the config. That order matters because the time-window scans stop at the
		/// first matching event, so when two events overlap, the one listed earlier wins.
		/// </summary>
		private OrderedDictionary mSCDailyCalendarEventInfoMap;

		/// <summary>
		/// Creates the empty map, so queries made before InitFromJSON see no events instead of
		/// hitting a null map.
		/// </summary>
		private SCDailyCalendarEventConfigManager ()
		{
			mSCDailyCalendarEventInfoMap = new OrderedDictionary();
		}
		
		~SCDailyCalendarEventConfigManager()
		{
		}
		
		/// <summary>
		/// Returns the instance built during type initialization; there is no lazy creation and no
		/// locking.
		/// </summary>
		public static SCDailyCalendarEventConfigManager Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Replaces the loaded events with those in inJsonValue["cal_evnt"]. A null dictionary, or
		/// one without that key, leaves the current map as it is. Each entry must be a
		/// Dictionary&lt;string, object&gt; and each nested list a List&lt;object&gt;; for any
		/// other shape the as casts give null, and the next Count or ContainsKey call throws.
		/// </summary>
		public void InitFromJSON(Dictionary<string, object> inJsonValue)
		{
			if(null != inJsonValue)
			{
				if(true == inJsonValue.ContainsKey("cal_evnt"))
				{
					// The map is cleared only once the key is known to exist, so a reload fully
					// replaces the old set instead of merging with it.
					mSCDailyCalendarEventInfoMap.Clear();
					// Reads the entries by index and builds one SCDailyCalendarEventInfo per
					// entry: defaults are filled in first, then each one is overwritten by its key
					// when that key is present.
					List<object> lCSDailyCalendarEventListObject = inJsonValue["cal_evnt"] as List<object>;
					for(int i = 0; i < lCSDailyCalendarEventListObject.Count; ++i)
					{
						Dictionary<string, object> lDailyCalendarEventDictionaryObject = lCSDailyCalendarEventListObject[i] as Dictionary<string, object>;

						SCDailyCalendarEventInfo lDailyCalendarEventInfo = new SCDailyCalendarEventInfo();

						// These are the values used when a key is missing from the entry. For
						// example, an entry without "no_of_days" keeps 15 days and one without
						// "coin_pri_per" keeps 80. mCalendarEventTargetUser gets no default here,
						// so it keeps whatever value the new object starts with.
						lDailyCalendarEventInfo.mCalendarEventId = 0;
						lDailyCalendarEventInfo.mCalendarEventHeader = string.Empty;
						lDailyCalendarEventInfo.mCalendarEventGoalHeader = string.Empty;
						lDailyCalendarEventInfo.mCalendarEventImagePath = string.Empty;
						lDailyCalendarEventInfo.mCalendarEventChefHatType = 1;
						lDailyCalendarEventInfo.mCalendarEventStartDate = 0;
						lDailyCalendarEventInfo.mCalendarEventPreviewTime = 0;
						lDailyCalendarEventInfo.mCalendarEventEndDate = 0;
						lDailyCalendarEventInfo.mDailyCalendarEventType = 0;
						lDailyCalendarEventInfo.mNumberOfDays = 15;
						lDailyCalendarEventInfo.mXpDivisionFactor = 10;
						lDailyCalendarEventInfo.mCoinPriceFactor = 80;
						lDailyCalendarEventInfo.mDailyCalendarRewardType = 1;

						// Numeric fields go through Convert.ToInt32, which accepts the long,
						// double or string values a JSON parser may produce. A double is rounded
						// to the nearest integer, with halves going to the even number, and a
						// value outside the int range throws OverflowException.
						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("cal_evnt_id"))
						{
							lDailyCalendarEventInfo.mCalendarEventId = Convert.ToInt32(lDailyCalendarEventDictionaryObject["cal_evnt_id"]);
						}
												
						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("cal_evnt_trgt"))
						{
							lDailyCalendarEventInfo.mCalendarEventTargetUser = Convert.ToInt32(lDailyCalendarEventDictionaryObject["cal_evnt_trgt"]);
						}
												
						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("cal_evnt_hdr"))
						{
							// The as string cast stores null, not string.Empty, when the value is
							// present but isn't a string, and that null replaces the empty default
							// set above.
							lDailyCalendarEventInfo.mCalendarEventHeader = (lDailyCalendarEventDictionaryObject["cal_evnt_hdr"]) as string;
						}

						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("cal_evnt_gol_hdr"))
						{
							lDailyCalendarEventInfo.mCalendarEventGoalHeader = (lDailyCalendarEventDictionaryObject["cal_evnt_gol_hdr"]) as string;
						}
												
						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("cal_evnt_logo"))
						{
							lDailyCalendarEventInfo.mCalendarEventImagePath = (lDailyCalendarEventDictionaryObject["cal_evnt_logo"]) as string;
						}
												
						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("chf_hat_type"))
						{
							lDailyCalendarEventInfo.mCalendarEventChefHatType = Convert.ToInt32(lDailyCalendarEventDictionaryObject["chf_hat_type"]);
						}

						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("preview_time"))
						{
							// Time stamps are kept as doubles in whatever units the config
							// supplies. They are converted with SCUtilities.GetLocalTime only when
							// compared with the game clock.
							lDailyCalendarEventInfo.mCalendarEventPreviewTime = Convert.ToDouble(lDailyCalendarEventDictionaryObject["preview_time"]);
						}

						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("evnt_strt_dat"))
						{
							lDailyCalendarEventInfo.mCalendarEventStartDate = Convert.ToDouble(lDailyCalendarEventDictionaryObject["evnt_strt_dat"]);
						}

						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("evnt_end_dat"))
						{
							lDailyCalendarEventInfo.mCalendarEventEndDate = Convert.ToDouble(lDailyCalendarEventDictionaryObject["evnt_end_dat"]);
						}
						
						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("evnt_type"))
						{
							lDailyCalendarEventInfo.mDailyCalendarEventType = Convert.ToInt32(lDailyCalendarEventDictionaryObject["evnt_type"]);
						}

						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("no_of_days"))
						{
							lDailyCalendarEventInfo.mNumberOfDays = Convert.ToInt32(lDailyCalendarEventDictionaryObject["no_of_days"]);
						}

						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("xp_div_fac"))
						{
							lDailyCalendarEventInfo.mXpDivisionFactor = Convert.ToInt32(lDailyCalendarEventDictionaryObject["xp_div_fac"]);
						}
												
						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("coin_pri_per"))
						{
							lDailyCalendarEventInfo.mCoinPriceFactor = Convert.ToInt32(lDailyCalendarEventDictionaryObject["coin_pri_per"]);
						}

						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("evnt_rwd_typ"))
						{
							lDailyCalendarEventInfo.mDailyCalendarRewardType = Convert.ToInt32(lDailyCalendarEventDictionaryObject["evnt_rwd_typ"]);
						}
						
						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("evnt_rwd_piec_lst"))
						{
							// Each list is created only when its key exists; without the key, this
							// method never assigns the field.
							lDailyCalendarEventInfo.mDailyCalendarRewardAssetList = new List<string>();

							List<object> lDailyCalendarRewardAssetList = lDailyCalendarEventDictionaryObject["evnt_rwd_piec_lst"] as List<object>;
							for(int j = 0; j < lDailyCalendarRewardAssetList.Count; ++j)
							{
								// Entries that aren't strings become null elements instead of
								// being skipped, so positions in this list match positions in the
								// config.
								lDailyCalendarEventInfo.mDailyCalendarRewardAssetList.Add(lDailyCalendarRewardAssetList[j] as string);
							}
						}
						
						// Unlike the lists, the decor reward id always gets a value: 0 when
						// "decr_rwd_id" is missing.
						lDailyCalendarEventInfo.mDailyCalendarDecorRewardEntityId = 0;

						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("decr_rwd_id"))
						{
							lDailyCalendarEventInfo.mDailyCalendarDecorRewardEntityId = Convert.ToInt32(lDailyCalendarEventDictionaryObject["decr_rwd_id"]);
						}

						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("decr_tag_lst"))
						{
							lDailyCalendarEventInfo.mDailyCalendarDecorTagToUnlockList = new List<int>();
							
							List<object> lDailyCalendarTagToUnlockList = lDailyCalendarEventDictionaryObject["decr_tag_lst"] as List<object>;
							for(int j = 0; j < lDailyCalendarTagToUnlockList.Count; ++j)
							{
								// Tags are converted one at a time, so a non-numeric tag string
								// makes Convert.ToInt32 throw FormatException and stops the load
								// part-way.
								lDailyCalendarEventInfo.mDailyCalendarDecorTagToUnlockList.Add(Convert.ToInt32(lDailyCalendarTagToUnlockList[j]));
							}
						}

						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("redu_evnt_time"))
						{
							// Tiers are stored in config order. GetCookTimeReductionPercentForTime
							// returns the first tier whose remaining time reaches the requested
							// time, and that is the smallest fitting tier only when the tiers are
							// listed by rising "rema_tim".
							lDailyCalendarEventInfo.mSCDailyCalendarReduceCookTimeInfoList = new List<SCDailyCalendarReduceCookTimeInfo>();

							List<object> lDailyCalendarReduceCookTimeListObject = lDailyCalendarEventDictionaryObject["redu_evnt_time"] as List<object>;
							for(int j = 0; j < lDailyCalendarReduceCookTimeListObject.Count; ++j)
							{
								Dictionary<string, object> lDailyCalendarReduceCookTimeDictionaryObject = lDailyCalendarReduceCookTimeListObject[j] as Dictionary<string, object>;

								SCDailyCalendarReduceCookTimeInfo lDailyCalendarReduceCookTimeInfo= new SCDailyCalendarReduceCookTimeInfo();

								lDailyCalendarReduceCookTimeInfo.mRemainingTime = 0;
								lDailyCalendarReduceCookTimeInfo.mCookTimeReductionPercent = 0;

								if(true == lDailyCalendarReduceCookTimeDictionaryObject.ContainsKey("rema_tim"))
								{
									lDailyCalendarReduceCookTimeInfo.mRemainingTime = Convert.ToInt32(lDailyCalendarReduceCookTimeDictionaryObject["rema_tim"]);
								}

								if(true == lDailyCalendarReduceCookTimeDictionaryObject.ContainsKey("reduc_per"))
								{
									lDailyCalendarReduceCookTimeInfo.mCookTimeReductionPercent = Convert.ToInt32(lDailyCalendarReduceCookTimeDictionaryObject["reduc_per"]);
								}

								lDailyCalendarEventInfo.mSCDailyCalendarReduceCookTimeInfoList.Add(lDailyCalendarReduceCookTimeInfo);
							}
						}

						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("rewd_day_info"))
						{
							// Reward days keep config order. GetPreviousRewardDayForDay relies on
							// that order when it walks the days looking for the last one below a
							// given day.
							lDailyCalendarEventInfo.mSCDailyCalendarRewardDayInfoList = new List<SCDailyCalendarRewardDayInfo>();

							List<object> lDailyCalendarRewardDayListObject = lDailyCalendarEventDictionaryObject["rewd_day_info"] as List<object>;
							for(int j = 0; j < lDailyCalendarRewardDayListObject.Count; ++j)
							{
								Dictionary<string, object> lDailyCalendarRewardDayDictionaryObject = lDailyCalendarRewardDayListObject[j] as Dictionary<string, object>;

								SCDailyCalendarRewardDayInfo lDailyCalendarRewardDayInfo= new SCDailyCalendarRewardDayInfo();

								lDailyCalendarRewardDayInfo.mDay = 0;
								lDailyCalendarRewardDayInfo.mRewardType = 0;

								if(true == lDailyCalendarRewardDayDictionaryObject.ContainsKey("day"))
								{
									lDailyCalendarRewardDayInfo.mDay = Convert.ToInt32(lDailyCalendarRewardDayDictionaryObject["day"]);
								}

								if(true == lDailyCalendarRewardDayDictionaryObject.ContainsKey("type"))
								{
									lDailyCalendarRewardDayInfo.mRewardType = Convert.ToInt32(lDailyCalendarRewardDayDictionaryObject["type"]);
								}

								if(true == lDailyCalendarRewardDayDictionaryObject.ContainsKey("bund_lvl_inf"))
								{
									// Each reward day's bundles are level tiers. The bundle
									// getters scan them from the end for the last one whose level
									// is at or below the user's, so they read the tiers as sorted
									// by rising "lvl_no".
									lDailyCalendarRewardDayInfo.mBundleInfoList = new List<SCDailyCalendarRewardDayBundleInfo>();

									List<object> lDailyCalendarBundleInfoListObject = lDailyCalendarRewardDayDictionaryObject["bund_lvl_inf"] as List<object>;
									for(int k = 0; k < lDailyCalendarBundleInfoListObject.Count; ++k)
									{
										Dictionary<string, object> lDailyCalendarBundleInfoDictionaryObject = lDailyCalendarBundleInfoListObject[k] as Dictionary<string, object>;

										SCDailyCalendarRewardDayBundleInfo lDailyCalendarRewardDayBundleInfo= new SCDailyCalendarRewardDayBundleInfo();

										lDailyCalendarRewardDayBundleInfo.mLevelNumber = 0;
										lDailyCalendarRewardDayBundleInfo.mBundleType = 0;
										lDailyCalendarRewardDayBundleInfo.mBundleSize = 0;

										if(true == lDailyCalendarBundleInfoDictionaryObject.ContainsKey("lvl_no"))
										{
											lDailyCalendarRewardDayBundleInfo.mLevelNumber = Convert.ToInt32(lDailyCalendarBundleInfoDictionaryObject["lvl_no"]);
										}

										if(true == lDailyCalendarBundleInfoDictionaryObject.ContainsKey("bund_typ"))
										{
											lDailyCalendarRewardDayBundleInfo.mBundleType = Convert.ToInt32(lDailyCalendarBundleInfoDictionaryObject["bund_typ"]);
										}
										
										if(true == lDailyCalendarBundleInfoDictionaryObject.ContainsKey("bund_size"))
										{
											lDailyCalendarRewardDayBundleInfo.mBundleSize = Convert.ToInt32(lDailyCalendarBundleInfoDictionaryObject["bund_size"]);
										}

										lDailyCalendarRewardDayInfo.mBundleInfoList.Add(lDailyCalendarRewardDayBundleInfo);
									}
								}
								
								lDailyCalendarEventInfo.mSCDailyCalendarRewardDayInfoList.Add(lDailyCalendarRewardDayInfo);
							}
						}

						if(true == lDailyCalendarEventDictionaryObject.ContainsKey("cal_evnt_lvl_info"))
						{
							// Level info is keyed by "lvl_no". OrderedDictionary.Add throws
							// ArgumentException if two entries share a level number.
							// GetCalendarEventLevelInfo reads the keys by position and takes them
							// to rise through the list.
							lDailyCalendarEventInfo.mSCDailyCalendarEventLevelInfoMap = new OrderedDictionary();

							List<object> lDailyCalendarEventInfoListObject = lDailyCalendarEventDictionaryObject["cal_evnt_lvl_info"] as List<object>;
							for(int j = 0; j < lDailyCalendarEventInfoListObject.Count; ++j)
							{
								Dictionary<string, object> lDailyCalendarEventInfoDictionaryObject = lDailyCalendarEventInfoListObject[j] as Dictionary<string, object>;

								SCDailyCalendarEventLevelInfo lDailyCalendarEventLevelInfo= new SCDailyCalendarEventLevelInfo();

								lDailyCalendarEventLevelInfo.mLevelNumber = 0;
								lDailyCalendarEventLevelInfo.mNumberOfRecipeGoals = 0;
								lDailyCalendarEventLevelInfo.mNumberOfCropGoals = 0;
								lDailyCalendarEventLevelInfo.mItemSelectionOffset = 0;
								lDailyCalendarEventLevelInfo.mMinCookTime = 0;
								lDailyCalendarEventLevelInfo.mMaxCookTime = 0;
								lDailyCalendarEventLevelInfo.mMinGrowTimeForFruit = 0;
								lDailyCalendarEventLevelInfo.mMaxGrowTimeForFruit = 0;
								lDailyCalendarEventLevelInfo.mMinGrowTimeForVeg = 0;
								lDailyCalendarEventLevelInfo.mMaxGrowTimeForVeg = 0;
								lDailyCalendarEventLevelInfo.mMinChefHat = 0;
								lDailyCalendarEventLevelInfo.mMaxChefHat = 0;
								lDailyCalendarEventLevelInfo.mChefHatAdditionFactor = 0;
								lDailyCalendarEventLevelInfo.mMysteryBoxRewardCash = 0;
								lDailyCalendarEventLevelInfo.mMysteryBoxRewardCoins = 0;
								lDailyCalendarEventLevelInfo.mMysteryBoxRewardGoodies = 0;
								lDailyCalendarEventLevelInfo.mMysteryBoxRewardXp = 0;
								// The quantity caps default to 21, not 0, when the config leaves
								// them out.
								lDailyCalendarEventLevelInfo.mMaxRecipeQuantity = 21;
								lDailyCalendarEventLevelInfo.mMaxCropQuantity = 21;

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("lvl_no"))
								{
									lDailyCalendarEventLevelInfo.mLevelNumber = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["lvl_no"]);
								}

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("no_of_recp_gols"))
								{
									lDailyCalendarEventLevelInfo.mNumberOfRecipeGoals = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["no_of_recp_gols"]);
								}

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("no_of_crp_gols"))
								{
									lDailyCalendarEventLevelInfo.mNumberOfCropGoals = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["no_of_crp_gols"]);
								}
								
								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("ele_sel_ofset"))
								{
									lDailyCalendarEventLevelInfo.mItemSelectionOffset = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["ele_sel_ofset"]);
								}
												
								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("min_cok_tim"))
								{
									lDailyCalendarEventLevelInfo.mMinCookTime = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["min_cok_tim"]);
								}

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("max_cok_tim"))
								{
									lDailyCalendarEventLevelInfo.mMaxCookTime = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["max_cok_tim"]);
								}

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("min_grw_tim_frut"))
								{
									lDailyCalendarEventLevelInfo.mMinGrowTimeForFruit = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["min_grw_tim_frut"]);
								}

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("max_grw_tim_frut"))
								{
									lDailyCalendarEventLevelInfo.mMaxGrowTimeForFruit = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["max_grw_tim_frut"]);
								}

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("min_grw_tim_veg"))
								{
									lDailyCalendarEventLevelInfo.mMinGrowTimeForVeg = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["min_grw_tim_veg"]);
								}

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("max_grw_tim_veg"))
								{
									lDailyCalendarEventLevelInfo.mMaxGrowTimeForVeg = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["max_grw_tim_veg"]);
								}

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("min_cef_hat"))
								{
									lDailyCalendarEventLevelInfo.mMinChefHat = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["min_cef_hat"]);
								}

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("max_cef_hat"))
								{
									lDailyCalendarEventLevelInfo.mMaxChefHat = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["max_cef_hat"]);
								}

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("cef_hat_ad_fac"))
								{
									lDailyCalendarEventLevelInfo.mChefHatAdditionFactor = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["cef_hat_ad_fac"]);
								}

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("myst_box_rwd_cash"))
								{
									lDailyCalendarEventLevelInfo.mMysteryBoxRewardCash = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["myst_box_rwd_cash"]);
								}

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("myst_box_rwd_coin"))
								{
									lDailyCalendarEventLevelInfo.mMysteryBoxRewardCoins = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["myst_box_rwd_coin"]);
								}
								
								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("myst_box_rwd_goody"))
								{
									lDailyCalendarEventLevelInfo.mMysteryBoxRewardGoodies = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["myst_box_rwd_goody"]);
								}
												
								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("myst_box_rwd_xp"))
								{
									lDailyCalendarEventLevelInfo.mMysteryBoxRewardXp = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["myst_box_rwd_xp"]);
								}

								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("max_recipe_quantity"))
								{
									lDailyCalendarEventLevelInfo.mMaxRecipeQuantity = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["max_recipe_quantity"]);
								}
								
								if(true == lDailyCalendarEventInfoDictionaryObject.ContainsKey("max_crop_quantity"))
								{
									lDailyCalendarEventLevelInfo.mMaxCropQuantity = Convert.ToInt32(lDailyCalendarEventInfoDictionaryObject["max_crop_quantity"]);
								}

								// The tier is keyed by its level number, which
								// GetCalendarEventLevelInfo later compares with the user level.
								// Every entry without "lvl_no" lands on key 0.
								lDailyCalendarEventInfo.mSCDailyCalendarEventLevelInfoMap.Add(lDailyCalendarEventLevelInfo.mLevelNumber, lDailyCalendarEventLevelInfo);
							}						
						}

						// Add throws ArgumentException on a repeated id. Entries without
						// "cal_evnt_id" all get id 0 and so collide with each other. Because the
						// map was already cleared, the events before the duplicate stay loaded and
						// the rest are lost.
						mSCDailyCalendarEventInfoMap.Add(lDailyCalendarEventInfo.mCalendarEventId, lDailyCalendarEventInfo);
					}
				}
			}
		}

		/// <summary>
		/// Reports whether any event is running now and visible to this player. Both bounds are
		/// strict, so at exactly the converted start or end time the event doesn't count;
		/// GetCurrentCalendarEventId, by contrast, includes the start instant. Target user 1
		/// matches every player, 2 matches only when SCDailyCalendarEventManager reports this
		/// player as targeted, and any other value never matches.
		/// </summary>
		public bool HasAnyDailyCalendarEvent()
		{
			bool lDailyCalendarEventAvailable = false;
			// The clock is read once before the loop, so every event is judged against the same
			// instant.
			double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
			foreach(DictionaryEntry lEntry in mSCDailyCalendarEventInfoMap)
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)lEntry.Value;
				if(null != lDailyCalendarEventInfo)
				{
					// The comparison uses converted values, while GetCalendarEventStartDate and
					// GetCalendarEventEndDate below return the raw stored ones.
					double lEventStartDate = SCUtilities.GetLocalTime(lDailyCalendarEventInfo.mCalendarEventStartDate);
					double lEventEndDate = SCUtilities.GetLocalTime(lDailyCalendarEventInfo.mCalendarEventEndDate);

					if(lCurrentTime > lEventStartDate &&
					   lCurrentTime < lEventEndDate)
					{
						if(1 == lDailyCalendarEventInfo.mCalendarEventTargetUser)//For all
						{
							lDailyCalendarEventAvailable = true;
							break;
						}
						else if(2 == lDailyCalendarEventInfo.mCalendarEventTargetUser)//For specific targeted players
						{
							// If this player isn't targeted, the scan moves on to later events
							// instead of returning false at once.
							if(true == SCDailyCalendarEventManager.Instance.IsSpecificTargetedUser())
							{
								lDailyCalendarEventAvailable = true;
								break;
							}
						}
					}
				}
			}

			return lDailyCalendarEventAvailable;
		}

		/// <summary>
		/// Reports whether the player is inside an event's preview window, after preview_time and
		/// before the start. Example, with values after conversion: preview 100, start 200 and
		/// clock 150 give true for a target-all event. At 200 the event has left this window, and
		/// because HasAnyDailyCalendarEvent uses strict checks, it isn't counted as running at
		/// exactly 200 either.
		/// </summary>
		public bool IsPreviousDayOfDailyCalendarEvent()
		{
			bool lIsPreviousDayOfDailyCalendarEvent = false;
			double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
			foreach(DictionaryEntry lEntry in mSCDailyCalendarEventInfoMap)
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)lEntry.Value;
				if(null != lDailyCalendarEventInfo)
				{
					double lEventPreviewTime = SCUtilities.GetLocalTime(lDailyCalendarEventInfo.mCalendarEventPreviewTime);
					double lEventStartDate = SCUtilities.GetLocalTime(lDailyCalendarEventInfo.mCalendarEventStartDate);					

					if(lCurrentTime > lEventPreviewTime &&
					   lCurrentTime < lEventStartDate)
					{
						if(1 == lDailyCalendarEventInfo.mCalendarEventTargetUser)//For all
						{
							lIsPreviousDayOfDailyCalendarEvent = true;
							break;
						}
						else if(2 == lDailyCalendarEventInfo.mCalendarEventTargetUser)//For specific targeted players
						{
							if(true == SCDailyCalendarEventManager.Instance.IsSpecificTargetedUser())
							{
								lIsPreviousDayOfDailyCalendarEvent = true;
								break;
							}
						}
					}
				}
			}
			
			return lIsPreviousDayOfDailyCalendarEvent;
		}

		/// <summary>
		/// Returns the id of the first event, in config order, whose preview window contains the
		/// current time, or 0 when none does. Unlike IsPreviousDayOfDailyCalendarEvent, it doesn't
		/// consult mCalendarEventTargetUser.
		/// </summary>
		public int GetEventIdForEventAfterComingSoon()
		{
			int lCalendarEventId = 0;
			double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
			foreach(DictionaryEntry lEntry in mSCDailyCalendarEventInfoMap)
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)lEntry.Value;
				if(null != lDailyCalendarEventInfo)
				{
					double lEventPreviewTime = SCUtilities.GetLocalTime(lDailyCalendarEventInfo.mCalendarEventPreviewTime);
					double lEventStartDate = SCUtilities.GetLocalTime(lDailyCalendarEventInfo.mCalendarEventStartDate);
					
					if(lCurrentTime > lEventPreviewTime &&
					   lCurrentTime < lEventStartDate)
					{
						lCalendarEventId = lDailyCalendarEventInfo.mCalendarEventId;
						break;
					}
				}
			}

			return lCalendarEventId;
		}

		/// <summary>
		/// Returns the id of the first running event in config order; the start bound is inclusive
		/// and the end bound exclusive. The result is 0 both when nothing runs and when the running
		/// event was loaded with id 0. Target user isn't checked here; GetCalendarEventTargetedUser
		/// exposes it separately.
		/// </summary>
		public int GetCurrentCalendarEventId()
		{
			int lCalendarEventId = 0;
			double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
			foreach(DictionaryEntry lEntry in mSCDailyCalendarEventInfoMap)
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)lEntry.Value;
				if(null != lDailyCalendarEventInfo)
				{
					double lEventStartDate = SCUtilities.GetLocalTime(lDailyCalendarEventInfo.mCalendarEventStartDate);
					double lEventEndDate = SCUtilities.GetLocalTime(lDailyCalendarEventInfo.mCalendarEventEndDate);
					
					if(lCurrentTime >= lEventStartDate &&
					   lCurrentTime < lEventEndDate)
					{
						lCalendarEventId = lDailyCalendarEventInfo.mCalendarEventId;
						break;
					}
				}
			}

			return lCalendarEventId;
		}

		/// <summary>
		/// All the per-id getters follow one pattern. Contains checks for the boxed id, and the
		/// indexer is called with an (object) cast so that the key overload runs. Passing a plain
		/// int would select OrderedDictionary's positional indexer and return the entry at that
		/// position instead. An unknown id gives 0 here.
		/// </summary>
		public int GetCalendarEventTargetedUser(int inCalendarEventId)
		{
			int lCalendarEventTargetUser = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventTargetUser = lDailyCalendarEventInfo.mCalendarEventTargetUser;
			}

			return lCalendarEventTargetUser;
		}

		/// <summary>
		/// An unknown id gives string.Empty, but a known id can still give null if the config value
		/// wasn't a string.
		/// </summary>
		public string GetCalendarEventHeaderText(int inCalendarEventId)
		{
			string lCalendarEventHeader = string.Empty;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventHeader = lDailyCalendarEventInfo.mCalendarEventHeader;
			}

			return lCalendarEventHeader;
		}

		public string GetCalendarEventGoalHeaderText(int inCalendarEventId)
		{
			string lCalendarEventGoalHeader = string.Empty;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventGoalHeader = lDailyCalendarEventInfo.mCalendarEventGoalHeader;
			}
			
			return lCalendarEventGoalHeader;
		}

		public string GetCalendarEventImagePath(int inCalendarEventId)
		{
			string lCalendarEventImagePath = string.Empty;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventImagePath = lDailyCalendarEventInfo.mCalendarEventImagePath;
			}
			
			return lCalendarEventImagePath;
		}

		/// <summary>
		/// Returns 0 for an unknown id, while a loaded event without "chf_hat_type" holds the
		/// parser default of 1.
		/// </summary>
		public int GetCalendarEventChefHatType(int inCalendarEventId)
		{
			int lCalendarEventChefHatType = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventChefHatType = lDailyCalendarEventInfo.mCalendarEventChefHatType;
			}
			
			return lCalendarEventChefHatType;
		}

		/// <summary>
		/// Returns the stored value without calling SCUtilities.GetLocalTime, so it can't be
		/// compared directly with the converted times used in the window checks above.
		/// </summary>
		public double GetCalendarEventStartDate(int inCalendarEventId)
		{
			double lCalendarEventStartDate = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventStartDate = lDailyCalendarEventInfo.mCalendarEventStartDate;
			}
			
			return lCalendarEventStartDate;
		}

		public double GetCalendarEventEndDate(int inCalendarEventId)
		{
			double lCalendarEventEndDate = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventEndDate = lDailyCalendarEventInfo.mCalendarEventEndDate;
			}
			
			return lCalendarEventEndDate;
		}

		public double GetCalendarEventPreviewStartTime(int inCalendarEventId)
		{
			double lCalendarEventPreviewTime = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventPreviewTime = lDailyCalendarEventInfo.mCalendarEventPreviewTime;
			}
			
			return lCalendarEventPreviewTime;
		}

		public int GetEventType(int inCalendarEventId)
		{
			int lCalendarEventType = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventType = lDailyCalendarEventInfo.mDailyCalendarEventType;
			}
			
			return lCalendarEventType;
		}

		/// <summary>
		/// An unknown id gives 0 here, even though a loaded event without "no_of_days" defaults to
		/// 15. The same gap between the lookup fallback and the parser default applies to the XP,
		/// coin and reward-type getters below.
		/// </summary>
		public int GetNumberOfDaysOfEvent(int inCalendarEventId)
		{
			int lCalendarEventNumberOfDays = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventNumberOfDays = lDailyCalendarEventInfo.mNumberOfDays;
			}

			return lCalendarEventNumberOfDays;
		}

		public int GetXpDivisionFactor(int inCalendarEventId)
		{
			int lCalendarEventXpDivisionFactor = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventXpDivisionFactor = lDailyCalendarEventInfo.mXpDivisionFactor;
			}

			return lCalendarEventXpDivisionFactor;
		}

		public int GetCoinPriceFactor(int inCalendarEventId)
		{
			int lCalendarEventCoinPriceFactor = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventCoinPriceFactor = lDailyCalendarEventInfo.mCoinPriceFactor;
			}
			
			return lCalendarEventCoinPriceFactor;
		}

		public int GetRewardType(int inCalendarEventId)
		{
			int lCalendarEventRewardType = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventRewardType = lDailyCalendarEventInfo.mDailyCalendarRewardType;
			}
			
			return lCalendarEventRewardType;
		}

		public int GetDecorRewardEntityId(int inCalendarEventId)
		{
			int lCalendarEventDecorRewardEntityId = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lCalendarEventDecorRewardEntityId = lDailyCalendarEventInfo.mDailyCalendarDecorRewardEntityId;
			}
			
			return lCalendarEventDecorRewardEntityId;
		}

		/// <summary>
		/// Returns the list stored in the event itself, not a copy, so a caller that edits it
		/// changes the loaded config. Only the unknown-id case returns a new empty list.
		/// </summary>
		public List<string> GetRewardAssetList(int inCalendarEventId)
		{
			List<string> lDailyCalendarEventRewardEasetList = new List<string>();
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lDailyCalendarEventRewardEasetList = lDailyCalendarEventInfo.mDailyCalendarRewardAssetList;
			}
			
			return lDailyCalendarEventRewardEasetList;
		}

		/// <summary>
		/// Like GetRewardAssetList, this returns the event's own list rather than a copy.
		/// </summary>
		public List<int> GetDecorTagToUnlockList(int inCalendarEventId)
		{
			List<int> lDecorTagToUnlockList = new List<int>();
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lDecorTagToUnlockList = lDailyCalendarEventInfo.mDailyCalendarDecorTagToUnlockList;
			}
			
			return lDecorTagToUnlockList;
		}

		
		/// <summary>
		/// Builds a new list of the tier thresholds in config order, so callers get their own copy
		/// and can change it freely.
		/// </summary>
		public List<int> GetReducedCookRemainingTimeList(int inCalendarEventId)
		{
			List<int> lReducedCookTimeList = new List<int>();
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				List<SCDailyCalendarReduceCookTimeInfo> lSCDailyCalendarReduceCookTimeInfoList = lDailyCalendarEventInfo.mSCDailyCalendarReduceCookTimeInfoList;
				for(int i = 0; i < lSCDailyCalendarReduceCookTimeInfoList.Count; ++i)
				{
					lReducedCookTimeList.Add(lSCDailyCalendarReduceCookTimeInfoList[i].mRemainingTime);
				}
			}
			
			return lReducedCookTimeList;
		}

		/// <summary>
		/// Returns the percent of the first tier, in config order, whose mRemainingTime is at least
		/// inTime, or 0 when no tier qualifies or the id is unknown. Example with tiers (60, 10),
		/// (300, 20), (900, 30): inTime 200 skips 60 and returns 20, inTime 900 returns 30, and
		/// inTime 1000 returns 0.
		/// </summary>
		public int GetCookTimeReductionPercentForTime(int inCalendarEventId, int inTime)
		{
			int lCookTimeReductionPercent = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				List<SCDailyCalendarReduceCookTimeInfo> lSCDailyCalendarReduceCookTimeInfoList = lDailyCalendarEventInfo.mSCDailyCalendarReduceCookTimeInfoList;
				for(int i = 0; i < lSCDailyCalendarReduceCookTimeInfoList.Count; ++i)
				{
					// Because the first fitting tier wins, order decides the result. With tiers
					// listed as (900, 30) then (300, 20), inTime 200 returns 30.
					if(lSCDailyCalendarReduceCookTimeInfoList[i].mRemainingTime >= inTime)
					{
						lCookTimeReductionPercent = lSCDailyCalendarReduceCookTimeInfoList[i].mCookTimeReductionPercent;
						break;
					}
				}
			}
			
			return lCookTimeReductionPercent;
		}

		/// <summary>
		/// Counts every configured reward day, whatever its type.
		/// </summary>
		public int GetRewardDayCount(int inCalendarEventId)
		{
			int lRewardDayCount = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				List<SCDailyCalendarRewardDayInfo> lSCDailyCalendarRewardDayInfoList = lDailyCalendarEventInfo.mSCDailyCalendarRewardDayInfoList;
				lRewardDayCount = lSCDailyCalendarRewardDayInfoList.Count;
			}
			
			return lRewardDayCount;
		}

		/// <summary>
		/// Counts only the days of type 0 or 1. Example with day types 0, 2, 1, 1: the type-2 day
		/// is skipped and the count is 3.
		/// </summary>
		public int GetDecorOrMystryRewardCount(int inCalendarEventId)
		{
			int lRewardCount = 0;
			
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				List<SCDailyCalendarRewardDayInfo> lSCDailyCalendarRewardDayInfoList = lDailyCalendarEventInfo.mSCDailyCalendarRewardDayInfoList;
				for(int i = 0; i < lSCDailyCalendarRewardDayInfoList.Count; ++i)
				{
					if(0 == lSCDailyCalendarRewardDayInfoList[i].mRewardType ||//This is using for decor reward.
					   1 == lSCDailyCalendarRewardDayInfoList[i].mRewardType)//This is using for Mystry box reward
					{
						lRewardCount++;
					}
				}
			}

			return lRewardCount;
		}

		/// <summary>
		/// Returns the event's own reward-day list rather than a copy, so edits by the caller reach
		/// the loaded config.
		/// </summary>
		public List<SCDailyCalendarRewardDayInfo> GetRewardDayInfoList(int inCalendarEventId)
		{
			List<SCDailyCalendarRewardDayInfo> lRewardDayInfoList = new List<SCDailyCalendarRewardDayInfo>();
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				lRewardDayInfoList = lDailyCalendarEventInfo.mSCDailyCalendarRewardDayInfoList;
			}
			
			return lRewardDayInfoList;
		}

		/// <summary>
		/// Builds a new list of day numbers in config order; for example, days configured as 3, 7,
		/// 10 give [3, 7, 10].
		/// </summary>
		public List<int> GetRewardDayList(int inCalendarEventId)
		{
			List<int> lRewardDayList = new List<int>();
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				List<SCDailyCalendarRewardDayInfo> lSCDailyCalendarRewardDayInfoList = lDailyCalendarEventInfo.mSCDailyCalendarRewardDayInfoList;
				for(int i = 0; i < lSCDailyCalendarRewardDayInfoList.Count; ++i)
				{
					lRewardDayList.Add(lSCDailyCalendarRewardDayInfoList[i].mDay);
				}
			}
			
			return lRewardDayList;
		}

		/// <summary>
		/// Returns the type of the first entry for inDay. A day with no entry, an unknown id and a
		/// day configured with type 0 all give 0, so the result alone can't tell them apart.
		/// </summary>
		public int GetRewardTypeForDay(int inCalendarEventId, int inDay)
		{
			int lRewardType = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				List<SCDailyCalendarRewardDayInfo> lSCDailyCalendarRewardDayInfoList = lDailyCalendarEventInfo.mSCDailyCalendarRewardDayInfoList;
				for(int i = 0; i < lSCDailyCalendarRewardDayInfoList.Count; ++i)
				{
					if(lSCDailyCalendarRewardDayInfoList[i].mDay == inDay)
					{
						lRewardType = lSCDailyCalendarRewardDayInfoList[i].mRewardType;
						break;
					}
				}
			}

			return lRewardType;
		}

		/// <summary>
		/// Returns the largest configured day below inDay, taking the days to be in rising order:
		/// the loop copies each day until it meets one at or past inDay. Example with days 3, 7,
		/// 10: inDay 8 gives 7, inDay 11 gives 10, and inDay 3 or lower gives the starting value 1,
		/// because the first day already ends the loop.
		/// </summary>
		public int GetPreviousRewardDayForDay(int inCalendarEventId, int inDay)
		{
			//We doesn't wants to count day 0
			int lPreviousRewardDay = 1;
			
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				List<SCDailyCalendarRewardDayInfo> lSCDailyCalendarRewardDayInfoList = lDailyCalendarEventInfo.mSCDailyCalendarRewardDayInfoList;
				for(int i = 0; i < lSCDailyCalendarRewardDayInfoList.Count; ++i)
				{
					if(lSCDailyCalendarRewardDayInfoList[i].mDay >= inDay)
					{
						break;
					}
					
					lPreviousRewardDay = lSCDailyCalendarRewardDayInfoList[i].mDay;
				}
			}
			
			return lPreviousRewardDay;
		}
		
		/// <summary>
		/// Finds the entry for inDay, then walks its bundle tiers from last to first and returns
		/// the type of the first tier whose level is at or below the current user level. Example
		/// with tier levels 1, 10, 20 and user level 15: index 2 (level 20) is skipped and index 1
		/// (level 10) is used. A user below every tier, or a day that isn't configured, gives 0.
		/// </summary>
		public int GetBundleEntityTypeForDay(int inCalendarEventId, int inDay)
		{
			int lBundleEntityType = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				List<SCDailyCalendarRewardDayInfo> lSCDailyCalendarRewardDayInfoList = lDailyCalendarEventInfo.mSCDailyCalendarRewardDayInfoList;
				for(int i = 0; i < lSCDailyCalendarRewardDayInfoList.Count; ++i)
				{
					if(lSCDailyCalendarRewardDayInfoList[i].mDay == inDay)
					{
						// The user level is read only after the day matches, so a request for a
						// day the event doesn't have never touches the user details manager.
						int lCurrentUserLevel = (int)(SCUserDetailsManager.Instance.GetCurrentUserLevelNumber ());
						List<SCDailyCalendarRewardDayBundleInfo> lSCDailyCalendarRewardDayBundleInfoList = lSCDailyCalendarRewardDayInfoList[i].mBundleInfoList;
						// Walking backwards means that, with tiers sorted by rising level, the
						// highest tier the user has reached wins.
						for(int j = lSCDailyCalendarRewardDayBundleInfoList.Count-1; j >= 0; --j)
						{
							if(lSCDailyCalendarRewardDayBundleInfoList[j].mLevelNumber <= lCurrentUserLevel)
							{
								lBundleEntityType = lSCDailyCalendarRewardDayBundleInfoList[j].mBundleType;
								break;
							}
						}

						// Stops after the first entry for inDay even if no tier matched, so a
						// later duplicate entry for the same day is never consulted.
						break;
					}
				}
			}
			
			return lBundleEntityType;
		}

		/// <summary>
		/// Uses the same day match and tier walk as GetBundleEntityTypeForDay but returns
		/// mBundleSize. The two getters pick the same tier as long as the user level doesn't change
		/// between the calls.
		/// </summary>
		public int GetBundleSizeForDay(int inCalendarEventId, int inDay)
		{
			int lBundleSize = 0;
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				List<SCDailyCalendarRewardDayInfo> lSCDailyCalendarRewardDayInfoList = lDailyCalendarEventInfo.mSCDailyCalendarRewardDayInfoList;
				for(int i = 0; i < lSCDailyCalendarRewardDayInfoList.Count; ++i)
				{
					if(lSCDailyCalendarRewardDayInfoList[i].mDay == inDay)
					{
						int lCurrentUserLevel = (int)(SCUserDetailsManager.Instance.GetCurrentUserLevelNumber ());
						List<SCDailyCalendarRewardDayBundleInfo> lSCDailyCalendarRewardDayBundleInfoList = lSCDailyCalendarRewardDayInfoList[i].mBundleInfoList;
						for(int j = lSCDailyCalendarRewardDayBundleInfoList.Count-1; j >= 0; --j)
						{
							if(lSCDailyCalendarRewardDayBundleInfoList[j].mLevelNumber <= lCurrentUserLevel)
							{
								lBundleSize = lSCDailyCalendarRewardDayBundleInfoList[j].mBundleSize;
								break;
							}
						}
						
						break;
					}
				}
			}

			return lBundleSize;
		}

		/// <summary>
		/// Every level-based getter from here down reads from the tier that
		/// GetCalendarEventLevelInfo picks for the current user level. For an unknown id, or a user
		/// below every tier, the values come from a newly constructed SCDailyCalendarEventLevelInfo
		/// rather than from the config.
		/// </summary>
		public int GetNumberOfRecipeGoals(int inCalendarEventId)
		{
			int lNumberOfRecipeGoals = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lNumberOfRecipeGoals = lSCDailyCalendarEventLevelInfo.mNumberOfRecipeGoals;
			}

			return lNumberOfRecipeGoals;
		}

		public int GetNumberOfCropGoals(int inCalendarEventId)
		{
			int lNumberOfCropGoals = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lNumberOfCropGoals = lSCDailyCalendarEventLevelInfo.mNumberOfCropGoals;
			}

			return lNumberOfCropGoals;
		}

		/// <summary>
		/// Adds the recipe and crop goals of the same tier; for example, 3 recipe goals and 2 crop
		/// goals give 5.
		/// </summary>
		public int GetTotalNumberOfGoals(int inCalendarEventId)
		{
			int lTotalNumberOfGoals = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lTotalNumberOfGoals = lSCDailyCalendarEventLevelInfo.mNumberOfRecipeGoals + lSCDailyCalendarEventLevelInfo.mNumberOfCropGoals;
			}
			
			return lTotalNumberOfGoals;
		}

		public int GetItemSelectionOffset(int inCalendarEventId)
		{
			int lItemSelectionOffset = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lItemSelectionOffset = lSCDailyCalendarEventLevelInfo.mItemSelectionOffset;
			}

			return lItemSelectionOffset;
		}

		public int GetMinCookTime(int inCalendarEventId)
		{
			int lMinCookTime = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMinCookTime = lSCDailyCalendarEventLevelInfo.mMinCookTime;
			}

			return lMinCookTime;
		}
		
		public int GetMaxCookTime(int inCalendarEventId)
		{
			int lMaxCookTime = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMaxCookTime = lSCDailyCalendarEventLevelInfo.mMaxCookTime;
			}

			return lMaxCookTime;
		}

		public int GetMinGrowTimeForFruit(int inCalendarEventId)
		{
			int lMinGrowTimeForFruit = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMinGrowTimeForFruit = lSCDailyCalendarEventLevelInfo.mMinGrowTimeForFruit;
			}

			return lMinGrowTimeForFruit;
		}

		public int GetMaxGrowTimeForFruit(int inCalendarEventId)
		{
			int lMaxGrowTimeForFruit = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMaxGrowTimeForFruit = lSCDailyCalendarEventLevelInfo.mMaxGrowTimeForFruit;
			}

			return lMaxGrowTimeForFruit;
		}

		public int GetMinGrowTimeForVeg(int inCalendarEventId)
		{
			int lMinGrowTimeForVeg = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMinGrowTimeForVeg = lSCDailyCalendarEventLevelInfo.mMinGrowTimeForVeg;
			}
			
			return lMinGrowTimeForVeg;
		}
		
		public int GetMaxGrowTimeForVeg(int inCalendarEventId)
		{
			int lMaxGrowTimeForVeg = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMaxGrowTimeForVeg = lSCDailyCalendarEventLevelInfo.mMaxGrowTimeForVeg;
			}
			
			return lMaxGrowTimeForVeg;
		}
		
		public int GetMinChefHat(int inCalendarEventId)
		{
			int lMinChefHat = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMinChefHat = lSCDailyCalendarEventLevelInfo.mMinChefHat;
			}
			
			return lMinChefHat;
		}
		
		public int GetMaxChefHat(int inCalendarEventId)
		{
			int lMaxChefHat = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMaxChefHat = lSCDailyCalendarEventLevelInfo.mMaxChefHat;
			}
			
			return lMaxChefHat;
		}

		public int GetChefHatAdditionFactor(int inCalendarEventId)
		{
			int lChefHatAdditionFactor = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lChefHatAdditionFactor = lSCDailyCalendarEventLevelInfo.mChefHatAdditionFactor;
			}
			
			return lChefHatAdditionFactor;
		}

		public int GetMysteryBoxRewardCash(int inCalendarEventId)
		{
			int lMysteryBoxRewardCash = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMysteryBoxRewardCash = lSCDailyCalendarEventLevelInfo.mMysteryBoxRewardCash;
			}
			
			return lMysteryBoxRewardCash;
		}

		public int GetMysteryBoxRewardCoins(int inCalendarEventId)
		{
			int lMysteryBoxRewardCoins = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMysteryBoxRewardCoins = lSCDailyCalendarEventLevelInfo.mMysteryBoxRewardCoins;
			}
			
			return lMysteryBoxRewardCoins;
		}

		public int GetMysteryBoxRewardGoodies(int inCalendarEventId)
		{
			int lMysteryBoxRewardGoodies = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMysteryBoxRewardGoodies = lSCDailyCalendarEventLevelInfo.mMysteryBoxRewardGoodies;
			}
			
			return lMysteryBoxRewardGoodies;
		}

		public int GetMysteryBoxRewardXp(int inCalendarEventId)
		{
			int lMysteryBoxRewardXp = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMysteryBoxRewardXp = lSCDailyCalendarEventLevelInfo.mMysteryBoxRewardXp;
			}
			
			return lMysteryBoxRewardXp;
		}

		/// <summary>
		/// The parser default of 21 applies only to tiers loaded from config. When no tier matches,
		/// the value comes from the newly constructed fallback object.
		/// </summary>
		public int GetMaxRecipeQuantity(int inCalendarEventId)
		{
			int lMaxRecipeQuantity = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMaxRecipeQuantity = lSCDailyCalendarEventLevelInfo.mMaxRecipeQuantity;
			}
			
			return lMaxRecipeQuantity;
		}

		public int GetMaxCropQuantity(int inCalendarEventId)
		{
			int lMaxCropQuantity = 0;
			SCDailyCalendarEventLevelInfo lSCDailyCalendarEventLevelInfo = GetCalendarEventLevelInfo(inCalendarEventId);
			if(null != lSCDailyCalendarEventLevelInfo)
			{
				lMaxCropQuantity = lSCDailyCalendarEventLevelInfo.mMaxCropQuantity;
			}
			
			return lMaxCropQuantity;
		}

		/// <summary>
		/// Picks the level tier for the current user. It copies the keys (the level numbers) into
		/// an int array, walks them from last to first, and takes the first one at or below the
		/// user level. Example with tiers 1, 5, 10 and user level 7: 10 is skipped and 5 matches at
		/// position 1. A user below every tier, an event with no tiers, or an unknown id gets a
		/// newly constructed info object, never null.
		/// </summary>
		public SCDailyCalendarEventLevelInfo GetCalendarEventLevelInfo(int inCalendarEventId)
		{
			SCDailyCalendarEventLevelInfo lCalendarEventLevelInfo = new SCDailyCalendarEventLevelInfo();
			
			if(true == mSCDailyCalendarEventInfoMap.Contains(inCalendarEventId))
			{
				SCDailyCalendarEventInfo lDailyCalendarEventInfo = (SCDailyCalendarEventInfo)mSCDailyCalendarEventInfoMap[(object)inCalendarEventId];
				OrderedDictionary lCalendarEventLevelInfoMap = lDailyCalendarEventInfo.mSCDailyCalendarEventLevelInfoMap;
				int lCurrentUserLevel = (int)(SCUserDetailsManager.Instance.GetCurrentUserLevelNumber ());
				// With no tiers the loop is skipped and the fresh object made above is returned.
				if(lCalendarEventLevelInfoMap.Count > 0)
				{
					ICollection lKeyCollection = lCalendarEventLevelInfoMap.Keys;
					int[] lKeyArray = new int[lKeyCollection.Count];
					// CopyTo unboxes the int keys into the int array. Positions in this array
					// match positions in the map, which lets the loop below fetch the value by
					// index.
					lKeyCollection.CopyTo(lKeyArray, 0);
					for(int i = lKeyArray.Length-1; i >= 0; --i)
					{
						if((int)lKeyArray.GetValue(i) <= lCurrentUserLevel)
						{
							// Here the int i selects OrderedDictionary's positional indexer,
							// unlike the (object) key lookups elsewhere, because i is a position
							// in lKeyArray and not a level number.
							lCalendarEventLevelInfo = (SCDailyCalendarEventLevelInfo)lCalendarEventLevelInfoMap[i];
							break;
						}
					}
				}
			}
			
			return lCalendarEventLevelInfo;
		}
	}
}

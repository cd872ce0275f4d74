/*
 * Parses catering order events, per-level container cook-time caps and per-level reward rows from
 * one JSON dictionary into a shared singleton, then answers queries by event name or by the
 * player's current level. Name queries scan the event list for the first exact match and fall back
 * to a default value. Level queries read the current level from SCUserDetailsManager.Instance and
 * pick the row for the highest level not above it, which relies on the level lists arriving in
 * ascending order. The reward-probability query also needs SCChefHatsConfigManager to be loaded,
 * because it resolves an ID there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef {
	//Catering Order Event Configuration
	public class SCCateringOrderConfigManager {
		protected List<SCCateringOrderEvent> mCateringOrderEventList;
		protected List<SCCatContMaxCookTimeInfo> mContainerMaxCookTimeList;
		protected List<SCCatContRewardInfo> mContainerRewardInfoList;
		/// <summary>
		/// Non-empty event names in JSON order, filled only during InitFromJSON.
		/// </summary>
		protected List<string> mEventNameList;
		
		public SCCateringOrderConfigManager() {
			mCateringOrderEventList = new List<SCCateringOrderEvent> ();
			mContainerMaxCookTimeList = new List<SCCatContMaxCookTimeInfo> ();
			mContainerRewardInfoList = new List<SCCatContRewardInfo> ();
			mEventNameList = new List<string>();
		}

		private static readonly SCCateringOrderConfigManager instance = new SCCateringOrderConfigManager();
		public static SCCateringOrderConfigManager Instance {
			get { return instance; }
		}
		private void DeleteInstance() {
			mCateringOrderEventList.Clear ();
			mContainerMaxCookTimeList.Clear ();
			mContainerRewardInfoList.Clear ();
			mEventNameList.Clear ();
		}
		
		/// <summary>
		/// Null input returns before clearing, so the earlier config stays in place. Otherwise all
		/// four lists are cleared first, and any section missing from the JSON leaves its list
		/// empty.
		/// </summary>
		public void InitFromJSON(Dictionary<string, System.Object> inJsonValue) {
			if (inJsonValue == null) {
				return;
			}

			DeleteInstance ();

			if (inJsonValue.ContainsKey("catering_order_info")) {
				var cateringOrderInfoList = inJsonValue["catering_order_info"] as List<System.Object>;
				
				for (int i = 0; i < cateringOrderInfoList.Count; i++) {
					Dictionary<string, System.Object> candidateEntry = cateringOrderInfoList[i] as Dictionary<string, System.Object>;
					SCCateringOrderEvent newEvent = new SCCateringOrderEvent ();
					
					newEvent.mEventName = string.Empty;
					if (candidateEntry.ContainsKey("evnt_nam")) {
						newEvent.mEventName = candidateEntry["evnt_nam"] as string;
					}
					// An event with an empty name is still stored in the event list but is not
					// added to the name list.
					if (newEvent.mEventName.Length > 0) {
						mEventNameList.Add (newEvent.mEventName);
					}

					// Category values are counts. GetEventCategoryCountForEvent sums them, and
					// GetEventCategoryNameAtIndex treats them as consecutive index ranges.
					if (candidateEntry.ContainsKey("evnt_cat")) {
						Dictionary<string, System.Object> eventCategoryDictionary = candidateEntry["evnt_cat"] as Dictionary<string, System.Object>;
						newEvent.mEventCategoryList = new Dictionary<string, int>();
						foreach (KeyValuePair<string, System.Object> eventCategoryPair in eventCategoryDictionary) {
							newEvent.mEventCategoryList.Add(eventCategoryPair.Key, Convert.ToInt32(eventCategoryPair.Value));
						}
					}

					newEvent.mUnlockLevel = 0;
					if (candidateEntry.ContainsKey("unlck_lvl")) {
						newEvent.mUnlockLevel = Convert.ToInt32(candidateEntry["unlck_lvl"]);
					}

					// Each category key maps to its recipe IDs. A value that is not a list still
					// adds the key, with an empty ID list.
					if (candidateEntry.ContainsKey("recipe_lst")) {
						Dictionary<string, System.Object> eventRecipeDictionary = candidateEntry["recipe_lst"] as Dictionary<string, System.Object>;
						newEvent.mEventRecipeList = new Dictionary<string, List<int>>();
						foreach (KeyValuePair<string, System.Object> eventRecipeListPair in eventRecipeDictionary) {
							List<int> recipeIdList = new List<int>();
							List<System.Object> recipeList = eventRecipeListPair.Value as List<System.Object>;
							if (recipeList != null) {
								for (int listEntryIndex = 0; listEntryIndex < recipeList.Count; listEntryIndex++) {
									recipeIdList.Add (Convert.ToInt32 (recipeList [listEntryIndex]));
								}
							}
							newEvent.mEventRecipeList.Add(eventRecipeListPair.Key, recipeIdList);
						}
					}

					newEvent.mEventDuration = 0;
					newEvent.mBannerImageLeft = string.Empty;
					newEvent.mBannerImageRight = string.Empty;
					if (candidateEntry.ContainsKey("evnt_dur")) {
						newEvent.mEventDuration = Convert.ToDouble(candidateEntry["evnt_dur"]);
					}
					if (candidateEntry.ContainsKey("evnt_ban_l")) {
						newEvent.mBannerImageLeft = candidateEntry["evnt_ban_l"] as string;
					}
					if (candidateEntry.ContainsKey("evnt_ban_r")) {
						newEvent.mBannerImageRight = candidateEntry["evnt_ban_r"] as string;
					}
					
					mCateringOrderEventList.Add(newEvent);
				}
			}

			if (inJsonValue.ContainsKey("cont_max_cook_time")) {
				var maxCookTimeList = inJsonValue["cont_max_cook_time"] as List<System.Object>;
				
				for (int i = 0; i < maxCookTimeList.Count; i++) {
					Dictionary<string, System.Object> candidateEntry = maxCookTimeList[i] as Dictionary<string, System.Object>;
					SCCatContMaxCookTimeInfo newTime = new SCCatContMaxCookTimeInfo ();
					
					newTime.mLvlNum = 0;
					newTime.mMaxCookTime = 0;
					
					if (candidateEntry.ContainsKey("lvl_no")) {
						newTime.mLvlNum = Convert.ToInt32(candidateEntry["lvl_no"]);
					}
					if (candidateEntry.ContainsKey("max_cnt")) {
						newTime.mMaxCookTime = Convert.ToInt32(candidateEntry["max_cnt"]);
					}
					
					mContainerMaxCookTimeList.Add(newTime);
				}
			}

			if (inJsonValue.ContainsKey("reward_percent")) {
				var containerRewardsList = inJsonValue["reward_percent"] as List<System.Object>;
				
				for (int i = 0; i < containerRewardsList.Count; i++) {
					Dictionary<string, System.Object> candidateEntry = containerRewardsList[i] as Dictionary<string, System.Object>;
					SCCatContRewardInfo newTime = new SCCatContRewardInfo ();
					
					newTime.mLvlNum = 0;
					newTime.mXp = 0;
					newTime.mCoins = 0;
					
					if (candidateEntry.ContainsKey("lvl_no")) {
						newTime.mLvlNum = Convert.ToInt32(candidateEntry["lvl_no"]);
					}
					if (candidateEntry.ContainsKey("xp")) {
						newTime.mXp = Convert.ToInt32(candidateEntry["xp"]);
					}
					if (candidateEntry.ContainsKey("coins")) {
						newTime.mCoins = Convert.ToInt32(candidateEntry["coins"]);
					}
					
					// This ID is resolved later against SCChefHatsConfigManager in
					// GetRewardProbabilityInfo. It is not assigned here when the key is absent.
					if (candidateEntry.ContainsKey("chf_hats")) {
						newTime.mChefHatsRewardProbabilityId = Convert.ToInt32(candidateEntry["chf_hats"]);
					}
					
					mContainerRewardInfoList.Add(newTime);
				}
			}
		}
		
		/// <summary>
		/// Returns the stored event for the first exact name match. When nothing matches, it
		/// returns a newly built event rather than null.
		/// </summary>
		public SCCateringOrderEvent GetEventForEventName(string inEventName) {
			SCCateringOrderEvent returnVal = new SCCateringOrderEvent ();
			
			foreach (SCCateringOrderEvent candidateEvent in mCateringOrderEventList) {
				if (candidateEvent.mEventName == inEventName) {
					returnVal = candidateEvent;
					break;
				}
			}
			return returnVal;
		}
		
		/// <summary>
		/// Built from the events rather than from mEventNameList so it can filter: an event is
		/// listed only if its unlock level is at or below the current level, and that includes
		/// unnamed events.
		/// </summary>
		public List<string> GetEventNameList() {
			List<string> returnVal = new List<string>();
			uint lvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();

			foreach (SCCateringOrderEvent candidateEvent in mCateringOrderEventList) {
				if (candidateEvent.mUnlockLevel <= lvl) {
					returnVal.Add(candidateEvent.mEventName);
				}
			}
			return returnVal;
		}

		/// <summary>
		/// Totals the category counts of the first event with this name, or returns 0 when no event
		/// matches. Example: {"a":2,"b":3} gives 5.
		/// </summary>
		public int GetEventCategoryCountForEvent(string inEventName) {
			int returnVal = 0;
			
			foreach (SCCateringOrderEvent candidateEvent in mCateringOrderEventList) {
				if (candidateEvent.mEventName == inEventName) {
					foreach (KeyValuePair<string, int> keyValuePair in candidateEvent.mEventCategoryList) {
						returnVal += keyValuePair.Value;
					}
					break;
				}
			}
			return returnVal;
		}
		
		/// <summary>
		/// Duration, unlock level and both banner getters use the same first-match scan. They
		/// return 0 or an empty string when the name is unknown.
		/// </summary>
		public double GetEventDurationForEventName(string inEventName) {
			double returnVal = 0;
			
			foreach (SCCateringOrderEvent candidateEvent in mCateringOrderEventList) {
				if (candidateEvent.mEventName == inEventName) {
					returnVal = candidateEvent.mEventDuration;
					break;
				}
			}
			return returnVal;
		}

		public int GetEventUnlockLevelForEventName(string inEventName) {
			int returnVal = 0;
			
			foreach (SCCateringOrderEvent candidateEvent in mCateringOrderEventList) {
				if (candidateEvent.mEventName == inEventName) {
					returnVal = candidateEvent.mUnlockLevel;
					break;
				}
			}
			return returnVal;
		}

		public string GetLeftBannerForEventName(string inEventName) {
			string returnVal = string.Empty;
			
			foreach (SCCateringOrderEvent candidateEvent in mCateringOrderEventList) {
				if (candidateEvent.mEventName == inEventName) {
					returnVal = candidateEvent.mBannerImageLeft;
					break;
				}
			}
			return returnVal;
		}
		
		public string GetRightBannerForEventName(string inEventName) {
			string returnVal = string.Empty;
			
			foreach (SCCateringOrderEvent candidateEvent in mCateringOrderEventList) {
				if (candidateEvent.mEventName == inEventName) {
					returnVal = candidateEvent.mBannerImageRight;
					break;
				}
			}
			return returnVal;
		}

		/// <summary>
		/// Walks the category counts as running totals in the dictionary's enumeration order, which
		/// follows insertion order here. Example: with {"a":2,"b":3}, index 0–1 gives "a", 2–4
		/// gives "b", 5 or more gives an empty string, and a negative index gives "a".
		/// </summary>
		public string GetEventCategoryNameAtIndex(string inEventName, int inIndex) {
			string returnVal = string.Empty;
			int index = 0;
			
			foreach (SCCateringOrderEvent candidateEvent in mCateringOrderEventList) {
				if (candidateEvent.mEventName == inEventName) {
					foreach (KeyValuePair<string, int> keyValuePair in candidateEvent.mEventCategoryList) {
						index += keyValuePair.Value;
						if (inIndex <= (index - 1)) {
							returnVal = keyValuePair.Key;
							break;
						}
					}
					break;
				}
			}
			return returnVal;
		}

		/// <summary>
		/// Example: rows (1,30), (5,60), (10,90) at level 7 give 60. A level below the first row's
		/// level gives 0.
		/// </summary>
		public int GetMaxCooktime() {
			int returnVal = 0;
			
			UInt32 lvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			foreach (SCCatContMaxCookTimeInfo candidateTime in mContainerMaxCookTimeList) {
				if (candidateTime.mLvlNum <= lvl) {
					returnVal = candidateTime.mMaxCookTime;
				}
				else {
					break;
				}
			}
			return returnVal;
		}

		/// <summary>
		/// Scans backwards and takes the first row at or below the current level, which gives the
		/// same row as the forward scans when levels ascend. Returns null if no row qualifies or if
		/// SCChefHatsConfigManager has no probability info with that ID.
		/// </summary>
		public SCRewardProbabilityInfo GetRewardProbabilityInfo() {
			SCRewardProbabilityInfo returnVal = null;
			
			UInt32 lvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
			
			for(int i = (mContainerRewardInfoList.Count - 1); i >= 0 ; --i) {
				SCCatContRewardInfo candidateInfo = mContainerRewardInfoList[i];
				if (candidateInfo.mLvlNum <= lvl) {
					returnVal = SCChefHatsConfigManager.Instance.GetChefHatsRewardProbabilityInfoWithId(candidateInfo.mChefHatsRewardProbabilityId);
					break;
				}
			}
			return returnVal;
		}

		/// <summary>
		/// Uses the same forward scan as GetMaxCooktime: the last reward row at or below the
		/// current level wins, or 0 if there is none.
		/// </summary>
		public int GetRewardXpPercent() {
			int returnVal = 0;
			
			UInt32 lvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
			
			foreach (SCCatContRewardInfo candidateInfo in mContainerRewardInfoList) {
				if (candidateInfo.mLvlNum <= lvl) {
					returnVal = candidateInfo.mXp;
				}
				else {
					break;
				}
			}
			return returnVal;
		}

		/// <summary>
		/// Selects the row the same way as GetRewardXpPercent but returns its coin value.
		/// </summary>
		public int GetRewardCoinsPercent() {
			int returnVal = 0;
			
			UInt32 lvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
			
			foreach (SCCatContRewardInfo candidateInfo in mContainerRewardInfoList) {
				if (candidateInfo.mLvlNum <= lvl) {
					returnVal = candidateInfo.mCoins;
				}
				else {
					break;
				}
			}
			return returnVal;
		}

	}

}

/*
 * Keeps the player's special events in one shared list inside a lazily created singleton, and
 * answers queries about them by event id. GenerateSpecialEventGoalDetails builds an event from
 * config, picks one random unlocked item per goal and then saves user state.
 * LoadSavedSpecialEventGoalDetails and SaveSpecialEventGoalDetailsToJSONWriter move the list to
 * and from nested dictionaries under matching keys. UpdateEvent recomputes the remaining time,
 * which the notification scheduler reads later, and drives the end-of-event dialogs. The reward
 * methods turn goal counts into coins through item sale prices and a percent, and into experience
 * through build times or per-item gains.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	public class SCSpecialEventGoalManager 
	{
		/// <summary>
		/// Stored events in creation or load order. Lookups by id return the first match, while
		/// GetSpecialEventGoalId reads the last entry.
		/// </summary>
		private List<SCSpecialEventGoalDetail> mSpecialEventGoalDetailList;

		/// <summary>
		/// Seconds left of the last unfinished event that UpdateEvent processed. It stays 0 until
		/// UpdateEvent runs, and GetEventRemainingTime and the notification scheduler both read it.
		/// </summary>
		private double mEventRemainingTime;

		public float PROGRESS_STAGE_1 = 33.4f;
		public float PROGRESS_STAGE_2 = 66.7f;

		private static SCSpecialEventGoalManager	instance;

		public SCSpecialEventGoalManager()
		{
			PROGRESS_STAGE_1		    = 33.4f;
			PROGRESS_STAGE_2		    = 66.7f;
			mSpecialEventGoalDetailList = new List<SCSpecialEventGoalDetail>();
			mEventRemainingTime         = 0;
		}

		// Get Singleton Object
		public static SCSpecialEventGoalManager Instance
		{
			get
			{
				// Creates the manager on first access; every later access returns that same
				// object, so the event list is shared program-wide.
				if(instance == null)
					instance = new SCSpecialEventGoalManager();
				
				return instance;
			}
		}

		// Get Remaining time for the event completion
		public double GetEventRemainingTime()
		{
			return mEventRemainingTime;
		}

		// Destructor
		~SCSpecialEventGoalManager ()
		{
			ClearSpecialEventGoalDetailList ();
		}

		public void ClearSpecialEventGoalDetailList()
		{
			mSpecialEventGoalDetailList.Clear ();
		}

		/// <summary>
		/// True when at least one event is stored, completed or not.
		/// CheckAndShowAnySpecialEventGoal uses this to choose between intro dialogs and progress
		/// controls.
		/// </summary>
		public bool CheckAnyEventCreated()
		{
			bool anyEventCreated = false;
			if (mSpecialEventGoalDetailList.Count > 0) {
				anyEventCreated = true;
			}
			return anyEventCreated;
		}

		// Generate special Event Goal Details
		// Build Classes
		// Save to User State
		public void GenerateSpecialEventGoalDetails( int inEventId )
		{
			// Builds a new event for inEventId and appends it without removing events already
			// stored. Duration, coin percent, XP factor and decor reward are copied from config at
			// this moment, and the start time is the current game time.
			SCSpecialEventGoalDetail tNewEventDetails = new SCSpecialEventGoalDetail ();

			tNewEventDetails.mEventId                  = inEventId;
			tNewEventDetails.mEventStartTime           = SCGameTimeManager.Instance ().GetCurrentTime ();
			tNewEventDetails.mEventDuration            = SCSpecialEventGoalConfigManager.Instance.GetGoalDurationForEvent(inEventId);
			tNewEventDetails.mEventCoinRewardPercent   = SCSpecialEventGoalConfigManager.Instance.GetCoinRewardPercentForEvent(inEventId);
			tNewEventDetails.mEventXpFactor 		   = SCSpecialEventGoalConfigManager.Instance.GetXpFactorForEvent(inEventId);
			tNewEventDetails.mDecorRewardId			   = SCSpecialEventGoalConfigManager.Instance.GetDecorRewardIdForEvent(inEventId);

			tNewEventDetails.mEventGoalCompleted       = false;

			tNewEventDetails.mCanUpdateEvent		   = true;


			tNewEventDetails.mEventGoalItemList.Clear ();

			// Goals are built in config index order. An index whose level info is null adds no
			// goal, so the event can end up with fewer goals than the config count.
			int _mNumberOfGoalsForEventId = SCSpecialEventGoalConfigManager.Instance.GetNumberOfGoalsForEvent (inEventId);
			for (int i = 0; i < _mNumberOfGoalsForEventId; i++) {
				SCSpecialEventGoalLevelInfo levelInfoItem = SCSpecialEventGoalConfigManager.Instance.GetGoalItemInfoForEventAndIndex (inEventId, i);

				if (levelInfoItem != null) {
					SCSpecialEventGoalItem tEventGoalItem = new SCSpecialEventGoalItem ();
					tEventGoalItem.mGoalType = levelInfoItem.mGoalType;

					// Determine the goal id based on the current user level and unlocked list
					// Get current user level
					int levelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber ();

					// Candidates are the config's item ids that resolve to an entity unlocked at
					// or below the player's level. Ids with no entity are dropped.
					List<int> unlockedGoalsList = new List<int> ();
					List<int> unlockableGoalsList = levelInfoItem.mItemList;
					foreach (int goalId in unlockableGoalsList) {
						SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity ((uint)goalId);
						if ( entity != null && entity.GetUnlockLevel () <= levelNumber) {
							unlockedGoalsList.Add (goalId);
						}
					}

					// Removes ids already picked for earlier goals of this same event, so the
					// primary pick never repeats a target. Example: with candidates 5 and 7, where
					// goal 0 already took 5, only 7 is left.
					foreach (SCSpecialEventGoalItem eventGoalItem in tNewEventDetails.mEventGoalItemList ) {
						if (unlockedGoalsList.Contains (eventGoalItem.mGoalItemId)) {
							unlockedGoalsList.Remove (eventGoalItem.mGoalItemId);
						}
					}

					if (unlockedGoalsList.Count > 0) {
						// UnityEngine.Random.Range with int bounds excludes the upper bound, so
						// any index from 0 to Count - 1 can be chosen.
						tEventGoalItem.mGoalItemId = unlockedGoalsList [UnityEngine.Random.Range (0, unlockedGoalsList.Count)];
					} else if (tEventGoalItem.mGoalType == 1) {		// Recipe
						unlockedGoalsList = SCGameStateManager.Instance.GetCookedOnceRecipes ();
						if (unlockedGoalsList.Count > 0) {
							tEventGoalItem.mGoalItemId = unlockedGoalsList [UnityEngine.Random.Range (0, unlockedGoalsList.Count)];
						}
					} else if (tEventGoalItem.mGoalType == 2) {     // Farm Item
						// For type 2 the list is still empty here, so the pool is just the farm
						// items unlocked up to the level whose subtype is not 1. If a fallback
						// pool is empty, or the type is neither 1 nor 2, mGoalItemId stays 0.
						levelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
						List<SCGameEntity> levelGameEntity = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeFarmItems, levelNumber);
						foreach (SCGameEntity entity in levelGameEntity) {
							if (entity.GetEntitySubType() != 1) {			// Animal
								unlockedGoalsList.Add((int)entity.GetEntityID());
							}
						}
						if (unlockedGoalsList.Count > 0) {
							tEventGoalItem.mGoalItemId = unlockedGoalsList[UnityEngine.Random.Range (0, unlockedGoalsList.Count)];
						}
					}

					// The required count comes straight from config and progress starts at 0,
					// whatever item was chosen.
					tEventGoalItem.mGoalItemReqCount  = levelInfoItem.mCount;
					tEventGoalItem.mGoalItemAddCount = 0;    
					tNewEventDetails.mEventGoalItemList.Add (tEventGoalItem);
				}
			}

			mSpecialEventGoalDetailList.Add (tNewEventDetails);

			SCUserStateManager.Instance.SaveUserStateForPlayer (true, true);
		}

		// Remove Event From List
		public void RemoveSpecialEventGoalDetailsForId(int inEventId)
		{
			mSpecialEventGoalDetailList.Clear ();
		}

		// Get present active special event goal id ( 1, 2 or 3 )
		public int GetPresentSpecialEventGoalId()
		{
			
			// Checks ids 1, 2 and 3 in that order, so when several exist in config the highest
			// wins; 0 means none exists. Example: if 1 and 3 exist, the result is 3.
			int presentSpecialEventGoalId = 0;

			bool isSpecialEventExist = false;

			isSpecialEventExist = SCSpecialEventGoalConfigManager.Instance.IsSpecialEventExistForEventId (1);
			if (isSpecialEventExist) {
				presentSpecialEventGoalId = 1;
			}

			isSpecialEventExist = SCSpecialEventGoalConfigManager.Instance.IsSpecialEventExistForEventId (2);
			if (isSpecialEventExist) {
				presentSpecialEventGoalId = 2;
			}

			isSpecialEventExist = SCSpecialEventGoalConfigManager.Instance.IsSpecialEventExistForEventId (3);
			if (isSpecialEventExist) {
				presentSpecialEventGoalId = 3;
			}

			return presentSpecialEventGoalId;
		}

		// Check Any Event Create, if not then check and show event completion dialog for event id 1,2 and 3
		public void CheckAndShowAnySpecialEventGoal()
		{
			// check for any event exist on any check point

			// if not exist
			bool isThisDateAnyEventAvailable = false;
			// With no stored event, ids 1 to 3 are each checked on their own, so one call can show
			// more than one intro dialog. A dialog appears only when config reports the event and
			// the user has not yet been shown that id for that start time.
			if (!CheckAnyEventCreated ()) {
				
				// check for event id 1
				isThisDateAnyEventAvailable = SCSpecialEventGoalConfigManager.Instance.IsSpecialEventExistForEventId (1);
				double eventStartTime = SCSpecialEventGoalConfigManager.Instance.GetSpecialEventStartTimeForEvent (1);
				if (isThisDateAnyEventAvailable && !SCUserDetailsManager.Instance.HasShownSpecialEventGoalWithId (1, eventStartTime)) {
					SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowSpecialGoalEventIntroDialog (1);
				}

				// check for event id 2
				isThisDateAnyEventAvailable = SCSpecialEventGoalConfigManager.Instance.IsSpecialEventExistForEventId (2);
				eventStartTime = SCSpecialEventGoalConfigManager.Instance.GetSpecialEventStartTimeForEvent (2);
					if (isThisDateAnyEventAvailable && !SCUserDetailsManager.Instance.HasShownSpecialEventGoalWithId (2, eventStartTime)) {
						SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowSpecialGoalEventIntroDialog (2);
					}

				// check for event id 3
				isThisDateAnyEventAvailable = SCSpecialEventGoalConfigManager.Instance.IsSpecialEventExistForEventId (3);
				eventStartTime = SCSpecialEventGoalConfigManager.Instance.GetSpecialEventStartTimeForEvent (3);
				if (isThisDateAnyEventAvailable && !SCUserDetailsManager.Instance.HasShownSpecialEventGoalWithId (3, eventStartTime)) {
					SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowSpecialGoalEventIntroDialog (3);
				}

			} else {
				// if exist in stored then check for pending event goals
				foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
					if (specialEventGoalDetail.mEventId == 1 && !specialEventGoalDetail.mEventGoalCompleted ) {
						SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowSpecialEventGoalControlForEvent (1);
					}
					else if (specialEventGoalDetail.mEventId == 2 && !specialEventGoalDetail.mEventGoalCompleted ) {
						SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowSpecialEventGoalControlForEvent (2);
					}
					else if (specialEventGoalDetail.mEventId == 3 && !specialEventGoalDetail.mEventGoalCompleted ) {
						SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowSpecialEventGoalControlForEvent (3);
					}
				}
			}
		}

		/// <summary>
		/// Returns the manager's own list object, so callers that change it change the stored
		/// events.
		/// </summary>
		public List<SCSpecialEventGoalDetail> GetSpecialEventGoalDetails()
		{
			return mSpecialEventGoalDetailList;
		}


		public int GetSpecialEventGoalId()
		{
			int evntId = 0;

			// Ends on the last stored event's id, or 0 when the list is empty.
			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				evntId = specialEventGoalDetail.mEventId;
			}

			return evntId;
		}

		public int GetEventDurationForEventId( int inEventId )
		{
			int evntDuration = 0;

			// Returns the duration stored at generation or load for the first event with this id,
			// or 0 when none matches. UpdateEvent reads the duration from config instead.
			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				if (specialEventGoalDetail.mEventId == inEventId) {
					evntDuration = specialEventGoalDetail.mEventDuration;
					break;
				}
			}

			return evntDuration;
		}

		public int GetEventStartTimeForEventId(int inEventId)
		{
			int evntStartTime = 0;

			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				if (specialEventGoalDetail.mEventId == inEventId) {
					// Convert.ToInt32 rounds the double start time to the nearest integer, with
					// ties to even, and throws OverflowException beyond the int range.
					evntStartTime = Convert.ToInt32( specialEventGoalDetail.mEventStartTime );
					break;
				}
			}

			return evntStartTime;
		}

		public int GetDecorIdForEventId(int inEventId)
		{
			int decorRewardId = 0;

			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				if (specialEventGoalDetail.mEventId == inEventId) {
					decorRewardId = specialEventGoalDetail.mDecorRewardId;
					break;
				}
			}

			return decorRewardId;


		}

		// Get Event's Coin Reward Percent
		public int GetCoinRewardPercentForEventId(int inEventId)
		{
			int coinRewardPercent = 0;

			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				if (specialEventGoalDetail.mEventId == inEventId) {
					coinRewardPercent = specialEventGoalDetail.mEventCoinRewardPercent;
					break;
				}
			}

			return coinRewardPercent;
		}

		// Get Event's XpFactor
		public int GetXpFactorForEventId(int inEventId)
		{
			int xpFactor = 0;

			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				if (specialEventGoalDetail.mEventId == inEventId) {
					xpFactor = specialEventGoalDetail.mEventXpFactor;
					break;
				}
			}

			return xpFactor;
		}

		// Items

		// Get the Goal Item Count for specified Event Id
		public int GetNumberOfGoalForEventId(int inEventId)
		{
			int goalItemCount = 0;

			// Counts the goals of the first matching event. CalculateCoinValue and the other
			// reward loops use this count as their index bound.
			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				if (specialEventGoalDetail.mEventId == inEventId) {
					goalItemCount = specialEventGoalDetail.mEventGoalItemList.Count;
					break;
				}
			}

			return goalItemCount;
		}

		// Get the Goal Type for the index of goal item for the specified Event Id
		public int GetGoalTypeForEventIdAtIndex(int inEventId, int inIndex)
		{
			int goalType = 0;

			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				if (specialEventGoalDetail.mEventId == inEventId) {
					// inIndex must not be negative: only the upper bound is checked, and a
					// negative index makes the list indexer throw. An index past the end, or an
					// unknown id, returns 0.
					if (inIndex < specialEventGoalDetail.mEventGoalItemList.Count) {
						SCSpecialEventGoalItem tEventGoalItem = specialEventGoalDetail.mEventGoalItemList [inIndex];
						goalType = tEventGoalItem.mGoalType;
					}
					break;
				}
			}

			return goalType;
		}

		// Get the Goal Item for the index of goal item for the specified Event Id
		public int GetGoalItemForEventIdAtIndex(int inEventId, int inIndex)
		{
			int goalItemId = 0;

			// Same lookup rules as GetGoalTypeForEventIdAtIndex. A 0 result also comes from goals
			// whose item could not be chosen during generation.
			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				if (specialEventGoalDetail.mEventId == inEventId) {
					if (inIndex < specialEventGoalDetail.mEventGoalItemList.Count) {
						SCSpecialEventGoalItem tEventGoalItem = specialEventGoalDetail.mEventGoalItemList [inIndex];
						goalItemId = tEventGoalItem.mGoalItemId;
					}
					break;
				}
			}

			return goalItemId;
		}

		// Get the count of Goal Item for the index of goal item for the specified Event Id
		public int GetGoalItemReqCntForEventIdAtIndex(int inEventId, int inIndex)
		{
			int goalItemReqCnt = 0;

			// The required target from config, fixed at generation.
			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				if (specialEventGoalDetail.mEventId == inEventId) {
					if (inIndex < specialEventGoalDetail.mEventGoalItemList.Count) {
						SCSpecialEventGoalItem tEventGoalItem = specialEventGoalDetail.mEventGoalItemList [inIndex];
						goalItemReqCnt = tEventGoalItem.mGoalItemReqCount;
					}
					break;
				}
			}

			return goalItemReqCnt;
		}

		// Get the count of Goal Item Added for the index of goal item for the specified Event Id
		public int GetGoalItemAddedCntForEventIdAtIndex(int inEventId, int inIndex)
		{
			int goalItemAddedCnt = 0;

			// The progress count, which is raised only by AddToGoalItemAddedCntForEventIdAtIndex
			// or by loading.
			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				if (specialEventGoalDetail.mEventId == inEventId) {
					if (inIndex < specialEventGoalDetail.mEventGoalItemList.Count) {
						SCSpecialEventGoalItem tEventGoalItem = specialEventGoalDetail.mEventGoalItemList [inIndex];
						goalItemAddedCnt = tEventGoalItem.mGoalItemAddCount;
					}
					break;
				}
			}

			return goalItemAddedCnt;
		}

		// Add Goal Item Adding count 
		public void AddToGoalItemAddedCntForEventIdAtIndex( int inEventId, int inIndex, int inCount )
		{
			// Adds inCount to the goal at inIndex of the first matching event, with no upper
			// limit, so the added count may exceed the required one. It neither marks the event
			// complete nor saves. Unknown ids and indexes past the end change nothing.
			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				if (specialEventGoalDetail.mEventId == inEventId) {
					if (inIndex < specialEventGoalDetail.mEventGoalItemList.Count) {
						SCSpecialEventGoalItem tEventGoalItem = specialEventGoalDetail.mEventGoalItemList [inIndex];
						tEventGoalItem.mGoalItemAddCount += inCount;
					}
					break;
				}
			}
		}

		// Create Special Event with the id
		public void CreateSpecialEventWithId(int inId)
		{

		}

		// Load Saved Special Event Goal details from user state if any
		public void LoadSavedSpecialEventGoalDetails(Dictionary<string, object> inJsonObject)
		{
			// Replaces the stored list from the saved user-state dictionary. The list is cleared
			// only when both the 'spl_evnt_gol_det' entry and its 'evnt_tim_info' list are
			// present; otherwise the current events stay. Nested values must be dictionaries and
			// lists, because the 'as' casts give null for other types and the next member access
			// then throws.
			if (inJsonObject != null) {
				if (inJsonObject.ContainsKey ("spl_evnt_gol_det") && inJsonObject ["spl_evnt_gol_det"] != null) {
					Dictionary<string, object> specialEventaGoalDetailDictionary = inJsonObject ["spl_evnt_gol_det"] as Dictionary<string, object>;

					if (specialEventaGoalDetailDictionary.ContainsKey ("evnt_tim_info") && specialEventaGoalDetailDictionary ["evnt_tim_info"] != null) {
						List<System.Object> specialEventGoalDetailList = specialEventaGoalDetailDictionary ["evnt_tim_info"] as List<System.Object>;

						ClearSpecialEventGoalDetailList ();

						for (int i = 0; i < specialEventGoalDetailList.Count; i++) {
							
							Dictionary<string, object> eventDetails = specialEventGoalDetailList [i] as Dictionary<string, object>;

							SCSpecialEventGoalDetail eventDetailObj = new SCSpecialEventGoalDetail ();

							// Each field is set only when its key exists with a non-null value.
							// Missing fields keep the constructor defaults: 0, false, and a start
							// time of 0.
							if (eventDetails.ContainsKey ("evnt_id") && eventDetails ["evnt_id"] != null) {
								eventDetailObj.mEventId = Convert.ToInt32 (eventDetails ["evnt_id"]);
							}

							if (eventDetails.ContainsKey ("strt_tim") && eventDetails ["strt_tim"] != null) {
								eventDetailObj.mEventStartTime = Convert.ToDouble (eventDetails ["strt_tim"]);
							}

							if (eventDetails.ContainsKey ("evnt_dur") && eventDetails ["evnt_dur"] != null) {
								eventDetailObj.mEventDuration = Convert.ToInt32 (eventDetails ["evnt_dur"]);
							}

							if (eventDetails.ContainsKey ("evnt_con_rwd") && eventDetails ["evnt_con_rwd"] != null) {
								eventDetailObj.mEventCoinRewardPercent = Convert.ToInt32 (eventDetails ["evnt_con_rwd"]);
							}

							if (eventDetails.ContainsKey ("evnt_xp_fac") && eventDetails ["evnt_xp_fac"] != null) {
								eventDetailObj.mEventXpFactor = Convert.ToInt32 (eventDetails ["evnt_xp_fac"]);
							}

							if (eventDetails.ContainsKey ("evnt_rwd_id") && eventDetails ["evnt_rwd_id"] != null) {
								eventDetailObj.mDecorRewardId = Convert.ToInt32 (eventDetails ["evnt_rwd_id"]);
							}

							if (eventDetails.ContainsKey ("evnt_gol_comp") && eventDetails ["evnt_gol_comp"] != null) {
								eventDetailObj.mEventGoalCompleted = Convert.ToBoolean (eventDetails ["evnt_gol_comp"]);
							}

							if (eventDetails.ContainsKey ("can_updt_evnt") && eventDetails ["can_updt_evnt"] != null) {
								eventDetailObj.mCanUpdateEvent = Convert.ToBoolean (eventDetails ["can_updt_evnt"]);
							}

							if (eventDetails.ContainsKey ("evnt_itm_lst") && eventDetails ["evnt_itm_lst"] != null) {
								List<System.Object> specialEventGoalItemList = eventDetails ["evnt_itm_lst"] as List<System.Object>;

								// Replaces the empty list from the constructor. When
								// 'evnt_itm_lst' is absent, the event keeps that empty list and so
								// has no goals.
								eventDetailObj.mEventGoalItemList = new List<SCSpecialEventGoalItem> ();

								for (int j = 0; j < specialEventGoalItemList.Count; j++) {

									Dictionary<string, object> eventGoalItemDictionary = specialEventGoalItemList [j] as Dictionary<string, object>;

									SCSpecialEventGoalItem tEventGoalItem = new SCSpecialEventGoalItem ();

									if (eventGoalItemDictionary.ContainsKey ("gl_typ") && eventGoalItemDictionary ["gl_typ"] != null) {
										tEventGoalItem.mGoalType = Convert.ToInt32 (eventGoalItemDictionary ["gl_typ"]);
									}

									if (eventGoalItemDictionary.ContainsKey ("gl_itm_id") && eventGoalItemDictionary ["gl_itm_id"] != null) {
										tEventGoalItem.mGoalItemId = Convert.ToInt32 (eventGoalItemDictionary ["gl_itm_id"]);
									}

									if (eventGoalItemDictionary.ContainsKey ("gl_itm_req_cnt") && eventGoalItemDictionary ["gl_itm_req_cnt"] != null) {
										tEventGoalItem.mGoalItemReqCount = Convert.ToInt32 (eventGoalItemDictionary ["gl_itm_req_cnt"]);
									}

									if (eventGoalItemDictionary.ContainsKey ("gl_itm_add_cnt") && eventGoalItemDictionary ["gl_itm_add_cnt"] != null) {
										tEventGoalItem.mGoalItemAddCount = Convert.ToInt32 (eventGoalItemDictionary ["gl_itm_add_cnt"]);
									}

									eventDetailObj.mEventGoalItemList.Add (tEventGoalItem);
								}
							}

							mSpecialEventGoalDetailList.Add (eventDetailObj);
						}

					}
				}
			}
		}

				// Save Special Event Goal Details to JSON Writer
                public void SaveSpecialEventGoalDetailsToJSONWriter( Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken )
				{
					// Writes the list under the same keys that LoadSavedSpecialEventGoalDetails
					// reads, so a saved state loads back into equal events. Dictionary.Add throws
					// if inWriter already holds 'spl_evnt_gol_det', so call this once per writer.
					List<System.Object>	specialEventGoalDetailList = new List<System.Object> ();
			
				foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
					Dictionary<string, object> values = new Dictionary <string, object>();
                    values.Add( "evnt_id", specialEventGoalDetail.mEventId );
                    values.Add( "strt_tim", specialEventGoalDetail.mEventStartTime );
                    values.Add( "evnt_dur", specialEventGoalDetail.mEventDuration );
                    values.Add( "evnt_con_rwd", specialEventGoalDetail.mEventCoinRewardPercent );
   				    values.Add( "evnt_xp_fac", specialEventGoalDetail.mEventXpFactor );
					values.Add( "evnt_rwd_id", specialEventGoalDetail.mDecorRewardId );
					values.Add( "evnt_gol_comp", specialEventGoalDetail.mEventGoalCompleted );
					values.Add( "can_updt_evnt", specialEventGoalDetail.mCanUpdateEvent );

					List<System.Object> specialEventGoalItemList = new List<System.Object> ();
					foreach (SCSpecialEventGoalItem specialEventGoalItem in specialEventGoalDetail.mEventGoalItemList) {
						Dictionary<string, object> values2 = new Dictionary <string, object>();
						values2.Add( "gl_typ", specialEventGoalItem.mGoalType );
						values2.Add( "gl_itm_id", specialEventGoalItem.mGoalItemId );
						values2.Add( "gl_itm_req_cnt", specialEventGoalItem.mGoalItemReqCount );
						values2.Add( "gl_itm_add_cnt", specialEventGoalItem.mGoalItemAddCount );
						specialEventGoalItemList.Add (values2);
					}
					// Goal items are written in list order, which keeps the indexes used by the
					// per-index getters stable across save and load.
					values.Add ("evnt_itm_lst",specialEventGoalItemList);

					specialEventGoalDetailList.Add (values);
				}

				Dictionary<string, object> values1 = new Dictionary <string, object>();
				values1.Add ("evnt_tim_info",specialEventGoalDetailList);
				inWriter.Add("spl_evnt_gol_det", values1 ); 
			}


		// Update Event state
		public void UpdateEvent()
		{
			// Update the event timer
			if (mSpecialEventGoalDetailList.Count > 0) {
				
				// Every stored event is handled on each call, so mEventRemainingTime ends up
				// holding the value of the last unfinished one.
				foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
					// determine start time and duration to update the timer
					if (!specialEventGoalDetail.mEventGoalCompleted) {
						double startTime = specialEventGoalDetail.mEventStartTime;

						// Check if game time was altered
						double currentTime = SCGameTimeManager.Instance ().GetCurrentTime ();
						double differenceTime = currentTime - startTime;

						// If user has gone back in time and the start time is greater than current time.
						if (differenceTime < 0) {
							specialEventGoalDetail.mEventStartTime = currentTime;
							differenceTime = 0;
						}

						// Duration is read from config on each update, not from the stored
						// mEventDuration. Example: duration 86400, start 1000 and now 4600 give a
						// difference of 3600, so 82800 seconds remain.
						int duration = SCSpecialEventGoalConfigManager.Instance.GetGoalDurationForEvent (specialEventGoalDetail.mEventId);

						mEventRemainingTime = duration - differenceTime;

						// Once time runs out, the control is removed and the failure dialog is
						// chosen by the earned coins. Zero coins, for example with nothing added
						// or a 0 percent, shows the plain failure dialog; otherwise the dialog
						// with a reward is shown. Nothing here marks the event completed or
						// removes it, so later calls reach this branch again.
						if (mEventRemainingTime <= 0) {
							specialEventGoalDetail.mCanUpdateEvent = false;
							SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().RemoveSpecialEventGoalControl ();
							int coinValue = CalculateCoinValue (specialEventGoalDetail.mEventId);
							if (coinValue == 0) {
								SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowSpecialEventFailureDialog (specialEventGoalDetail.mEventId);
							} else {
								SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowSpecialEventFailureWithRewardDialog (specialEventGoalDetail.mEventId);
							}
						}
					} 
					else {
						// A completed event gets the completion dialog on each call for as long as
						// it stays in the list.
						specialEventGoalDetail.mCanUpdateEvent = false;
						SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().RemoveSpecialEventGoalControl ();
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowSpecialEventCompletionCreditDialog (specialEventGoalDetail.mEventId);
					}
				}
			}
		}

		// Check if all items for the specified event are added
		public bool CheckAllGoalsCompletedForEventId( int inEventId )
		{
			// Starts true, so an unknown id or an event with no goals counts as complete. Example:
			// a goal with 3 added of 5 required makes the result false.
			bool allGoalsCompleted = true;
			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				if (specialEventGoalDetail.mEventId == inEventId) {
					foreach( SCSpecialEventGoalItem specialEventGoalItem in specialEventGoalDetail.mEventGoalItemList )
					{
						if( specialEventGoalItem.mGoalItemAddCount < specialEventGoalItem.mGoalItemReqCount )
						{
							allGoalsCompleted = false;
							break;
						}

					}
					break;
				}
			}
			return allGoalsCompleted;
		}

				// Set Event Goal Complete for Event-id
		public void SetEventGoalCompleteForEventId(int inEventId)
		{
			// Marks only the first event with this id; UpdateEvent then takes the completed branch
			// for it.
			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				if (specialEventGoalDetail.mEventId == inEventId) {
					specialEventGoalDetail.mEventGoalCompleted = true;
					break;
				}
			}
		}

		// Calculate coin value for the given event including percent
		public int CalculateCoinValue( int inEventId )
		{
			// Sums sale price times added count over every goal, then applies the event percent
			// and rounds up. Example: price 10 with 3 added gives 30, and a 25 percent reward
			// turns 7.5 into 8. Each goal item id must resolve to an entity, since the result of
			// GetGameEntity is dereferenced directly.
			int coinValue = 0;
			int numItemsForEvent = GetNumberOfGoalForEventId (inEventId);
			// For each item, add the price into coin value
			// Coin Value = Item Value * Number of Items
			for (int index = 0; index < numItemsForEvent; index++) {
				int itemId = GetGoalItemForEventIdAtIndex (inEventId, index);
				int itemCount = GetGoalItemAddedCntForEventIdAtIndex (inEventId, index);
				SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity ((uint)itemId);
				int basePrice = item.GetMaximumSalePrice ();

				coinValue += basePrice * itemCount;
			}
				
			// The percent is divided as a float, so a 0 percent turns any positive sum into 0.
			if (coinValue > 0) {
				coinValue = (int)System.Math.Ceiling (coinValue * 1.0 * (GetCoinRewardPercentForEventId (inEventId)/100.0f));
			}
			return coinValue;
		}

		// Calculate Xp value for the given event including percent
		public int CalculateXpValue( int inEventId )
		{
			// Recipes give build time times added count, divided by the event XP factor and
			// rounded up. Farm items give XP gain times count, without the factor. Other entity
			// types add nothing. Example: build time 120, 2 added and factor 50 give 240 / 50 =
			// 4.8, which rounds to 5.
			int xpValue = 0;

			int numItemsForEvent = GetNumberOfGoalForEventId (inEventId);
			// For each item, add the price into xp value
			// i) Recipe ; Dish Prep Time
			// ii) Farm Item ; Xp Gain
			for (int index = 0; index < numItemsForEvent; index++) {
				int itemId = GetGoalItemForEventIdAtIndex (inEventId, index);
				int itemCount = GetGoalItemAddedCntForEventIdAtIndex (inEventId, index);
				SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity ((uint)itemId);
				if (item.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
					int recipePrepTime = item.GetBuildTime ();
					int multipliedXpValue = recipePrepTime * itemCount;
					if (multipliedXpValue > 0) {
						// Rounding happens per goal before summing, so two recipe goals of 4.2
						// each give 10, not 9.
						multipliedXpValue = (int)System.Math.Ceiling (multipliedXpValue * 1.0 / GetXpFactorForEventId (inEventId));
					}
					xpValue += multipliedXpValue;
				} else if (item.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeFarmItems ) {
					int xpGain = item.GetXPGain ();
					xpValue += xpGain * itemCount;
				}
			}

			return xpValue;
		}

		// Calculate coin value for the given event including percent for all the required goal items in that event
		public int CalculateTotalCoinValue( int inEventId )
		{
			// Same formula as CalculateCoinValue, but with required counts, giving the value of
			// all required items.
			int coinValue = 0;

			int numItemsForEvent = GetNumberOfGoalForEventId (inEventId);
			// For each item, add the price into coin value
			// Coin Value = Item Value * Number of Items
			for (int index = 0; index < numItemsForEvent; index++) {
				int itemId = GetGoalItemForEventIdAtIndex (inEventId, index);
				int itemCount = GetGoalItemReqCntForEventIdAtIndex (inEventId, index);
				SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity ((uint)itemId);
				int basePrice = item.GetMaximumSalePrice ();
				coinValue += basePrice * itemCount;
			}

			if (coinValue > 0) {
				coinValue = (int)System.Math.Ceiling (coinValue * 1.0 * (GetCoinRewardPercentForEventId (inEventId)/100.0f));
			}

			return coinValue;
		}

		// Calculate Xp value for the given event including percent for all the required goal items in that event
		public int CalculateTotalXpValue( int inEventId )
		{
			// Same rules as CalculateXpValue, using required counts instead of added ones.
			int xpValue = 0;

			int numItemsForEvent = GetNumberOfGoalForEventId (inEventId);
			// For each item, add the price into xp value
			// i) Recipe ; Dish Prep Time
			// ii) Farm Item ; Xp Gain
			for (int index = 0; index < numItemsForEvent; index++) {
				int itemId = GetGoalItemForEventIdAtIndex (inEventId, index);
				int itemCount = GetGoalItemReqCntForEventIdAtIndex (inEventId, index);
				SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity ((uint)itemId);
				if (item.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
					int recipePrepTime = item.GetBuildTime ();
					int multipliedXpValue = recipePrepTime * itemCount;
					if (multipliedXpValue > 0) {
						multipliedXpValue = (int)System.Math.Ceiling (multipliedXpValue * 1.0 / GetXpFactorForEventId (inEventId));
					}
					xpValue += multipliedXpValue;
				} else if (item.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeFarmItems ) {
					int xpGain = item.GetXPGain ();
					xpValue += xpGain * itemCount;
				}
			}

			return xpValue;
		}

		// Calculate coin value for the goal item at specified index of the item for the specified event including percent
		public int CalculateCoinValueForEventWithIndexAndCount( int inEventId, int inIndex, int inCount )
		{
			// Values inCount units of one goal's item at the event percent. An index past the goal
			// count, or an unknown event, gives 0. Example: price 12, inCount 5 and 50 percent
			// turn 60 into 30.
			int coinValue = 0;

			int numItemsForEvent = GetNumberOfGoalForEventId (inEventId);
			if (inIndex < numItemsForEvent) {
				int itemId = GetGoalItemForEventIdAtIndex (inEventId, inIndex);
				SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity ((uint)itemId);
				int basePrice = item.GetMaximumSalePrice ();
				coinValue += basePrice * inCount;
			}

			if (coinValue > 0) {
				coinValue = (int)System.Math.Ceiling (coinValue * 1.0 * (GetCoinRewardPercentForEventId (inEventId)/100.0f));
			}

			return coinValue;
		}

		// Calculate Xp value for the goal item at specified index of the item for the specified event including percent
		public int CalculateXpValueForEventWithIndexAndCount( int inEventId, int inIndex, int inCount )
		{
			// Single-goal version of CalculateXpValue, with inCount in place of the added count;
			// the same recipe and farm-item rules apply.
			int xpValue = 0;

			int numItemsForEvent = GetNumberOfGoalForEventId (inEventId);
			// For each item, add the price into xp value
			// i) Recipe ; Dish Prep Time
			// ii) Farm Item ; Xp Gain
			if (inIndex < numItemsForEvent) {
				int itemId = GetGoalItemForEventIdAtIndex (inEventId, inIndex);
				SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity ((uint)itemId);
				if (item.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
					int recipePrepTime = item.GetBuildTime ();
					int multipliedXpValue = recipePrepTime * inCount;
					if (multipliedXpValue > 0) {
						multipliedXpValue = (int)System.Math.Ceiling (multipliedXpValue * 1.0 / GetXpFactorForEventId (inEventId));
					}
					xpValue += multipliedXpValue;
				} else if (item.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeFarmItems ) {
					int xpGain = item.GetXPGain ();
					xpValue += xpGain * inCount;
				}
			}

			return xpValue;
		}

		// Add Event Local Notification
		public void AddSpecialGoalEventLocalNotification()
		{
			// For each threshold of 4, 3, 2 and 1 days and one hour that is still ahead, schedules
			// a notification whose time value is mEventRemainingTime minus the threshold. Example:
			// with 2.5 days left, the 2-day, 1-day and 1-hour notices are scheduled, the 2-day one
			// with a time value of half a day. Nothing is scheduled when no event is stored.
			foreach (SCSpecialEventGoalDetail specialEventGoalDetail in mSpecialEventGoalDetailList) {
				
				// Every threshold is compared with mEventRemainingTime, so UpdateEvent must run
				// first for the value to be current.
				int remainingTime = 4 * SCUtilities.SC_SECONDS_PER_DAY;

				if (mEventRemainingTime > remainingTime) {
					string fourDaysRemainingText = SCUtilities.GetShortStringForTime (remainingTime, false);
					// The key gets the current event id as a suffix, for example
					// LOC_NOTI_SPL_EVNT_GOAL_REM_4_DAYS_2. The notification is skipped when the
					// localized lookup returns that key unchanged.
					string key = Instance.GetRequiredKeyForCurrentEvent ("LOC_NOTI_SPL_EVNT_GOAL_REM_4_DAYS");
					string fourDaysRemainingFormattedText = CLocalizationManager.Instance().GetLocalizedStringForKey(key, string.Empty);
					if (fourDaysRemainingFormattedText != key) {
						SCLocalNotificationManager.Instance.GenerateLocalNotification (Neuron.CUtilities.CStringWithFormat (fourDaysRemainingFormattedText, fourDaysRemainingText), (mEventRemainingTime - remainingTime), 0);
					}
				}

				remainingTime = 3 * SCUtilities.SC_SECONDS_PER_DAY;

				if (mEventRemainingTime > remainingTime) {
					string threeDaysRemainingText = SCUtilities.GetShortStringForTime (remainingTime, false);
					string key = Instance.GetRequiredKeyForCurrentEvent ("LOC_NOTI_SPL_EVNT_GOAL_REM_3_DAYS");
					string threeDaysRemainingFormattedText = CLocalizationManager.Instance().GetLocalizedStringForKey(key, string.Empty);
					if (threeDaysRemainingFormattedText != key) {
						SCLocalNotificationManager.Instance.GenerateLocalNotification (Neuron.CUtilities.CStringWithFormat (threeDaysRemainingFormattedText, threeDaysRemainingText), (mEventRemainingTime - remainingTime), 0);
					}
				}

				remainingTime = 2 * SCUtilities.SC_SECONDS_PER_DAY;

				if (mEventRemainingTime > remainingTime) {
					string twoDaysRemainingText = SCUtilities.GetShortStringForTime (remainingTime, false);
					string key = Instance.GetRequiredKeyForCurrentEvent ("LOC_NOTI_SPL_EVNT_GOAL_REM_2_DAYS");
					string twoDaysRemainingFormattedText = CLocalizationManager.Instance().GetLocalizedStringForKey(key, string.Empty);
					if (twoDaysRemainingFormattedText != key) {
						SCLocalNotificationManager.Instance.GenerateLocalNotification (Neuron.CUtilities.CStringWithFormat (twoDaysRemainingFormattedText, twoDaysRemainingText), (mEventRemainingTime - remainingTime), 0);
					}
				}

				remainingTime = SCUtilities.SC_SECONDS_PER_DAY;

				if (mEventRemainingTime > remainingTime) {
					string oneDayRemainingText = SCUtilities.GetShortStringForTime (remainingTime, false);
					string key = Instance.GetRequiredKeyForCurrentEvent ("LOC_NOTI_SPL_EVNT_GOAL_REM_1_DAY");
					string oneDayRemainingFormattedText = CLocalizationManager.Instance().GetLocalizedStringForKey(key, string.Empty);
					if (oneDayRemainingFormattedText != key) {
						SCLocalNotificationManager.Instance.GenerateLocalNotification (Neuron.CUtilities.CStringWithFormat (oneDayRemainingFormattedText, oneDayRemainingText), (mEventRemainingTime - remainingTime), 0);
					}
				}

				remainingTime = 3600;

				if (mEventRemainingTime > remainingTime) {
					string hourRemainingText = SCUtilities.GetShortStringForTime (remainingTime, false);
					string key = Instance.GetRequiredKeyForCurrentEvent ("LOC_NOTI_SPL_EVNT_GOAL_REM_HR");
					string hourRemainingFormattedText = CLocalizationManager.Instance().GetLocalizedStringForKey(key, string.Empty);
					if (hourRemainingFormattedText != key) {
						SCLocalNotificationManager.Instance.GenerateLocalNotification (Neuron.CUtilities.CStringWithFormat (hourRemainingFormattedText, hourRemainingText), (mEventRemainingTime - remainingTime), 0);
					}
				}
			}
		}

		public void SetGraphicsIndexOfElementForCurrentEvent(Neuron.CRenderElement inElement)
		{
			if (inElement != null) {
				// Prefers the stored event's id and falls back to the highest id present in
				// config. Ids 1, 2 and 3 select graphics 0, 1 and 2; nothing changes when the id
				// is 0 or exceeds the element's graphics count.
				int evntId = GetSpecialEventGoalId();
				if (evntId == 0) {
					evntId = GetPresentSpecialEventGoalId ();
				}
				if (evntId != 0 && evntId <= inElement.GetGraphics().Count) {
					inElement.SetCurrentGraphicsIndex(evntId - 1);
				}
			}
		}

		// Get Key specific to event
		public string GetRequiredKeyForCurrentEvent( string inKey )
		{
			// Appends an underscore and the event id, found the same way as in
			// SetGraphicsIndexOfElementForCurrentEvent. Example: KEY with stored event 3 becomes
			// KEY_3. With no stored or configured event, the key is returned unchanged.
			string requiredKey = inKey;

			int evntId = GetSpecialEventGoalId();
			if (evntId == 0) {
				evntId = GetPresentSpecialEventGoalId ();
			}
			if (evntId > 0) {
				requiredKey = inKey + "_" + evntId.ToString();
			}

			return requiredKey;
		}
	}
}

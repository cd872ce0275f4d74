/*
 * Runs the catering-truck order loop as one shared singleton. It tracks trucks by truck id; this
 * class uses ids 0, 1 and 2 and pairs them with entity ids 10107, 10113 and 10114. Each truck has
 * an active order in mTruckEvent, a pre-rolled next order in mTruckNextEventInfo, a rest start
 * time in mTruckCoolDownTimeInfo and a numeric state in mTruckStateInfo. UpdateCateringOrders is
 * the periodic driver: it expires orders whose time has run out, starts each truck's rest and
 * rolls its next order, and on the home scene turns rested trucks into new active orders. An order
 * is built in three steps: pick an event name while avoiding recent ones, pick one recipe per
 * event category through filters and a weighted choice, then derive per-container counts, XP,
 * coins and chef hats from recipe build times. All of this state is written under the
 * cate_ord_info key by SaveCateringOrderDetailsToJSONWriter and read back by
 * LoadSavedCateringOrderDetails.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using System.Linq;
using Neuron;
using UnityEngine;

namespace StarChef
{	
	/// <summary>
	/// Every per-truck dictionary here is keyed by truck id, except mTruckIdMap, which is keyed by
	/// the truck's entity id.
	/// </summary>
	class SCCateringOrderManager
	{			
		/// <summary>
		/// Entity id of the truck that last reached its shop position; it is written by
		/// CateringOrderTruckInShopPosition.
		/// </summary>
		public int mArrivedCaterTruckID = 0;
		/// <summary>
		/// Object id of the spawned caterer character; 0 means none, and SpawnNewCaterer returns
		/// early while it is non-zero, so one caterer is created per reset.
		/// </summary>
		public int mCatererId = 0;
		/// <summary>
		/// Number of slots per recipe that the help-request scans check; it matches the literal 3
		/// used for required counts and cook time when orders are built.
		/// </summary>
		public const int NUMBER_OF_CONTAINERS = 3;
		// The timed catering truck of the community event.
		public const int SC_COMMUNITY_EVENT_TIMED_CATER_ID = (int)SCGameEntityId.eSCGameEntityIdCommunityTruck;
		/// <summary>
		/// Recent event names, oldest first, used to steer away from repeats;
		/// GetNextCateringOrderEventName drops the oldest entry once the list holds more than four.
		/// </summary>
		public List<string> mPreviousEventNames = null;
		/// <summary>
		/// Active order per truck id; a missing key means the truck has no running order.
		/// </summary>
		public Dictionary<int,SCCateringOrderTruckInfo> mTruckEvent = null;
		/// <summary>
		/// Rest start time per truck id on the game clock. A value of 0 means no rest is pending:
		/// CheckAndSetUpCateringTruck treats that as ready, and CreateACateringOrderTruckInTerrain
		/// requires it before the truck follows its path.
		/// </summary>
		public Dictionary<int,double> mTruckCoolDownTimeInfo = null;
		/// <summary>
		/// Numeric truck state per truck id. State 1 is set on spawn and on reaching the deliver
		/// position, 2 when the truck is sent for a new order, and 3 when its shop opens.
		/// </summary>
		public Dictionary<int,int> mTruckStateInfo = null;
		/// <summary>
		/// Pre-rolled next order per truck id. Its event name and recipe ids can be read before the
		/// order starts, and they are reused when it does.
		/// </summary>
		public Dictionary<int,SCCateringOrderNextEventInfo> mTruckNextEventInfo = null;
		/// <summary>
		/// Maps a catering truck's entity id to its vehicle's game object id; it is filled when a
		/// truck is spawned and emptied by ClearTruckEvents.
		/// </summary>
		public Dictionary<int,int> mTruckIdMap = null;
		/// <summary>
		/// Sums the inVal passed to UpdateCateringOrders on the home scene; once the sum exceeds 10
		/// it resets and a help-info scan runs.
		/// </summary>
		protected float mHelpInfoAccumTime = 0.0f;
		/// <summary>
		/// Truck ids whose help requests were not cleared at expiry because the help manager had no
		/// server data yet; ClearHelpInfoOfAllRemovedTruckIds clears them later.
		/// </summary>
		List<int> mHelpInfoTruckIDsToRemove = null;
		double mCatererUpgradeDuration;
	
        /// <summary>
        /// Created once when the type is initialised; all callers share this object through
        /// Instance, and DeleteInstance resets its contents rather than replacing it.
        /// </summary>
        static readonly SCCateringOrderManager instance = new SCCateringOrderManager();
		
		//Initilaize all the lists to Empty
		public SCCateringOrderManager ()
		{
			// Every collection starts empty rather than null, so the methods below can call
			// ContainsKey and enumerate without null checks.
			mPreviousEventNames = new List<string>();
			mTruckEvent = new Dictionary<int, SCCateringOrderTruckInfo>();		
			mCatererId = 0;
			mTruckCoolDownTimeInfo = new Dictionary<int, double>();
			mTruckStateInfo = new Dictionary<int,int>();
			mTruckNextEventInfo = new Dictionary<int, SCCateringOrderNextEventInfo>();
			mTruckIdMap = new Dictionary<int, int>();
			mArrivedCaterTruckID = 0;
			mHelpInfoAccumTime = 0f;
			mHelpInfoTruckIDsToRemove = new List<int>();
            mCatererUpgradeDuration = 0;
		}

        public static SCCateringOrderManager Instance
        {
            get
            {
                return instance;
            }
        }
		
		/// <summary>
		/// Resets the shared object in place: every collection is cleared and the counters are
		/// zeroed, while Instance keeps returning the same object.
		/// </summary>
		public void DeleteInstance(){
			mPreviousEventNames.Clear();
			mTruckEvent.Clear();	
			mCatererId = 0;
			mTruckCoolDownTimeInfo.Clear();
			mTruckStateInfo.Clear();
			mTruckNextEventInfo.Clear();
			mTruckIdMap.Clear();
			mHelpInfoAccumTime = 0f;
			mHelpInfoTruckIDsToRemove.Clear();
		    mCatererUpgradeDuration = 0;
		}
	
		~SCCateringOrderManager(){
			ClearTruckEvents();
		}
		
		/// <summary>
		/// Clears the active orders, next orders and entity-to-object map, but keeps the event
		/// history, rest times and states. LoadSavedCateringOrderDetails calls it before rebuilding
		/// orders from the save.
		/// </summary>
		void ClearTruckEvents()
		{
			mTruckEvent.Clear();
			mTruckNextEventInfo.Clear();
			mTruckIdMap.Clear();
		}
		
		//To Get the arrived truck entity id
		public int GetArrivedTruckEntityID()
		{
			return mArrivedCaterTruckID;
		}
		
		public void SetArrivedTruckEntityID(int inEntityID)
		{
			mArrivedCaterTruckID = inEntityID;
		}
		
		/// <summary>
		/// Refreshes the ready-to-deliver icon for truck ids 0 and 1. The icon is removed first and
		/// re-added only when the truck has an active order with every recipe filled, so the icon
		/// follows the current state after each call. HasAnyEventForTruckId is required because
		/// HasFilledAllOrdersForTruckId returns true for a truck with no order.
		/// </summary>
		public void CheckForCateringEventCompletionAndShowReadyToDeliverIndicatorOnTruck()
		{
			SCGameObjectManager goManager = SCGameObjectManager.Instance;
			
			for(int truckNum = 0; truckNum < 2; truckNum++)
			{
				RemoveCateringReadyToDeliverIndicator(truckNum);
				if((HasFilledAllOrdersForTruckId(truckNum)) &&(HasAnyEventForTruckId(truckNum)))
				{
					int entityId = 0;
					// Truck ids 0 and 1 are paired with entity ids 10107 and 10113, the same
					// pairing CheckAndSetUpCateringTruck uses; the icon goes on the first game
					// object found for that entity.
					if(truckNum == 0)
					{
						entityId = 10107;
					}
					else if(truckNum == 1)
					{
						entityId = 10113;
					}
					if(entityId > 0)
					{
						List<SCGameObject> cateringTruckObjs = goManager.GetGameObjectsOfEntityId((uint)entityId);
						if(cateringTruckObjs.Count > 0)
						{
							SCGameObject cateringTruckObj = cateringTruckObjs[0];
							if(cateringTruckObj != null)
							{
								goManager.AddCateringReadyToDeliverIcon(cateringTruckObj.GetObjectID());
							}
						}
					}
				}
			}
		}
			
		/// <summary>
		/// Removes the icon from the first game object of the truck's entity; a truck id other than
		/// 0 or 1 leaves entityId at 0, and nothing happens.
		/// </summary>
		public void RemoveCateringReadyToDeliverIndicator(int inTruckId)
		{
			SCGameObjectManager goManager = SCGameObjectManager.Instance;
			
			int entityId = 0;
			if(inTruckId == 0)
			{
				entityId = 10107;
			}
			else if(inTruckId == 1)
			{
				entityId = 10113;
			}
			if(entityId > 0)
			{
				List<SCGameObject> cateringTruckObjs = goManager.GetGameObjectsOfEntityId((uint)entityId);
				if(cateringTruckObjs.Count > 0)
				{
					SCGameObject cateringTruckObj = cateringTruckObjs[0];
					if(cateringTruckObj != null)
					{
						goManager.RemoveCateringReadyToDeliverIcon(cateringTruckObj.GetObjectID());
					}
				}
			}
		}
		
		public void ClearAllTruckIdsOfHelpInfo()
		{
			mHelpInfoTruckIDsToRemove.Clear();
		}
		
		/// <summary>
		/// Clears the help requests deferred by UpdateCateringOrders. For each queued truck id it
		/// clears both the generic and the catering requests, then empties the pending list.
		/// </summary>
		public void ClearHelpInfoOfAllRemovedTruckIds()
		{
			foreach(int truckId in mHelpInfoTruckIDsToRemove)
			{
				SCHelpRequestManager.Instance.ClearAllHelpRequestForObjectId(truckId);
				SCHelpRequestManager.Instance.RemoveCaterReqForTruckId(truckId);
			}
			ClearAllTruckIdsOfHelpInfo();
		}
		
		//To update the orders
		public void UpdateCateringOrders(float inVal)
		{
            // Expiry runs in two passes because removing from mTruckEvent while enumerating it
            // would throw; the first pass only collects truck ids with 0 or less time left.
            // Remaining time is duration minus (now minus start): a duration of 3780 with a start
            // 4000 units ago gives -220, so the order expires. A start time of 0 or less leaves
            // remainingTime at 0, which also counts as expired.
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			List<int> truckIdExpired = new List<int>();
			foreach(KeyValuePair<int,SCCateringOrderTruckInfo> truckInfo in mTruckEvent)
			{
				SCCateringOrderTruckInfo info = truckInfo.Value;
				if(info!=null)
				{
					double duration = GetCateringEventDurationForTruckId(truckInfo.Key);
						
					double startTime = info.mEventStartTime;
					
					double remainingTime = 0;
					if(startTime > 0)
					{
						double elapsedTime = currentTime - startTime;
						// A start time later than now, as after a clock change, is reset to now,
						// so the order gets its plain duration rather than a longer one.
						if(elapsedTime < 0)
						{
							info.mEventStartTime = currentTime;
							startTime = info.mEventStartTime;
							elapsedTime = currentTime - startTime;
						}
					
						remainingTime = duration - elapsedTime;
					}
					
					if(remainingTime <= 0)
					{
						truckIdExpired.Add(truckInfo.Key);
					}
				}
			}
			
			int currentScene = (int)SCUserSceneManager.Instance().GetCurrentUserScene();
			
			// Each expired truck starts its rest now. Its help requests are cleared at once if the
			// help manager has server data; otherwise they are queued in mHelpInfoTruckIDsToRemove
			// for ClearHelpInfoOfAllRemovedTruckIds.
			foreach(int truckId in truckIdExpired)
			{
				mTruckCoolDownTimeInfo[truckId] = currentTime;
				if(!SCHelpRequestManager.Instance.GetHasFetchedInfoFromServer())
				{
					mHelpInfoTruckIDsToRemove.Add (truckId);
				}
				else
				{
					SCHelpRequestManager.Instance.ClearAllHelpRequestForObjectId(truckId);
					SCHelpRequestManager.Instance.RemoveCaterReqForTruckId(truckId);
				}
					
				if(mTruckEvent.ContainsKey(truckId))
				{
					mTruckEvent.Remove(truckId);
				}
					
				// Only on the home scene is the next order rolled and the ready icon removed; on
				// other scenes the order is dropped and the truck's earlier next-order entry stays
				// as it was.
				if(currentScene == SCDefaults.sUserScene_Home)
				{
					CreateNextEventForTruck(truckId);
					RemoveCateringReadyToDeliverIndicator(truckId);
				}
			}
				
			// On the home scene rested trucks are checked on every call, while the help-request
			// scan waits until the summed inVal exceeds 10. For example, with inVal 0.5 per call
			// it runs on every 21st call.
			if(currentScene == SCDefaults.sUserScene_Home)
			{
				CheckAndSetUpCateringTruck();
				
				mHelpInfoAccumTime+=inVal;
				if(mHelpInfoAccumTime > 10)
				{
					mHelpInfoAccumTime = 0;
					CheckAndUpdateCateringHelpInfo();
				}
			}
		}
        
        public void CateringOrderCompleteUpdate(){
            // Shows locked terrain for sale once completed orders reach the configured count. On
            // the home scene it then posts each catering achievement with the total minus the
            // achievement's stored value; a total of 12 with 9 stored posts 3.
            int totalCompletedCount = SCUserDetailsManager.Instance.GetCompletedCateringOrderCount ();
            int unlockCount = SCGameVariablesConfigManager.Instance ().GetCateringCountToUnlockExtendedArea ();
            if (totalCompletedCount >= unlockCount) {
                SCUserInterfaceManager.Instance ().GetGameScene ().ShowAllLockedTerrainForSale ();
            }
            if ((int)SCUserSceneManager.Instance ().GetCurrentUserScene () == SCDefaults.sUserScene_Home) {
				SCUserAchievementInfo userAcheivementInfo = null;
				userAcheivementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId (SCGameCenterHeader.kGCCateringEnthusiast_I);
				SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier (SCGameCenterHeader.kGCCateringEnthusiast_I, totalCompletedCount - userAcheivementInfo.GetValue (), true);
				userAcheivementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId (SCGameCenterHeader.kGCCateringEnthusiast_II);
				SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier (SCGameCenterHeader.kGCCateringEnthusiast_II, totalCompletedCount - userAcheivementInfo.GetValue (), true);
				userAcheivementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId (SCGameCenterHeader.kGCCateringEnthusiast_III);
				SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier (SCGameCenterHeader.kGCCateringEnthusiast_III, totalCompletedCount - userAcheivementInfo.GetValue (), true);
            }
        }
		
		/// <summary>
		/// For truck ids 0 to 2 with a vehicle in mTruckIdMap, checks whether the rest period has
		/// passed, and for a truck in state 1 starts its next order. The rest time is set to 0, the
		/// state becomes 2, GetCateringOrderEventNameForTruckId creates the active order as a side
		/// effect, and the vehicle parks for duration 1 from now. A truck with no rest start time
		/// (0) in state 1 starts at once.
		/// </summary>
		void CheckAndSetUpCateringTruck()
		{
			int cateringWaitTime = SCGameVariablesConfigManager.Instance().GetCateringVanCoolDownDuration();
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			for(int truckNum = 0; truckNum < 3; truckNum++)
			{
				int entityId = 10107;
				int truckId = 0;
				
				if(truckNum == 1)
				{
					entityId = 10113;
					truckId = 1;
				}
				else if(truckNum == 2)
				{
					entityId = 10114;
					truckId = 2;
				}
				
				SCVehicle vehicle = null;
				
				if(mTruckIdMap.ContainsKey(entityId))
				{
					vehicle = ((SCVehicle) SCGameObjectManager.Instance.GetGameObjectFromId((uint)mTruckIdMap[entityId]));
				}
				
				if(vehicle != null)
				{
					// Example: a wait of 3600 with rest starting at 1000 and now at 4700 gives
					// elapsed 3700 and remaining -100, so the truck is ready. A negative elapsed
					// time resets the rest start to now, which restarts the wait.
					double restStartTime = Instance.GetRestStartTimeForTruckId(truckId);
					if(restStartTime > 0)
					{
						double elapsedTime = currentTime - restStartTime;
						if(elapsedTime < 0)
						{
							SetRestStartTimeForTruckId(truckId,currentTime);
							restStartTime = GetRestStartTimeForTruckId(truckId);
							elapsedTime = currentTime - restStartTime;
						}

						double remainingTime = cateringWaitTime - elapsedTime;
						if(remainingTime <= 0)
						{
							// The cater-truck button is re-enabled whenever the rest has passed,
							// even for a truck that is not in state 1.
							SCUserDetailsManager.Instance.SetCanShowCaterTruckBtn(true);
							if(mTruckStateInfo[truckId] == 1)
							{
								mTruckCoolDownTimeInfo[truckId] = 0;
								mTruckStateInfo[truckId] = 2;
								// Called for its side effect: with no active order it builds one,
								// from the truck's next-order info or a fresh event, and sends the
								// accept event.
								GetCateringOrderEventNameForTruckId(truckId);
								vehicle.SetParkOn();
								vehicle.SetParkDuration(1);
								vehicle.SetParkStartTime(SCGameTimeManager.Instance().GetCurrentTime());
								SCUserInterfaceManager.Instance().GetGameScene().UpdateCateringWaitBoard();								
							}
						}
					}
					else if(mTruckStateInfo[truckId] == 1)
					{
						mTruckCoolDownTimeInfo[truckId] = 0;
						mTruckStateInfo[truckId] = 2;
						GetCateringOrderEventNameForTruckId(truckId);
						vehicle.SetParkOn();
						vehicle.SetParkDuration(1);
						vehicle.SetParkStartTime(SCGameTimeManager.Instance().GetCurrentTime());
						SCUserInterfaceManager.Instance().GetGameScene().UpdateCateringWaitBoard();
					}
				}
			}
		}
		
		/// <summary>
		/// Scans every active order's recipes, and slots 0 to NUMBER_OF_CONTAINERS - 1, for served
		/// help requests. A served request counts only if its slot is in the recipe's help-request
		/// index list; its state is then updated in the help manager, and a fill is queued if the
		/// slot is not already filled. Fills are applied after the scan so the recipe dictionaries
		/// are not written while their keys are enumerated. Each new fill posts the three helper
		/// achievements on the home scene.
		/// </summary>
		public void CheckAndUpdateCateringHelpInfo()
		{
			List<SCCateringTempInfo> toUpdateCatInfo =  new List<SCCateringTempInfo>();
			toUpdateCatInfo.Clear();
			Dictionary<int,SCCateringOrderTruckInfo>.KeyCollection truckIdArray = mTruckEvent.Keys;
			foreach(int truckId in truckIdArray)
			{
				SCCateringOrderTruckInfo truckInfo = mTruckEvent[truckId];
				if(truckInfo!=null)
				{
					Dictionary<int,SCCateringOrderRecipeInfo> recipeInfo = truckInfo.mRecipeInfo;
					if(recipeInfo != null)
					{
						Dictionary<int,SCCateringOrderRecipeInfo>.KeyCollection recIdArray = recipeInfo.Keys;
						foreach(int recId in recIdArray)
						{
							for(int i = 0; i < NUMBER_OF_CONTAINERS; i++)
							{
								// Help requests name the truck by its truck id cast to uint, not
								// by the vehicle's game object id.
								SCHelpRequest helpReq = SCHelpRequestManager.Instance.GetHelpRequestFor((uint)truckId, i, recId);
								if(helpReq != null)
								{
									if(helpReq.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed)
									{
										List<int> indexList = GetHelpRequestIndexListForTruckIdAndRecipeId(truckId,helpReq.mRecipeId);
										if(indexList.Contains(i))
										{
											SCHelpRequestManager.Instance.UpdateCateringHelpRequestState(helpReq);

											List<int> containerIndexList = GetFilledContainerIndexListForTruckIdAndRecipeId(truckId,recId);
											// The filled list is checked per slot, so a slot
											// already recorded as filled is skipped and not
											// counted again.
											if(!containerIndexList.Contains(i))
											{
												SCCateringTempInfo tempInfo = new SCCateringTempInfo();
												tempInfo.mTruckId = truckId;
												tempInfo.mRecipeId = recId;
												tempInfo.mIndex = i;
												
												toUpdateCatInfo.Add(tempInfo);
												
												if((int)SCUserSceneManager.Instance().GetCurrentUserScene() == SCDefaults.sUserScene_Home )
												{
													SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCEverybodyLovesMe_I, 1, true);
													SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCEverybodyLovesMe_II, 1, true);
													SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCEverybodyLovesMe_III, 1, true);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			if(toUpdateCatInfo.Count > 0)
			{
				foreach(SCCateringTempInfo tempInfo in toUpdateCatInfo)
				{
					// Each queued fill adds one container's worth to the filled count and records
					// the slot index; the single-request overload makes the same pair of calls.
					SetFillRecipeCountForTruckIdAndRecipeId(tempInfo.mTruckId, tempInfo.mRecipeId);
					SetFilledRecipeIndexForTruckIdAndRecipeId(tempInfo.mTruckId, tempInfo.mRecipeId, tempInfo.mIndex);
				}
			}
			toUpdateCatInfo.Clear();
		}
		
		/// <summary>
		/// Applies one served help request. It searches the active orders for the request's truck
		/// id, recipe id and slot, and on a match records the fill unless that slot is already
		/// filled. A null or unserved request matches nothing, so nothing changes.
		/// </summary>
		public void CheckAndUpdateCateringHelpInfo(SCHelpRequest inHelpReq)
		{
			foreach(KeyValuePair<int,SCCateringOrderTruckInfo> truckInfo in mTruckEvent)
			{
				SCCateringOrderTruckInfo truckInfoVal = truckInfo.Value;
				Dictionary<int,SCCateringOrderRecipeInfo> recipeInfo = truckInfoVal.mRecipeInfo;
				foreach(KeyValuePair<int,SCCateringOrderRecipeInfo> recInfo in recipeInfo)
				{
					for(int i = 0; i < NUMBER_OF_CONTAINERS; i++)
					{
						if(inHelpReq!= null && inHelpReq.mGameObjectId == truckInfo.Key
						   && inHelpReq.mSlotId == i && inHelpReq.mRecipeId == recInfo.Key
						   && inHelpReq.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed)
						{
							List<int> containerIndexList = GetFilledContainerIndexListForTruckIdAndRecipeId(truckInfo.Key,recInfo.Key);
							if(!containerIndexList.Contains(i))
							{
								SetFillRecipeCountForTruckIdAndRecipeId(truckInfo.Key,recInfo.Key);
								SetFilledRecipeIndexForTruckIdAndRecipeId(truckInfo.Key,recInfo.Key,i);
								
								if((int)SCUserSceneManager.Instance().GetCurrentUserScene() == SCDefaults.sUserScene_Home )
								{
									SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCEverybodyLovesMe_I, 1, true);
									SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCEverybodyLovesMe_II, 1, true);
									SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCEverybodyLovesMe_III, 1, true);
								}
							}
							// A request names one truck, recipe and slot, so the scan ends here,
							// before the recipe dictionary it may have written is enumerated again.
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Ends a truck's active order early, with the same effects as expiry in
		/// UpdateCateringOrders but on any scene. Rest starts now, help requests are cleared at
		/// once, the icon is removed and the next order is rolled. A truck with no active order is
		/// left untouched.
		/// </summary>
		public void RemoveTruckInfoForId(int inTruckId)
		{
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				double currentTime = SCGameTimeManager.Instance ().GetCurrentTime ();
				mTruckCoolDownTimeInfo[inTruckId] = currentTime;
				
					SCHelpRequestManager.Instance.ClearAllHelpRequestForObjectId(inTruckId);
					SCHelpRequestManager.Instance.RemoveCaterReqForTruckId(inTruckId);
				
				RemoveCateringReadyToDeliverIndicator(inTruckId);
				mTruckEvent.Remove(inTruckId);
				CreateNextEventForTruck(inTruckId);
			}
		}
		
		public void SendTruckToGetOrderForId(int inTruckId)
		{
			// Any truck id other than 1 or 2 maps to entity 10107, the entity this class pairs
			// with truck id 0.
			int entityId = 10107;
			if(inTruckId == 1)
			{
				entityId = 10113;
			}
			else if(inTruckId == 2)
			{
				entityId = 10114;
			}
			LeaveCateringOrderTruckToShoping(entityId);
		}
		//To set the recipe count
		public void SetFillRecipeCountForTruckIdAndRecipeId(int inTruckId, int inRecipeId)
		{
			// Adds one container's worth of recipes to the filled count. With 5 per container the
			// count goes 0, 5, 10, 15, and at 15, the required 5 × 3, HasFilledAllOrdersForTruckId
			// reports the recipe done. The recipe id must be in the order, because the recipe
			// dictionary is indexed without a check.
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				SCCateringOrderRecipeInfo recInfo = truckInfo.mRecipeInfo[inRecipeId];
				recInfo.mFilledRecipeCount += recInfo.mCountPerContainer;
				truckInfo.mRecipeInfo[inRecipeId] = recInfo;
			}
		}
		
		//To set the xp rewarded
		public void SetXpRewardedInfo(int inTruckId)
		{
			// The truck must have an active order, because mTruckEvent is indexed directly;
			// marking the reward also saves the player state.
			SCCateringOrderTruckInfo recInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
			recInfo.mIsRewardCompleted = true;
			SCUserStateManager.Instance.SaveUserStateForPlayer(true, true);
		}
		
		//To check whether xp is rewarded
		public bool CheckIfXpRewarded(int inTruckId)
		{
			// As with SetXpRewardedInfo, the truck id must have an active order.
			SCCateringOrderTruckInfo recInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
			return recInfo.mIsRewardCompleted;
		}
		
		//To set the filled recipe index
		public void SetFilledRecipeIndexForTruckIdAndRecipeId(int inTruckId, int inRecipeId, int inIndex)
		{
			// Appends the slot index without checking for duplicates; both help-request paths
			// check GetFilledContainerIndexListForTruckIdAndRecipeId before calling this.
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				truckInfo.mRecipeInfo[inRecipeId].mFilledContainerIndexList.Add(inIndex);
			}
		}
		
		public void SetHelpRequestIndexForTruckIdAndRecipeId(int inTruckId, int inRecipeId, int inIndex)
		{
			// Records that a help request was placed for this slot; CheckAndUpdateCateringHelpInfo
			// counts a served request only for slots listed here.
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				truckInfo.mRecipeInfo[inRecipeId].mHelpRequestIndexList.Add(inIndex);
			}
		}
		
		public void SetExtendedEventDurationForTruckId(int inTruckId)
		{
			// Each call adds the configured extension, converted from hours by the time manager,
			// on top of any earlier extension; GetCateringEventDurationForTruckId adds the total
			// to the base duration.
			if(mTruckEvent.ContainsKey(inTruckId))
			{
                double extendedTimeInHours = SCGameVariablesConfigManager.Instance().GetCatTimeExtensionVal();
                double extendedTimeInSeconds = SCGameTimeManager.Instance().GetHoursInSeconds(extendedTimeInHours);
				SCCateringOrderTruckInfo truckInfo = mTruckEvent[inTruckId];
                truckInfo.mExtendedEventDuration += extendedTimeInSeconds;
				mTruckEvent[inTruckId] = truckInfo;
			}
		}
		
		/// <summary>
		/// True only for an active order with a positive extension; an order never extended, or a
		/// truck with no order, gives false.
		/// </summary>
		public bool HasSetExtendedEventDuration(int inTruckId)
		{
			bool returnVal = false;
			if(mTruckEvent.ContainsKey(inTruckId) && mTruckEvent[inTruckId].mExtendedEventDuration > 0)
			{
				returnVal = true;
			}
			return returnVal;
		}
		
		public void SetCateringStartTimeForTruckId(int inTruckId, double inStartTime)
		{
			// Only an existing order is changed; a truck id without an order is ignored.
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = mTruckEvent[inTruckId];
				truckInfo.mEventStartTime = inStartTime;
				mTruckEvent[inTruckId] = truckInfo;
			}
		}
		
		//To Get the event duration for truck id
		public double GetCateringEventDurationForTruckId(int inTruckId)
		{
			// Duration is the event's configured base, plus a bonus percent of it rounded to the
			// nearest whole unit (at least 1 when the bonus is positive), plus any extension. Base
			// 3600 with bonus 5 adds 180, giving 3780; base 10 with bonus 4 rounds 0.4 to 0, which
			// is raised to 1, giving 11. A truck with no active order gives 0.
			double eventDuration = 0;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				double baseEventDuration = SCCateringOrderConfigManager.Instance.GetEventDurationForEventName(mTruckEvent[inTruckId].mEventName);
				int bonusPer = SCWorkshopManager.Instance().GetBonusPerForEntityWithId(10107);
				double addTime = Mathf.RoundToInt((float)baseEventDuration * (bonusPer/100.0f));
                addTime = bonusPer>0 && addTime==0?1:addTime;
				baseEventDuration += addTime;
				eventDuration = baseEventDuration + mTruckEvent[inTruckId].mExtendedEventDuration;
			}
			return eventDuration;
		}
		
		//To check whether all orders filled for a truck
		public bool HasFilledAllOrdersForTruckId(int inTruckId)
		{
			// Starts true, so a truck with no active order, or an order with no recipes, reports
			// everything filled. Counts must match exactly, so a recipe filled past its required
			// count also reads as not filled.
			bool isCompletedAll = true;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				foreach(KeyValuePair<int, SCCateringOrderRecipeInfo> recipeInfoPair in truckInfo.mRecipeInfo)
				{
					if(recipeInfoPair.Value.mRequiredCount != recipeInfoPair.Value.mFilledRecipeCount)
					{
						isCompletedAll = false;
					}
				}
			}
			return isCompletedAll;
		}
		
		//To check whether event exists or not
		public bool HasAnyEventForTruckId(int inTruckId)
		{
			bool returnVal = false;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				returnVal = true;
			}
			return returnVal;
		}
		
		//To Get the recipe list for truck id
		public List<int> GetNxtEventRecipeListForTruck(int inTruckId)
		{
			// Returns a copy of the next order's recipe ids. If the truck has no next order, or
			// its list is empty, a new one is rolled first, which also picks a new event name and
			// adds it to the history.
			List<int> recList = new List<int>();
			if(mTruckNextEventInfo.ContainsKey(inTruckId))
			{
				recList = new List<int>(mTruckNextEventInfo[inTruckId].mRecipeList);
			}
			if(recList.Count ==0)
			{
				CreateNextEventForTruck(inTruckId);
				if(mTruckNextEventInfo.ContainsKey(inTruckId))
				{
					recList = new List<int>(mTruckNextEventInfo[inTruckId].mRecipeList);
				}
			}
			return recList;
		}
		
		//To Get the event name for truck id
		public string GetNxtEventNameForTruckId(int inTruckId)
		{
			// Returns an empty string when the truck has no next order; unlike the recipe getter,
			// it never rolls one.
			string eventName = string.Empty;
			if(mTruckNextEventInfo.ContainsKey(inTruckId))
			{
				eventName = mTruckNextEventInfo[inTruckId].mEventName;
			}
			return eventName;
		}
		
		//To Get the Rest start time for truck id
		public double GetRestStartTimeForTruckId(int inTruckId)
		{
			// Returns the rest start time, or 0 when the truck has no entry, which callers read as
			// no rest pending.
			double returnVal = 0;
			if(mTruckCoolDownTimeInfo.ContainsKey(inTruckId))
			{
				returnVal = mTruckCoolDownTimeInfo[inTruckId];
			}
			return returnVal;
		}
		
		/// <summary>
		/// Moves the rest start earlier so the rest ends sooner: a start of 1000 reduced by 600
		/// becomes 400, which makes the elapsed time 600 larger. Trucks without an entry are
		/// ignored, as in SetRestStartTimeForTruckId.
		/// </summary>
		public void ReduceRestStartTimeForTruckId(int inTruckId, double inDuration)
		{
			if(mTruckCoolDownTimeInfo.ContainsKey(inTruckId))
			{
				mTruckCoolDownTimeInfo[inTruckId] -= inDuration;
			}
		}
		
		public void SetRestStartTimeForTruckId(int inTruckId, double inStartTime)
		{
			if(mTruckCoolDownTimeInfo.ContainsKey(inTruckId))
			{
				mTruckCoolDownTimeInfo[inTruckId] = inStartTime;
			}
		}
		
		
		/// <summary>
		/// Chooses the next event name from the config list while steering away from recent names.
		/// The configured first event is chosen while the user flag says it was not yet shown;
		/// otherwise a one-event list yields its only event. If the list holds more names than the
		/// history, history names are removed and a random remaining name is picked. If not, only
		/// the most recent name is removed. Both branches re-pick once when the pick shares a base
		/// name with the last event.
		/// </summary>
		string GetNextCateringOrderEventName()
    	{
			string eventName = string.Empty;
			List<string> eventList = SCCateringOrderConfigManager.Instance.GetEventNameList();
            bool hasShownFirstEvent = SCUserDetailsManager.Instance.GetHasShownPicnicCatEvent ();
            string firstEventName = SCGameVariablesConfigManager.Instance ().GetCateringFirstEventName ();
            if (!hasShownFirstEvent && eventList.Contains(firstEventName)) {
                eventName = firstEventName;
                mPreviousEventNames.Add(firstEventName);
				SCUserDetailsManager.Instance.SetHasShownPicnicCatEvent(true);
			}
			else if(eventList.Count == 1)
			{
				eventName = eventList[0];
				if(!mPreviousEventNames.Contains(eventName))
				{
					mPreviousEventNames.Add(eventList[0]);
				}
			}
			else
			{
				int totalEventCount = eventList.Count;
				int existingEventCount = mPreviousEventNames.Count;
				if(totalEventCount > existingEventCount)
				{
					foreach(string eventNameObj in mPreviousEventNames)
					{
						if(eventList.Contains(eventNameObj))
						{
							eventList.Remove(eventNameObj);
						}
					}
			
					List<string> unlockedOrderList = new List<string>();
					foreach(string eventName1 in eventList)
					{
						int unlockLevel = SCCateringOrderConfigManager.Instance.GetEventUnlockLevelForEventName(eventName1);
						int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
						// Keeps events whose unlock level is above the current level minus 5; at
						// level 20 that keeps unlock levels 16 and up. If none pass, the
						// unfiltered remaining list is used.
						if(unlockLevel > currentLevel-5)
						{
							unlockedOrderList.Add(eventName1);
						}
					}
					
					if(unlockedOrderList.Count > 0)
					{
						eventList.Clear();
						eventList.AddRange(unlockedOrderList);
					}
					
					totalEventCount = eventList.Count;
					int randomIndex = UnityEngine.Random.Range(0,totalEventCount);
					eventName = eventList[randomIndex];
					
					int prevEventCount = mPreviousEventNames.Count;
					if(prevEventCount > 0)
					{
						string prevEventName = mPreviousEventNames[prevEventCount-1];
						
						string comparedEvent1 = eventName;
						string comparedEvent2 = prevEventName;
						
						// Base names drop a final underscore plus one character, so wedding_2 and
						// wedding_3 both compare as wedding; a longer suffix, as in party_10, is
						// kept.
						int stringIndex = eventName.LastIndexOf("_");
						if(stringIndex != -1)
						{
							int lengthOfEnd = eventName.Length - (stringIndex + 1);
							if(lengthOfEnd == 1)
							{
								comparedEvent1 = eventName.Substring(0,stringIndex);
							}
						}

						stringIndex = prevEventName.LastIndexOf("_");
						if(stringIndex != -1)
						{
							int lengthOfEnd = prevEventName.Length - (stringIndex + 1);
							if(lengthOfEnd == 1)
							{
								comparedEvent2 = prevEventName.Substring(0,stringIndex);
							}
						}

						// On a base-name clash the pick is removed and one new random pick is
						// drawn; that pick is not checked again, and if no name is left the
						// clashing pick stands.
						if(comparedEvent1 == comparedEvent2)
						{
							comparedEvent1 = eventName;
							if(eventList.Contains(comparedEvent1))
							{
								eventList.Remove(comparedEvent1);
							}
							
							totalEventCount = eventList.Count;
							if(totalEventCount > 0)
							{
								randomIndex = UnityEngine.Random.Range(0,totalEventCount);
								eventName = eventList[randomIndex];
							}
						}						
					}
				}
				else
				{
					// When the history is at least as long as the list, only the most recent event
					// is excluded, and only when the history holds 3 or more names.
					if(existingEventCount > 2 && eventList.Contains(mPreviousEventNames[mPreviousEventNames.Count-1]))
					{
						eventList.Remove(mPreviousEventNames[mPreviousEventNames.Count-1]);
					}
					totalEventCount = eventList.Count;
					if(totalEventCount > 0)
					{
						int randomIndex = UnityEngine.Random.Range(0,totalEventCount);
						eventName = eventList[randomIndex];
					}
					
					int prevEventCount = mPreviousEventNames.Count;
					if(prevEventCount > 0)
					{
						string prevEventName = mPreviousEventNames[prevEventCount-1];
						
						string comparedEvent1 = eventName;
						string comparedEvent2 = prevEventName;
						
						int stringIndex = eventName.LastIndexOf("_");
						if(stringIndex != -1)
						{
							int lengthOfEnd = eventName.Length - (stringIndex + 1);
							if(lengthOfEnd == 1)
							{
								comparedEvent1 = eventName.Substring(0,stringIndex);
							}
						}

						stringIndex = prevEventName.LastIndexOf("_");
						if(stringIndex != -1)
						{
							int lengthOfEnd = prevEventName.Length - (stringIndex + 1);
							if(lengthOfEnd == 1)
							{
								comparedEvent2 = prevEventName.Substring(0,stringIndex);
							}
						}

						if(comparedEvent1 == comparedEvent2)
						{
							comparedEvent1 = eventName;
							if(eventList.Contains(comparedEvent1))
							{
								eventList.Remove(comparedEvent1);
							}
							
							totalEventCount = eventList.Count;
							if(totalEventCount > 0)
							{
								int randomIndex = UnityEngine.Random.Range(0,totalEventCount);
								eventName = eventList[randomIndex];
							}
						}
					}
				}
				// Names already in the history are not added again; one oldest name is dropped per
				// call once the count exceeds four.
				if(!mPreviousEventNames.Contains(eventName))
				{
					mPreviousEventNames.Add(eventName);
				}
				if(mPreviousEventNames.Count > 4)
				{
					mPreviousEventNames.RemoveAt(0);
				}								
			}
			return eventName;
    	}
		
		/// <summary>
		/// Returns the recipe id at a position of the active order's recipe list, or 0 when there
		/// is no order or the index is past the end.
		/// </summary>
		public int GetRecipeIdAtIndexForTruck(int inTruckId, int inRecipeIndex)
		{
			int recipeId = 0;
			if(mTruckEvent.ContainsKey(inTruckId) && inRecipeIndex < mTruckEvent[inTruckId].mRecipeList.Count)
			{
				recipeId = mTruckEvent[inTruckId].mRecipeList[inRecipeIndex];
			}
			return recipeId;
		}
    
		//To Get the event name for truck id
    	public string GetCateringOrderEventNameForTruckId(int inTruckId)
    	{
    		// A getter with a side effect. With no active order it creates one, from the truck's
    		// next-order info when present or else from a freshly chosen event. The new order's
    		// start time is stamped as now, and the accept event is sent. The next-order entry is
    		// left in mTruckNextEventInfo.
    		string eventName = string.Empty;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
    			eventName = mTruckEvent[inTruckId].mEventName;				
			}
    		else
    		{
				if(mTruckNextEventInfo.ContainsKey(inTruckId))
				{
					eventName = mTruckNextEventInfo[inTruckId].mEventName;
					mTruckEvent[inTruckId] = GetCateringOrderEventInfoForTruck(inTruckId);
				}
				else
				{
	    			eventName = GetNextCateringOrderEventName();
					mTruckEvent[inTruckId] = GetCateringOrderEventInfoForEvent(eventName);
				}
				SCEventManager.Instance.SendCateringAcceptEvent(eventName);
    		}
    		return eventName;
    	}
		//To Get the event start time for truck id
		public double GetEventStartTimeForTruckId(int inTruckId)
		{
			double startTime = 0;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				startTime = truckInfo.mEventStartTime;
			}
			return startTime;
		}
	
		//To get the total cook time for truck id
		public int GetTotalCookTime(int inTruckId)
		{
			// Sums over the order's recipes: the recipe's build time, plus each recipe-type
			// ingredient's build time times its count, all multiplied by the required count. A
			// build time of 60 with one ingredient recipe of build time 30 used twice gives 120
			// per recipe, and a required count of 15 gives 1800.
			int totalCookTime = 0;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				foreach(KeyValuePair<int, SCCateringOrderRecipeInfo> recipeInfoPair in truckInfo.mRecipeInfo)
				{
					SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)recipeInfoPair.Key);
					if(recipeEntity != null)
					{
						int recipeBuildTime = recipeEntity.GetBuildTime ();
						List<SCAssociatedItemInfo> assItems = recipeEntity.GetAssociatedItems();
						foreach (SCAssociatedItemInfo itemInfo in assItems) {
							SCGameEntity baseRecipe= SCGameEntityManager.Instance.GetGameEntity ((uint)itemInfo.mItemID);
							if (baseRecipe!=null && baseRecipe.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
								recipeBuildTime+=baseRecipe.GetBuildTime()*itemInfo.mCount;
							}
						}
						totalCookTime += (recipeBuildTime * recipeInfoPair.Value.mRequiredCount);
					}
				}
			}
			return totalCookTime;
		}
		
		//To Get the overall xp for truck id
		public int GetOverAllXpForTruckId(int inTruckId)
		{
			// Adds a bonus percent, read for entity 6023, to the order's XP, rounded, with a
			// minimum of 1 when the bonus is positive. 300 XP at 5 percent gives 315; 10 XP at 4
			// percent rounds 0.4 to 0, which is raised to 1, giving 11.
			int xpCount = 0;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				xpCount = truckInfo.mXpForEventCount;
                int bonusPer = SCAcademyManager.Instance().GetBonusPerForEntityWithId(6023);
                int addXp = Mathf.RoundToInt((float)(xpCount * (bonusPer/100.0f)));
                addXp = bonusPer>0 && addXp==0?1:addXp;
                xpCount+=addXp;
			}
			
			return xpCount;
		}
		
		//To Get the overall coins for truck id
		public int GetOverAllCoinsForTruckId(int inTruckId)
		{
			int coinCount = 0;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				coinCount = truckInfo.mCoinsForEventCount;
			}
			return coinCount;
		}
		
		//To Get the overall chef hats id for truck id
		public int GetOverAllChefHatsIdForTruckId(int inTruckId)
		{
			// A chef-hat id of 0 triggers GenerateChefHatsReward, which writes the id and count
			// into the stored order from its recipes. If no reward info is found, both stay 0 and
			// the next call tries again.
			int chefHatsCount = 0;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				if(truckInfo.mChefHatsForEventId == 0){
					GenerateChefHatsReward(truckInfo);					
				}
				chefHatsCount = truckInfo.mChefHatsForEventId;
			}
			return chefHatsCount;
		}
		
		//To Get the overall chef hats id for truck id
		public int GetOverAllChefHatsForTruckId(int inTruckId)
		{
			// Uses the same lazy generation as the id getter, triggered here by a count of 0.
			int chefHatsCount = 0;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				if(truckInfo.mChefHatsForEventCount == 0){
					GenerateChefHatsReward(truckInfo);					
				}
				chefHatsCount = truckInfo.mChefHatsForEventCount;
			}
			return chefHatsCount;
		}
		
		//To Get the Filled container count for truck id
		public int GetFilledContainerCountForTruckIdAndRecipeId(int inTruckId, int inRecipeId)
		{
			// Counts whole containers filled: the filled count divided by recipes per container,
			// truncated, so 10 filled at 5 per container gives 2.
			int returnVal = 0;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				SCCateringOrderRecipeInfo recInfo = truckInfo.mRecipeInfo[inRecipeId];
				returnVal = recInfo.mFilledRecipeCount/recInfo.mCountPerContainer;
			}
			return returnVal;
		}
		
		//To Get the Recipe per container count for truck id
		public int GetRecipePerContainerCountForTruckIdAndRecipeId(int inTruckId, int inRecipeId)
		{
			int returnVal = 0;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				SCCateringOrderRecipeInfo recInfo = truckInfo.mRecipeInfo[inRecipeId];
				returnVal = recInfo.mCountPerContainer;
			}
			return returnVal;
		}
		
		//To Get the Xp per container count for truck id
		public int GetXpPerContainerCountForTruckIdAndRecipeId(int inTruckId, int inRecipeId)
		{
			// Applies the same bonus rule as GetOverAllXpForTruckId to the per-container XP,
			// including the minimum of 1 when the bonus is positive.
			int returnVal = 0;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				SCCateringOrderRecipeInfo recInfo = truckInfo.mRecipeInfo[inRecipeId];
				returnVal = recInfo.mXpPerContainerCount;
                int bonusPer = SCAcademyManager.Instance().GetBonusPerForEntityWithId(6023);
                int addXp = Mathf.RoundToInt((float)(returnVal * (bonusPer/100.0f)));
                addXp = bonusPer>0 && addXp==0?1:addXp;
                returnVal+=addXp;
			}
			return returnVal;
		}
		
		//To Get the Coins per container count for truck id
        public int GetCoinsPerContainerCountForTruckIdAndRecipeId(int inTruckId, int inRecipeId, bool needBonusCoins = true)
		{
			// Adds a recipe bonus percent, rounded, to the per-container coins. Unlike XP there is
			// no minimum of 1, and needBonusCoins set to false returns the base value.
			int returnVal = 0;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				SCCateringOrderRecipeInfo recInfo = truckInfo.mRecipeInfo[inRecipeId];
				returnVal = recInfo.mCoinsPerContainerCount;
                int bonusPer = SCAcademyManager.Instance().GetBonusPercentForRecipe((uint)inRecipeId, true, true);
                int addCoins = Mathf.RoundToInt((float)(returnVal * (bonusPer/100.0f)));
                if (needBonusCoins) {
                    returnVal += addCoins;
                }
			}
			return returnVal;
		}
		
		//To Get the Count of recipe for truck id
		public int GetCountOfRecipeForTruckId(int inTruckId, int inRecipeId)
		{
			// Returns recipes per container, the same value as
			// GetRecipePerContainerCountForTruckIdAndRecipeId, not the total required count.
			int returnVal = 0;
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				SCCateringOrderRecipeInfo recInfo = truckInfo.mRecipeInfo[inRecipeId];
				returnVal = recInfo.mCountPerContainer;
			}
			return returnVal;
		}
		
		//To Get the Filled container index list for truck id
		public List<int> GetFilledContainerIndexListForTruckIdAndRecipeId(int inTruckId, int inRecipeId)
		{
			// Returns a copy, so callers cannot change the stored list through it; the recipe id
			// must be in the order, because it is indexed without a check.
			List<int> returnVal = new List<int>();
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				SCCateringOrderRecipeInfo recInfo = truckInfo.mRecipeInfo[inRecipeId];
				returnVal = new List<int>(recInfo.mFilledContainerIndexList);
			}
			return returnVal;
		}
		
		//To Get the help request index list for truck id
		public List<int> GetHelpRequestIndexListForTruckIdAndRecipeId(int inTruckId, int inRecipeId)
		{
			// Unlike the filled-index getter, an unknown recipe id returns an empty list instead
			// of throwing.
			List<int> returnVal = new List<int>();
			if(mTruckEvent.ContainsKey(inTruckId))
			{
				SCCateringOrderTruckInfo truckInfo = (SCCateringOrderTruckInfo)mTruckEvent[inTruckId];
				if(truckInfo.mRecipeInfo.ContainsKey(inRecipeId))
				{
					SCCateringOrderRecipeInfo recInfo = truckInfo.mRecipeInfo[inRecipeId];
					returnVal = new List<int>(recInfo.mHelpRequestIndexList);
				}
			}
			return returnVal;
		}
		
		
		public int GetStateOfTruckWithId(int inTruckId)
		{
			// A truck with no recorded state reads as 0.
			int returnVal = 0;
			if(mTruckStateInfo.ContainsKey(inTruckId))
			{
				returnVal = mTruckStateInfo[inTruckId];
			}

			return returnVal;
		}
		
		/// <summary>
		/// Sets the state directly, adding an entry if needed. CheckAndSetUpCateringTruck indexes
		/// mTruckStateInfo without a check, so a mapped truck needs an entry;
		/// CreateACateringOrderTruckInTerrain writes one on spawn.
		/// </summary>
		public void SetStateOfTruckWithId(int inTruckId, int inState)
		{
			mTruckStateInfo[inTruckId] = inState;
		}
		
		/// <summary>
		/// Maps an event category name to the numeric category passed to
		/// GetGameEntityListUnlockedToLevel; desserts is 3 and beverages is 4, and unknown names
		/// give 0.
		/// </summary>
		int GetEventCategoryIdForName(string inEventCategory)
		{
			int returnVal = 0;
			
			if(inEventCategory == "appetizer")
			{
				returnVal = 1;
			}
			else if(inEventCategory == "main_course")
			{
				returnVal = 2;
			}
			else if(inEventCategory == "beverages")
			{
				returnVal = 4;
			}
			else if(inEventCategory == "desserts")
			{
				returnVal = 3;
			}
			else if(inEventCategory == "partial_products")
			{
				returnVal = 5;
			}
			
			return returnVal;
		}
		
		/// <summary>
		/// Maps the three truck enum values to truck ids 0 to 2; any other entity id falls to the
		/// default and gives 0, the same id as the first truck.
		/// </summary>
		int GetTruckIdForEntityId(int inEntityId)
		{
			int truckId = 0;

			switch((SCGameEntityId)inEntityId)
			{
				case SCGameEntityId.eSCGameEntityIdCaterTruckOne:
					truckId = 0;
					break;
				case SCGameEntityId.eSCGameEntityIdCaterTruckTwo:
					truckId = 1;
					break;
				case SCGameEntityId.eSCGameEntityIdCaterTruckThree:
					truckId = 2;
					break;
				default:
					break;
			}
			return truckId;
		}
		
		/// <summary>
		/// Keeps the input order and drops recipes already chosen for the order, so a category pick
		/// does not repeat an earlier one.
		/// </summary>
		List<int> RemoveAlreadyExistingRecipe(List<int> inRecipeArr, List<int> inExistingRecipeArr)
		{
			List<int> RecList = new List<int>();
			foreach (int recipeId in inRecipeArr){
				if(!inExistingRecipeArr.Contains (recipeId)){
					RecList.Add(recipeId);
				}
			}
			return RecList;
		}

		/// <summary>
		/// Drops a recipe when any of its farm-item ingredients of sub type 4 or 5 is also an
		/// ingredient of a recipe already chosen, so two recipes in one order do not share such an
		/// ingredient. The IsAdd flag ends the nested scans at the first match.
		/// </summary>
		List<int> RemoveRecipeIfItContainsAlreadyRequestedBushItem(List<int> inRecipeArr, List<int> inExistingRecipeArr)
		{
			List<int> RecList = new List<int>();
			foreach (int recipeId in inRecipeArr){
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)recipeId);
				List<SCAssociatedItemInfo> assItems = gameEntity.GetAssociatedItems();
				bool IsAdd = true;
				foreach (SCAssociatedItemInfo itemInfo in assItems) {
					int assItemId = itemInfo.mItemID;
					SCGameEntity ass= SCGameEntityManager.Instance.GetGameEntity ((uint)assItemId);
					if (ass.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
						if(ass.GetEntitySubType()==4 || ass.GetEntitySubType()==5){
							
							foreach (int recipeIdCompared in inExistingRecipeArr){
								SCGameEntity gameEntityComp = SCGameEntityManager.Instance.GetGameEntity ((uint)recipeIdCompared);
								List<SCAssociatedItemInfo> assCompItems = gameEntityComp.GetAssociatedItems();
								foreach(SCAssociatedItemInfo itemCom in assCompItems){
									if(itemCom.mItemID == assItemId){
										IsAdd = false;
										break;
									}
								}
								if(!IsAdd){
									break;
								}
							}
						}
					}
					if(!IsAdd){
						break;
					}
				}
				if(IsAdd){
					RecList.Add(recipeId);					
				}
			}
			return RecList;
		}

		/// <summary>
		/// Picks one recipe for an event category. It starts from the event's configured list,
		/// keeps unlocked recipes, applies the garden-restaurant rule, then removes recipes already
		/// in the order and those sharing a sub type 4 or 5 farm ingredient, and
		/// GetEffectiveRecipeIdInArray chooses. If that yields 0, the same filters run on every
		/// recipe of the category unlocked at the current level. Returns 0 when both lists end up
		/// empty.
		/// </summary>
		int GetRecipeIdForEventAndId(string inEventName, string inEventCategory, List<int> inExistingRecipeList)
		{
			int returnVal = 0;
			
			SCCateringOrderEvent eventObj = SCCateringOrderConfigManager.Instance.GetEventForEventName(inEventName);
			
			List<int> recipeArr = new List<int>();
			List<int> unlockedArr = new List<int>();
			Dictionary<string,List<int>> eventList = eventObj.mEventRecipeList;
			// An event with no category lists goes straight to the fallback; when lists exist, the
			// category name must be one of their keys.
			if(eventList.Count > 0 && eventList[inEventCategory].Count > 0)
			{
				recipeArr = new List<int>(eventList[inEventCategory]);
				
				unlockedArr = RemoveLockedRecipes(recipeArr);
				
				// recipeArr is a copy, so the config keeps the recipes still locked for later orders.
				recipeArr.Clear();
				recipeArr.AddRange(unlockedArr);
				if(recipeArr.Count > 0)
				{
					recipeArr = CheckAndUpdateGardenRestaurantItemsInMainCource(recipeArr);

					if(inExistingRecipeList != null && inExistingRecipeList.Count >0){
						unlockedArr.Clear();
						unlockedArr = RemoveAlreadyExistingRecipe(recipeArr, inExistingRecipeList);
						recipeArr.Clear();
						recipeArr = new List<int>(unlockedArr);
						unlockedArr.Clear();
					}
					if(inExistingRecipeList != null && inExistingRecipeList.Count >0){
						unlockedArr.Clear();
						unlockedArr = RemoveRecipeIfItContainsAlreadyRequestedBushItem(recipeArr, inExistingRecipeList);
						recipeArr.Clear();
						recipeArr = new List<int>(unlockedArr);
						unlockedArr.Clear();
					}
				}
				if(recipeArr.Count > 0)
				{
					returnVal = GetEffectiveRecipeIdInArray(recipeArr);
				}
			}
			if(returnVal == 0)
			{
				recipeArr = GetAllUnlockedRecipeIdListForCategory(inEventCategory, inExistingRecipeList);
				
				if(recipeArr.Count > 0)
				{
					returnVal = GetEffectiveRecipeIdInArray(recipeArr);
				}
			}
			
			return returnVal;
		}
		
		/// <summary>
		/// Builds the fallback list from all recipe entities of the category unlocked up to the
		/// current level, then applies the same filters as the configured list.
		/// </summary>
		List<int> GetAllUnlockedRecipeIdListForCategory(string inEventCategory, List<int> inExistingRecipeList)
		{
			List<int> recipeArr = new List<int>();
			int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			int entityCategoryId = GetEventCategoryIdForName(inEventCategory);
			
			List<SCGameEntity> unlockedList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeRecipe, entityCategoryId, currentLevel);
			foreach(SCGameEntity entity in unlockedList)
			{
				recipeArr.Add((int)entity.GetEntityID());
			}
			
			recipeArr = CheckAndUpdateGardenRestaurantItemsInMainCource(recipeArr);
			if(recipeArr.Count > 0){
				if(inExistingRecipeList != null && inExistingRecipeList.Count >0){
					recipeArr = RemoveAlreadyExistingRecipe(recipeArr, inExistingRecipeList);
				}
				if(inExistingRecipeList != null && inExistingRecipeList.Count >0){
					recipeArr = RemoveRecipeIfItContainsAlreadyRequestedBushItem(recipeArr, inExistingRecipeList);
				}
			}	
			return recipeArr;
		}
		
		/// <summary>
		/// Chooses one recipe from a non-empty list, in priority order. Only recipes also in the
		/// game's new-recipe list enter the two buckets. First the lowest-unlock one whose station,
		/// or an ingredient's station, is not yet placed but whose station level is past the
		/// midpoint. Next a random one with its stations placed and its own level past the
		/// midpoint. Then a cooked recipe near the player's level, then any recipe with excess
		/// stock, and finally a random recipe from the list.
		/// </summary>
		int GetEffectiveRecipeIdInArray(List<int> inRecipeArray)
		{
			int returnVal = 0;
			int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			List<int> bucket1 = new List<int>();
			List<int> bucket2 = new List<int>();
			
			List<int> newRecipeList = SCGameStateManager.Instance.GetNewRecipes();
			Dictionary<uint,uint> cookedRecipeList = SCGameStateManager.Instance.GetCookedRecipes();
			
			List<int> compRecipeArray = new List<int>();
			
			foreach(int recipeId in inRecipeArray)
			{
				if(newRecipeList.IndexOf(recipeId) >= 0)
				{
					compRecipeArray.Add(recipeId);	
				}
			}
			
			// A recipe's stations count as present when a game object exists for the first station
			// id of the recipe and of each recipe-type ingredient.
			for(int recipeIndex = 0; recipeIndex < compRecipeArray.Count; recipeIndex++)
			{
				bool isStationPresent = true;
				bool isAssociatedStationPresent = true;

				SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity((uint)compRecipeArray[recipeIndex]);
				
				if(recipeEntity != null && recipeEntity.GetStations().Count > 0)
				{
					int stationId = recipeEntity.GetStations()[0];
					List<SCGameObject> stationGoList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)stationId);
			
					if(stationGoList.Count == 0)
					{
						isStationPresent = false;
					}
					else
					{
						List<SCAssociatedItemInfo> assItems = recipeEntity.GetAssociatedItems();
						foreach(SCAssociatedItemInfo itemInfo in assItems)
						{
							SCGameEntityTypes associteType = SCGameEntity.GetGameEntityType((uint)itemInfo.mItemID);
							if(associteType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
							{
								SCGameEntity assoGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)itemInfo.mItemID);
								if(assoGameEntity != null && assoGameEntity.GetStations().Count > 0)
								{
									int assoStationId = assoGameEntity.GetStations()[0];
									List<SCGameObject> assoStationGoList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)assoStationId);
									if(assoStationGoList.Count == 0){
										isAssociatedStationPresent = false;
									}
								}
							}
						}
					}
				}
			 	if(isStationPresent && isAssociatedStationPresent)
				{
                    // The midpoint level is unlock + ceil((threshold - unlock) / 2); unlock 10 and
                    // threshold 15 gives 10 + 3 = 13, so level 13 and above qualifies.
                    int unlockLevel = recipeEntity.GetUnlockLevel();
                    int unlockThresholdLevel = recipeEntity.GetUnlockThresholdLevel();
                    int levelDiff = unlockLevel + (int)Math.Ceiling((decimal)(unlockThresholdLevel - unlockLevel) / new decimal(2));
					if(currentLevel >= levelDiff)
					{
						bucket1.Add(compRecipeArray[recipeIndex]);
					}
				}
				else if(!isStationPresent || !isAssociatedStationPresent)
				{
					// For a missing station the level test uses the station entity's own levels:
					// those of the recipe's first station, or of the first ingredient station
					// found missing.
					SCGameEntity recipeEntity2 = null;
					if(!isStationPresent && recipeEntity != null && recipeEntity.GetStations().Count > 0)
					{
						int stationId = recipeEntity.GetStations()[0];
						recipeEntity2 = SCGameEntityManager.Instance.GetGameEntity((uint)stationId);
					}
					else if(!isAssociatedStationPresent){
						List<SCAssociatedItemInfo> assItems = recipeEntity.GetAssociatedItems();
						foreach(SCAssociatedItemInfo itemInfo in assItems){
							SCGameEntityTypes associteType = SCGameEntity.GetGameEntityType((uint)itemInfo.mItemID);
							if(associteType == SCGameEntityTypes.eSCGameEntityTypeRecipe){
								SCGameEntity assoGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)itemInfo.mItemID);
								if(assoGameEntity != null && assoGameEntity.GetStations().Count > 0)
								{
									int assoStationId = assoGameEntity.GetStations()[0];
									List<SCGameObject> assoStationGoList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)assoStationId);
									if(assoStationGoList.Count == 0)
									{
										recipeEntity2 = SCGameEntityManager.Instance.GetGameEntity((uint)assoStationId);
										break;
										
									}
								}
							}
						}
					}
					if(recipeEntity2 != null){
                        int unlockLevel = recipeEntity2.GetUnlockLevel();
                        int unlockThresholdLevel = recipeEntity2.GetUnlockThresholdLevel();
                        int levelDiff = unlockLevel + (int)Math.Ceiling((decimal)(unlockThresholdLevel - unlockLevel) / new decimal(2));
						if(currentLevel >= levelDiff)
						{
							bucket2.Add(compRecipeArray[recipeIndex]);
						}
					}
				}
			}
			
			// One pass that swaps any lower-unlock entry into position 0 leaves the lowest unlock
			// level at the front; levels 8, 5, 6 become 5, 8, 6, and the rest stay unsorted.
			for(int i = 1; i < bucket2.Count; i++)
			{
				SCGameEntity gameEnt0 = SCGameEntityManager.Instance.GetGameEntity((uint)bucket2[0]);
				SCGameEntity gameEntI= SCGameEntityManager.Instance.GetGameEntity((uint)bucket2[i]);
				if(gameEnt0 != null && gameEntI != null)
				{
					int lv0 = gameEnt0.GetUnlockLevel();
					int lvI = gameEntI.GetUnlockLevel();
					if(lv0 > lvI)
					{
						int temp = bucket2[0];
						bucket2[0] = bucket2[i];
						bucket2[i] = temp;
					}
				}
			}
			
            bool canShowExcessiveItemsEvent = SCGameVariablesConfigManager.Instance().ShouldConsiderExcessiveItemsForOrders();
			if(bucket2.Count >0)
			{
				returnVal = bucket2[0];
			}
			else if(bucket1.Count > 0)
			{
				returnVal = bucket1[UnityEngine.Random.Range(0,bucket1.Count)];
			}
			else
			{
				List<int> cookedRecipeArr = new List<int>();
				foreach(int recipeId in inRecipeArray)
				{
					if(cookedRecipeList.ContainsKey((uint)recipeId))
					{
						cookedRecipeArr.Add(recipeId);
					}
				}
				
				if(cookedRecipeArr.Count > 0)
				{
					// Sorting ascending by unlock level puts the earliest-unlocked cooked recipe
					// at index 0.
					cookedRecipeArr.Sort(SCCateringRecipeIDSort);
					SCGameEntity cateringRecipeEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)cookedRecipeArr[0]);
					int unlockLevel = cateringRecipeEntity.GetUnlockLevel();
					// The window floor depends on the gap between the current level and that
					// earliest recipe's unlock level. At level 30 with earliest unlock 28 the gap
					// is 2, the floor is 10, and cooked recipes unlocked at 10 to 30 qualify. A
					// gap of 6 to 15 uses the level minus 40, a larger gap uses 0, and a negative
					// floor is raised to 0.
					int currentLevelDiff = currentLevel - unlockLevel;
					int minLevelDiff = 0;
					if(currentLevelDiff <= 5)
					{
						minLevelDiff = currentLevel - 20;
					}
					else if(currentLevelDiff <= 15)
					{
						minLevelDiff = currentLevel - 40;
					}
					else
					{
						minLevelDiff = 0;
					}
					if(minLevelDiff < 0){
						minLevelDiff = 0;
					}
					List<int> cookArray = new List<int>();
					foreach(int recipeId in cookedRecipeArr)
					{
						SCGameEntity cateringRecipeEntity2 = SCGameEntityManager.Instance.GetGameEntity ((uint)recipeId);
						int unlockLevel2 = cateringRecipeEntity2.GetUnlockLevel();
						if(minLevelDiff <= unlockLevel2 && unlockLevel2 <= currentLevel){
							cookArray.Add(recipeId);
						}
					}

                    // With the excess option on, the first windowed recipe with excess items in
                    // store wins; otherwise a random windowed recipe is chosen.
                    if (canShowExcessiveItemsEvent) {
                        for (int i = 0; i < cookArray.Count; i++) {
                            int recipeId = cookArray [i];
                            bool hasExcess = SCOrderManager.Instance.HasExcessItemsInStore (recipeId);
                            if (hasExcess) {
                                returnVal = recipeId;
                                break;
                            }
                        }
                        if (returnVal == 0 && cookArray.Count > 0) {
                            returnVal = cookArray [UnityEngine.Random.Range (0, cookArray.Count)];
                        }
                    }
                    else if (cookArray.Count > 0)
    		        {
    		            returnVal = cookArray[UnityEngine.Random.Range(0,cookArray.Count)];
    		        }
				}
			}
            // If nothing is chosen yet, the excess check is retried over the whole input list. The
            // last resort is a uniform random pick, which needs a non-empty list.
            if (returnVal == 0 && canShowExcessiveItemsEvent)
            {
                for (int i = 0; i < inRecipeArray.Count; i++)
                {
                    int recipeId = inRecipeArray[i];
                    bool hasExcess = SCOrderManager.Instance.HasExcessItemsInStore(recipeId);
					if(hasExcess){
						returnVal = recipeId;
						break;
					}
                }
            }
            if (returnVal == 0)
            {
                returnVal = inRecipeArray[UnityEngine.Random.Range(0, inRecipeArray.Count)];            }
			return returnVal;
		}

		/// <summary>
		/// Comparison for List.Sort by unlock level; both ids must resolve to entities.
		/// </summary>
		int SCCateringRecipeIDSort (int inId1, int inId2)
		{
			SCGameEntity ge1 = SCGameEntityManager.Instance.GetGameEntity ((uint)inId1);
			SCGameEntity ge2 = SCGameEntityManager.Instance.GetGameEntity ((uint)inId2);
			return ge1.GetUnlockLevel().CompareTo (ge2.GetUnlockLevel ());
		}
	
		/// <summary>
		/// Returns a copy without recipes whose unlock level is above the current level; the input
		/// list is not changed.
		/// </summary>
		List<int> RemoveLockedRecipes(List<int> inArray)
		{
			List<int> returnArray = new List<int>(inArray);
			int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			List<int> subArr = new List<int>();
			foreach(int recipeId in returnArray)
			{
				SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity((uint)recipeId);
				
				if(recipeEntity.GetUnlockLevel() > currentLevel)
				{
					subArr.Add((int)recipeEntity.GetEntityID());
				}
			}
			
			foreach(int recipeId in subArr)
			{
				if(returnArray.IndexOf(recipeId) >= 0)
				{
					returnArray.Remove(recipeId);
				}
			}
			return returnArray;
		}
		
		/// <summary>
		/// Removes sapling-harvest recipes unless the garden restaurant is built and the player is
		/// far enough past it. buildLevel is the constructed level minus 1 and must be above 0, and
		/// the level needed is buildLevel plus the recipe's unlock level. A constructed level of 3
		/// gives buildLevel 2, so a recipe unlocking at 10 needs level 12.
		/// </summary>
		List<int> CheckAndUpdateGardenRestaurantItemsInMainCource(List<int> inArray)
		{
			List<int> returnArray = new List<int>(inArray);
			int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();

			int buildLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel()-1;
			bool isGardenRestaurantBuilt = false;

			if(buildLevel > 0)
			{
				isGardenRestaurantBuilt = true;
			}
			
			List<int> subArr = new List<int>();
			foreach(int recipeId in returnArray)
			{
				SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity((uint)recipeId);

				bool isHerbOrSpecialItem = (recipeEntity.GetHarvestState() == (int)SCHarvestState.eSCHarvestStateSapling);
				if(isHerbOrSpecialItem)
				{
					if((!isGardenRestaurantBuilt || currentLevel < buildLevel + recipeEntity.GetUnlockLevel()))
					{
						subArr.Add((int)recipeEntity.GetEntityID());
					}
				}
			}
			
			foreach(int recipeId in subArr)
			{
				if(returnArray.Contains(recipeId))
				{
					returnArray.Remove(recipeId);
				}
			}
			
			return returnArray;
		}
		
		/// <summary>
		/// Builds a new active order for an event name, starting now. It picks one recipe per event
		/// category, passing in the recipes picked so far to avoid repeats, then derives counts and
		/// rewards from each recipe's total build time.
		/// </summary>
		SCCateringOrderTruckInfo GetCateringOrderEventInfoForEvent(string inEventName)
		{
			SCCateringOrderTruckInfo eventInfo = new SCCateringOrderTruckInfo();
			eventInfo.mEventName = inEventName;
			eventInfo.mEventStartTime = SCGameTimeManager.Instance().GetCurrentTime();
			eventInfo.mExtendedEventDuration = 0;
			eventInfo.mXpForEventCount = 0;
			eventInfo.mCoinsForEventCount = 0;
			eventInfo.mChefHatsForEventId = 0;
			eventInfo.mChefHatsForEventCount = 0;
			eventInfo.mIsRewardCompleted = false;
						
			int categoryCount = SCCateringOrderConfigManager.Instance.GetEventCategoryCountForEvent(inEventName);
			int totalCookTime = 0;

			for(int i = 0; i < categoryCount; i++)
			{
				string categoryName = SCCateringOrderConfigManager.Instance.GetEventCategoryNameAtIndex(inEventName, i);
				int recipeId = GetRecipeIdForEventAndId(inEventName, categoryName, eventInfo.mRecipeList);
				SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)recipeId);
				// As for a truck's next event, a category with no recipe to pick, where the id is
				// 0, adds no recipe entry.
				if(recipeEntity == null)
					continue;
				int recipeBuildTime = recipeEntity.GetBuildTime ();
				List<SCAssociatedItemInfo> assItems = recipeEntity.GetAssociatedItems();
				foreach (SCAssociatedItemInfo itemInfo in assItems)
				{
					SCGameEntity baseRecipe= SCGameEntityManager.Instance.GetGameEntity ((uint)itemInfo.mItemID);
					if (baseRecipe.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe)
					{
						recipeBuildTime+=baseRecipe.GetBuildTime()*itemInfo.mCount;
					}
				}
				
				int maxCookTime = SCCateringOrderConfigManager.Instance.GetMaxCooktime();
				// Recipes per container is the max cook time divided by the build time, rounded
				// up, at least 1 and capped by config: 600 over 90 gives 7, and a cap of 5 makes
				// it 5. The order needs three containers, so the required count is 15 and cook
				// time grows by 5 × 90 × 3 = 1350.
				int recipes = (int)Math.Ceiling((decimal)maxCookTime / (decimal)recipeBuildTime);
				recipes = recipes==0?1:recipes;
				
				int maxRecipePerContainer = SCGameVariablesConfigManager.Instance().GetCateringMaxRecipeCntPerContainer();
				if(recipes > maxRecipePerContainer)
				{
					recipes = maxRecipePerContainer;
				}
				
				totalCookTime += recipes * recipeBuildTime * 3;
				
				int equivalentXpForTime = (int)SCGameVariablesConfigManager.Instance().GetEquivalentXPForTime((uint)recipeBuildTime);
				
				// XP and coins per container are a percent of each recipe's value, rounded up per
				// recipe. Equivalent XP 10 at 25 percent gives 3, so 15 per container against 50
				// for five recipes, and the order's XP grows by (50 - 15) × 3 = 105. Coins start
				// at half the maximum sale price, rounded up, so 25 gives 13. At 50 percent that
				// is 7 per recipe, 35 per container against 65, adding 90.
				int xp = equivalentXpForTime * recipes;
				float xpPer = (float)(SCCateringOrderConfigManager.Instance.GetRewardXpPercent()/100.0);
				int equivalentXpForCateringRecipe = (int)Math.Ceiling((decimal)(equivalentXpForTime * xpPer));
				int xpContainer = equivalentXpForCateringRecipe * (int)recipes;
				int coins = (int)Math.Ceiling(recipeEntity.GetMaximumSalePrice()/2.0);
				int coinsRecipe = coins * (int)recipes;
				float coinsPer = (float)(SCCateringOrderConfigManager.Instance.GetRewardCoinsPercent()/100.0);
				int equivalentCoinsForCateringRecipe = (int)Math.Ceiling((decimal)(coins * coinsPer));
				int coinsContainer = equivalentCoinsForCateringRecipe * (int)recipes;
				
				SCCateringOrderRecipeInfo recipeInfo = new SCCateringOrderRecipeInfo();
				recipeInfo.mCountPerContainer = (int)recipes;
				recipeInfo.mRequiredCount = (int)recipes * 3;
				recipeInfo.mFilledRecipeCount = 0;
				recipeInfo.mHelpReqCount = 0;
				recipeInfo.mXpPerContainerCount = (int)xpContainer;
				recipeInfo.mCoinsPerContainerCount = (int)coinsContainer;
				recipeInfo.mFilledContainerIndexList = new List<int>();
				recipeInfo.mHelpRequestIndexList = new List<int>();
				
				eventInfo.mRecipeInfo[recipeId] = recipeInfo;
				eventInfo.mRecipeList.Add(recipeId);
				
				eventInfo.mXpForEventCount += ((xp - xpContainer)*3);
				eventInfo.mCoinsForEventCount += ((coinsRecipe - coinsContainer) * 3);
			}
			
			// Chef hats are total cook time divided by the reward amount, at least 1, so 1350 over
			// 600 gives 2. With no reward info or a non-positive amount, the id and count stay 0,
			// and the chef-hat getters generate them later.
			SCRewardProbabilityInfo rewardProbObj = SCCateringOrderConfigManager.Instance.GetRewardProbabilityInfo();
			if(rewardProbObj != null)
			{
				SCRewardItemInfo chefHatsRewardInfo = SCUserDetailsManager.Instance.GetChefHatsRewardItemInfo(rewardProbObj);
				
				if(chefHatsRewardInfo != null)
				{
					if(chefHatsRewardInfo.GetAmount() > 0)
					{
						int chefHatCount = totalCookTime/chefHatsRewardInfo.GetAmount();
						if(chefHatCount <= 0 ){
							chefHatCount = 1;
						}
						eventInfo.mChefHatsForEventCount = chefHatCount;
						eventInfo.mChefHatsForEventId = chefHatsRewardInfo.GetId();
					}
				}
			}
			
			return eventInfo;
		}
		
		/// <summary>
		/// Builds the active order from the truck's next-order info, which must exist because it is
		/// indexed directly. Recipes come from the stored list by category index, with a fresh pick
		/// only for categories past the end of that list. Counts and rewards use the same formulas
		/// as GetCateringOrderEventInfoForEvent.
		/// </summary>
		SCCateringOrderTruckInfo GetCateringOrderEventInfoForTruck(int inTruckId)
		{
			SCCateringOrderTruckInfo eventInfo = new SCCateringOrderTruckInfo();
			
			SCCateringOrderNextEventInfo nextEventInfo = (SCCateringOrderNextEventInfo)mTruckNextEventInfo[inTruckId];
			
			eventInfo.mEventName = nextEventInfo.mEventName;
			eventInfo.mEventStartTime = SCGameTimeManager.Instance().GetCurrentTime();
			eventInfo.mExtendedEventDuration = 0;
			eventInfo.mXpForEventCount = 0;
			eventInfo.mCoinsForEventCount = 0;
			eventInfo.mChefHatsForEventId = 0;
			eventInfo.mChefHatsForEventCount = 0;
			eventInfo.mIsRewardCompleted = false;
			
			int categoryCount = SCCateringOrderConfigManager.Instance.GetEventCategoryCountForEvent(nextEventInfo.mEventName);
			int totalCookTime = 0;
			
			for(int i = 0; i < categoryCount; i++)
			{
				string categoryName = SCCateringOrderConfigManager.Instance.GetEventCategoryNameAtIndex(nextEventInfo.mEventName, i);
				List<int> nextRecipeList = (List<int>)nextEventInfo.mRecipeList;
				int recipeId = 0;
				if(i < nextRecipeList.Count)
				{
					recipeId = nextRecipeList[i];
				}
				else
				{
					recipeId = GetRecipeIdForEventAndId(nextEventInfo.mEventName, categoryName, eventInfo.mRecipeList);
				}
				SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)recipeId);
				int recipeBuildTime = 0;
				// A recipe id that resolves to no entity adds no recipe entry and nothing to cook
				// time or rewards.
				if(recipeEntity != null)
				{
					recipeBuildTime = recipeEntity.GetBuildTime ();
					List<SCAssociatedItemInfo> assItems = recipeEntity.GetAssociatedItems();
					foreach (SCAssociatedItemInfo itemInfo in assItems) {
						SCGameEntity baseRecipe= SCGameEntityManager.Instance.GetGameEntity ((uint)itemInfo.mItemID);
						if (baseRecipe != null && baseRecipe.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
							recipeBuildTime+=baseRecipe.GetBuildTime()*itemInfo.mCount;
						}
					}
					
					int maxCookTime = SCCateringOrderConfigManager.Instance.GetMaxCooktime();
					int recipes = (int)Math.Ceiling((decimal)maxCookTime / (decimal)recipeBuildTime);
					recipes = recipes==0?1:(int)recipes;
					
					int maxRecipePerContainer = SCGameVariablesConfigManager.Instance().GetCateringMaxRecipeCntPerContainer();
					if(recipes > maxRecipePerContainer)
					{
						recipes = maxRecipePerContainer;
					}
					
					totalCookTime += recipes * recipeBuildTime * 3;
					
					int equivalentXpForTime = (int)SCGameVariablesConfigManager.Instance().GetEquivalentXPForTime((uint)recipeBuildTime);
					
					int xp = equivalentXpForTime * recipes;
					float xpPer = (float)(SCCateringOrderConfigManager.Instance.GetRewardXpPercent()/100.0);
					int equivalentXpForCateringRecipe = (int)Math.Ceiling((decimal)(equivalentXpForTime * xpPer));
					int xpContainer = equivalentXpForCateringRecipe * (int)recipes;
					int coins = (int)Math.Ceiling(recipeEntity.GetMaximumSalePrice()/2.0);
					int coinsRecipe = coins * (int)recipes;
					float coinsPer = (float) (SCCateringOrderConfigManager.Instance.GetRewardCoinsPercent()/100.0);
					int equivalentCoinsForCateringRecipe = (int)Math.Ceiling((decimal)(coins * coinsPer));
					int coinsContainer = equivalentCoinsForCateringRecipe * (int)recipes;
					
					SCCateringOrderRecipeInfo recipeInfo = new SCCateringOrderRecipeInfo();
					recipeInfo.mCountPerContainer = (int)recipes;
					recipeInfo.mRequiredCount = (int)recipes * 3;
					recipeInfo.mFilledRecipeCount = 0;
					recipeInfo.mHelpReqCount = 0;
					recipeInfo.mXpPerContainerCount = (int)xpContainer;
					recipeInfo.mCoinsPerContainerCount = (int)coinsContainer;
					recipeInfo.mFilledContainerIndexList.Clear();
					recipeInfo.mHelpRequestIndexList.Clear();
					
					eventInfo.mRecipeInfo[recipeId] = recipeInfo;
					eventInfo.mRecipeList.Add(recipeId);
					
					eventInfo.mXpForEventCount += ((xp - xpContainer)*3);
					eventInfo.mCoinsForEventCount += ((coinsRecipe - coinsContainer) * 3);
				}
			}
			
			SCRewardProbabilityInfo rewardProbObj = SCCateringOrderConfigManager.Instance.GetRewardProbabilityInfo();
			if(rewardProbObj != null)
			{
				SCRewardItemInfo chefHatsRewardInfo = SCUserDetailsManager.Instance.GetChefHatsRewardItemInfo(rewardProbObj);
				
				if(chefHatsRewardInfo != null)
				{
					if(chefHatsRewardInfo.GetAmount() > 0)
					{
						int chefHatCount = totalCookTime/chefHatsRewardInfo.GetAmount();
						if(chefHatCount <= 0 ){
							chefHatCount = 1;
						}
						eventInfo.mChefHatsForEventCount = chefHatCount;
						eventInfo.mChefHatsForEventId = chefHatsRewardInfo.GetId();
					}
				}
			}
			
			return eventInfo;
		}

		/// <summary>
		/// Recomputes chef hats for an order from its current recipes and required counts: the
		/// total cook time matches GetTotalCookTime, the division matches order building, and the
		/// results are written into the order passed in.
		/// </summary>
		public void GenerateChefHatsReward(SCCateringOrderTruckInfo inTruckInfo)
		{
			if(inTruckInfo != null)
			{				
				//To Get the total cook time
				int totalCookTime = 0;
				foreach(KeyValuePair<int, SCCateringOrderRecipeInfo> recipeInfoPair in inTruckInfo.mRecipeInfo)
				{
					SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)recipeInfoPair.Key);
					if(recipeEntity != null)
					{
						int recipeBuildTime = recipeEntity.GetBuildTime ();
						List<SCAssociatedItemInfo> assItems = recipeEntity.GetAssociatedItems();
						foreach (SCAssociatedItemInfo itemInfo in assItems) {
							SCGameEntity baseRecipe= SCGameEntityManager.Instance.GetGameEntity ((uint)itemInfo.mItemID);
							if (baseRecipe != null && baseRecipe.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
								recipeBuildTime+=baseRecipe.GetBuildTime()*itemInfo.mCount;
							}
						}
						totalCookTime += (recipeBuildTime * recipeInfoPair.Value.mRequiredCount);
					}
				}
				
				SCRewardProbabilityInfo rewardProbObj = SCCateringOrderConfigManager.Instance.GetRewardProbabilityInfo();
				if(rewardProbObj != null)
				{
					SCRewardItemInfo chefHatsRewardInfo = SCUserDetailsManager.Instance.GetChefHatsRewardItemInfo(rewardProbObj);
					
					if(chefHatsRewardInfo != null)
					{
						if(chefHatsRewardInfo.GetAmount() > 0)
						{
							int chefHatCount = totalCookTime/chefHatsRewardInfo.GetAmount();
							if(chefHatCount <= 0 ){
								chefHatCount = 1;
							}
							inTruckInfo.mChefHatsForEventCount = chefHatCount;
							inTruckInfo.mChefHatsForEventId = chefHatsRewardInfo.GetId();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Replaces the truck's next order. The event name comes from
		/// GetNextCateringOrderEventName, which also updates the history, and one recipe id is
		/// picked per category, each avoiding those already picked. An id of 0 is kept too, so the
		/// list stays aligned with category indexes, which GetCateringOrderEventInfoForTruck reads
		/// by position.
		/// </summary>
		void CreateNextEventForTruck(int inTruckId)
		{
			if(mTruckNextEventInfo.ContainsKey(inTruckId))
			{
				mTruckNextEventInfo.Remove(inTruckId);
			}
			string eventName = GetNextCateringOrderEventName();
			SCCateringOrderNextEventInfo nextEvent = new SCCateringOrderNextEventInfo();
			nextEvent.mEventName = eventName;
			int categoryCount = SCCateringOrderConfigManager.Instance.GetEventCategoryCountForEvent(eventName);
			for(int i = 0; i < categoryCount; i++)
			{
				string categoryName = SCCateringOrderConfigManager.Instance.GetEventCategoryNameAtIndex(eventName, i);
				int recipeId = GetRecipeIdForEventAndId(eventName, categoryName, nextEvent.mRecipeList);
				nextEvent.mRecipeList.Add(recipeId);
			}
			
			mTruckNextEventInfo[inTruckId] = nextEvent;			
		}
		
		public void LoadSavedCateringOrderDetails(Dictionary<string,object> inJsonObject)
		{
			// Restores state from the dictionary under cate_ord_info in this order: history; rest
			// times and states, merged by truck id; ClearTruckEvents; next orders; then active
			// orders. A missing key leaves that part as it was, apart from the orders cleared.
			if(inJsonObject.Count > 0 && inJsonObject.ContainsKey("cate_ord_info"))
			{
				Dictionary<string,object> cateringOrderDict = inJsonObject["cate_ord_info"] as Dictionary<string,object>;
				
				if(cateringOrderDict.ContainsKey("prev_evnt_nam"))
				{
					List<object> prevEvtNmList = cateringOrderDict["prev_evnt_nam"] as List<object>;
					
					if(prevEvtNmList != null)
					{
						mPreviousEventNames.Clear();
						for(int i = 0; i < prevEvtNmList.Count; i++)
						{
							mPreviousEventNames.Add(prevEvtNmList[i] as string);
						}
					}
				}
				
				if(cateringOrderDict.ContainsKey("truck_rest_info"))
				{
					List<object> restInfoList = cateringOrderDict["truck_rest_info"] as List<object>;
					
					if(restInfoList != null)
					{
						for(int i = 0; i < restInfoList.Count; i++)
						{
							Dictionary<string, object> restInfoDict = restInfoList[i] as Dictionary<string, object>;
						
							int truckId = 0;
							double startTime =0;
							
							// Each rest entry must hold truck_id and strt_tim; Convert accepts any
							// boxed numeric type stored there.
							truckId = Convert.ToInt32(restInfoDict["truck_id"]);
							startTime = Convert.ToDouble(restInfoDict["strt_tim"]);
							
							mTruckCoolDownTimeInfo[truckId] = startTime;
						}
					}
				}
			
				if(cateringOrderDict.ContainsKey("truck_state_info"))
				{
					List<object> stateInfoList = cateringOrderDict["truck_state_info"] as List<object>;
					
					if(stateInfoList != null)
					{
						for(int i = 0; i < stateInfoList.Count; i++)
						{
							Dictionary<string, object> stateInfoDict = stateInfoList[i] as Dictionary<string, object>;
							
							int truckId = 0;
							int state = 0;
							
							truckId = Convert.ToInt32(stateInfoDict["truck_id"]);
							state = Convert.ToInt32(stateInfoDict["state"]);
							
							mTruckStateInfo[truckId] = state;
						}
					}
				}
				
				// Active orders, next orders and the truck entity map are emptied before
				// reloading, so orders missing from the save are dropped, while earlier rest times
				// and states are kept unless the save overwrites them.
				ClearTruckEvents();
				
				if(cateringOrderDict.ContainsKey("truck_nxt_ent_info"))
				{
					List<object> truckNextEntList = cateringOrderDict["truck_nxt_ent_info"] as List<object>;
					
					if(truckNextEntList != null)
					{
						for(int i = 0; i < truckNextEntList.Count; i++)
						{
							Dictionary<string,object> truckNextEntInfo = truckNextEntList[i] as Dictionary<string, object>;
							
							int truckId = 0;
							truckId = Convert.ToInt32(truckNextEntInfo["truck_id"]);
							
							SCCateringOrderNextEventInfo nextEventInfo = new SCCateringOrderNextEventInfo();
							nextEventInfo.mEventName = Convert.ToString(truckNextEntInfo["evt_nam"]);
							
							if(truckNextEntInfo.ContainsKey("recipe_list"))
							{
								List<object> recipeList = truckNextEntInfo["recipe_list"] as List<object>;
							
								for(int j = 0; j < recipeList.Count; j++)
								{
									nextEventInfo.mRecipeList.Add (Convert.ToInt32(recipeList[j]));
								}							
							}
							mTruckNextEventInfo[truckId] = nextEventInfo;
						}
					}
				}
				
				if(cateringOrderDict.ContainsKey("truck_info"))
				{
					List<object> truckInfoList = cateringOrderDict["truck_info"] as List<object>;
					
					if(truckInfoList != null)
					{
						//Should clear the invalid truck IDs
						List<int> invalidTruckIdArray = new List<int>();
						invalidTruckIdArray.Clear();
						for(int i = 0; i < truckInfoList.Count; i++)
						{				
							Dictionary<string, object> truckInfo = truckInfoList[i] as Dictionary<string, object>;
							
							int truckId = 0;
							
							if(truckInfo.ContainsKey("truck_id"))
							{
								truckId = Convert.ToInt32(truckInfo["truck_id"]);
							}
							
							SCCateringOrderTruckInfo cateringEvent = new SCCateringOrderTruckInfo();
							
							if(truckInfo.ContainsKey("evt_nam"))
							{
								cateringEvent.mEventName = Convert.ToString(truckInfo["evt_nam"]);
							}	
							
							if(truckInfo.ContainsKey("strt_tim"))
							{
								cateringEvent.mEventStartTime = Convert.ToDouble(truckInfo["strt_tim"]);
							}
							
							if(truckInfo.ContainsKey("ext_evt_dur"))
							{
								cateringEvent.mExtendedEventDuration = Convert.ToDouble(truckInfo["ext_evt_dur"].ToString());
							}
							
							if(truckInfo.ContainsKey("xp_cnt"))
							{
								cateringEvent.mXpForEventCount = Convert.ToInt32(truckInfo["xp_cnt"]);
							}
							
							if(truckInfo.ContainsKey("con_cnt"))
							{
								cateringEvent.mCoinsForEventCount = Convert.ToInt32(truckInfo["con_cnt"]);
							}
							
							if(truckInfo.ContainsKey("chf_hats_id"))
							{
								cateringEvent.mChefHatsForEventId = Convert.ToInt32(truckInfo["chf_hats_id"]);
							}
							
							if(truckInfo.ContainsKey("chf_hats_cnt"))
							{
								cateringEvent.mChefHatsForEventCount = Convert.ToInt32(truckInfo["chf_hats_cnt"]);
							}
							
							if(truckInfo.ContainsKey("rwrd_cmpltd"))
							{
								cateringEvent.mIsRewardCompleted = Convert.ToBoolean(truckInfo["rwrd_cmpltd"]);
							}
							
							if(truckInfo.ContainsKey("recipe_list"))
							{
								List<object> recipeList = truckInfo["recipe_list"] as List<object>;
							
								for(int j = 0; j < recipeList.Count; j++)
								{
									cateringEvent.mRecipeList.Add (Convert.ToInt32(recipeList[j]));
								}							
							}

							// When the save has no recipe_list, the list is rebuilt from ord_info
							// in its stored order.
							bool hasFoundRecipeListKey = true;
							
							if(cateringEvent.mRecipeList.Count == 0)
							{
								hasFoundRecipeListKey = false;
								cateringEvent.mRecipeList.Clear();
							}
							
							
							if(truckInfo.ContainsKey("ord_info"))
							{
								List<object> orderList = truckInfo["ord_info"] as List<object>;
							
								for(int j = 0; j < orderList.Count; j++)
								{
									Dictionary<string, object> orderInfo = orderList[j] as Dictionary<string, object>;
									
									int recipeId = 0;
									
									if(orderInfo.ContainsKey("rec_id"))
									{
										recipeId = Convert.ToInt32(orderInfo["rec_id"]);
									}
		
									SCCateringOrderRecipeInfo recipe = new SCCateringOrderRecipeInfo();
									
									if(orderInfo.ContainsKey("cnt_per_cont"))
									{
										recipe.mCountPerContainer = Convert.ToInt32(orderInfo["cnt_per_cont"]);
									}
									
									if(orderInfo.ContainsKey("rec_req_cnt"))
									{
										recipe.mRequiredCount = Convert.ToInt32(orderInfo["rec_req_cnt"]);
									}
									
									if(orderInfo.ContainsKey("rec_filled_cnt"))
									{
										recipe.mFilledRecipeCount = Convert.ToInt32(orderInfo["rec_filled_cnt"]);
									}
									
									if(orderInfo.ContainsKey("rec_help_req_cnt"))
									{
										recipe.mHelpReqCount = Convert.ToInt32(orderInfo["rec_help_req_cnt"]);
									}
									
									if(orderInfo.ContainsKey("xp_per_cont"))
									{
										recipe.mXpPerContainerCount = Convert.ToInt32(orderInfo["xp_per_cont"]);
									}
									
									if(orderInfo.ContainsKey("cons_per_cont"))
									{
										recipe.mCoinsPerContainerCount = Convert.ToInt32(orderInfo["cons_per_cont"]);
									}
									
									if(orderInfo.ContainsKey("fld_rec_idx"))
									{
										List<object> filledIndexList = orderInfo["fld_rec_idx"] as List<object>;
								
										if(filledIndexList != null)
										{
											recipe.mFilledContainerIndexList = new List<int>();
											for(int k = 0; k < filledIndexList.Count; k++)
											{
												recipe.mFilledContainerIndexList.Add (Convert.ToInt32(filledIndexList[k]));
											}
										}						
									}
									
									
									List<object> helpRequestIndexList = orderInfo["hlp_req_idx"] as List<object>;
							
									if(helpRequestIndexList != null)
									{
										recipe.mHelpRequestIndexList = new List<int>();
										for(int k = 0; k < helpRequestIndexList.Count; k++)
										{
											recipe.mHelpRequestIndexList.Add (Convert.ToInt32(helpRequestIndexList[k]));
										}
									}
									
									cateringEvent.mRecipeInfo[recipeId] = recipe;
									if(!hasFoundRecipeListKey)
									{
										cateringEvent.mRecipeList.Add(recipeId);
									}
									
									// A recipe whose per-container and required counts are both 0,
									// as when those keys are absent, marks the whole truck
									// invalid.
									if(recipe.mCountPerContainer == 0 &&
										recipe.mRequiredCount == 0 &&
										!invalidTruckIdArray.Contains(truckId))
									{
										invalidTruckIdArray.Add (truckId);
									}
								}
							}
							
							mTruckEvent[truckId] = cateringEvent;
						}
						
						int currentScene = (int)SCUserSceneManager.Instance().GetCurrentUserScene();
						
						// On the home scene invalid trucks are handled like expiry: rest starts
						// now, help requests are cleared, the order is removed and a next order is
						// rolled. On other scenes they stay as loaded.
						if(currentScene == SCDefaults.sUserScene_Home)
						{
							double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
							foreach(int truckId in invalidTruckIdArray)
							{
								mTruckCoolDownTimeInfo[truckId] = currentTime;
								
								SCHelpRequestManager.Instance.ClearAllHelpRequestForObjectId(truckId);
								SCHelpRequestManager.Instance.RemoveCaterReqForTruckId(truckId);
				
								if(mTruckEvent.ContainsKey(truckId))
								{
									mTruckEvent.Remove(truckId);
								}
				
								if(currentScene == SCDefaults.sUserScene_Home)
								{
									CreateNextEventForTruck(truckId);
								}
							}
						}
					}
				}
			}
		}
		
		//To Save Catering And Orders Details To JSONWriter
		public void SaveCateringOrderDetailsToJSONWriter(Dictionary<string,object> inWriter, bool inOnlyUpdated, double inToken)
		{
			// Writes the same keys LoadSavedCateringOrderDetails reads, so names must match on
			// both sides; inWriter must not already hold cate_ord_info, because Dictionary.Add
			// throws on a duplicate key.
			Dictionary<string,object> jsonsWriter = new Dictionary<string, object>();
			
			List<string> prevEvtList = new List<string>();
			foreach(string eventName in mPreviousEventNames)
			{
				prevEvtList.Add(eventName);
			}			
			jsonsWriter.Add("prev_evnt_nam", prevEvtList);
			
			List<object> truckRestInfoList = new List<object>();
			
			foreach (KeyValuePair<int,double> pair in mTruckCoolDownTimeInfo)
			{
				Dictionary<string,object> cateringOrderDict = new Dictionary<string, object>();
				
				cateringOrderDict.Add("truck_id", pair.Key);
				cateringOrderDict.Add("strt_tim", pair.Value);
				
				truckRestInfoList.Add (cateringOrderDict);
			}
			
			jsonsWriter.Add("truck_rest_info", truckRestInfoList);
			
			List<object> truckStateInfoList = new List<object>();
			
			foreach (KeyValuePair<int,int> pair in mTruckStateInfo)
			{
				Dictionary<string,object> truckStateInfo = new Dictionary<string, object>();
				
				truckStateInfo.Add("truck_id", pair.Key);
				truckStateInfo.Add("state", pair.Value);
				
				truckStateInfoList.Add (truckStateInfo);
			}
			
			jsonsWriter.Add("truck_state_info", truckStateInfoList);
			
			List<object> nextEventInfoList = new List<object>();
			
			foreach (KeyValuePair<int,SCCateringOrderNextEventInfo> pair in mTruckNextEventInfo)
			{
				SCCateringOrderNextEventInfo nextEventInfo = pair.Value;
				
				Dictionary<string,object> nextEventInfoDict = new Dictionary<string, object>();
				
				nextEventInfoDict.Add("truck_id", pair.Key);
				
				nextEventInfoDict.Add("evt_nam", nextEventInfo.mEventName);

				List<object> recList = new List<object>();
				
				foreach(int recipeId in nextEventInfo.mRecipeList)
				{
					recList.Add (recipeId);
				}
				
				nextEventInfoDict.Add ("recipe_list", recList);
				
				nextEventInfoList.Add(nextEventInfoDict);
			}
			jsonsWriter.Add("truck_nxt_ent_info", nextEventInfoList);
			
			List<object> truckInfoList = new List<object>();
			
			foreach (KeyValuePair<int, SCCateringOrderTruckInfo> pair in mTruckEvent)
			{
				Dictionary<string,object> truckInfo = new Dictionary<string, object>();
				
				truckInfo.Add("truck_id", pair.Key);
				
				SCCateringOrderTruckInfo eventDict = pair.Value;
				
				truckInfo.Add("evt_nam", eventDict.mEventName);
				truckInfo.Add("strt_tim", eventDict.mEventStartTime);
				truckInfo.Add("ext_evt_dur", eventDict.mExtendedEventDuration);
				truckInfo.Add("xp_cnt", eventDict.mXpForEventCount);
				truckInfo.Add("con_cnt", eventDict.mCoinsForEventCount);
				truckInfo.Add("chf_hats_id", eventDict.mChefHatsForEventId);
				truckInfo.Add("chf_hats_cnt", eventDict.mChefHatsForEventCount);
				truckInfo.Add("rwrd_cmpltd", eventDict.mIsRewardCompleted);
				
				List<object> recipeList = new List<object>();
				
				foreach(int recipeId in eventDict.mRecipeList)
				{
					recipeList.Add (recipeId);	
				}
				
				truckInfo.Add ("recipe_list", recipeList);
				
				List<object> recipeInfoList = new List<object>();
				
				foreach (KeyValuePair<int , SCCateringOrderRecipeInfo> orderPair in eventDict.mRecipeInfo)
				{
					Dictionary<string, object> recipeInfo = new Dictionary<string, object>();
					
					recipeInfo.Add("rec_id", orderPair.Key);
					
					SCCateringOrderRecipeInfo recInfo = orderPair.Value;
					recipeInfo.Add("cnt_per_cont", recInfo.mCountPerContainer);
					recipeInfo.Add("rec_req_cnt", recInfo.mRequiredCount);
					recipeInfo.Add("rec_filled_cnt", recInfo.mFilledRecipeCount);
					recipeInfo.Add("rec_help_req_cnt", recInfo.mHelpReqCount);
					recipeInfo.Add("xp_per_cont", recInfo.mXpPerContainerCount);
					recipeInfo.Add("cons_per_cont", recInfo.mCoinsPerContainerCount);
					
					List<object> filledIndexList = new List<object>();
					
					foreach(int index in recInfo.mFilledContainerIndexList)
					{
						filledIndexList.Add (index);	
					}
					
					recipeInfo.Add ("fld_rec_idx", filledIndexList);
					
					List<object> helpReqIndexList = new List<object>();
					
					foreach(int index in recInfo.mHelpRequestIndexList)
					{
						helpReqIndexList.Add (index);	
					}
					
					recipeInfo.Add ("hlp_req_idx", helpReqIndexList);
					
					recipeInfoList.Add (recipeInfo);
				}
				
				truckInfo.Add("ord_info", recipeInfoList);
				
				truckInfoList.Add(truckInfo);
			}
			jsonsWriter.Add("truck_info", truckInfoList);
			
			inWriter.Add("cate_ord_info", jsonsWriter);
		}
		
		//To Spawn A New Caterer
		public void SpawnNewCaterer()
		{
			// Only one caterer is created: a non-zero mCatererId returns at once.
			if(mCatererId > 0)
			{
				return;
			}
			
			SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
			
			CTileMap tileMap = tileMapScene.GetTileMapInfo();
			
			// Uses the first actor entity of sub type 11 in key order; with none, nothing is
			// spawned and mCatererId stays 0.
			Dictionary<uint,SCGameEntity> characterEntityList = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeActor,11);
			
			if(characterEntityList.Count > 0)
			{
				ICollection keyCollection = characterEntityList.Keys;
				
				uint[] keyArr = new uint[keyCollection.Count];
				keyCollection.CopyTo(keyArr, 0);
				
				SCCharacterEntity characterEntity = (SCCharacterEntity)characterEntityList[keyArr[0]];
				
				CRenderElement miscRenderLayer = tileMap.GetTileMapLayerRenderElement("Objects");
				
				CControlElement controlEle = new GameObject().AddComponent<CControlElement>();
				
				CPoint tilePosToSpawn = SCDefaults.SC_CATERER_SOURCE_POSITION;
				
				CPoint renderPosToSpawn = tileMap.PositionForTileCoord(tilePosToSpawn);
				CSize imageSize = characterEntity.GetImageSize(0);
				CPoint charDrawOffset = characterEntity.GetDrawOffset(0);
				
				// The frame is placed so the draw offset lands on the spawn tile, the z-order is
				// the tile's x + y, and the negative x scale mirrors the sprite horizontally.
				controlEle.renderElement.SetFrame(CGeometry.CRectMake(renderPosToSpawn.x-charDrawOffset.x, renderPosToSpawn.y-charDrawOffset.y, imageSize.width, imageSize.height),false);
				controlEle.renderElement.SetZOrder(tilePosToSpawn.x + tilePosToSpawn.y);
				controlEle.renderElement.SetScaleValue(CGeometry.CPointMake(-1.0f * SCDefaults.kTileMapTileScale,1.0f * SCDefaults.kTileMapTileScale));
				controlEle.renderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
				
				miscRenderLayer.AddChild(controlEle.renderElement, false);
				
				SCCharacterObject character = new SCCharacterObject(characterEntity.GetEntityType(), characterEntity.GetEntityID(),controlEle.renderElement);
				
				SCGameObjectManager.Instance.RegisterGameObject(character,0);
				
				CRenderElement renderEle = new GameObject().AddComponent<CRenderElement>();
				renderEle.SetFrame(CGeometry.CRectMake(0,0,imageSize.width, imageSize.height),false);
				renderEle.SetTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
				
				controlEle.renderElement.AddChild(renderEle,false);
				renderEle.Release();
				
				List<SCOutfitSetInfo> outfitSetList = characterEntity.GetOutfitSets();
				// Picks a random outfit index from 0 to the number of outfit sets minus 1.
				int outfitSetIndex = UnityEngine.Random.Range(0,outfitSetList.Count);
				
				character.SetOutfitSetID(outfitSetIndex);
				character.SetTilePosition(tilePosToSpawn);
				character.InitializeCharacterWithExpression("idle0");
				
				SCUnityCharacterLoader.Instance.StartAnimation((int)character.GetObjectID());
				// The object id is stored so later calls, such as MoveCatererToTruckPosition, can
				// address this character by message.
				mCatererId = (int)character.GetObjectID();
				
				SCStateMachine stateMachine = new SCStateMachine();
				SCState state = (SCState)new SCCatererState((int)character.GetObjectID());
				stateMachine.SetCurrentState(state);
				
				character.SetStateMachine(stateMachine);
				
				SCGameObjectManager.Instance.SwitchMode(character);
				
				controlEle.renderElement.Release();
				character.Release();
			}
		}
		
		//To Move Catberer To Truck Position
		public void MoveCatererToTruckPosition(int inEntityId)
		{
			// Sends the caterer a move message for a tile next to the truck's first game object:
			// the truck tile's x minus the truck entity's height dimension, so tile (20, 8) with
			// height 2 gives (18, 8).
			List<SCGameObject> truckObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)inEntityId);
			
			if(truckObjs.Count > 0)
			{
				SCVehicle vehicle = (SCVehicle)truckObjs[0];
				
				if(vehicle != null)
				{
					SCTiledGameEntity tiledGameEntity = (SCTiledGameEntity) vehicle.GetGameEntityRef();
					Dictionary<string,object> paramDict = new Dictionary<string, object>();
				
					CPoint tileToMove = vehicle.GetTilePosition();
					
					tileToMove.x -= tiledGameEntity.GetDimension().height;
					paramDict.Add("TileToMove", tileToMove);
					
					SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageCatererMoveToTruckPlace,0,(uint)mCatererId,0, paramDict, false);		
				}
			}
		}

		//To Create A Catering Order Truck
		public void CreateACateringOrderTruckInTerrain(int inTruckId)
		{
			// Truck ids 1 and 2 use traffic regions 22 and 23 and entities 10113 and 10114; any
			// other id uses region 21 and entity 10107.
			int regionId = 21;
			int entityId = 10107;
			
			if(inTruckId == 1)
			{
				regionId = 22;
				entityId = 10113;
			}
			else if(inTruckId == 2)
			{
				regionId = 23;
				entityId = 10114;
			}
			int truckEntPathId = 0;

			int currentScene = (int)SCUserSceneManager.Instance().GetCurrentUserScene();
			
			// On the home scene the tutorial is told the manager is ready and may allow the
			// caterer to spawn, even when the truck itself already exists.
			if(currentScene == SCDefaults.sUserScene_Home)
			{
				SCTutorialManager.Instance().GetTutorialHandler().CateringManagerInitializedCallback();
				if(SCTutorialManager.Instance().GetTutorialHandler().CanSpawnCaterer())
				{
					SpawnNewCaterer();
				}
			}
			List<SCGameObject> vehicleObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)entityId);
			// A truck is created only when no game object of its entity exists; mTruckIdMap.Add
			// throws if the entity is still mapped from an earlier spawn.
			if(vehicleObjs.Count == 0){
			SCTrafficRegion regionInfo = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails((uint)regionId);
			
			if(regionInfo != null && regionInfo.mRegionPaths.Count > 0)
			{
				List<CPoint> choosenPath = regionInfo.mRegionPaths[truckEntPathId].ToList<CPoint>();
				
				bool isTruckFirstTime = false;//To check whether it is the first instance of truck or not
				List<CPoint> actualPathToTravel = SCTrafficManager.Instance.GetActualPathToTravel(choosenPath);
				CPoint desitation = actualPathToTravel[0];
				

				if(mTruckEvent.ContainsKey(inTruckId))
				{
					double evtStartTime = mTruckEvent[inTruckId].mEventStartTime;
					double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
					// An order started more than 20 time units ago puts the truck near the end of
					// its path. All but the last two points are removed, so six points become the
					// last two, and the truck starts at the first of those.
					if(currentTime - evtStartTime > 20)
					{
						while(actualPathToTravel.Count-2 >0)
						{
							actualPathToTravel.RemoveAt(0);
						}
						desitation = actualPathToTravel[0];
					}
				}
				
				SCUtilityItem cateringTruckDetailEntity = (SCUtilityItem)SCGameEntityManager.Instance.GetGameEntity((uint)entityId);
				if(cateringTruckDetailEntity != null)
				{
					SCVehicle vehicle = (SCVehicle)SCGameObjectManager.Instance.GetNewTiledGameObject(desitation,cateringTruckDetailEntity.GetEntityType(),cateringTruckDetailEntity.GetEntityID(),0, SCGameObjectStates.eSCGameObjectStateZero,false);
			
					if(vehicle != null)
					{
						mTruckIdMap.Add((int)cateringTruckDetailEntity.GetEntityID(), (int)vehicle.GetObjectID());
						vehicle.SetTerrainGroupID(cateringTruckDetailEntity.GetEntryRegion());
						vehicle.SetIndexOfSubItem(truckEntPathId);
				
						vehicle.SetPath(actualPathToTravel);
						
						if(isTruckFirstTime)
						{
							vehicle.SetParkOn();
							vehicle.SetFollowPathOff();
						}
						else
						{
							// The truck follows its path only when its rest start time is exactly
							// 0; on the home scene that is enough, while elsewhere it also needs
							// an active order.
							if(mTruckCoolDownTimeInfo.ContainsKey(inTruckId) && mTruckCoolDownTimeInfo[inTruckId] == 0)
							{
								int tmpCurrentScene = (int)SCUserSceneManager.Instance().GetCurrentUserScene();
								if(tmpCurrentScene == SCDefaults.sUserScene_Home)
								{
									vehicle.SetFollowPathOn();
								}
								else
								{
									if(mTruckEvent.ContainsKey(inTruckId)){
										vehicle.SetFollowPathOn();
									}
								}
							}
						}
						// Every spawned truck enters state 1 and has both help indicator children
						// removed from its render element.
						int truckId = GetTruckIdForEntityId((int)cateringTruckDetailEntity.GetEntityID());
						mTruckStateInfo[truckId] = 1;
						
						CRenderElement vehicleRenderEle = vehicle.GetRenderElementRef();
						
						CRenderElement BlinkChild = vehicleRenderEle.ChildWithTag(SCGameObjectManager.SC_HELPER_INDICATOR_TAG, false);
						if (BlinkChild != null)
						{
							BlinkChild.RemoveFromParent();
						}
						
						BlinkChild = vehicleRenderEle.ChildWithTag(SCGameObjectManager.SC_HELP_INDICATOR_TAG, false);
						if (BlinkChild != null)
						{
							BlinkChild.RemoveFromParent();
						}
						vehicle.Release();
					}
				}
			}
			}
			}
		//To Update Truck Duration
		public void UpdateTruckDuration(int inTruckId)
		{
			// Sets the vehicle's park duration to the order's remaining time, truncated to whole
			// units: a duration of 3780 with the order started 1000 ago gives 2780. Without an
			// active order the park duration is left alone.
			int entityId = 10107;
			if(inTruckId == 1)
			{
				entityId = 10113;
			}
			else if(inTruckId == 2)
			{
				entityId = 10114;
			}
			List<SCGameObject> truckObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)entityId);
			if(truckObjs.Count > 0)
			{
				SCVehicle vehicle = (SCVehicle)truckObjs[0];
				
				if(vehicle != null)
				{
					int truckId = GetTruckIdForEntityId(entityId);
					if(mTruckEvent.ContainsKey(truckId))
					{
						double startTime = mTruckEvent[truckId].mEventStartTime;
						double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
						double expectedDuration = GetCateringEventDurationForTruckId(truckId);
						int duration  = (int)(expectedDuration - (currentTime - startTime));
					
						vehicle.SetParkDuration(duration);
					}
				}
			}
		}
		
		//To Move Catering Order Truck To Shop Position
		public void CateringOrderTruckInShopPosition(int inEntityId)
		{
			// Records the arrived entity id. For a truck with an active order the state becomes 3
			// and its shop opens. The caterer is sent over, and the button shown, only outside the
			// tutorial and within 30 units of the order's start. The park duration is the
			// remaining time plus 2.
			SCUserInterfaceScene uis = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			
			SetArrivedTruckEntityID(inEntityId);
			List<SCGameObject> truckObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)inEntityId);
		
			if(truckObjs.Count > 0)
			{
				SCVehicle vehicle = (SCVehicle)truckObjs[0];
				
				if(vehicle != null)
				{
					int truckId = GetTruckIdForEntityId(inEntityId);
					if(mTruckEvent.ContainsKey(truckId))
					{
						mTruckStateInfo[truckId] = 3;
						vehicle.OpenShop();
					
						double startTime = mTruckEvent[truckId].mEventStartTime;
						double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
						double expectedDuration = GetCateringEventDurationForTruckId(truckId);
						int duration  = (int)(expectedDuration - (currentTime - startTime));
					
						SCTutorialManager.Instance().GetTutorialHandler().CateringManagerTruckReachedCallback();
						if(!SCTutorialManager.Instance().GetIsTutorialActive() && currentTime - startTime < 30 )//If time not more than 30 secs
						{
							if(SCUserDetailsManager.Instance.GetCanShowCaterTruckBtn())
							{
								uis.ShowCaterTruckButton();
							}
							MoveCatererToTruckPosition(inEntityId);
						}
						vehicle.SetParkDuration(duration+2);
						SCUserInterfaceManager.Instance().GetGameScene().UpdateCateringWaitBoard();
					}
				}
			}
		}
		
		public void CateringOrderTruckInDeliverPosition(int inEntityId)
		{
			// Reaching the deliver position returns the truck to state 1 and turns its parking
			// off, whether or not it has an order.
			List<SCGameObject> truckObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)inEntityId);
			
			if(truckObjs.Count > 0)
			{
				SCVehicle vehicle = (SCVehicle)truckObjs[0];
				
				if(vehicle != null)
				{
					int truckId = GetTruckIdForEntityId(inEntityId);
					mTruckStateInfo[truckId] = 1;
					vehicle.SetParkOff();
					SCUserInterfaceManager.Instance().GetGameScene().UpdateCateringWaitBoard();
				}
			}
		}
				
		//To Leave the catering order truck to the shopping position
		void LeaveCateringOrderTruckToShoping(int inEntityId)
		{
			// Sets state 2 and parks the truck for duration 1 from now, the same steps
			// CheckAndSetUpCateringTruck takes when a rest ends.
			List<SCGameObject> truckObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)inEntityId);
			
			if(truckObjs.Count > 0)
			{
				SCVehicle vehicle = (SCVehicle)truckObjs[0];
				
				if(vehicle != null)
				{
					int truckId = GetTruckIdForEntityId(inEntityId);
					mTruckStateInfo[truckId] = 2;
					vehicle.SetParkOn();
					vehicle.SetParkDuration(1);
					vehicle.SetParkStartTime(SCGameTimeManager.Instance().GetCurrentTime());
				}
			}
		}
		
		
		public void AddAnyCateringNotifications()
		{
			// For each order with a start time, schedules up to two local notifications: one when
			// a configured percent of the duration remains and one when a configured number of
			// seconds remains, each only if that point is still ahead. A duration of 3600 at 10
			// percent triggers at 360 remaining, so with 3000 remaining it fires in 2640.
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			foreach(KeyValuePair<int, SCCateringOrderTruckInfo> pair in mTruckEvent)
			{
				SCCateringOrderTruckInfo cateringInfo = pair.Value;
				if(cateringInfo != null)
				{
					double eventDuration = GetCateringEventDurationForTruckId(pair.Key);
				
					double startTime = cateringInfo.mEventStartTime;
					
					double remainingTime = 0;
					if(startTime > 0)
					{
						remainingTime = eventDuration - (currentTime - startTime);
						
						int triggerLocalnotification = SCGameVariablesConfigManager.Instance().GetCatLocalNotifTriggerInPercent();
						double triggerCatLocalNotificationTime = eventDuration* (triggerLocalnotification/ 100.00);
						
						if(remainingTime > triggerCatLocalNotificationTime)
						{
							double localDuration = remainingTime - triggerCatLocalNotificationTime;
							string localTime = SCUtilities.GetShortStringForTime(triggerCatLocalNotificationTime);
							string cateringNotificationMsg = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_CAT_REM_TIM");
	
							// When the lookup returns the key itself, no notification is sent.
							if(cateringNotificationMsg != "LOC_NOTI_CAT_REM_TIM")
							{
								SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(cateringNotificationMsg,localTime), localDuration, 0);
							}
						}
						
						int triggerLocalnotificationInSec = SCGameVariablesConfigManager.Instance().GetCatLocalNotifTriggerInSeconds();
						if(remainingTime > triggerLocalnotificationInSec)
						{
							double localDuration = remainingTime - triggerLocalnotificationInSec;
							string localTime = SCUtilities.GetShortStringForTime(triggerLocalnotificationInSec);
							string cateringNotificationMsg = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_CAT_REM_TIM");
	
							if(cateringNotificationMsg != "LOC_NOTI_CAT_REM_TIM")
							{
								SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(cateringNotificationMsg,localTime), localDuration, 0);
							}
						}
					}
				}
			}
		}
		
		//To Get orders for a recipe
		public int GetCountOfRecipeOrderedWithEntityId(int inRecipeId)
		{
			// Counts outstanding units of a recipe: required minus filled over the active orders,
			// plus 1 for each next order that lists it. 15 required with 5 filled on one truck,
			// plus one next order listing the recipe, gives 11.
			int returnVal = 0;
			foreach(KeyValuePair<int, SCCateringOrderTruckInfo> pair in mTruckEvent)
			{
				SCCateringOrderTruckInfo cateringInfo = pair.Value;
				if(cateringInfo != null)
				{
					Dictionary<int,SCCateringOrderRecipeInfo> recipeInfo = cateringInfo.mRecipeInfo;
					if(recipeInfo.ContainsKey(inRecipeId))
					{
						returnVal += (recipeInfo[inRecipeId].mRequiredCount - recipeInfo[inRecipeId].mFilledRecipeCount);
					}
				}
			}
			
			foreach(KeyValuePair<int, SCCateringOrderNextEventInfo> pair in mTruckNextEventInfo)
			{
				SCCateringOrderNextEventInfo nextEventInfo = pair.Value;
				if(nextEventInfo != null)
				{
					List<int> recipeInfo = nextEventInfo.mRecipeList;
					if(recipeInfo.Contains(inRecipeId))
					{
						returnVal ++;
					}
				}
			}
			
			return returnVal;
		}
		
		//To Get orders For a recipe Id
		public Dictionary<uint,int> GetRecipeListForOrderes()
		{
			// Totals required minus filled per recipe over all active orders, keeps only positive
			// amounts, and keys the result by recipe id as uint.
			Dictionary<uint,int> orderInfo = new Dictionary<uint,int>();
			
			foreach(KeyValuePair<int, SCCateringOrderTruckInfo> pair in mTruckEvent)
			{
				SCCateringOrderTruckInfo cateringInfo = pair.Value;
				
				if(cateringInfo != null)
				{
					Dictionary<int,SCCateringOrderRecipeInfo> recipeInfo = cateringInfo.mRecipeInfo;
					foreach(KeyValuePair<int,SCCateringOrderRecipeInfo> subPair in recipeInfo)
					{
						int orderCount = subPair.Value.mRequiredCount - subPair.Value.mFilledRecipeCount;
						if(orderCount > 0)
						{
							if(!orderInfo.ContainsKey((uint)subPair.Key))
							{
								orderInfo.Add((uint)subPair.Key,orderCount);
							}
							else
							{
								orderInfo[(uint)subPair.Key] += orderCount;
							}
						}
					}
				}
			}
			return orderInfo;
		}
	}
}

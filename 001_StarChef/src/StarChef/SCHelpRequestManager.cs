/*
 * Tracks the player's help requests per game object, slot and recipe, and keeps three counts:
 * requests sent today, requests sent since first launch, and a per-truck catering count. It keeps
 * these in step with the server and the save file. A lazily created singleton holds the request
 * list. Requests are created, changed or cleared locally and then posted as update messages, and
 * every server reply arrives at one completion handler that rebuilds or patches the list.
 * LoadSavedHelpRequestInfo must run before GetAllHelpRequests, because it sets the flag that lets
 * the list fetch go out. UpdateItems receives elapsed time and drives the periodic status checks,
 * the daily counter reset and the icon refresh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// Holds a copy of one request's object, slot and recipe ids. The clearing loops collect these
	/// first and then call ClearAnyHelpRequestFor, which removes entries from mHelpRequests, so the
	/// list is never changed while it is being iterated.
	/// </summary>
	class SCHelpRequestClearInfo
	{
		public uint mGameObjectId = 0;
		public int mSlotId = 0;
		public int mRecipeId = 0;
	};
	
	/// <summary>
	/// Every network post passes this object as its target, and the same object later receives the
	/// start, complete and fail callbacks. DeleteInstance and the finalizer unregister it from the
	/// network interface by that target.
	/// </summary>
	public class SCHelpRequestManager
	{
		/// <summary>
		/// Seconds between icon refresh passes in UpdateItems. The reply handlers set
		/// mObjectUpdateDeltaAccum to this value, so the next UpdateItems call with any positive
		/// delta goes past it and refreshes at once.
		/// </summary>
		public const float kObjectUpdateDelay						= 10.0f;

		/// <summary>
		/// Local copy of the requests. A successful list reply replaces it wholesale. Lookups match
		/// object id plus slot id, and also recipe id when the recipe id passed in is positive.
		/// </summary>
		List<SCHelpRequest> mHelpRequests = new List<SCHelpRequest>();
		/// <summary>
		/// Catering request counts keyed by truck id. They are kept apart from the daily counter
		/// and saved under cater_req_details.
		/// </summary>
		Dictionary<int, int> mCaterShareInfo;
		/// <summary>
		/// Token passed to the last SaveHelpRequestInfo call that wrote help data; UpdatedToServer
		/// compares against it.
		/// </summary>
		double mUpdateToken;
		/// <summary>
		/// Time of the last daily reset. It is compared with the current time through
		/// SCUtilities.GetDayDifference, and any nonzero difference resets mTotalReqSent.
		/// </summary>
		double mLastDay;
		/// <summary>
		/// Elapsed time since the last periodic status check. It is compared with the configured
		/// refresh interval in UpdateItems.
		/// </summary>
		float mServerStatusCheckDeltaAccum							= 0;
		/// <summary>
		/// Elapsed time since the last icon refresh pass, compared with kObjectUpdateDelay.
		/// </summary>
		float mObjectUpdateDeltaAccum	 							= 0;

		/// <summary>
		/// Non-catering requests sent today. GetTotalReqSent clamps it to the daily maximum, and it
		/// goes back to 0 on a day change.
		/// </summary>
		int mTotalReqSent;
		/// <summary>
		/// Non-catering requests sent since first launch. It never resets on a day change and
		/// decides whether a request can be handled by the bot.
		/// </summary>
		int mTotalReqSentSinceFirstLaunch;

		/// <summary>
		/// Set when help data should be saved; SaveHelpRequestInfo clears it after writing.
		/// </summary>
		bool mIsDataUpdated;
		/// <summary>
		/// True from a save until UpdatedToServer receives that save's token.
		/// </summary>
		bool mIsSentToServer;
		/// <summary>
		/// LoadSavedHelpRequestInfo runs its body only while this is false.
		/// </summary>
		bool mIsDataLoaded;
		/// <summary>
		/// Set by LoadSavedHelpRequestInfo. GetAllHelpRequests posts only while it is true, and a
		/// list reply that carries a list clears it.
		/// </summary>
		bool mShouldGetAllReqFromServer;
		/// <summary>
		/// Set by any successful list reply, including one without a help_req_lst list.
		/// </summary>
		bool mHasFetchedInfoFromServer;

		static SCHelpRequestManager instance;

		/// <summary>
		/// Sets the same starting state that DeleteInstance restores later.
		/// </summary>
		public SCHelpRequestManager()
		{
			mHelpRequests = new List<SCHelpRequest>();
			mTotalReqSent = 0;
			mTotalReqSentSinceFirstLaunch = 0;
			mServerStatusCheckDeltaAccum = 0;
			mObjectUpdateDeltaAccum = 0;
			mLastDay = 0;
			mIsDataUpdated = false;
			mIsSentToServer = false;
			mIsDataLoaded = false;
			mShouldGetAllReqFromServer = false;
			mHasFetchedInfoFromServer = false;

			mCaterShareInfo = new Dictionary<int, int>();
		}
		
		/// <summary>
		/// Creates the instance on first access. DeleteInstance resets its fields but keeps the
		/// same object.
		/// </summary>
		public static SCHelpRequestManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SCHelpRequestManager();
				}
				return instance;
			}
		}

		// Is Load or Saving needed
		public bool IsDataUpdated()
		{
			// Also true while a save waits for its acknowledgement, so the data counts as pending
			// until UpdatedToServer clears mIsSentToServer.
			return mIsDataUpdated || mIsSentToServer;
		}

		/// <summary>
		/// Clamps the stored count down to the current daily maximum, which falls if the FB friend
		/// count drops or the TelraRa bonus stops. For example, 12 sent with a maximum of 10 stores
		/// and returns 10.
		/// </summary>
		public int GetTotalReqSent() {
			if (mTotalReqSent > GetMaxHelpRequestPerDay()) {
				mTotalReqSent = GetMaxHelpRequestPerDay();
			}
			return mTotalReqSent;
		}

		public bool GetHasFetchedInfoFromServer() {
			return mHasFetchedInfoFromServer;
		}

		/// <summary>
		/// Returns every field to its constructed state and drops this object's registrations with
		/// the network interface.
		/// </summary>
		public void DeleteInstance()
		{
			SCNetworkInterface.Instance().RemoveAllSectorsForTarget(this);
			mHelpRequests.Clear();
			mTotalReqSent = 0;
			mTotalReqSentSinceFirstLaunch = 0;
			mServerStatusCheckDeltaAccum = 0;
			mObjectUpdateDeltaAccum = 0;
			mLastDay = 0;
			mIsDataUpdated = false;
			mIsSentToServer = false;
			mIsDataLoaded = false;
			mShouldGetAllReqFromServer = false;
			mHasFetchedInfoFromServer = false;
			mCaterShareInfo.Clear();
		}

		/// <summary>
		/// Runs when the object is garbage collected and also unregisters it from the network
		/// interface.
		/// </summary>
		~SCHelpRequestManager()
		{
			SCNetworkInterface.Instance().RemoveAllSectorsForTarget(this);
			mHelpRequests.Clear();
		}

		/// <summary>
		/// Reads the help_req_details block of a save into the counters and the catering map,
		/// applies a daily reset, and then arms both a save and a list fetch. Missing keys keep the
		/// current values.
		/// </summary>
		public void LoadSavedHelpRequestInfo(object inJson)
		{
			// Any root that is not a string-keyed dictionary leaves dict null, and only the day
			// check below runs.
			Dictionary<string, object> dict = inJson as Dictionary<string, object>;


			if (mIsDataLoaded == false)
			{
				// Read before parsing so the day comparison below uses one fixed moment.
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime();

				if (dict != null && dict.ContainsKey("help_req_details") == true)
				{
					Dictionary<string, object> helpInfo = dict["help_req_details"] as Dictionary<string, object>;

					if (helpInfo != null)
					{
						if (helpInfo.ContainsKey("help_req_count") == true)
						{
							mTotalReqSent = Convert.ToInt32(helpInfo["help_req_count"]);
						}
						if (helpInfo.ContainsKey("tot_help_req_count") == true)
						{
							mTotalReqSentSinceFirstLaunch = Convert.ToInt32(helpInfo["tot_help_req_count"]);
						}
						if(helpInfo.ContainsKey("help_req_day") == true)
						{
							// Parsed from the value's string form, so a value already stored as a
							// number is accepted as well.
							mLastDay = double.Parse(helpInfo["help_req_day"].ToString());
						}
						if (helpInfo.ContainsKey("cater_req_details") == true)
						{
							Dictionary<string, object> caterHelpInfo = helpInfo["cater_req_details"] as Dictionary<string, object>;

							if (caterHelpInfo != null)
							{
								// Replaces the catering map only when cater_req_details is a
								// dictionary; otherwise the earlier map stays.
								mCaterShareInfo = new Dictionary<int, int>();
								// Entries are looked up by the string of their index, so keys must
								// run "0", "1" and so on without gaps. This matches the 0-based
								// counter SaveHelpRequestInfo uses.
								for (int i = 0; i < caterHelpInfo.Count; i++)
								{
									Dictionary<string, object> oneCater = caterHelpInfo[i.ToString()] as Dictionary<string, object>;

									// A missing field defaults to 0, so an entry with no truck id
									// is stored under key 0. A later entry for the same truck
									// overwrites the earlier one.
									int caterTruckId = 0;
									int caterReqCount = 0;
									if (oneCater.ContainsKey("cater_trk_id"))
									{
										caterTruckId = Convert.ToInt32(oneCater["cater_trk_id"]);
									}
									if (oneCater.ContainsKey("cater_req_count"))
									{
										caterReqCount = Convert.ToInt32(oneCater["cater_req_count"]);
									}
									mCaterShareInfo[caterTruckId] = caterReqCount;
								}
							}
						}
					}
				}

				// A stored day of 1 or less, including the 0 left when no day was saved, becomes
				// the current time, so no reset follows from it.
				if (mLastDay <= 1) {
					mLastDay = currentTime;
				}
				// A change of day since the last reset zeroes today's counter. The catering counts
				// and the lifetime count are kept.
				int dayDif = SCUtilities.GetDayDifference(mLastDay, currentTime);
				if (dayDif != 0) {
					mLastDay = currentTime;
					mTotalReqSent = 0;
				}

				// Marks the data for saving and lets the next GetAllHelpRequests call post.
				mIsDataUpdated = true;
				mShouldGetAllReqFromServer = true;
			}
		}

		/// <summary>
		/// Writes when data changed or an earlier save is still unacknowledged, and always writes
		/// when inOnlyUpdated is false. Because inWriter.Add throws if help_req_details is already
		/// present, call this at most once per writer.
		/// </summary>
		public void SaveHelpRequestInfo(Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken)
		{
			if (mIsDataUpdated || mIsSentToServer || !inOnlyUpdated)
			{
				Dictionary<string, object> helpInfo = new Dictionary<string,object>();
				helpInfo.Add("help_req_count", mTotalReqSent);
				helpInfo.Add("help_req_day", mLastDay);
				helpInfo.Add("tot_help_req_count", mTotalReqSentSinceFirstLaunch);

				// Catering entries get 0-based int keys in map iteration order, the shape
				// LoadSavedHelpRequestInfo reads back by index.
				Dictionary<int, object> caterHelpReqToSave = new Dictionary<int, object>();
				int k = 0;
				foreach (KeyValuePair<int, int> pair in mCaterShareInfo)
				{
					Dictionary<string, object> oneCater = new Dictionary<string,object>();
					oneCater.Add("cater_trk_id", pair.Key);
					oneCater.Add("cater_req_count", pair.Value);
					caterHelpReqToSave[k++] = oneCater;		
				}		
				helpInfo.Add("cater_req_details", caterHelpReqToSave);

				inWriter.Add("help_req_details", helpInfo);
				// Switches from "changed" to "sent and awaiting acknowledgement" and records
				// inToken so UpdatedToServer can match it.
				mIsDataUpdated = false;
				mIsSentToServer = true;
				mUpdateToken = inToken;
			}
		}

		/// <summary>
		/// Clears the pending flag only for the most recent save's token. Both tokens are truncated
		/// to int before comparing, so 1234.7 and 1234.2 count as the same save.
		/// </summary>
		public void UpdatedToServer(double inToken)
		{
			if (mIsSentToServer == true && (int)inToken == (int)mUpdateToken)
			{
				mIsSentToServer = false;
			}
		}

		/// <summary>
		/// Posts a list request when help requests are enabled and a load has armed
		/// mShouldGetAllReqFromServer. The reply replaces mHelpRequests.
		/// </summary>
		public void GetAllHelpRequests()
		{
			if (SCGameVariablesConfigManager.Instance().IsHelpRequestEnabled() == true && mShouldGetAllReqFromServer == true)
			{
				Dictionary<string, object> postWriter = new Dictionary<string, object>();
				// In a friend's scene the post carries the game id from SCUserStateManager as
				// user_id; in the player's own scene the body is empty.
				if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend)
				{
					string gameId = SCUserStateManager.Instance.GetGameId();
					postWriter.Add("user_id", gameId);
				}

				SCNetworkInterface.Instance().PostRequest(postWriter, SC_MESSAGE_TYPE.SCM_HELP_REQ_GET_LIST, this, HelpRequestInfoRequestDidStart, HelpRequestInfoRequestDidComplete, HelpRequestInfoRequestDidFail, true);
			}
		}

		/// <summary>
		/// Asks the server for the status of requests. The reply patches matching local entries
		/// instead of replacing the list. This method posts in any scene, and UpdateItems calls it
		/// only in the player's own scene.
		/// </summary>
		public void CheckAllHelpRequests()
		{
			if (SCGameVariablesConfigManager.Instance().IsHelpRequestEnabled() == true)
			{
				Dictionary<string, object> postWriter = new Dictionary<string,object>();
				SCNetworkInterface.Instance().PostRequest(postWriter, SC_MESSAGE_TYPE.SCM_HELP_REQ_CHECK_STATUS, this, HelpRequestInfoRequestDidStart, HelpRequestInfoRequestDidComplete, HelpRequestInfoRequestDidFail, true);
			}
		}

		public void CheckAllHelpRequestsOnMultitask()
		{
			CheckAllHelpRequests();
			// Restarting the periodic timer stops UpdateItems from posting another check right
			// after this one.
			mServerStatusCheckDeltaAccum = 0;
		}

		/// <summary>
		/// Requires FB to be enabled and a positive configured maximum of FB help requests.
		/// </summary>
		public bool IsFBHelpRequestsAvailable()
		{
			bool isAvailable = false;
			if (SCGameStateManager.Instance.IsFacebookEnabled() == true && SCGameVariablesConfigManager.Instance().GetMaxFBHelpRequests() > 0)
			{
				isAvailable = true;
			}
			return isAvailable;
		}

		/// <summary>
		/// True when FB help is available and the FB friend list holds at least the configured
		/// number of friends. With a configured number of 0, only availability matters.
		/// </summary>
		public bool IsAllFBHelpRequestsUnlocked()
		{
			bool isUnlocked = false;

			int maxFBFriendsReqToUnlock = SCGameVariablesConfigManager.Instance().GetMaxFBFriendsRequiredForHelpRequests();

			if (IsFBHelpRequestsAvailable() == true && SCFriendInfoManager.Instance.GetFBFriendInfos().Count >=  maxFBFriendsReqToUnlock)
			{
				isUnlocked = true;
			}
			
			return isUnlocked;
		}

		/// <summary>
		/// The daily cap is the base config value, plus an FB bonus looked up by the current FB
		/// friend count, plus an extra bonus while the TelraRa manager is active. For example, base
		/// 5, FB bonus 3 and active bonus 2 give 10.
		/// </summary>
		public int GetMaxHelpRequestPerDay()
		{
			int maxReq = SCGameVariablesConfigManager.Instance().GetMaxHelpRequestPerDay();
			
			maxReq += SCGameVariablesConfigManager.Instance().GetFBHelpRequestsPerDay(SCFriendInfoManager.Instance.GetFBFriendInfos().Count);

			if(SCTelraRaManager.Instance().IsActive())
			{
				maxReq += SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eExtraDailyHelpRequests);
			}

			return maxReq;
		}

		/// <summary>
		/// Finds the matching request and always posts an update with inRequestState. A new local
		/// entry is made only for the Requested state when none exists, and an existing entry is
		/// changed only for the Shared state. Other cases, such as Requested on an existing entry
		/// as sent by ResetEndTimeOfAllHelpRequestForObjectId, post without touching the list or
		/// counters.
		/// </summary>
		public void DoHelpRequestFor(uint inGameObjectId, int inSlotId, SCHelpRequestState inRequestState = SCHelpRequestState.eSCHelpRequestStateRequested, int inReqCount = 1, SCHelpRequestType inType = SCHelpRequestType.eSCHelpRequestTypeNone, int inRecipeId = 0, double inEndTime = 0)
		{
			Dictionary<string, object> postWriter = new Dictionary<string, object>();
			
			string mongoId = string.Empty;
			SCHelpRequest helpReq = null;
			// Same lookup as GetHelpRequestFor: the first entry for the object and slot, with the
			// recipe checked only when inRecipeId is positive.
			foreach (SCHelpRequest info in mHelpRequests)
			{
				if(info.mGameObjectId == inGameObjectId && info.mSlotId == inSlotId)
				{
					if(inRecipeId > 0)
					{
						if(info.mRecipeId == inRecipeId)
						{
							helpReq = info;
							break;
						}
					}
					else
					{
						helpReq = info;
						break;
					}
				}
			}

			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			// Counts increase only here, for a new entry. Catering adds inReqCount to the truck's
			// entry in mCaterShareInfo, keyed by the object id. Other types add it to both the
			// daily and lifetime counters. A count of 0 creates the entry without counting.
			if (helpReq == null && inRequestState == SCHelpRequestState.eSCHelpRequestStateRequested )
			{
				helpReq = new SCHelpRequest();
				helpReq.mGameObjectId = inGameObjectId;
				helpReq.mSlotId = inSlotId;
				helpReq.mRecipeId = inRecipeId;
				helpReq.mRequestedTime = currentTime;
				helpReq.mRequestState = inRequestState;
				helpReq.mRequestType = inType;
				// Starts with no server id. A later status-check reply fills it in, and until then
				// posts carry an empty m_id.
				helpReq.mMongoId = string.Empty;
				mHelpRequests.Add(helpReq);

				if (inType == SCHelpRequestType.eSCHelpRequestTypeCatering)
				{
					if (mCaterShareInfo.ContainsKey((int)inGameObjectId) == true)
					{
						mCaterShareInfo[(int)inGameObjectId] += inReqCount;
					}
					else
					{
						mCaterShareInfo[(int)inGameObjectId] = inReqCount;
					}
				}
				else
				{
					mTotalReqSent += inReqCount;
					mTotalReqSentSinceFirstLaunch += inReqCount;
				}

				// Lets the UI show its login prompt for the player's first help request.
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowFacebookLoginDialogForFirstHelpReq();

				SCGameObjectManager gameObjManager = SCGameObjectManager.Instance;
				SCGameObject gameObj = gameObjManager.GetGameObjectFromId(helpReq.mGameObjectId);
				if (gameObj != null)
				{
					SCGameEntity ge = gameObj.GetGameEntityRef();
					// Event code 1 is sent for farm items and 2 for appliances; other entity
					// types, or an id with no placed object, send no event.
					if (ge.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
					{
						SCEventManager.Instance.SendSocialRequestForHelpEvent(1, ge.GetEntityName());
					}
					else if (ge.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance)
					{
						SCEventManager.Instance.SendSocialRequestForHelpEvent(2, ge.GetEntityName());
					}
				}
				mongoId = helpReq.mMongoId;
			}
			else if (helpReq != null && inRequestState == SCHelpRequestState.eSCHelpRequestStateShared)
			{
				helpReq.mRequestState = inRequestState;
				mongoId = helpReq.mMongoId;
			}

			bool hackerFlag = SCUserStateManager.Instance.IsPlayerHacker();

			postWriter.Add("m_id", mongoId);
			postWriter.Add("obj_id", (int)inGameObjectId);
			postWriter.Add("req_state", (int)inRequestState);
			postWriter.Add("slot_id", inSlotId);
			postWriter.Add("recp_id", inRecipeId);
			postWriter.Add("req_type", (int)inType);
			postWriter.Add("end_time", inEndTime);
			postWriter.Add("is_master", hackerFlag);

			// Bot handling is asked for only at or below the configured level, and only when
			// CheckIfHelpRequestShouldBeHandledByBot agrees. Otherwise the handle_by_bot key is
			// left out rather than sent as false.
			if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() <= SCGameVariablesConfigManager.Instance().GetMaxLevelForBotToHandleHelpRequest())
			{
				bool checkFlag = false;

				checkFlag = CheckIfHelpRequestShouldBeHandledByBot();

				if (checkFlag == true)
				{
					postWriter.Add("handle_by_bot", checkFlag);
				}
			}

			SCNetworkInterface.Instance().PostRequest(postWriter, SC_MESSAGE_TYPE.SCM_HELP_REQ_UPDATE, this, HelpRequestInfoRequestDidStart, HelpRequestInfoRequestDidComplete, HelpRequestInfoRequestDidFail, true);			
		}

		/// <summary>
		/// Removes the matching local entry, if any, and always posts an update with the Empty
		/// state. The server is told even when nothing matched locally, in which case m_id is
		/// empty.
		/// </summary>
		public void ClearAnyHelpRequestFor(uint inGameObjectId, int inSlotId, int inRecipeId = 0)
		{
			Dictionary<string, object> postWriter = new Dictionary<string, object>();
			
			string mongoId = string.Empty;
			SCHelpRequest helpReq = null;
			foreach (SCHelpRequest info in mHelpRequests)
			{
				if(info.mGameObjectId == inGameObjectId && info.mSlotId == inSlotId)
				{
					if(inRecipeId > 0)
					{
						if(info.mRecipeId == inRecipeId)
						{
							helpReq = info;
							break;
						}
					}
					else
					{
						helpReq = info;
						break;
					}
				}
			}

			if(helpReq != null && mHelpRequests.Contains(helpReq))
			{
				// A served request that is not catering posts progress to three achievements,
				// records the helper in the user details, trims that helper list and lights the
				// social notification icon before removal. Catering helpers go through
				// UpdateCateringHelpRequestState instead.
				if (helpReq.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed && helpReq.mRequestType != SCHelpRequestType.eSCHelpRequestTypeCatering)
				{
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCEverybodyLovesMe_I, 1, true);
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCEverybodyLovesMe_II, 1, true);
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCEverybodyLovesMe_III, 1, true);

					SCUserDetailsManager.Instance.AddToRequestHelperInfo(helpReq);
					SCUserDetailsManager.Instance.RemoveExcessHelperInfo();
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateSocialNotifIcon(true);
				}
				mongoId = helpReq.mMongoId;
				mHelpRequests.Remove(helpReq);
			}
			
			postWriter.Add("m_id", mongoId);
			postWriter.Add("obj_id", (int)inGameObjectId);
			// Unlike DoHelpRequestFor, the clear message carries no req_type or end_time.
			postWriter.Add("req_state", (int)SCHelpRequestState.eSCHelpRequestStateEmpty);
			postWriter.Add("slot_id", inSlotId);
			postWriter.Add("recp_id", inRecipeId);

			SCNetworkInterface.Instance().PostRequest(postWriter, SC_MESSAGE_TYPE.SCM_HELP_REQ_UPDATE, this, HelpRequestInfoRequestDidStart, HelpRequestInfoRequestDidComplete, HelpRequestInfoRequestDidFail, true);			
		}

		/// <summary>
		/// Sends the fields inHelpRequest currently holds, with its state as it stands; nothing in
		/// the local list or counters changes.
		/// </summary>
		public void UpdateHelpRequestState(SCHelpRequest inHelpRequest)
		{
			Dictionary<string, object> postWriter = new Dictionary<string,object>();

			postWriter.Add("m_id", inHelpRequest.mMongoId);
			postWriter.Add("obj_id", (int)inHelpRequest.mGameObjectId);
			postWriter.Add("req_state", (int)inHelpRequest.mRequestState);
			postWriter.Add("slot_id", inHelpRequest.mSlotId);
			postWriter.Add("recp_id", inHelpRequest.mRecipeId);
			postWriter.Add("req_type", (int)inHelpRequest.mRequestType);

			SCNetworkInterface.Instance().PostRequest(postWriter, SC_MESSAGE_TYPE.SCM_HELP_REQ_UPDATE, this, HelpRequestInfoRequestDidStart, HelpRequestInfoRequestDidComplete, HelpRequestInfoRequestDidFail, true);			
		}

		public void ClearAllHelpRequestForObjectId(int inObjectId)
		{
			// Ids are copied first because ClearAnyHelpRequestFor removes entries from
			// mHelpRequests, which would break a loop running over it.
			List<SCHelpRequestClearInfo> helpReqList = new List<SCHelpRequestClearInfo>();
			
			for (int i = 0; i < mHelpRequests.Count; i++)
			{
				if(mHelpRequests[i].mGameObjectId == inObjectId)
				{
					SCHelpRequestClearInfo newItem;
					newItem = new SCHelpRequestClearInfo();
					newItem.mGameObjectId = mHelpRequests[i].mGameObjectId;
					newItem.mSlotId = mHelpRequests[i].mSlotId;
					newItem.mRecipeId = mHelpRequests[i].mRecipeId;
					helpReqList.Add(newItem);
				}
			}
			
			foreach(SCHelpRequestClearInfo item in helpReqList)
			{
				ClearAnyHelpRequestFor(item.mGameObjectId,  item.mSlotId, item.mRecipeId);
				// Each clear also drops this id's catering helpers from the thank-you gift list,
				// even for non-catering entries.
				SCUserDetailsManager.Instance.RemoveAllCateringHelperFromThankyouGiftListForTruck((int)item.mGameObjectId);
				// Entries with a recipe are catering entries keyed by truck id. Their helper icon
				// sits on the first placed object of the entity id paired with that truck, and any
				// other truck id leaves neededEntId at 0 so no icon is touched.
				if (item.mRecipeId > 0)
				{
					int truckType = (int)item.mGameObjectId;
					uint neededObjId = 0;
					uint neededEntId = 0;
					if (truckType == (int)SCCateringTruckID.eCateringTruckIdOne)
					{
						neededEntId = 10107;
					}
					else if (truckType == (int)SCCateringTruckID.eCateringTruckIdTwo)
					{
						neededEntId = 10113;
					}
					if (neededEntId > 0)
					{
						List<SCGameObject> objList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(neededEntId);
						if (objList.Count > 0)
						{
							SCGameObject gameObj = objList[0];
							if (gameObj != null)
							{
								neededObjId = gameObj.GetObjectID();
							}
						}
					}
					if (neededObjId > 0)
					{
						SCGameObjectManager.Instance.RemoveHelperIcon(neededObjId);
					}
				}
			}
		}

		/// <summary>
		/// Clears every entry, posting one Empty update per entry, using the same copy-first
		/// pattern as ClearAllHelpRequestForObjectId.
		/// </summary>
		public void ClearAllHelpRequest()
		{
			List<SCHelpRequestClearInfo> helpReqList = new List<SCHelpRequestClearInfo>();
			
			for (int i = 0; i < mHelpRequests.Count; i++)
			{
				SCHelpRequestClearInfo newItem;
				newItem = new SCHelpRequestClearInfo();
				newItem.mGameObjectId = mHelpRequests[i].mGameObjectId;
				newItem.mSlotId = mHelpRequests[i].mSlotId;
				newItem.mRecipeId = mHelpRequests[i].mRecipeId;
				helpReqList.Add(newItem);
			}
			
			foreach(SCHelpRequestClearInfo item in helpReqList)
			{
				ClearAnyHelpRequestFor(item.mGameObjectId,  item.mSlotId, item.mRecipeId);
			}
		}

		/// <summary>
		/// Re-posts each of the object's requests with a new end time through DoHelpRequestFor,
		/// using a count of 0 and the entry's own state. DoHelpRequestFor never adds or removes
		/// entries in this case, so the index loop stays valid.
		/// </summary>
		public void ResetEndTimeOfAllHelpRequestForObjectId(int inObjectId, double inEndTime)
		{
			for (int i = 0; i < mHelpRequests.Count; i++)
			{
				if(mHelpRequests[i].mGameObjectId == inObjectId)
				{
					DoHelpRequestFor(mHelpRequests[i].mGameObjectId, mHelpRequests[i].mSlotId, mHelpRequests[i].mRequestState, 0, mHelpRequests[i].mRequestType, mHelpRequests[i].mRecipeId, inEndTime);
				}
			}
		}

		/// <summary>
		/// Marks the matching entry Served and posts a do-help message. The message carries the
		/// player's game id, FB id and name, and the restaurant name Base64-encoded and then
		/// URL-encoded. It then sends helped-friend events. Nothing happens when no entry matches.
		/// </summary>
		public void DoHelpForObject(uint inGameObjectId, int inSlotId, int inRecipeId = 0)
		{
			string gameId = SCUserStateManager.Instance.GetGameId();

			SCHelpRequest helpReq = GetHelpRequestFor(inGameObjectId, inSlotId, inRecipeId);
			if (helpReq != null)
			{
				helpReq.mRequestState = SCHelpRequestState.eSCHelpRequestStateServed;
			
				Dictionary<string, object> postWriter = new Dictionary<string, object>();
				SCUserDetailsManager detailsManager = SCUserDetailsManager.Instance;
				string restaurantNameBase64 = SCUtilities.GetURLEncode(SCUtilities.Base64Encode(detailsManager.GetRestaurantNameOfUser()));

				SCUserFaceBookInfo fbInfo = detailsManager.GetFaceBookInfoOfUser();

				postWriter.Add("game_id", gameId);
				postWriter.Add("obj_id", (int)inGameObjectId);
				postWriter.Add("slot_id", inSlotId);
				postWriter.Add("recp_id", inRecipeId);
				postWriter.Add("req_state", (int)helpReq.mRequestState);
				postWriter.Add("m_id", helpReq.mMongoId);
				postWriter.Add("fb_id", fbInfo.mFaceBookID);
				postWriter.Add("rest_name_e", restaurantNameBase64);
				postWriter.Add("fb_name", fbInfo.mFaceBookName);

				SCNetworkInterface.Instance().PostRequest(postWriter, SC_MESSAGE_TYPE.SCM_HELP_REQ_DO_HELP, this, HelpRequestInfoRequestDidStart, HelpRequestInfoRequestDidComplete, HelpRequestInfoRequestDidFail, true);

				//Sending event
				SCGameObjectManager gameObjManager = SCGameObjectManager.Instance;
				SCGameObject gameObj = gameObjManager.GetGameObjectFromId(inGameObjectId);
				if (gameObj != null)
				{
					SCGameEntity ge = gameObj.GetGameEntityRef();
					if (ge.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
					{
						SCEventManager.Instance.SendSocialHelpedFriendEvent(1, ge.GetEntityName());
					}
					else if (ge.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance)
					{
						SCEventManager.Instance.SendSocialHelpedFriendEvent(2, ge.GetEntityName());
					}
				}
				// Recipe help sends event code 3 named after the recipe entity, in addition to any
				// object event sent above.
				if (inRecipeId > 0)
				{
					SCGameEntity ge = SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeId);
					SCEventManager.Instance.SendSocialHelpedFriendEvent(3, ge.GetEntityName());
				}
			}
		}

		/// <summary>
		/// True only in the player's own scene while the lifetime count is at or below the
		/// configured bot maximum. DoHelpRequestFor increases the count before asking, so with a
		/// maximum of 3 the first three requests qualify and the fourth, at count 4, doesn't.
		/// </summary>
		bool CheckIfHelpRequestShouldBeHandledByBot()
		{
			bool handleByBot = false;

			if ((SCUserSceneTag.eSCUserSceneSelf == SCUserSceneManager.Instance().GetCurrentUserScene()) 
			    && (mTotalReqSentSinceFirstLaunch <= SCGameVariablesConfigManager.Instance().GetMaximumHelpRequestForBot()))
			{
				handleByBot = true;
			}

			return handleByBot;
		}

		/// <summary>
		/// Refreshes icons from mHelpRequests. In the player's own scene it shows helper icons for
		/// served requests, refreshes the catering truck icons, clears requests without a recipe
		/// whose object is gone, and schedules ClearHelpRequestIfExists. In another scene it adds
		/// help icons for open requests and reports per-type counts to the neighbour HUD.
		/// </summary>
		public void CheckAndUpdateGameObjectForHelpRequests()
		{
			SCGameObjectManager gameObjManager = SCGameObjectManager.Instance;
			
			if (SCUserSceneTag.eSCUserSceneSelf == SCUserSceneManager.Instance().GetCurrentUserScene())
			{
				// Pairs of object id and slot id; one object may appear with several slots.
				List<KeyValuePair<int, int>> helpReqsToRemove = new List<KeyValuePair<int, int>>();
				foreach (SCHelpRequest req in mHelpRequests)
				{
					//gameObject
					SCGameObject go = gameObjManager.GetGameObjectFromId(req.mGameObjectId);
					if (go != null)
					{
						// A served request replaces any helper icon with one showing the helper;
						// farm items also lose the watering icon.
						if (req.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed)
						{
							SCGameEntity ge = go.GetGameEntityRef();
							if (ge.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
							{
								gameObjManager.RemoveWateringIcon(req.mGameObjectId);
							}
							else if (ge.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance)
							{
							}
							gameObjManager.RemoveHelperIcon(req.mGameObjectId);
							gameObjManager.AddHelperIcon(req.mGameObjectId, req.mServedFriendId, req.mServedFriendName);
						}
					}
					else
					{
						// When no placed object has this id, an entry with a recipe is a catering
						// entry keyed by truck id, and its icon belongs on the first placed object
						// of the truck's entity.
						if ((req.mRecipeId > 0) && (req != null))	// catering
						{
							if (req.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed || req.mRequestState == SCHelpRequestState.eSCHelpRequestStateReceived)
							{
								int truckType = (int)req.mGameObjectId;
								uint neededObjId = 0;
								int neededEntId = 0;
								if (truckType == (int)SCCateringTruckID.eCateringTruckIdOne)
								{
									neededEntId = 10107;
								}
								else if (truckType == (int)SCCateringTruckID.eCateringTruckIdTwo)
								{
									neededEntId = 10113;
								}
								if (neededEntId > 0)
								{
									List<SCGameObject> objList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)neededEntId);
									if (objList.Count > 0)
									{
										SCGameObject gameObj = objList[0];
										if (gameObj != null)
										{
											neededObjId = gameObj.GetObjectID();
										}
									}
								}
								if (neededObjId > 0)
								{
									gameObjManager.RemoveHelperIcon(neededObjId);
									// The helper icon goes back only while the truck still has
									// unfilled orders.
									if (!SCCateringOrderManager.Instance.HasFilledAllOrdersForTruckId(truckType))
									{
										gameObjManager.AddHelperIcon(neededObjId, req.mServedFriendId, req.mServedFriendName);
									}
								}
							}
						}
						else if (req.mRecipeId == 0)
						{
							helpReqsToRemove.Add(new KeyValuePair<int, int>((int)req.mGameObjectId, req.mSlotId));
						}
					}
				}
				
				foreach (KeyValuePair<int, int> kvp in helpReqsToRemove)
				{
					ClearAnyHelpRequestFor((uint)kvp.Key, kvp.Value);
				}
				
				// Runs ClearHelpRequestIfExists 2 seconds later through the time manager.
				Neuron.CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(ClearHelpRequestIfExists, this, 2.0f);
			}
			else
			{
				int waterCount = 0, cookCount = 0, cateringCount = 0;
				foreach (SCHelpRequest req in mHelpRequests)
				{
					// Only requests not yet Served or Received get help icons and count toward the
					// HUD.
					if (req.mRequestState != SCHelpRequestState.eSCHelpRequestStateServed && req.mRequestState != SCHelpRequestState.eSCHelpRequestStateReceived)
					{
						SCGameObject go = gameObjManager.GetGameObjectFromId(req.mGameObjectId);
						if (go != null)
						{
							SCGameEntity ge = go.GetGameEntityRef();
							
							bool mayBeAvail = true;
							if (ge.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
							{
								//Watering can
								gameObjManager.RemoveWateringIcon(req.mGameObjectId);
								mayBeAvail = true;
							}
							else if (ge.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance)
							{
							}
							
							if (mayBeAvail)
							{
								gameObjManager.AddHelpIcon(req.mGameObjectId, (int)req.mRequestType);
								if (req.mRequestType == SCHelpRequestType.eSCHelpRequestTypeCooking)
								{
									cookCount++;
								}
								else if (req.mRequestType == SCHelpRequestType.eSCHelpRequestTypeWatering)
								{
									waterCount++;
								}
								else if (req.mRequestType == SCHelpRequestType.eSCHelpRequestTypeCatering)
								{
									cateringCount++;
								}
							}
						}
						else
						{
							// When no placed object has this id, the id is treated as a truck id.
							// Truck one and truck two map to entity ids whose first placed object
							// gets the catering help icon.
							int truckType = 0;
							if (req.mGameObjectId == (uint)SCCateringTruckID.eCateringTruckIdOne)
							{
								truckType = 10107;
							}
							else if (req.mGameObjectId == (uint)SCCateringTruckID.eCateringTruckIdTwo)
							{
								truckType = 10113;
							}

							if (truckType > 0)
							{
								List<SCGameObject> objList = gameObjManager.GetGameObjectsOfEntityId((uint)truckType);
								if (objList.Count > 0)
								{
									go = objList[0];
									if (go != null)
									{
										gameObjManager.AddCateringHelpIcon(go.GetObjectID(), (int)req.mRequestType);
									}
									cateringCount++;
								}
								else
								{
									// When the truck isn't placed yet, the accumulator is set to
									// 8, so the next refresh comes after a little over 2 seconds
									// instead of 10.
									mObjectUpdateDeltaAccum = 8.0f;
								}
							}
						}
					}
				}
				
				NeighbourMenuHud neighHud = SceneHandler.Instance().mNeighbourMenuHud;
				
				// Keys 1, 2 and 3 hold the watering, cooking and catering counts. A type with no
				// open request is left out rather than sent as 0.
				Dictionary<int, int> numbersFroObjectUpdateNeeded = new Dictionary<int, int>();
				
				if (waterCount > 0)
				{
					numbersFroObjectUpdateNeeded[1] = waterCount;
				}
				if (cookCount > 0)
				{
					numbersFroObjectUpdateNeeded[2] = cookCount;
				}
				
				if (cateringCount > 0)
				{
					numbersFroObjectUpdateNeeded[3] = cateringCount;
				}
				
				neighHud.UpdateHelpRequestStatus(numbersFroObjectUpdateNeeded);
			}
		}

		/// <summary>
		/// True as soon as any entry has this object id, whatever its slot, recipe or state.
		/// </summary>
		public bool IsThereAnyHelpReqForObjectId(int inObjectId)
		{
			bool isThere = false;
			
			foreach (SCHelpRequest info in mHelpRequests)
			{
				if(info.mGameObjectId == inObjectId)
				{
					isThere = true;
					break;
				}
			}
			
			return isThere;
		}

		/// <summary>
		/// Returns the first entry for the object and slot. A positive inRecipeId also requires a
		/// matching recipe, while 0 or less ignores the recipe and can return any recipe's entry
		/// for that slot. Returns null when nothing matches.
		/// </summary>
		public SCHelpRequest GetHelpRequestFor(uint inGameObjectId, int inSlotId, int inRecipeId = 0)
		{
			SCHelpRequest helpReq = null;
			foreach (SCHelpRequest info in mHelpRequests)
			{
				if(info.mGameObjectId == inGameObjectId && info.mSlotId == inSlotId)
				{
					if(inRecipeId > 0)
					{
						if(info.mRecipeId == inRecipeId)
						{
							helpReq = info;
							break;
						}
					}
					else
					{
						helpReq = info;
						break;
					}
				}
			}
			
			return helpReq;
		}

		/// <summary>
		/// Only forgets the local catering count for the truck; nothing is posted, and
		/// mIsDataUpdated isn't set here.
		/// </summary>
		public void RemoveCaterReqForTruckId(int inTruckId)
		{
			if (mCaterShareInfo.ContainsKey(inTruckId) == true)
			{
				mCaterShareInfo.Remove(inTruckId);
			}
		}

		/// <summary>
		/// Returns 0 for a truck with no recorded catering requests.
		/// </summary>
		public int GetTotalCaterReqSentForTruckId(int inTruckId)
		{
			int numReq = 0;
			if (mCaterShareInfo.ContainsKey(inTruckId) == true)
			{
				numReq = mCaterShareInfo[inTruckId];
			}
			return numReq;
		}

		//update
		public void UpdateItems(float inVal)
		{
			// inVal is the elapsed time, added to both timers.
			mServerStatusCheckDeltaAccum += inVal;
			mObjectUpdateDeltaAccum += inVal;

			// Bot-handled players (at or below the bot level and allowed by
			// CheckIfHelpRequestShouldBeHandledByBot) poll on the bot interval, and others on the
			// normal one.
			int refreshInterval;
			if ((SCUserDetailsManager.Instance.GetCurrentLevelNumber() <= SCGameVariablesConfigManager.Instance().GetMaxLevelForBotToHandleHelpRequest()) && CheckIfHelpRequestShouldBeHandledByBot() == true)
			{
				refreshInterval = SCGameVariablesConfigManager.Instance().GetHelpRequestRefreshIntervalForBot();
			}
			else
			{
				refreshInterval = SCGameVariablesConfigManager.Instance().GetHelpRequestRefreshInterval();
			}

			if (mServerStatusCheckDeltaAccum > refreshInterval)
			{
				if (SCUserSceneTag.eSCUserSceneSelf == SCUserSceneManager.Instance().GetCurrentUserScene())
				{
					CheckAllHelpRequests();
				}
				// The timer resets even outside the player's own scene, where no check is posted.
				mServerStatusCheckDeltaAccum = 0;
			}
			
			// Every pass past kObjectUpdateDelay resets the daily counter on a day change, marks
			// the data for saving and refreshes the icons.
			if (mObjectUpdateDeltaAccum > kObjectUpdateDelay)
			{
				mObjectUpdateDeltaAccum = 0.0f;
				
				//update maxRequestCount per day
				double toDayDouble = SCGameTimeManager.Instance().GetCurrentTime();
				int days = SCUtilities.GetDayDifference(mLastDay, toDayDouble);
				if (days != 0)
				{
					mLastDay = toDayDouble;
					mTotalReqSent = 0;
				}
				
				mIsDataUpdated = true;
				
				CheckAndUpdateGameObjectForHelpRequests();
			}
		}

		#region Networking
		/// <summary>
		/// The start callback does nothing.
		/// </summary>
		public void HelpRequestInfoRequestDidStart(object inObject)
		{}

		/// <summary>
		/// One callback serves every help message and dispatches on message_type. Only a success
		/// status changes anything, because the failed branch has an empty case for each type.
		/// inObject must be a dictionary holding message_data whenever it holds message_type.
		/// </summary>
		public void HelpRequestInfoRequestDidComplete(object inObject)
		{
			Dictionary<string, object> dictionary = inObject as Dictionary<string, object>;
			
			if (dictionary.ContainsKey("message_type") == true)
			{
				int msgType = Convert.ToInt32(dictionary["message_type"]);
				Dictionary<string, object> msgData = dictionary["message_data"] as Dictionary<string, object>;
				if (msgData.ContainsKey("status") == true)
				{
					int status = Convert.ToInt32(msgData["status"]);
					if (status == (int)SC_MESSAGE_STATUS.SC_STATUS_SUCCESS)
					{
						//execute appropriate task on success on receiving data based on message type
						switch (msgType)
						{
						// The list reply replaces the whole local list with the server's entries.
						// A field missing from an entry keeps its SCHelpRequest default.
						case (int)SC_MESSAGE_TYPE.SCM_HELP_REQ_GET_LIST:
						{
							List<object> helpInfos = msgData["help_req_lst"] as List<object>;
							if (helpInfos != null)
							{
								mHelpRequests.Clear();
								Dictionary<string, object> helpReqInfo = new Dictionary<string, object>();
								for (int i = 0; i < helpInfos.Count; i++)
								{
									helpReqInfo = helpInfos[i] as Dictionary<string, object>;
									SCHelpRequest helpReq = new SCHelpRequest();

									if (helpReqInfo.ContainsKey("m_id") == true)
									{
										helpReq.mMongoId = helpReqInfo["m_id"] as string;
									}
									if (helpReqInfo.ContainsKey("obj_id") == true)
									{
										helpReq.mGameObjectId = Convert.ToUInt32(helpReqInfo["obj_id"]);
									}
									if (helpReqInfo.ContainsKey("req_state") == true)
									{
										helpReq.mRequestState = (SCHelpRequestState)Convert.ToInt32(helpReqInfo["req_state"]);										
									}
									if (helpReqInfo.ContainsKey("slot_id") == true)
									{
										helpReq.mSlotId = Convert.ToInt32(helpReqInfo["slot_id"]);
									}
									if (helpReqInfo.ContainsKey("recp_id") == true)
									{
										helpReq.mRecipeId = Convert.ToInt32(helpReqInfo["recp_id"]);
									}
									if (helpReqInfo.ContainsKey("req_type") == true)
									{
										helpReq.mRequestType = (SCHelpRequestType)Convert.ToInt32(helpReqInfo["req_type"]);
									}
									if (helpReqInfo.ContainsKey("req_time") == true)
									{
										helpReq.mRequestedTime = Convert.ToDouble(helpReqInfo["req_time"]);
									}
									if (helpReqInfo.ContainsKey ("user_id") == true)
									{
										helpReq.mServedFriendId = helpReqInfo["user_id"] as string;
									}
									helpReq.mServedFriendId = string.Empty;

									// Helper details use short keys: u fills the helper id, rn the
									// name, lvl the level and str the star count.
									if (helpReqInfo.ContainsKey("helper_id"))
									{
										Dictionary<string, object> helperDetails = helpReqInfo["helper_id"] as Dictionary<string, object>;
										if (helperDetails != null)
										{
											if (helperDetails.ContainsKey("u"))
											{
												helpReq.mServedFriendId = helperDetails["u"] as string;
											}
											if (helperDetails.ContainsKey("rn"))
											{
												helpReq.mServedFriendName = helperDetails["rn"] as string;
											}
											if (helperDetails.ContainsKey("lvl"))
											{
												helpReq.mLvl = Convert.ToInt32(helperDetails["lvl"]);
											}
											if (helperDetails.ContainsKey("str"))
											{
												helpReq.mStar = Convert.ToInt32(helperDetails["str"]);
											}
										}
									}
									
									mHelpRequests.Add(helpReq);
								}
								// Trims the stored helper list through the user details manager.
								SCUserDetailsManager.Instance.RemoveExcessHelperInfo();
								// Forces an icon refresh on the next UpdateItems call and restarts
								// the status-check timer, since the list has just been refreshed.
								mObjectUpdateDeltaAccum = kObjectUpdateDelay;

								UpdateCateringHelpInfo();

								mServerStatusCheckDeltaAccum = 0;
								// Stops further list fetches until a later load arms the flag
								// again.
								mShouldGetAllReqFromServer = false;

								SCCateringOrderManager.Instance.ClearHelpInfoOfAllRemovedTruckIds();
							}
							// Set even when help_req_lst is missing or isn't a list.
							mHasFetchedInfoFromServer = true;
							break;
						}
						case (int)SC_MESSAGE_TYPE.SCM_HELP_REQ_UPDATE:
						{

							break;
						}
						case (int)SC_MESSAGE_TYPE.SCM_HELP_REQ_DO_HELP:
						{

							break;
						}
						case (int)SC_MESSAGE_TYPE.SCM_HELP_REQ_CHECK_STATUS:
						{
							// Patches local entries matched by object, slot and recipe; server
							// entries with no local match are ignored. req_state overwrites the
							// local state, and a server id fills in only an empty local one.
							List<object> helpInfos = msgData["help_req_lst"] as List<object>;
							if (helpInfos != null)
							{
								Dictionary<string, object> serverHelpReqStatus = new Dictionary<string, object>();
								for (int i = 0; i < helpInfos.Count; i++)
								{
									int objId = 0;
									int slotId = 0;
									int recipeId = 0;
									string MID = string.Empty;
									serverHelpReqStatus = helpInfos[i] as Dictionary<string, object>;
									if (serverHelpReqStatus.ContainsKey("obj_id") == true)
									{
										objId = Convert.ToInt32(serverHelpReqStatus["obj_id"]);
									}
									if (serverHelpReqStatus.ContainsKey("slot_id") == true)
									{
										slotId = Convert.ToInt32(serverHelpReqStatus["slot_id"]);
									}
									if (serverHelpReqStatus.ContainsKey("recp_id") == true)
									{
										recipeId = Convert.ToInt32(serverHelpReqStatus["recp_id"]);
									}
									if (serverHelpReqStatus.ContainsKey("m_id") == true)
									{
										MID = Convert.ToString(serverHelpReqStatus["m_id"]);
									}

									SCHelpRequest helpReq = GetHelpRequestFor((uint)objId, slotId, recipeId);
									if (helpReq != null)
									{
										if (serverHelpReqStatus.ContainsKey("req_state") == true)
										{
											helpReq.mRequestState = (SCHelpRequestState)Convert.ToInt32(serverHelpReqStatus["req_state"]);
										}

										if (helpReq.mMongoId == string.Empty && MID != string.Empty)
										{
											helpReq.mMongoId = MID;
										}

										// The helper id is cleared first, so an entry without
										// helper_id ends with an empty helper id while keeping any
										// earlier name, level and star count.
										helpReq.mServedFriendId = string.Empty;
										if (serverHelpReqStatus.ContainsKey("helper_id") == true)
										{
											Dictionary<string, object> helperInfo = serverHelpReqStatus["helper_id"] as Dictionary<string, object>;
											if (helperInfo != null)
											{
												if (helperInfo.ContainsKey("u") == true)
												{
													helpReq.mServedFriendId = helperInfo["u"] as string;
												}
												if (helperInfo.ContainsKey("rn") == true)
												{
													helpReq.mServedFriendName = helperInfo["rn"] as string;
												}
												if (helperInfo.ContainsKey("lvl"))
												{
													helpReq.mLvl = Convert.ToInt32(helperInfo["lvl"]);
												}
												if (helperInfo.ContainsKey("str"))
												{
													helpReq.mStar = Convert.ToInt32(helperInfo["str"]);
												}
											}
										}
									}
								}
								SCUserDetailsManager.Instance.RemoveExcessHelperInfo();
								mObjectUpdateDeltaAccum = kObjectUpdateDelay;
							}
							// Catering help info is refreshed even when the list is missing.
							UpdateCateringHelpInfo();
							break;
						}
						case (int)SC_MESSAGE_TYPE.SCM_HELP_REQ_SERVED:
						{
							// NOTE: command hasn't been implemented in Client
							break;
						}
						case (int)SC_MESSAGE_TYPE.SCM_HELP_REQ_RECEIVED:
						{
							// A received notice starts a fresh status check, whose reply patches
							// the list.
							CheckAllHelpRequests();
							break;
						}
						}
					}
					else if (status == (int)SC_MESSAGE_STATUS.SC_STATUS_FAILED)
					{
						switch (msgType)
						{
						case (int)SC_MESSAGE_TYPE.SCM_HELP_REQ_GET_LIST:
						{
							break;
						}
						case (int)SC_MESSAGE_TYPE.SCM_HELP_REQ_UPDATE:
						{
							break;
						}
						case (int)SC_MESSAGE_TYPE.SCM_HELP_REQ_DO_HELP:
						{							
							break;
						}
						case (int)SC_MESSAGE_TYPE.SCM_HELP_REQ_CHECK_STATUS:
						{
							break;
						}
						case (int)SC_MESSAGE_TYPE.SCM_HELP_REQ_SERVED:
						{
							// NOTE: command hasn't been implemented in Client
							break;
						}
						case (int)SC_MESSAGE_TYPE.SCM_HELP_REQ_RECEIVED:
						{
							break;
						}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The fail callback does nothing, so a failed post leaves local state as it was.
		/// </summary>
		public void HelpRequestInfoRequestDidFail(object inObject)
		{}
		#endregion

		/// <summary>
		/// Clears requests whose work is already done locally. These are cooking requests whose
		/// slot is idle or complete, and watering requests whose object state differs from the
		/// entity's wither state. Matches are gathered first and cleared after the loop, because
		/// clearing edits mHelpRequests.
		/// </summary>
		public void ClearHelpRequestIfExists()
		{
			Dictionary<uint, int> sectionRemoved = new Dictionary<uint, int>();
			foreach (SCHelpRequest req in mHelpRequests)
			{
				uint objId = req.mGameObjectId;
				int slotId = req.mSlotId;
				
				if (req.mRequestType == SCHelpRequestType.eSCHelpRequestTypeCooking)
				{
					// The cast requires cooking requests to point at cooking station objects.
					// slotId indexes that station's slot list.
					SCCookingStationObject so = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(objId);
					if (so != null)
					{
						SCSlotCookInfo sci = so.GetSlotCookInfos()[slotId];
						if (sci != null)
						{
							if (sci.mCookState == SCCookStates.eSCCookStateIdle || sci.mCookState == SCCookStates.eSCCookStateComplete)
							{
								SCGameObjectManager.Instance.RemoveHelperIcon(objId);
								// Only the first finished slot per object is kept, so a second
								// finished slot on the same station waits for a later pass.
								if (sectionRemoved.ContainsKey(req.mGameObjectId) == false)
								{
									sectionRemoved.Add(req.mGameObjectId, req.mSlotId);
								}
							}
						}
					}
				}
				else if (req.mRequestType == SCHelpRequestType.eSCHelpRequestTypeWatering)
				{
					SCGameObject go = SCGameObjectManager.Instance.GetGameObjectFromId(objId);
					if (go != null)
					{
						SCGameEntity ge = go.GetGameEntityRef();
						
						if ((int)go.GetObjectState() != ge.GetWitherState())
						{
							SCGameObjectManager.Instance.RemoveWateringIcon(go.GetObjectID());
							if (sectionRemoved.ContainsKey(req.mGameObjectId) == false)
							{
								// The clear uses slot 0 for watering requests.
								sectionRemoved.Add(req.mGameObjectId, 0);
							}
						}
					}
				}
			}
			
			foreach (KeyValuePair<uint, int> kvp in sectionRemoved)
			{
				ClearAnyHelpRequestFor(kvp.Key, kvp.Value);
			}
		}

		/// <summary>
		/// Records a catering helper the way ClearAnyHelpRequestFor records served non-catering
		/// helpers, without achievements and without removing the entry.
		/// </summary>
		public void UpdateCateringHelpRequestState(SCHelpRequest inHelpReq)
		{
			SCUserDetailsManager.Instance.AddToRequestHelperInfo(inHelpReq);
			SCUserDetailsManager.Instance.RemoveExcessHelperInfo();
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateSocialNotifIcon(true);
		}

		public void UpdateCateringHelpInfo()
		{
			// Runs only once the game scene exists and has finished loading, and then only in the
			// player's own scene.
			if ((SCUserInterfaceManager.Instance().GetGameScene() != null) &&
			    (SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted() == true))
			{
				if (SCUserSceneTag.eSCUserSceneSelf == SCUserSceneManager.Instance().GetCurrentUserScene())
				{
					SCCateringOrderManager.Instance.CheckAndUpdateCateringHelpInfo();
				}
			}
		}

		/// <summary>
		/// Removes local entries only. Unlike ClearAnyHelpRequestFor it posts nothing to the
		/// server, and the counters stay as they are.
		/// </summary>
		public void RemoveAllHelpRequestOfObject(uint inGameObjectId)
		{
			mHelpRequests.RemoveAll(delegate (SCHelpRequest info) {
				return info.mGameObjectId == inGameObjectId;
			});
		}
	}
}

/*
 * Tracks the player's part in one community event and keeps it in step with the server. It holds a
 * single SCCommunityEventInfo and picks an event to join from the stored configs. It polls the
 * server for event info and status, pushes the local sink count, and handles replies by reloading
 * the info, refreshing the open event dialog, starting tutorials and ending the event with a
 * reward or failure dialog. The game reaches a lazily built singleton through Instance() and calls
 * Update with elapsed time. Update sends server requests on their own game-time intervals and
 * animates the UI sink counter toward the real count. The failure callbacks move the stored
 * request timestamps back by half an interval so a retry comes sooner, and the truck helpers
 * spawn, park, open and send away the community truck game object, found by its entity id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Neuron;


namespace StarChef
{
    //SCCommunityEventManager is meant to handle all functionality for community events.



    public class SCCommunityEventManager
    {
        /// <summary>
        /// The one shared manager, built on the first Instance() call and dropped by
        /// DeleteInstance(); all callers reach the same event info through it.
        /// </summary>
        private static SCCommunityEventManager instance = null;

        //Tutorial and dialog ids
        private const uint COMMUNITY_TRUCK_TUTORIAL_STEP_ID = 321;
        /// <summary>
        /// Tutorial step that CheckAndShowRewardCollectionTutorial starts when the event info
        /// reports a reward can be claimed and no other tutorial or event dialog is active.
        /// </summary>
        private const uint REWARD_COLLECTION_TUTORIAL_STEP_ID = 329;
        /// <summary>
        /// Id used both to show the reward collection dialog and to fetch that same dialog back, so
        /// the finish selector can be attached to the right instance.
        /// </summary>
        private const int COMMUNITY_EVENT_REWARD_COLLECTION_DIALOG_ID = 30008;

        //State bools
        private bool mIsSyncingEventInfoToTheServer;

        //Event Variables
        private SCCommunityEventInfo mCommunityEventInfo;

        //Time delta variables
        private double mEventInfoRefreshTime;
        /// <summary>
        /// Game time when the last status request was sent, moved back by half the status interval
        /// when that request fails; CanRequestEventStatus measures from it.
        /// </summary>
        private double mEventStatusRefreshTime;
        /// <summary>
        /// Game time of the last sync check, set by SyncEventInfoToServer even when nothing is
        /// sent; CanSyncEventInfo measures from it.
        /// </summary>
        private double mEventSyncRefreshTime;
        /// <summary>
        /// Countdown to the next step of the UI sink counter, reduced by Update's elapsed time and
        /// reloaded after each step; an outside caller can reset it through its setter.
        /// </summary>
        private float mEventUISinkCountRefreshDelta;

        //Server Update check intervals
        private double mEventServerUpdateRefreshTime;

        //Constructor
        private SCCommunityEventManager()
        {
            // An empty info object is created up front, so the loaders, the Update loop and the
            // request checks have something to read before any JSON has been loaded.
            mCommunityEventInfo = new SCCommunityEventInfo();

            mIsSyncingEventInfoToTheServer = false;

            // With all timestamps at zero, the first interval check treats the whole current game
            // time as elapsed since the last request.
            mEventInfoRefreshTime = 0.0f;
            mEventStatusRefreshTime = 0.0f;
            mEventSyncRefreshTime = 0.0f;
            mEventUISinkCountRefreshDelta = 0.0f;
            mEventServerUpdateRefreshTime = 0.0f;

        }

        //Copy Constructor
        private SCCommunityEventManager(SCCommunityEventManager inObject)
        {
        }

        //Destructor
        ~SCCommunityEventManager()
        {
            // Finalizer run by the garbage collector; it clears the fields and then detaches this
            // object from the network interface.
            mCommunityEventInfo = null;

            mIsSyncingEventInfoToTheServer = false;

            mEventInfoRefreshTime = 0.0f;
            mEventStatusRefreshTime = 0.0f;
            mEventSyncRefreshTime = 0.0f;
            mEventUISinkCountRefreshDelta = 0.0f;

            // Removes this manager as a target in the network interface. The request methods pass
            // this object as the target, and that registration would otherwise outlive it.
            SCNetworkInterface.Instance().RemoveAllSectorsForTarget(this);
        }

        public static void DeleteInstance()
        {
            // Only drops the static reference. The next Instance() call builds a new manager with
            // empty event info and zero timestamps, and the old object stays alive until it is
            // collected.
            instance = null;
        }

        public static SCCommunityEventManager Instance()
        {
            // Lazy creation: the manager is built on first access, not at startup.
            if (instance == null)
                instance = new SCCommunityEventManager();

            return instance;
        }

        //Getter
        public SCCommunityEventInfo GetCommunityEventInfo() { return mCommunityEventInfo; }

        //Setter
        public void SetEventUISinkCountRefreshDelta(float inDelta) { mEventUISinkCountRefreshDelta = inDelta; }
        /// <summary>
        /// Raised by SyncEventInfoToServer when an update is posted, and lowered when the server
        /// answers an update with status 302 or the update request fails.
        /// </summary>
        public void SetSyncingEventInfoToTheServer(bool inVal) { mIsSyncingEventInfoToTheServer = inVal; }


        //Serialization
        public bool IsSyncingEventInfoToTheServer() { return mIsSyncingEventInfoToTheServer; }
        /// <summary>
        /// Marks the player as targeted. IsEventConfigActive then accepts any config that reports
        /// active, even one that is not enabled.
        /// </summary>
        public void SetAsTargetedUser()
        {
            if (mCommunityEventInfo != null)
            {
                mCommunityEventInfo.SetIsTargetedUser(true);
            }
        }
        /// <summary>
        /// Reads only comm_inf.is_trgt_usr from the segment-targeting JSON. A missing comm_inf or
        /// is_trgt_usr key leaves the current targeted flag unchanged, and a null input or missing
        /// info returns at once.
        /// </summary>
        public void LoadSegTargetInfoFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue == null)
                return;

            if (mCommunityEventInfo == null)
                return;

            if (inJsonValue.ContainsKey("comm_inf"))
            {
                // The comm_inf value is expected to be a nested dictionary, as the JSON parser
                // produces for objects.
                Dictionary<string, object> communityEventInfo = inJsonValue["comm_inf"] as Dictionary<string, object>;
                if (communityEventInfo.ContainsKey("is_trgt_usr"))
                {
                    // Convert.ToBoolean accepts a bool, a numeric value or the strings true/false,
                    // so the server may send any of these.
                    mCommunityEventInfo.SetIsTargetedUser(Convert.ToBoolean(communityEventInfo["is_trgt_usr"]));
                }
            }
        }

        /// <summary>
        /// Loads saved state written by SaveToJSONWriter, which stores the event info under the
        /// same ei key. Nothing happens when ei is absent.
        /// </summary>
        public void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue == null)
                return;

            if (mCommunityEventInfo == null)
                return;

            if (inJsonValue.ContainsKey("ei"))
            {
                mCommunityEventInfo.LoadFromJson(inJsonValue["ei"] as Dictionary<string, object>);

                // Extra player data is fetched after every successful load, so friend, leaderboard
                // and own entries picked up from the new JSON get their details filled in.
                FetchPlayerExtraInfos();
            }
        }

        /// <summary>
        /// Used by RequestDidComplete for info and status replies. The ei payload goes to the
        /// info's server loader instead of the saved-state loader, followed by the same extra-info
        /// fetch.
        /// </summary>
        public void LoadFromServerJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue == null)
                return;

            if (inJsonValue.ContainsKey("ei"))
            {
                mCommunityEventInfo.LoadFromServerJson(inJsonValue["ei"] as Dictionary<string, object>);

                FetchPlayerExtraInfos();
            }
        }

        /// <summary>
        /// Writes the event info into a new nested dictionary under ei. The info's Start, Save and
        /// End writer calls run in that order on the same dictionary.
        /// </summary>
        public void SaveToJSONWriter(Dictionary<string, object> inWriter)
        {
            if (mCommunityEventInfo == null)
                return;

            Dictionary<string, object> communityEventInfo = new Dictionary<string, object>();
            mCommunityEventInfo.StartSaveToJSONWriter(communityEventInfo);
            mCommunityEventInfo.SaveToJSONWriter(communityEventInfo);
            mCommunityEventInfo.EndSaveToJSONWriter(communityEventInfo);
            // Dictionary.Add throws if the writer already has an ei key, so this must run at most
            // once per writer.
            inWriter.Add("ei", communityEventInfo);

        }

        /// <summary>
        /// Called to start or refresh participation. If the player is in an event, it requests that
        /// event's info when the refresh interval allows. Otherwise it clears leftover event
        /// tutorials and requests info for the first config the player can join.
        /// </summary>
        public void CheckAndGenerateEvent()
        {
            if (IsParticipatingInCommunityEvent())
            {
                if (CanRequestEventInfo() == true)
                {
                    // Goes through CanRequestEventInfo, so repeated calls within one interval send
                    // nothing.
                    RequestEventInfo(mCommunityEventInfo.GetId());
                }
            }
            else
            {
                // Not participating, so any community event tutorial ids left from an earlier
                // event are removed before a new event is looked for.
                SCTutorialManager.Instance().GetTutorialHandler().RemoveAllCommunityEventTutorialIds();



                List<SCCommunityEventConfig> eventConfigs = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigs();

                if (eventConfigs != null)
                {
                    for (int i = 0; i < eventConfigs.Count; i++)
                    {
                        // A candidate must differ from the stored event id, be active, be eligible
                        // at the player's level and allow participation. Example: stored event 5
                        // is rewarded and can no longer be contributed to, so config 5 is skipped
                        // even if still active, and config 6 can be picked.
                        if (mCommunityEventInfo.GetId() != eventConfigs[i].GetEventId() &&
                                IsEventConfigActive(eventConfigs[i]) == true &&
                                IsEventConfigEligible(eventConfigs[i]) == true &&
                                eventConfigs[i].CanParticipate())
                        {
                            RequestEventInfo(eventConfigs[i].GetEventId());
                            // Only the first matching config is requested; the others wait for
                            // later calls.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only when an event id above zero is stored, the event is either not yet rewarded or
        /// still open for contributions, and a config with that id still exists.
        /// </summary>
        public bool IsParticipatingInCommunityEvent()
        {
            bool participatingInEvent = false;

            if (mCommunityEventInfo != null &&
                    mCommunityEventInfo.GetId() > 0)
            {
                // A rewarded event counts as ongoing while CanContribute holds. This matches
                // TerminateCommunityEvent, which keeps the truck while contributions are allowed.
                if (mCommunityEventInfo.HasRewarded() == false || mCommunityEventInfo.CanContribute())
                {
                    SCCommunityEventConfig storedConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(mCommunityEventInfo.GetId());

                    if (storedConfig != null)
                    {
                        participatingInEvent = true;
                    }
                }
            }

            return participatingInEvent;
        }

        /// <summary>
        /// True when any stored config is active but above the player's level, with the check
        /// stopping at the first such config. Unlike CheckAndGenerateEvent, it does not null-check
        /// the config list.
        /// </summary>
        public bool HasAnyActiveCommunityEventButNotEligible()
        {
            bool activeButNotEligible = false;
            List<SCCommunityEventConfig> eventConfigs = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigs();
            for (int i = 0; i < eventConfigs.Count; i++)
            {
                if (IsEventConfigActive(eventConfigs[i]) == true &&
                        IsEventConfigEligible(eventConfigs[i]) == false)
                {
                    activeButNotEligible = true;
                    break;
                }
            }

            return activeButNotEligible;
        }

        /// <summary>
        /// A config counts as active when IsActive holds and the config is either enabled or the
        /// player is a targeted user, so targeted users can see events that are not enabled for
        /// everyone.
        /// </summary>
        public bool IsEventConfigActive(SCCommunityEventConfig inEventConfig)
        {
            bool isActive = false;

            if (inEventConfig.IsEnabled() && inEventConfig.IsActive())
            {
                isActive = true;
            }
            else if (mCommunityEventInfo.IsTargetedUser() && inEventConfig.IsActive())
            {
                isActive = true;
            }

            return isActive;
        }

        /// <summary>
        /// Both the event's sink item unlock level and the config's own level must be at or below
        /// the user level. Example: user level 12, item unlock level 10, config level 15 gives not
        /// eligible; at level 15 it becomes eligible.
        /// </summary>
        public bool IsEventConfigEligible(SCCommunityEventConfig inEventConfig)
        {
            bool eligible = false;
            int sinkItemId = inEventConfig.GetSinkItemId();
            // The sink item id from the config is looked up as a game entity to read its unlock
            // level.
            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)sinkItemId);
            int userLevel = (int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
            int sinkItemUnlockLevel = gameEntity.GetUnlockLevel();

            if (userLevel >= sinkItemUnlockLevel && inEventConfig.GetLevel() <= userLevel)
            {
                eligible = true;
            }

            return eligible;
        }

        /// <summary>
        /// Asks each friend entry, each leaderboard entry and the player's own entry to fetch extra
        /// info. It only does so while viewing the player's own scene and before the event is
        /// rewarded.
        /// </summary>
        public void FetchPlayerExtraInfos()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if (mCommunityEventInfo != null)
                {
                    //Refresh Friend facebook infos
                    if (mCommunityEventInfo.HasRewarded() == false)
                    {
                        for (int i = 0; i < mCommunityEventInfo.GetFriendPlayerInfos().Count; ++i)
                        {
                            mCommunityEventInfo.GetFriendPlayerInfos()[i].FetchExtraInfos();
                        }

                        for (int i = 0; i < mCommunityEventInfo.GetLeaderboardPlayerInfos().Count; ++i)
                        {
                            mCommunityEventInfo.GetLeaderboardPlayerInfos()[i].FetchExtraInfos();
                        }

                        mCommunityEventInfo.GetPlayerInfo().FetchExtraInfos();
                    }
                }
            }
        }

        //Return whether event info is required by the player.
        public bool CanRequestEventInfo()
        {
            bool canRequestEventInfo = false;

            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                // Starts from the normal info refresh interval. A missing config or a non-positive
                // interval leaves the result false, so no request is made.
                float eventInfoRefreshInterval = SCGameVariablesConfigManager.Instance().GetCommunityEventInfoRefreshInterval();

                SCCommunityEventConfig config = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(mCommunityEventInfo.GetId());

                if (config != null && eventInfoRefreshInterval > 0.0f)
                {
                    CommunityEventDialog communityEventDialog = null;
                    communityEventDialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SCDialogManager.CommunityEventDialog);

                    // Refreshes are sped up while the event is completing, when the config is no
                    // longer active, or while the event dialog is open and visible.
                    if (mCommunityEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleting ||
                            config.IsActive() == false ||
                            (communityEventDialog != null && communityEventDialog.gameObject.activeSelf == true))
                    {
                        int frequentRefreshInterval = SCGameVariablesConfigManager.Instance().GetCommunityEventInfoFrequentRefreshInterval();
                        if (frequentRefreshInterval > 0)
                        {
                            eventInfoRefreshInterval = frequentRefreshInterval;
                        }
                        else
                        {
                            // Without a frequent interval configured, the normal interval is
                            // halved. Example: 600 becomes 300, so the next request is allowed 300
                            // seconds after the last.
                            eventInfoRefreshInterval /= 2;
                        }
                    }

                    //Need to handle timezones where time is yet to completed
                    float refreshDelta = (float)(SCGameTimeManager.Instance().GetCurrentTime() - mEventInfoRefreshTime);
                    // A delta at or below minus the interval also allows a request, which covers a
                    // current time that is now far behind the stored stamp. Example: interval 300
                    // and stored time 10000; a current time of 10300 or of 9700 both allow a
                    // request.
                    canRequestEventInfo = ((refreshDelta >= eventInfoRefreshInterval) || (refreshDelta <= -eventInfoRefreshInterval)) ? true : false;
                }
            }

            return canRequestEventInfo;
        }

        //Return whether event status is required by the player.
        public bool CanRequestEventStatus()
        {
            bool canRequestEventStatus = false;

            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                // Same rules as CanRequestEventInfo, but using the status refresh interval, the
                // frequent status interval and the status timestamp.
                float eventStatusRefreshInterval = SCGameVariablesConfigManager.Instance().GetCommunityEventStatusRefreshInterval();

                SCCommunityEventConfig config = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(mCommunityEventInfo.GetId());

                if (config != null && eventStatusRefreshInterval > 0.0f)
                {
                    CommunityEventDialog communityEventDialog = null;
                    communityEventDialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SCDialogManager.CommunityEventDialog);

                    if (mCommunityEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleting ||
                            config.IsActive() == false ||
                            (communityEventDialog != null && communityEventDialog.gameObject.activeSelf == true))
                    {
                        int frequentRefreshInterval = SCGameVariablesConfigManager.Instance().GetCommunityEventStatusFrequentRefreshInterval();
                        if (frequentRefreshInterval > 0)
                        {
                            eventStatusRefreshInterval = frequentRefreshInterval;
                        }
                        else
                        {
                            eventStatusRefreshInterval /= 2;
                        }
                    }

                    //Need to handle timezones where time is yet to completed
                    float refreshDelta = (float)(SCGameTimeManager.Instance().GetCurrentTime() - mEventStatusRefreshTime);
                    canRequestEventStatus = ((refreshDelta >= eventStatusRefreshInterval) || (refreshDelta <= -eventStatusRefreshInterval)) ? true : false;
                }
            }

            return canRequestEventStatus;
        }

        //Return whether event sync can be done, sync nonsignificant score info to the server.
        public bool CanSyncEventInfo()
        {
            bool canSyncEventInfo = false;
            // Unlike the info and status checks, this has no scene or config condition and no
            // faster interval; it only compares the sync timestamp with the sync check interval.
            float eventSyncRefreshInterval = SCGameVariablesConfigManager.Instance().GetCommunityEventSyncCheckInterval();

            if (eventSyncRefreshInterval > 0.0f)
            {
                float refreshDelta = (float)(SCGameTimeManager.Instance().GetCurrentTime() - mEventSyncRefreshTime);
                canSyncEventInfo = ((refreshDelta >= eventSyncRefreshInterval) || (refreshDelta <= -eventSyncRefreshInterval)) ? true : false;
            }

            return canSyncEventInfo;
        }

        //Request event info from the server
        public void RequestEventInfo(int inId)
        {
            //PostRequest
            string fbId = CFacebookHandler.SharedManager().GetUserID();
            string gcId = SCGameCenterManager.Instance.GameCenterID();
            // The restaurant name is Base64 encoded and then URL encoded before it goes into the
            // post parameters. The same encoding is used for every community event request.
            string restaurantName = SCUtilities.GetURLEncode(SCUtilities.Base64Encode(SCUserDetailsManager.Instance.GetRestaurantName()));

            Dictionary<string, object> postParameters = new Dictionary<string, object>();
            postParameters.Add("e_id", inId);
            postParameters.Add("fb_id", fbId);
            postParameters.Add("gp_id", gcId);
            postParameters.Add("r_nm_e", restaurantName);

            // Replies go to RequestDidComplete, which tells this request apart by its message
            // type; failures go to RequestEventInfoDidFail.
            SCNetworkInterface.Instance().PostRequest(postParameters, SC_MESSAGE_TYPE.SCM_COM_EVENT_INFO, this, RequestDidStart,
                    RequestDidComplete, RequestEventInfoDidFail, true);
            // The timestamp is set when the request is sent, not when the reply arrives, so the
            // interval check also blocks repeats while a request is outstanding.
            mEventInfoRefreshTime = SCGameTimeManager.Instance().GetCurrentTime();
        }

        //Request event status from the server
        public void RequestEventStatus(int inId)
        {
            //PostRequest
            string fbId = CFacebookHandler.SharedManager().GetUserID();
            string gcId = SCGameCenterManager.Instance.GameCenterID();
            string restaurantName = SCUtilities.GetURLEncode(SCUtilities.Base64Encode(SCUserDetailsManager.Instance.GetRestaurantName()));

            Dictionary<string, object> postParameters = new Dictionary<string, object>();
            postParameters.Add("e_id", inId);
            postParameters.Add("fb_id", fbId);
            postParameters.Add("gp_id", gcId);
            postParameters.Add("r_nm_e", restaurantName);

            SCNetworkInterface.Instance().PostRequest(postParameters, SC_MESSAGE_TYPE.SCM_COM_EVENT_STATUS, this, RequestDidStart,
                    RequestDidComplete, RequestEventStatusDidFail, true);
            // Set at send time, as with info requests, so CanRequestEventStatus throttles from
            // this point.
            mEventStatusRefreshTime = SCGameTimeManager.Instance().GetCurrentTime();
        }

        //Sync event info to the server
        public void SyncEventInfoToServer()
        {
            // A completed event is not synced. The timestamp below is still updated, so the next
            // sync check waits a full interval.
            if (mCommunityEventInfo.GetState() != (int)SCCommunityEventState.eSCCommunityEventStateCompleted)
            {
                //PostRequest
                string fbId = CFacebookHandler.SharedManager().GetUserID();
                string gcId = SCGameCenterManager.Instance.GameCenterID();
                string restaurantName = SCUtilities.GetURLEncode(SCUtilities.Base64Encode(SCUserDetailsManager.Instance.GetRestaurantName()));
                // The player-hacker flag from the user state manager is sent under the is_master
                // key along with the other update fields.
                bool isHacker = SCUserStateManager.Instance.IsPlayerHacker();

                Dictionary<string, object> postParameters = new Dictionary<string, object>();
                postParameters.Add("e_id", mCommunityEventInfo.GetId());
                postParameters.Add("s_c", mCommunityEventInfo.GetPlayerInfo().GetSinkCount());
                postParameters.Add("fb_id", fbId);
                postParameters.Add("gp_id", gcId);
                postParameters.Add("r_nm_e", restaurantName);
                postParameters.Add("s_l", mCommunityEventInfo.GetPlayerInfo().GetLevel());
                postParameters.Add("l", (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
                postParameters.Add("is_e_g_e", mCommunityEventInfo.IsPlayerEligibleForGlobalEvent());
                postParameters.Add("is_master", isHacker);

                SCNetworkInterface.Instance().PostRequest(postParameters, SC_MESSAGE_TYPE.SCM_COM_EVENT_UPDATE, this, RequestDidStart,
                        RequestDidComplete, RequestUpdateEventInfoDidFail, true);

                // The syncing flag goes up only when an update is actually posted.
                SetSyncingEventInfoToTheServer(true);
            }

            // Updated on every call, whether or not a request was sent, so CanSyncEventInfo
            // measures from the last attempt.
            mEventSyncRefreshTime = SCGameTimeManager.Instance().GetCurrentTime();
        }

        //Once request has started to server
        public void RequestDidStart(System.Object inObject)
        {
        }

        //Once request to server has completed
        public void RequestDidComplete(System.Object inObject)
        {
            // Shared reply handler for info, status and update requests. It reads message_type and
            // message_data.status, acts on status 301 per message type, and on status 302 only
            // lowers the syncing flag for update replies.
            Dictionary<string, object> returnValue = inObject as Dictionary<string, object>;

            if (returnValue.ContainsKey("message_type"))
            {
                int messageType = Convert.ToInt32(returnValue["message_type"]);

                Dictionary<string, object> messageData = returnValue["message_data"] as Dictionary<string, object>;

                if (messageData.ContainsKey("status"))
                {
                    int status = Convert.ToInt32(messageData["status"]);

                    // Status 301 carries data to apply; any status other than 301 and 302 is
                    // ignored.
                    if (status == 301)
                    {
                        switch (messageType)
                        {
                            case (int)SC_MESSAGE_TYPE.SCM_COM_EVENT_INFO:
                                {

                                    // Replies that arrive while another player's scene is shown
                                    // are dropped, so a visited scene never overwrites the
                                    // player's own event.
                                    if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                                    {
                                        if (messageData.ContainsKey("ei"))
                                        {
                                            Dictionary<string, object> inEventInfoDictionary = messageData["ei"] as Dictionary<string, object>;

                                            int inEventId = 0;
                                            int inEventState = 0;

                                            if (inEventInfoDictionary.ContainsKey("id"))
                                                inEventId = Convert.ToInt32(inEventInfoDictionary["id"]);

                                            if (inEventInfoDictionary.ContainsKey("s"))
                                                inEventState = Convert.ToInt32(inEventInfoDictionary["s"]);

                                            // If the reply is for a different event, a completing
                                            // or completed one is ignored outright. Otherwise the
                                            // old event's scheduled selectors and tutorial ids are
                                            // cleared and the info is reset before the new data
                                            // loads.
                                            if (mCommunityEventInfo.GetId() != inEventId)
                                            {
                                                if (inEventState == (int)SCCommunityEventState.eSCCommunityEventStateCompleting ||
                                                        inEventState == (int)SCCommunityEventState.eSCCommunityEventStateCompleted)
                                                {
                                                    // Returning here skips loading, dialog refresh,
                                                    // tutorials and reward checks for a finished event
                                                    // the player is not tracking.
                                                    return;
                                                }

                                                // Selectors scheduled on this manager belong to the
                                                // previous event and are cancelled before the reset.
                                                CTimeManager.Instance().RemoveAllSelectorsForObject(this);
                                                SCTutorialManager.Instance().GetTutorialHandler().RemoveAllCommunityEventTutorialIds();
                                                mCommunityEventInfo.Reset();
                                            }

                                        }

                                        // The reply is loaded after any reset, so the new event's
                                        // data is never merged into stale fields.
                                        LoadFromServerJson(messageData);

                                        SCUserInterfaceScene scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();

                                        if (scene != null)
                                        {
                                            CommunityEventDialog communityEventDialog = null;
                                            communityEventDialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SCDialogManager.CommunityEventDialog);

                                            if (communityEventDialog != null && communityEventDialog.gameObject.activeSelf == true)
                                            {
                                                communityEventDialog.EventInfoDidUpdate(mCommunityEventInfo);
                                            }
                                        }

                                        // The truck tutorial is shown the first time contributions
                                        // are possible, until that tutorial step is marked
                                        // completed.
                                        if (mCommunityEventInfo.CanContribute() && SCTutorialManager.Instance().IsTutorialStepCompleted(COMMUNITY_TRUCK_TUTORIAL_STEP_ID) == false)
                                        {
                                            ShowCommunityTruckWithTutorial();
                                        }

                                        // Passing a null selector means CheckAndRewardPlayer can
                                        // end or finish the event but will not open the reward
                                        // collection dialog.
                                        if (mCommunityEventInfo.CanContribute() == false && mCommunityEventInfo.HasRewarded() == true)
                                        {
                                            CheckAndRewardPlayer(null);
                                        }

                                        // Each info reply also checks whether a new day has
                                        // started, so the truck button can be shown again.
                                        CheckForFreshDayToShowCommunityTruckIcon();
                                    }

                                }
                                break;

                            case (int)SC_MESSAGE_TYPE.SCM_COM_EVENT_STATUS:
                                {

                                    if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                                    {
                                        // Status replies use the same loader as info replies but
                                        // skip the event-change reset and the truck tutorial.
                                        LoadFromServerJson(messageData);

                                        SCUserInterfaceScene scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();

                                        if (scene != null)
                                        {
                                            CommunityEventDialog communityEventDialog = null;
                                            communityEventDialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SCDialogManager.CommunityEventDialog);

                                            if (communityEventDialog != null && communityEventDialog.gameObject.activeSelf == true)
                                            {
                                                communityEventDialog.EventStatusDidUpdate(mCommunityEventInfo);
                                            }
                                        }

                                        if (mCommunityEventInfo.CanContribute() == false && mCommunityEventInfo.HasRewarded() == true)
                                        {
                                            CheckAndRewardPlayer(null);
                                        }

                                        CheckForFreshDayToShowCommunityTruckIcon();
                                    }

                                }
                                break;

                            case (int)SC_MESSAGE_TYPE.SCM_COM_EVENT_UPDATE:
                                {
                                    if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                                    {
                                        if (messageData.ContainsKey("ei"))
                                        {
                                            Dictionary<string, object> inEventInfoDictionary = messageData["ei"] as Dictionary<string, object>;

                                            if (inEventInfoDictionary.ContainsKey("pi"))
                                            {
                                                Dictionary<string, object> outPlayerInfoDictionary = inEventInfoDictionary["pi"] as Dictionary<string, object>;

                                                if (outPlayerInfoDictionary.ContainsKey("s_c"))
                                                {
                                                    int serverSinkCount = Convert.ToInt32(outPlayerInfoDictionary["s_c"]);

                                                    // The pending-sync flag is cleared once the server's
                                                    // sink count matches the local one, or once the
                                                    // event is completing or completed, when further
                                                    // syncs no longer matter. A mismatch keeps the flag
                                                    // set, so Update posts again on the next sync
                                                    // interval.
                                                    if (mCommunityEventInfo.GetPlayerInfo().GetSinkCount() == serverSinkCount || mCommunityEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleting || mCommunityEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleted)
                                                    {
                                                        mCommunityEventInfo.SetNeedsToSyncServer(false);
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    else if (status == 302)
                    {
                        // For status 302 only update replies change state; info and status replies
                        // are ignored.
                        switch (messageType)
                        {
                            case (int)SC_MESSAGE_TYPE.SCM_COM_EVENT_INFO:
                                break;

                            case (int)SC_MESSAGE_TYPE.SCM_COM_EVENT_STATUS:
                                break;

                            case (int)SC_MESSAGE_TYPE.SCM_COM_EVENT_UPDATE:
                                {
                                    // Lowers the syncing flag that SyncEventInfoToServer raised.
                                    SetSyncingEventInfoToTheServer(false);
                                }

                                break;

                            default:
                                break;
                        }
                    }
                }
            }
        }

        //When info request failed
        public void RequestEventInfoDidFail(System.Object inObject)
        {
            // Moving the stamp back by half the normal interval makes the retry come sooner.
            // Example: interval 600, sent at 1000, failure sets 700, so the next request is
            // allowed at 1300 instead of 1600.
            mEventInfoRefreshTime -= (SCGameVariablesConfigManager.Instance().GetCommunityEventInfoRefreshInterval() / 2);
        }

        //When status request failed
        public void RequestEventStatusDidFail(System.Object inObject)
        {
            // Same half-interval pull-back as for info failures, using the status interval.
            mEventStatusRefreshTime -= (SCGameVariablesConfigManager.Instance().GetCommunityEventStatusRefreshInterval() / 2);
        }

        //When update request failed
        public void RequestUpdateEventInfoDidFail(System.Object inObject)
        {
            SetSyncingEventInfoToTheServer(false);
            // Lowers the syncing flag and pulls the sync stamp back by half the sync check
            // interval, so the update is retried sooner.
            mEventSyncRefreshTime -= (SCGameVariablesConfigManager.Instance().GetCommunityEventSyncCheckInterval() / 2);
        }

        //Creating a community truck
        public void CreateACommunityTruckInTerrain()
        {
            // The path region, path index and truck entity id are fixed. Entity id 10180 is the
            // same one that ReturnCommunityTruck and IsCommunityTruckMoving look up.
            uint pathRegion = 30;//StarChef_CommunityTruck_1
            uint pathID = 0;
            uint truckId = 10180;

            // A new truck is spawned only when no object with the truck entity id exists;
            // otherwise the existing truck is handled in the else branch.
            List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(truckId);
            //Check if a truck is existing of if it's moving
            if (gameObjects.Count == 0)
            {
                SCTrafficRegion trafficRegion = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(pathRegion);

                if (trafficRegion != null)
                {
                    if (trafficRegion.mRegionPaths.Count > 0)
                    {
                        List<CPoint> pathToTravel = trafficRegion.mRegionPaths[(int)pathID];
                        bool parkTruck = false;
                        List<CPoint> remainingPath = SCTrafficManager.Instance.GetActualPathToTravel(pathToTravel);
                        CPoint intialPoint = remainingPath[0];

                        double startTime = mCommunityEventInfo.GetStartTime();
                        double currentTime = SCGameTimeManager.Instance().GetCurrentTime();

                        // More than 60 time units after the event start, all but the last two
                        // points of the path are dropped, so the truck appears near its
                        // destination. Example: a five-point path loses its first three points.
                        if (currentTime - startTime > 60)
                        {
                            while (remainingPath.Count - 2 > 0)
                            {
                                remainingPath.RemoveAt(0);
                            }

                            intialPoint = remainingPath[0];
                        }

                        SCUtilityItem vehicleData = (SCUtilityItem)SCGameEntityManager.Instance.GetGameEntity(truckId);

                        if (vehicleData != null)
                        {
                            // The truck is created at the first remaining path point with state
                            // zero, then given its terrain group, path index and path.
                            SCVehicle truckVehicle = (SCVehicle)SCGameObjectManager.Instance.GetNewTiledGameObject(intialPoint, vehicleData.GetEntityType(), vehicleData.GetEntityID(), 0, SCGameObjectStates.eSCGameObjectStateZero, false);

                            if (truckVehicle != null)
                            {
                                truckVehicle.SetTerrainGroupID(vehicleData.GetEntryRegion());
                                truckVehicle.SetIndexOfSubItem((int)pathID);
                                truckVehicle.SetPath(remainingPath);

                                if (parkTruck == true)
                                {
                                    truckVehicle.SetParkOn();
                                    truckVehicle.SetFollowPathOff();
                                }
                                else
                                {
                                    SCUserSceneTag sceneState = SCUserSceneManager.Instance().GetCurrentUserScene();

                                    // The truck only starts following its path in the player's own
                                    // scene.
                                    if (sceneState == SCUserSceneTag.eSCUserSceneSelf)
                                        truckVehicle.SetFollowPathOn();
                                }

                                truckVehicle.Release();
                            }
                        }
                    }
                }
            }
            else
            {
                // An existing truck that is not following its path is set to park, again only in
                // the player's own scene.
                SCVehicle truck = gameObjects[0] as SCVehicle;

                if (truck != null)
                {
                    if (truck.IsFollowPathOn() == false)
                    {
                        SCUserSceneTag sceneState = SCUserSceneManager.Instance().GetCurrentUserScene();

                        if (sceneState == SCUserSceneTag.eSCUserSceneSelf)
                            truck.SetParkOn();
                    }
                }
            }
        }

        //Callback from Community Truck
        public void CommunityTruckInShopPosition(System.Int32 inEntityId)
        {
            // Callback from the truck when it reaches the shop point. It opens the shop and sets
            // an int.MaxValue park duration, so the truck stays until ReturnCommunityTruck
            // shortens it.
            List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)inEntityId);
            if (gameObjects.Count > 0)
            {
                SCVehicle truck = (SCVehicle)gameObjects[0];
                if (truck != null)
                {
                    truck.OpenShop();
                    truck.SetParkDuration(int.MaxValue);
                }


                // The tutorial handler is told the truck has arrived whenever an object with this
                // id exists, even if the cast gave no vehicle.
                SCTutorialManager.Instance().GetTutorialHandler().CommunityTruckReachedDestinationCallback();
            }
        }

        //Callback from community truck
        public void CommunityTruckInDeliverPosition(System.Int32 inEntityId)
        {
            List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)inEntityId);
            if (gameObjects.Count > 0)
            {
                SCVehicle truck = (SCVehicle)gameObjects[0];
                if (truck != null)
                {
                    // At the delivery point parking is turned off.
                    truck.SetParkOff();
                }
            }
        }

        //Make community truck to leave the scene
        public void ReturnCommunityTruck()
        {
            List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10180);
            if (gameObjects.Count > 0)
            {
                SCVehicle truck = (SCVehicle)gameObjects[0];
                if (truck != null)
                {
                    // A zero park duration ends the stay set in CommunityTruckInShopPosition.
                    truck.SetParkDuration(0);
                }
            }
        }

        //Is truck in moving state?
        public bool IsCommunityTruckMoving()
        {
            // Reports moving only when the first object with the truck id is a vehicle with path
            // following on; no truck means not moving.
            bool isMoving = false;
            List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10180);
            if (gameObjects.Count > 0)
            {
                SCVehicle truck = gameObjects[0] as SCVehicle;

                if (truck != null)
                {
                    if (truck.IsFollowPathOn() == true)
                    {
                        isMoving = true;
                    }
                }
            }

            return isMoving;
        }

        //Rewardinfo check and give info to server
        public void CheckAndRewardPlayer(CSelectorWithParam inSel = null)
        {
            // Ends an event that has reached the completed state. Nothing happens unless the game
            // scene exists, the own scene is shown, loading is done and none of the reward,
            // milestone or tutorial panel dialogs listed below are open.
            if (SCUserInterfaceManager.Instance().GetGameScene() != null)
            {
                if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                {
                    if (mCommunityEventInfo != null)
                    {
                        // All of these conditions must hold, so the check can be called repeatedly
                        // and does nothing until the event is completed and the screen is free.
                        if (mCommunityEventInfo.GetId() > 0 && mCommunityEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleted && SCDialogManager.Instance.DoesDialogExists(SCDialogManager.CommunityEventRewardOutOfShiftDialog) == false && SCDialogManager.Instance.DoesDialogExists(SCDialogManager.CommunityEventRedeemAndMilestoneDialog) == false && SCDialogManager.Instance.DoesDialogExists(SCDialogManager.CommunityEventMilestoneDialog) == false && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted() == true && SCDialogManager.Instance.DoesDialogExists(SCDialogManager.CommunityEventTutorialLeftPanelDialog) == false)
                        {
                            if (mCommunityEventInfo.HasRewarded() == false)
                            {
                                SCCommunityEventConfig config = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(mCommunityEventInfo.GetId());

                                if (config != null)
                                {
                                    if (mCommunityEventInfo.IsPlayerEligibleForGlobalEvent())
                                    {
                                        // Meeting the config's sink item count is the success
                                        // test. Example: count 500 with 480 sunk shows the failure
                                        // dialog and ends the event.
                                        if (mCommunityEventInfo.GetSinkCount() >= config.GetSinkItemCount())
                                        {
                                            // Once the success reward has been claimed, the
                                            // leaderboard reward for the player's level and rank
                                            // decides between the top contributor dialog and
                                            // ending the event.
                                            if (mCommunityEventInfo.HasClaimedSuccessfulReward())
                                            {
                                                //Check for topContributor reward
                                                SCCommunityEventRewardConfig topContributorRewardConfig = config.GetLeaderboardRewardConfigForLevel(mCommunityEventInfo.GetPlayerInfo().GetLevel(), mCommunityEventInfo.GetPlayerInfo().GetRank());
                                                if (topContributorRewardConfig != null)
                                                {
                                                    //Show Top Contributor Dialog
                                                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCommunityEventTopContributorDialog();
                                                }
                                                else
                                                {
                                                    //Do Event termination Clean ups
                                                    TerminateCommunityEvent();
                                                }
                                            }
                                            else
                                            {
                                                // Without a selector the unclaimed-reward case does
                                                // nothing, so callers that pass null never open the
                                                // collection dialog.
                                                if (inSel != null)
                                                {
                                                    //Show Reward collection Dialog
                                                    SCCommunityEventRewardConfig rewardConfig = config.GetRewardConfigForLevel(mCommunityEventInfo.GetPlayerInfo().GetLevel());
                                                    if (rewardConfig != null)
                                                    {
                                                        List<KeyValuePair<int, int>> rewardPair = new List<KeyValuePair<int, int>>();
                                                        rewardPair.Add(new KeyValuePair<int, int>(rewardConfig.GetRewardItemId(), rewardConfig.GetRewardItemCount()));
                                                        // The dialog is shown with the reward item and count
                                                        // for the player's level, then fetched back by its
                                                        // id so the caller's selector runs when collection
                                                        // finishes.
                                                        SceneHandler.Instance().ShowEntityCollectionDialog(rewardPair, COMMUNITY_EVENT_REWARD_COLLECTION_DIALOG_ID, SCDefaults.SC_DIALOG_COLLECTIBLE_COLLECTED_ZORDER);
                                                        EntityCollectionDialog scene = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(COMMUNITY_EVENT_REWARD_COLLECTION_DIALOG_ID);
                                                        if (scene != null)
                                                        {
                                                            scene.SetCollectionDidFinishSelector(inSel);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        //Do Event termination Clean ups
                                                        TerminateCommunityEvent();
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The failure text is built by inserting the localized
                                            // event item name into the CMNTY_FAIL_DESC1 format.
                                            string rewardItemNameKey = config.GetTextKey("CMNTY_EVNT_ABR_NAME");
                                            string rewardItemName = CLocalizationManager.Instance().GetLocalizedStringForKey(rewardItemNameKey, string.Empty);
                                            string failedLevelDescription = CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_FAIL_DESC1", string.Empty);
                                            failedLevelDescription = CUtilities.CStringWithFormat(failedLevelDescription, rewardItemName);
                                            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCommunityEventFailureDialog(CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_FAIL_HD", string.Empty), failedLevelDescription);

                                            //Do Event termination Clean ups
                                            TerminateCommunityEvent();
                                        }
                                    }
                                    else
                                    {
                                        // A player not eligible for the global event gets the
                                        // eligibility failure dialog, and the event is ended.
                                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCommunityEventFailureDialog(CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_ELGBL_FAIL_HD", string.Empty), CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_ELGBL_FAIL_DESC1", string.Empty));

                                        // Zero sunk items means the player never took part, which
                                        // is reported as not attempted before the custom dimension
                                        // is set.
                                        if (mCommunityEventInfo.GetPlayerInfo().GetSinkCount() == 0)
                                        {
                                            SCEventManager.Instance.SendCommunityEventNotAttempted(mCommunityEventInfo.GetId());
                                        }

                                        SCEventManager.Instance.SetCommunityEventPersonalGoalNotCompletedCustomDimension();
                                        //Do Event termination Clean ups
                                        TerminateCommunityEvent();
                                    }
                                }
                            }
                            else
                            {
                                // An event already rewarded is only ended again once contributions
                                // are no longer possible.
                                if (mCommunityEventInfo.CanContribute() == false)
                                {
                                    TerminateCommunityEvent();
                                }
                            }
                        }
                    }
                }
            }
        }

        public void CheckForFreshDayToShowCommunityTruckIcon()
        {
            // Runs only for an unrewarded event whose icon show time has been set before, that is,
            // a value above zero.
            if (mCommunityEventInfo.HasRewarded() == false && mCommunityEventInfo.GetId() > 0 && mCommunityEventInfo.GetUISceneIconShowTime() > 0)
            {
                double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                bool isSameDayAsLastUIShowDay = SCUtilities.IsSameDay(currentTime, mCommunityEventInfo.GetUISceneIconShowTime());

                if (!isSameDayAsLastUIShowDay)
                {
                    SCUserDetailsManager.Instance.SetShouldShowCommunityTruckBtn(true);
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowCommunityEventTruckButton();
                    // The show time is stamped after showing the button, so the button is shown
                    // again at most once per day.
                    mCommunityEventInfo.SetUISceneIconShowTime(currentTime);
                }
            }
        }

        public void TerminateCommunityEvent()
        {
            // The rewarded flag is set first. IsParticipatingInCommunityEvent, Update and
            // FetchPlayerExtraInfos check it, so they treat the event as finished unless
            // contributions are still allowed.
            mCommunityEventInfo.SetRewarded(true);

            // The truck is sent away and the tutorials cleared when either the config disallows
            // contributions after completion or the event no longer accepts them.
            if (SCGameVariablesConfigManager.Instance().CanContributeAfterCommunityEventCompletion() == false || mCommunityEventInfo.CanContribute() == false)
            {
                //Return community Truck
                ReturnCommunityTruck();
                SCTutorialManager.Instance().GetTutorialHandler().RemoveAllCommunityEventTutorialIds();
                SCUserInterfaceManager.Instance().GetGameScene().CheckToCreateCommunityTruck();
            }
            // User state is saved at the end so the rewarded flag is kept.
            SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
        }

        /// <summary>
        /// Per-frame driver for an unrewarded event with an id above zero. It sends server requests
        /// at most every 2 seconds of game time, then moves the UI sink counter toward the real
        /// sink count.
        /// </summary>
        public void Update(double inVal)
        {
            if (mCommunityEventInfo != null)
            {
                if (mCommunityEventInfo.GetId() > 0 && mCommunityEventInfo.HasRewarded() == false)
                {
                    float yieldTime = (float)inVal;

                    if (mCommunityEventInfo.GetState() != (int)SCCommunityEventState.eSCCommunityEventStateCompleted)
                    {
                        // This 2-second gate only limits how often the interval checks run; the
                        // checks themselves decide whether anything is sent.
                        double serverRefreshDelta = SCGameTimeManager.Instance().GetCurrentTime() - mEventServerUpdateRefreshTime;
                        //Perform server refreshes based in refresh interval
                        if (serverRefreshDelta >= 2.0 || serverRefreshDelta <= -2.0)
                        {
                            // Refresh event info and event status
                            // also sync event info to server

                            // See if event info is required and do it if so
                            if (CanRequestEventInfo() == true)
                            {
                                // An info request takes priority; a status request is only
                                // considered in a pass that sends no info request.
                                RequestEventInfo(mCommunityEventInfo.GetId());
                            }
                            else if (CanRequestEventStatus() == true)
                            {
                                RequestEventStatus(mCommunityEventInfo.GetId());
                            }

                            // Local sink changes are posted only when the info reports a pending
                            // sync and the sync interval has passed.
                            if (mCommunityEventInfo.NeedsToSyncServer() == true &&
                               CanSyncEventInfo() == true)
                            {
                                SyncEventInfoToServer();
                            }

                            // Stamped after the checks, whether or not any request was sent.
                            mEventServerUpdateRefreshTime = SCGameTimeManager.Instance().GetCurrentTime();
                        }
                    }

                    //Sink Count animation update in ui
                    if (mEventUISinkCountRefreshDelta >= 0.0f)
                    {
                        // The countdown goes down by the elapsed time only while it is not
                        // negative, so once it drops below zero it stays there until a step
                        // reloads it.
                        mEventUISinkCountRefreshDelta -= yieldTime;
                    }

                    // The displayed count only moves up one step per expired countdown; a
                    // displayed count above the real one is snapped down below.
                    if (mCommunityEventInfo.GetUISinkCount() < mCommunityEventInfo.GetSinkCount())
                    {
                        if (mEventUISinkCountRefreshDelta <= 0.0f)
                        {
                            CommunityEventDialog communityEventDialog = null;
                            communityEventDialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SCDialogManager.CommunityEventDialog);
                            int deltaCount = 1;

                            if (communityEventDialog != null)
                            {
                                if (communityEventDialog.GetSelectedTab() == communityEventDialog.m_TopPanel.m_GlobalTab)
                                {
                                    // On the global tab, a large gap is closed at once. Example:
                                    // real 1000, shown 100, max difference 50 sets the shown count
                                    // to 950, and the rest is animated.
                                    int diff = mCommunityEventInfo.GetSinkCount() - mCommunityEventInfo.GetUISinkCount();

                                    if (diff > SCGameVariablesConfigManager.Instance().GetCommunityEventCounterMaxDifference())
                                    {
                                        mCommunityEventInfo.SetUISinkCount(mCommunityEventInfo.GetSinkCount() - SCGameVariablesConfigManager.Instance().GetCommunityEventCounterMaxDifference());
                                    }

                                    if (SCGameVariablesConfigManager.Instance().GetCommunityEventCounterAnimationDuration() > 0)
                                    {
                                        // Steps come at one per animation duration unit. Example:
                                        // a duration of 20 gives a countdown of 0.05 between
                                        // steps.
                                        mEventUISinkCountRefreshDelta = 1.0f / SCGameVariablesConfigManager.Instance().GetCommunityEventCounterAnimationDuration();

                                        if (mCommunityEventInfo.GetUISinkCountDelta() > 0)
                                        {
                                            // The step size is capped so the shown count never
                                            // passes the real one. Example: delta 10, shown 995,
                                            // real 1000 gives a step of 5, reaching 1000.
                                            if ((mCommunityEventInfo.GetUISinkCount() + mCommunityEventInfo.GetUISinkCountDelta()) <= mCommunityEventInfo.GetSinkCount())
                                            {
                                                deltaCount = mCommunityEventInfo.GetUISinkCountDelta();
                                            }
                                            else
                                            {
                                                deltaCount = mCommunityEventInfo.GetSinkCount() - mCommunityEventInfo.GetUISinkCount();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without an animation duration, steps come every 0.05
                                        // with a step size of 1.
                                        mEventUISinkCountRefreshDelta = 50.0f / 1000.0f;
                                    }
                                }
                                else
                                {
                                    // With the dialog on another tab, the counter steps by 1 every
                                    // 30.
                                    mEventUISinkCountRefreshDelta = 30;
                                }
                            }
                            else
                            {
                                // With no event dialog, the counter steps by 1 every 600.
                                mEventUISinkCountRefreshDelta = 10 * 60;
                            }

                            if (deltaCount > 0)
                            {
                                mCommunityEventInfo.SetUISinkCount(mCommunityEventInfo.GetUISinkCount() + deltaCount);
                            }
                        }
                    }
                    else if (mCommunityEventInfo.GetUISinkCount() > mCommunityEventInfo.GetSinkCount())
                    {
                        // Snaps the shown count down when the real count has dropped below it.
                        mCommunityEventInfo.SetUISinkCount(mCommunityEventInfo.GetSinkCount());
                    }
                }
            }
        }

        /// <summary>
        /// Schedules local notifications for 50%, 25% and one hour of event time remaining, each
        /// only when that point is still in the future.
        /// </summary>
        public void AddCommunityEventLocalNotification()
        {
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            SCCommunityEventConfig config = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(mCommunityEventInfo.GetId());
            double startTime = config.GetStartTime();
            double endTime = config.GetEndTime();

            // Example: a 48-hour event with 10 hours gone has 38 hours left, so the 50% notice
            // comes in 14 hours, the 25% notice in 26 hours and the one-hour notice in 37 hours.
            double totalTime = endTime - startTime;
            double timeElapsed = currentTime - startTime;
            double timeRemaining = totalTime - timeElapsed;

            double fiftyPercentReamianingTime = totalTime / 2;
            double twentyFivePercentReamianingTime = totalTime / 4;
            double oneHourInSeconds = 60 * 60;   //3600 seconds

            string convertedTimeString = string.Empty;

            //for 50% time remianing
            if (timeRemaining > fiftyPercentReamianingTime)
            {
                convertedTimeString = SCUtilities.GetShortStringForTime(fiftyPercentReamianingTime, false);
                double timeToScheduleNotification = timeRemaining - fiftyPercentReamianingTime;
                string notificationDescriptionKey = "LOC_NOTI_COMM_EVT_50_REM_TIM";
                string notificationDescription = CLocalizationManager.Instance().GetLocalizedStringForKey(notificationDescriptionKey, string.Empty);
                // A notification is scheduled only when the lookup returns text different from the
                // key itself, so keys without localized text schedule nothing.
                if (notificationDescription != notificationDescriptionKey)
                {
                    SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(notificationDescription, convertedTimeString), timeToScheduleNotification, 0);
                }
            }

            //for 25% time remianing
            if (timeRemaining > twentyFivePercentReamianingTime)
            {
                convertedTimeString = SCUtilities.GetShortStringForTime(twentyFivePercentReamianingTime, false);
                double timeToScheduleNotification = timeRemaining - twentyFivePercentReamianingTime;
                string notificationDescriptionKey = "LOC_NOTI_COMM_EVT_25_REM_TIM";
                string notificationDescription = CLocalizationManager.Instance().GetLocalizedStringForKey(notificationDescriptionKey, string.Empty);
                if (notificationDescription != notificationDescriptionKey)
                {
                    SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(notificationDescription, convertedTimeString), timeToScheduleNotification, 0);
                }
            }

            //for 1 Hour time remianing
            if (timeRemaining > oneHourInSeconds)
            {
                convertedTimeString = SCUtilities.GetShortStringForTime(oneHourInSeconds, false);
                double timeToScheduleNotification = timeRemaining - oneHourInSeconds;
                string notificationDescriptionKey = "LOC_NOTI_COMM_EVT_1HR_REM_TIM";
                string notificationDescription = CLocalizationManager.Instance().GetLocalizedStringForKey(notificationDescriptionKey, string.Empty);
                if (notificationDescription != notificationDescriptionKey)
                {
                    SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(notificationDescription, convertedTimeString), timeToScheduleNotification, 0);
                }
            }
        }

        //Social Callbacks-------------

        //Game center callback
        public void GameCenterAuthenticationDidChanged(System.Object inObject)
        {
            // Copies the current Game Center id into the player's event entry after authentication
            // changes, so later data for this player carries it.
            mCommunityEventInfo.GetPlayerInfo().SetGCID(SCGameCenterManager.Instance.GameCenterID());
        }

        //FB callback
        public void FacebookLoginDidComplete(System.Object inObject)
        {
            // Copies the Facebook user id into the player's event entry after login.
            mCommunityEventInfo.GetPlayerInfo().SetFBID(CFacebookHandler.SharedManager().GetUserID());
        }

        //---------------------------------------
        //Community Event Tutorial Helpers ******
        public void ShowCommunityTruckWithTutorial()
        {
            // Creates the truck or board in the game scene and then starts the truck tutorial
            // step.
            SCUserInterfaceManager.Instance().GetGameScene().CreateCommunityTruckOrBoard();
            SCTutorialManager.Instance().ShowTutorialStep(COMMUNITY_TRUCK_TUTORIAL_STEP_ID);
        }

        public void CheckAndShowRewardCollectionTutorial()
        {
            // The reward tutorial starts only when a reward can be claimed, the event dialog is
            // closed and no tutorial is running.
            if (mCommunityEventInfo.CanClaimReward() == true && SCDialogManager.Instance.DoesDialogExists(SCDialogManager.CommunityEventDialog) == false && SCTutorialManager.Instance().GetIsTutorialActive() == false)
            {
                SCTutorialManager.Instance().ShowTutorialStep(REWARD_COLLECTION_TUTORIAL_STEP_ID);
            }
        }

        public KeyValuePair<uint, int> GetCommunityEventRecipeID()
        {
            // Returns (0, 0) unless the player is participating and the event's config asks for
            // more than zero sink items; otherwise it returns the sink item id and required count.
            KeyValuePair<uint, int> pair = new KeyValuePair<uint, int>(0, 0);

            if (IsParticipatingInCommunityEvent())
            {
                SCCommunityEventConfig config = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(mCommunityEventInfo.GetId());
                if (config != null && config.GetSinkItemCount() > 0)
                {
                    pair = new KeyValuePair<uint, int>((uint)config.GetSinkItemId(), config.GetSinkItemCount());
                }
            }

            return pair;
        }
    }
}

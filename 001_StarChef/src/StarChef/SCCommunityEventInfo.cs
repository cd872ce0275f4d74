/*
 * Holds one community event's state for the local player: flags, counters and timing, per-goal
 * reward claims, and player entries for self, friends and the leaderboard. It is filled from local
 * save data by LoadFromJson, merged with server responses by LoadFromServerJson, and written back
 * by SaveToJSONWriter, which uses the same short keys. Its predicates (eligibility, goal
 * completion, contribution and claim checks) read the current values and the event config fetched
 * by GetId on each call. The icon loaders use graphics from that config when the config has any,
 * and otherwise fall back to a game entity's icon or hide the element. UpdateRanks re-sorts and
 * re-ranks the shared player entries after local and server sink counts diverge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class SCCommunityEventInfo
    {
        /// <summary>
        /// Set once the event reward has been handed out; blocks both claim checks once true.
        /// </summary>
        private bool mHasRewarded = false;
        /// <summary>
        /// Tracked separately from mHasRewarded so the success reward has its own claim state in
        /// CanClaimSuccessfulReward.
        /// </summary>
        private bool mHasClaimedSuccessfulReward = false;
        /// <summary>
        /// Raised by LoadFromServerJson when the server's count for the player disagrees with the
        /// local one outside states 2 and 3.
        /// </summary>
        private bool mNeedsToSyncServer = false;
        private bool mIsTargetedUser = false;
        private int mId = 0;
        /// <summary>
        /// Displayed counter that moves toward mSinkCount in steps of mUISinkCountDelta.
        /// </summary>
        private int mUISinkCount = 0;
        /// <summary>
        /// Step size for moving mUISinkCount toward mSinkCount, recomputed by
        /// UpdateUISinkCountDelta.
        /// </summary>
        private int mUISinkCountDelta = 0;
        /// <summary>
        /// Event-level sink count; CanClaimSuccessfulReward compares it with the config's sink item
        /// count, unlike the eligibility checks, which read the count on mPlayerInfo.
        /// </summary>
        private int mSinkCount = 0;
        /// <summary>
        /// Event state code; the values 2 and 3 change contribution and claim rules throughout the
        /// class.
        /// </summary>
        private int mState = 0;
        /// <summary>
        /// Zero means not yet started locally; LoadFromServerJson uses that to seed start time and
        /// player details once.
        /// </summary>
        private double mStartTime = 0;
        private double mUISceneIconShowTime = 0;
        /// <summary>
        /// Maps personal goal id to whether its reward has been collected; a missing id counts as
        /// not collected.
        /// </summary>
        private Dictionary<int, bool> mPersonalGoalInfos;
        /// <summary>
        /// Entry for the local player; it is reset in place, never replaced, so its reference stays
        /// stable.
        /// </summary>
        private SCCommunityPlayerInfo mPlayerInfo;
        private List<SCCommunityPlayerInfo> mFriendPlayerInfos;
        private List<SCCommunityPlayerInfo> mLeaderboardPlayerInfos;

        /// <summary>
        /// Creates every collection up front so getters and the predicates can use them before any
        /// load.
        /// </summary>
        public SCCommunityEventInfo()
        {
            mPlayerInfo = new SCCommunityPlayerInfo();
            mFriendPlayerInfos = new List<SCCommunityPlayerInfo>();
            mLeaderboardPlayerInfos = new List<SCCommunityPlayerInfo>();
            mPersonalGoalInfos = new Dictionary<int, bool>();
        }

        /// <summary>
        /// Finalizer that empties the friend and leaderboard lists when the object is collected.
        /// </summary>
        ~SCCommunityEventInfo()
        {
            mFriendPlayerInfos.Clear();
            mLeaderboardPlayerInfos.Clear();
        }

        /// <summary>
        /// Plain accessors, except that SetSinkCount also recomputes the UI step; SetUISinkCount
        /// does not.
        /// </summary>
        public void SetRewarded(bool inVal) { mHasRewarded = inVal; }
        public bool HasRewarded() { return mHasRewarded; }
        public void SetClaimedSuccessfulReward(bool inVal) { mHasClaimedSuccessfulReward = inVal; }
        public bool HasClaimedSuccessfulReward() { return mHasClaimedSuccessfulReward; }
        public void SetNeedsToSyncServer(bool inVal) { mNeedsToSyncServer = inVal; }
        public bool NeedsToSyncServer() { return mNeedsToSyncServer; }
        public void SetIsTargetedUser(bool inVal) { mIsTargetedUser = inVal; }
        public bool IsTargetedUser() { return mIsTargetedUser; }
        public void SetId(int inId) { mId = inId; }
        public int GetId() { return mId; }
        public void SetUISinkCount(int inCount) { mUISinkCount = inCount; }
        public int GetUISinkCount() { return mUISinkCount; }
        public int GetUISinkCountDelta() { return mUISinkCountDelta; }
        public void SetSinkCount(int inCount) 
        {
            // Check and if required update the sink count delta
            mSinkCount = inCount;
            // Runs after the assignment because the step is computed from the new mSinkCount.
            UpdateUISinkCountDelta();
        }
        public int GetSinkCount() { return mSinkCount; }
        public void SetState(int inState) { mState = inState; }
        public int GetState() { return mState; }
        public void SetStartTime(double inStartTime) { mStartTime = inStartTime; }
        public double GetStartTime() { return mStartTime; }
        public void SetUISceneIconShowTime(double inUISceneIconShowTime) { mUISceneIconShowTime = inUISceneIconShowTime; }
        public double GetUISceneIconShowTime() { return mUISceneIconShowTime; }
        
        /// <summary>
        /// These getters return the live objects, so changes by callers affect this event directly.
        /// </summary>
        public SCCommunityPlayerInfo GetPlayerInfo() { return mPlayerInfo; }
        public List<SCCommunityPlayerInfo> GetFriendPlayerInfos() { return mFriendPlayerInfos; }
        public List<SCCommunityPlayerInfo> GetLeaderboardPlayerInfos() { return mLeaderboardPlayerInfos; }

        /// <summary>
        /// Restores every field to its constructor default; collections are cleared rather than
        /// replaced, so lists obtained earlier from the getters become empty instead of stale.
        /// </summary>
        public virtual void Reset()
        {
            mHasRewarded = false;
            mHasClaimedSuccessfulReward = false;
            mNeedsToSyncServer = false;
            mIsTargetedUser = false;
            mId = 0;
            mUISinkCount = 0;
            mUISinkCountDelta = 0;
            mSinkCount = 0;
            mState = 0;
            mStartTime = 0;
            mUISceneIconShowTime = 0;
            mPlayerInfo.Reset();
            mPersonalGoalInfos.Clear();
            mFriendPlayerInfos.Clear();
            mLeaderboardPlayerInfos.Clear();
        }

        /// <summary>
        /// Replaces the friend list with a new one whenever a dictionary is given, so a payload
        /// without "fis" leaves an empty list, and lists obtained earlier from GetFriendPlayerInfos
        /// no longer reflect this event.
        /// </summary>
        private void LoadFriendPlayerInfos(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                mFriendPlayerInfos = new List<SCCommunityPlayerInfo>();
                if (inJsonValue.ContainsKey("fis"))
                {
                    List<System.Object> jsonFriendPlayers = inJsonValue["fis"] as List<System.Object>;
                    for (int j = 0; j < jsonFriendPlayers.Count; j++)
                    {
                        // Each JSON entry becomes a fresh player info object appended in payload
                        // order; no sorting happens here.
                        SCCommunityPlayerInfo playerInfo = new SCCommunityPlayerInfo();
                        playerInfo.LoadFromJson(jsonFriendPlayers[j] as Dictionary<string, object>);
                        mFriendPlayerInfos.Add(playerInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Same replace-and-fill pattern as the friend list, reading "lis"; payload order is kept
        /// until UpdateRanks sorts the list.
        /// </summary>
        private void LoadLeaderboardPlayerInfos(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                mLeaderboardPlayerInfos = new List<SCCommunityPlayerInfo>();
                if (inJsonValue.ContainsKey("lis"))
                {
                    List<System.Object> jsonFriendPlayers = inJsonValue["lis"] as List<System.Object>;
                    for (int j = 0; j < jsonFriendPlayers.Count; j++)
                    {
                        SCCommunityPlayerInfo playerInfo = new SCCommunityPlayerInfo();
                        playerInfo.LoadFromJson(jsonFriendPlayers[j] as Dictionary<string, object>);
                        mLeaderboardPlayerInfos.Add(playerInfo);
                    }
                }
            }
        }
        /// <summary>
        /// Computes the per-step increment that takes the displayed count to the real count over
        /// the configured duration; with a duration of zero or less the previous delta is left
        /// unchanged.
        /// </summary>
        public void UpdateUISinkCountDelta()
        {
            if (SCGameVariablesConfigManager.Instance().GetCommunityEventCounterAnimationDuration() > 0)
            {
                // Example: sink 95, UI 40, duration 30 gives 55/30 = 1.83, ceiling 2, so 30 steps
                // of 2 cover the gap of 55.
                mUISinkCountDelta = (int)Math.Ceiling((float)(mSinkCount - mUISinkCount) / (float)(SCGameVariablesConfigManager.Instance().GetCommunityEventCounterAnimationDuration()));
                // When the real count does not exceed the displayed one, the quotient is zero or
                // negative; forcing 1 keeps the step positive.
                if (mUISinkCountDelta <= 0)
                {
                    mUISinkCountDelta = 1;
                }
            }
        }
        /// <summary>
        /// Restores local save data written by SaveToJSONWriter; scalar fields change only when
        /// their key is present, while personal goals, friends and leaderboard are always rebuilt
        /// from the payload.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("h_r"))
                {
                    mHasRewarded = Convert.ToBoolean(inJsonValue["h_r"]);
                }
                if (inJsonValue.ContainsKey("h_c_s_r"))
                {
                    mHasClaimedSuccessfulReward = Convert.ToBoolean(inJsonValue["h_c_s_r"]);
                }
                if (inJsonValue.ContainsKey("n_s_s"))
                {
                    mNeedsToSyncServer = Convert.ToBoolean(inJsonValue["n_s_s"]);
                }
                if (inJsonValue.ContainsKey("i_t_u"))
                {
                    mIsTargetedUser = Convert.ToBoolean(inJsonValue["i_t_u"]);
                }
                if (inJsonValue.ContainsKey("id"))
                {
                    mId = Convert.ToInt32(inJsonValue["id"]);
                }
                if (inJsonValue.ContainsKey("ui_s_c"))
                {
                    mUISinkCount = Convert.ToInt32(inJsonValue["ui_s_c"]);
                }
                if (inJsonValue.ContainsKey("ui_s_c_d"))
                {
                    mUISinkCountDelta = Convert.ToInt32(inJsonValue["ui_s_c_d"]);
                }
                if (inJsonValue.ContainsKey("s_c"))
                {
                    mSinkCount = Convert.ToInt32(inJsonValue["s_c"]);
                }
                if (inJsonValue.ContainsKey("s"))
                {
                    mState = Convert.ToInt32(inJsonValue["s"]);
                }
                if (inJsonValue.ContainsKey("s_t"))
                {
                    mStartTime = Convert.ToDouble(inJsonValue["s_t"]);
                }
                if (inJsonValue.ContainsKey("ui_i_s_t"))
                {
                    mUISceneIconShowTime = Convert.ToDouble(inJsonValue["ui_i_s_t"]);
                }
                // Personal goals are replaced wholesale, so a payload without "p_gs" leaves no
                // goals marked collected.
                mPersonalGoalInfos = new Dictionary<int, bool>();
                mPersonalGoalInfos.Clear();
                if (inJsonValue.ContainsKey("p_gs"))
                {
                    List<System.Object> personalGoalInfos = inJsonValue["p_gs"] as List<System.Object>;
                    // Declared outside the loop, so an entry lacking "id" or "h_r" reuses the
                    // value read for the previous entry.
                    int id = 0;
                    bool hasRewarded = false;
                    for (int i = 0; i < personalGoalInfos.Count; i++)
                    {
                        Dictionary<string, System.Object> personalGoalInfo = personalGoalInfos[i] as Dictionary<string, System.Object>;
                        if (personalGoalInfo.ContainsKey("id"))
                        {
                            id = Convert.ToInt32(personalGoalInfo["id"]);
                        }
                        if (personalGoalInfo.ContainsKey("h_r"))
                        {
                            hasRewarded = Convert.ToBoolean(personalGoalInfo["h_r"]);
                        }
                        mPersonalGoalInfos.Add(id, hasRewarded);
                    }
                }

                // These run even without "fis" or "lis" in the payload, leaving the lists empty in
                // that case.
                LoadFriendPlayerInfos(inJsonValue);
                LoadLeaderboardPlayerInfos(inJsonValue);
                if (inJsonValue.ContainsKey("pi"))
                {
                    mPlayerInfo.LoadFromJson(inJsonValue["pi"] as Dictionary<string, object>);
                    // Only when viewing the player's own scene are the saved identity fields
                    // overwritten with the live device values, so a visited scene keeps the stored
                    // identity.
                    if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                    {
                        // The stored game id is kept if the store returns null or empty; the
                        // social and game center ids are overwritten unconditionally below.
                        if (!string.IsNullOrEmpty(SCUIDManager.Instance.GetUIDFromStore()))
                        {
                            mPlayerInfo.SetGameID(SCUIDManager.Instance.GetUIDFromStore());
                        }
                        mPlayerInfo.SetFBID(CFacebookHandler.SharedManager().GetUserID());
                        mPlayerInfo.SetGCID(SCGameCenterManager.Instance.GameCenterID());
                        if (!string.IsNullOrEmpty(SCUserDetailsManager.Instance.GetRestaurantName()))
                        {
                            mPlayerInfo.SetRestaurantName(SCUserDetailsManager.Instance.GetRestaurantName());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges a server response into local state: only keys present are applied, friend and
        /// leaderboard lists are replaced only when their keys exist, and a local/server mismatch
        /// raises the sync flag instead of taking the server rank.
        /// </summary>
        public void LoadFromServerJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("id"))
                {
                    mId = Convert.ToInt32(inJsonValue["id"]);
                }
                if (inJsonValue.ContainsKey("s_c"))
                {
                    // A new server count immediately updates the UI step, as SetSinkCount does.
                    mSinkCount = Convert.ToInt32(inJsonValue["s_c"]);
                    UpdateUISinkCountDelta();
                }
                if (inJsonValue.ContainsKey("s"))
                {
                    mState = Convert.ToInt32(inJsonValue["s"]);
                }
                if (inJsonValue.ContainsKey("fis"))
                {
                    LoadFriendPlayerInfos(inJsonValue);
                }
                if (inJsonValue.ContainsKey("lis"))
                {
                    LoadLeaderboardPlayerInfos(inJsonValue);
                }
                // First server load after construction or Reset: stamps the start with the current
                // game time, seeds the player's social id, level and star rating, and makes the
                // scene icon time equal to the start.
                if (mStartTime == 0)
                {
                    mStartTime = SCGameTimeManager.Instance().GetCurrentTime();
                    mPlayerInfo.SetFBID(SCUserDetailsManager.Instance.GetFaceBookInfoOfUser().mFaceBookID);
                    mPlayerInfo.SetLevel((int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber());
                    mPlayerInfo.SetStar((int)SCUserDetailsManager.Instance.GetStarRating());
                    mUISceneIconShowTime = mStartTime;
                }
                // The server's player entry is read only for rank and sink count; neither is
                // written into mPlayerInfo directly.
                if (inJsonValue.ContainsKey("pi"))
                {
                    Dictionary<string, object> jsonPlayerInfo = inJsonValue["pi"] as Dictionary<string, object>;
                    int rank = 0;
                    int sinkCount = 0;
                    if (jsonPlayerInfo.ContainsKey("r"))
                    {
                        rank = Convert.ToInt32(jsonPlayerInfo["r"]);
                    }
                    if (jsonPlayerInfo.ContainsKey("s_c"))
                    {
                        sinkCount = Convert.ToInt32(jsonPlayerInfo["s_c"]);
                    }
                    // Example: local player sink 12, server 10, state 1, so the sync flag is
                    // raised and the rank is left unchanged; in state 2 or 3, or with equal
                    // counts, the server rank is taken instead.
                    if (sinkCount != GetPlayerInfo().GetSinkCount() && GetState() != 2 && GetState() != 3)
                    {
                        // Edge condition where player plays offline and gets the generic goal completion and there is conflict between the local data and the server data.
                        SetNeedsToSyncServer(true);
                    }
                    else
                    {
                        GetPlayerInfo().SetRank(rank);
                    }
                    // Same identity refresh as in LoadFromJson, but with no check on the current
                    // user scene.
                    if (!string.IsNullOrEmpty(SCUIDManager.Instance.GetUIDFromStore()))
                    {
                        mPlayerInfo.SetGameID(SCUIDManager.Instance.GetUIDFromStore());
                    }
                    mPlayerInfo.SetFBID(CFacebookHandler.SharedManager().GetUserID());
                    mPlayerInfo.SetGCID(SCGameCenterManager.Instance.GameCenterID());
                    if (!string.IsNullOrEmpty(SCUserDetailsManager.Instance.GetRestaurantName()))
                    {
                        mPlayerInfo.SetRestaurantName(SCUserDetailsManager.Instance.GetRestaurantName());
                    }
                }
                // Looks for the player's own row on the leaderboard; if its rank or count differs
                // from mPlayerInfo, the whole set is re-ranked once, since UpdateRanks covers
                // every entry.
                for (int i = 0; i < mLeaderboardPlayerInfos.Count; i++)
                {
                    if (mLeaderboardPlayerInfos[i].GetGameID() == mPlayerInfo.GetGameID())
                    {
                        if (mLeaderboardPlayerInfos[i].GetRank() != mPlayerInfo.GetRank() || mLeaderboardPlayerInfos[i].GetSinkCount() != mPlayerInfo.GetSinkCount())
                        {
                            UpdateRanks();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empty virtual hook; callers run Start, Save, then End on the same dictionary, as done
        /// for the player entries below.
        /// </summary>
        public virtual void StartSaveToJSONWriter(Dictionary<string, System.Object> inWriter)
        {
        }

        /// <summary>
        /// Writes every persisted field with Dictionary.Add, so the writer must not already hold
        /// any of these keys or Add throws.
        /// </summary>
        public virtual void SaveToJSONWriter(Dictionary<string, System.Object> inWriter)
        {
            inWriter.Add("h_r", mHasRewarded);

            inWriter.Add("h_c_s_r", mHasClaimedSuccessfulReward);
            inWriter.Add("n_s_s", mNeedsToSyncServer);
            inWriter.Add("i_t_u", mIsTargetedUser);
            inWriter.Add("id", mId);

            inWriter.Add("ui_s_c", mUISinkCount);
            inWriter.Add("ui_s_c_d", mUISinkCountDelta);
            inWriter.Add("s_c", mSinkCount);
            inWriter.Add("s", mState);
            inWriter.Add("s_t", mStartTime);
            inWriter.Add("ui_i_s_t", mUISceneIconShowTime);

            List<Dictionary<string, System.Object>> jsonPersonalGoals = new List<Dictionary<string, System.Object>>();
            if (mPersonalGoalInfos != null)
            {
                foreach (KeyValuePair<int, bool> keyValuePair in mPersonalGoalInfos)
                {
                    Dictionary<string, System.Object> jsonPersonalGoal = new Dictionary<string, System.Object>();
                    jsonPersonalGoal.Add("id", keyValuePair.Key);
                    jsonPersonalGoal.Add("h_r", keyValuePair.Value);
                    jsonPersonalGoals.Add(jsonPersonalGoal);

                }
                // Personal goals are written as an array of id/collected pairs, while the player
                // lists below are written as lists.
                inWriter.Add("p_gs", jsonPersonalGoals.ToArray());
            }

            if (mFriendPlayerInfos != null)
            {
                // The list variable is reused as a fresh list for friend entries; each entry gets
                // its own dictionary through the Start/Save/End sequence.
                jsonPersonalGoals = new List<Dictionary<string, System.Object>>();
                foreach (SCCommunityPlayerInfo playerInfo in mFriendPlayerInfos)
                {
                    Dictionary<string, System.Object> jsonPlayerInfo = new Dictionary<string, System.Object>();
                    playerInfo.StartSaveToJSONWriter(jsonPlayerInfo);
                    playerInfo.SaveToJSONWriter(jsonPlayerInfo);
                    playerInfo.EndSaveToJSONWriter(jsonPlayerInfo);
                    jsonPersonalGoals.Add(jsonPlayerInfo);

                }
                inWriter.Add("fis", jsonPersonalGoals);
            }

            jsonPersonalGoals = new List<Dictionary<string, System.Object>>();
            if (mLeaderboardPlayerInfos != null)
            {
                foreach (SCCommunityPlayerInfo playerInfo in mLeaderboardPlayerInfos)
                {
                    Dictionary<string, System.Object> jsonPlayerInfo = new Dictionary<string, System.Object>();
                    playerInfo.StartSaveToJSONWriter(jsonPlayerInfo);
                    playerInfo.SaveToJSONWriter(jsonPlayerInfo);
                    playerInfo.EndSaveToJSONWriter(jsonPlayerInfo);
                    jsonPersonalGoals.Add(jsonPlayerInfo);

                }
                inWriter.Add("lis", jsonPersonalGoals);
            }

            if (mPlayerInfo != null)
            {
                Dictionary<string, System.Object> jsonPlayerInfo = new Dictionary<string, System.Object>();
                mPlayerInfo.StartSaveToJSONWriter(jsonPlayerInfo);
                mPlayerInfo.SaveToJSONWriter(jsonPlayerInfo);
                mPlayerInfo.EndSaveToJSONWriter(jsonPlayerInfo);
                // The player entry goes under "pi", which both load paths read back.
                inWriter.Add("pi", jsonPlayerInfo);
            }
        }

        public virtual void EndSaveToJSONWriter(Dictionary<string, System.Object> inWriter)
        {
        }

        /// <summary>
        /// Returns true only if the goal id is present and marked collected; unknown ids return
        /// false.
        /// </summary>
        public bool HasCollectedReward(int inGoalId)
        {
            bool hasCollected = false;
            if (mPersonalGoalInfos.ContainsKey(inGoalId))
            {
                if(mPersonalGoalInfos[inGoalId] == true)
                {
                    hasCollected = true;
                }
            }
            return hasCollected;
        }

        /// <summary>
        /// Inserts the goal id or overwrites its existing value, so repeated calls are safe for the
        /// same id.
        /// </summary>
        public void SetCollectedReward(int inGoalId, bool inVal)
        {
            if (mPersonalGoalInfos.ContainsKey(inGoalId))
            {
                mPersonalGoalInfos[inGoalId] = Convert.ToBoolean(inVal);
            }
            else
            {
                mPersonalGoalInfos.Add(inGoalId, Convert.ToBoolean(inVal));
            }
        }

        /// <summary>
        /// Eligibility depends only on the player entry's sink count against the config threshold
        /// for the player's level; with no config for this id it returns false.
        /// </summary>
        public bool IsPlayerEligibleForGlobalEvent()
        {
            bool isEligible = false;
            SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
            if (inConfig != null)
            {
                // Condition 1: Generic Goal completion
                if (mPlayerInfo.GetSinkCount() >= inConfig.GetEligibilitySinkCountForLevel(mPlayerInfo.GetLevel()))
                {
                    isEligible = true;
                }
            }
            return isEligible;
        }

        /// <summary>
        /// Treats the last configured goal for the player's level as the final one; example: goals
        /// at 10, 25, 50 and a sink count of 50 gives true, 49 gives false.
        /// </summary>
        public bool HasPlayerCompletedPersonalGoals()
        {
            bool hasCompleted = false;
            SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
            if (inConfig != null)
            {
                List<SCCommunityEventGoalConfig> personalGoals = inConfig.GetPersonalGoalConfigsForLevel(mPlayerInfo.GetLevel());
                // With no personal goals configured for the level, the goals count as completed; a
                // missing config still returns false.
                if (personalGoals.Count == 0)
                {
                    hasCompleted = true;
                }
                else
                {
                    hasCompleted = personalGoals[personalGoals.Count - 1].GetCount() > mPlayerInfo.GetSinkCount() ? false : true;
                }
            }
            return hasCompleted;
        }

        /// <summary>
        /// True as soon as any goal whose count the player has reached is not marked collected;
        /// example: goals 10 and 25, sink 30, only goal 1 collected, so goal 2 is unclaimed and the
        /// result is true.
        /// </summary>
        public bool HasPlayerUnclaimedPersonalGoalReward()
        {
            bool hasUnclaimedReward = false;
            SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
            if (inConfig != null)
            {
                List<SCCommunityEventGoalConfig> personalGoals = inConfig.GetPersonalGoalConfigsForLevel(mPlayerInfo.GetLevel());
                for (int i = 0; i < personalGoals.Count; i++)
                {
                    SCCommunityEventGoalConfig personalGoal = personalGoals[i];
                    if (mPlayerInfo.GetSinkCount() >= personalGoal.GetCount() && HasCollectedReward(personalGoal.GetId()) == false)
                    {
                        hasUnclaimedReward = true;
                        break;
                    }
                }
            }
            return hasUnclaimedReward;
        }

        /// <summary>
        /// Two policies selected by a game variable. With contribution after completion allowed, an
        /// active event accepts contributions in any state other than 2 and 3, and in those states
        /// only from eligible players who still have personal goals left. Without it, only an
        /// active event outside states 2 and 3 accepts contributions. No config means false.
        /// </summary>
        public bool CanContribute()
        {
            bool canContribute = false;
            SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
            if (inConfig != null)
            {
                // An inactive config leaves the result false on this branch, whatever the state.
                if (SCGameVariablesConfigManager.Instance().CanContributeAfterCommunityEventCompletion())
                {
                    if (inConfig.IsActive())
                    {
                        if (GetState() == 2 || GetState() == 3)
                        {
                            if (IsPlayerEligibleForGlobalEvent() && HasPlayerCompletedPersonalGoals() == false)
                            {
                                canContribute = true;
                            }
                            else
                            {
                                canContribute = false;
                            }
                        }
                        else
                        {
                            canContribute = true;
                        }
                    }
                }
                else
                {
                    canContribute = (GetState() != 2 && GetState() != 3 && inConfig.IsActive());
                }
            }
            return canContribute;
        }

        /// <summary>
        /// Requires a positive id, no reward yet and state 3; the config lookup only confirms that
        /// the event is still configured.
        /// </summary>
        public bool CanClaimReward()
        {
            bool canClaimReward = false;
            if (GetId() > 0 && HasRewarded() == false && GetState() == 3)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    canClaimReward = true;
                }
            }
            return canClaimReward;
        }

        /// <summary>
        /// Adds to CanClaimReward's checks: success reward not yet claimed, event sink count at or
        /// above the config's target, and personal eligibility. Example: target 1000 and count 999
        /// gives false.
        /// </summary>
        public bool CanClaimSuccessfulReward()
        {
            bool canClaimReward = false;
            if (GetId() > 0 && HasRewarded() == false && HasClaimedSuccessfulReward() == false && GetState() == 3)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null && mSinkCount >= inConfig.GetSinkItemCount() && IsPlayerEligibleForGlobalEvent())
                {
                    canClaimReward = true;
                }
            }
            return canClaimReward;
        }

        /// <summary>
        /// Refreshes identity fields on the player entry only in the player's own scene, and only
        /// when the source has a value and differs from what is stored.
        /// </summary>
        public void CheckAndUpdatePlayerInfo()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if (SCUIDManager.Instance.GetUIDFromStore().Length > 0 && SCUIDManager.Instance.GetUIDFromStore() != mPlayerInfo.GetGameID())
                {
                    mPlayerInfo.SetGameID(SCUIDManager.Instance.GetUIDFromStore());
                }
                // The social id is copied only while a session is open, so a closed session keeps
                // the last known id.
                if (CFacebookHandler.SharedManager().IsSessionOpen() && mPlayerInfo.GetFBID() != CFacebookHandler.SharedManager().GetUserID())
                {
                    mPlayerInfo.SetFBID(CFacebookHandler.SharedManager().GetUserID());
                }
                if (SCUserDetailsManager.Instance.GetRestaurantName().Length > 0 && mPlayerInfo.GetRestaurantName() != SCUserDetailsManager.Instance.GetRestaurantName())
                {
                    mPlayerInfo.SetRestaurantName(SCUserDetailsManager.Instance.GetRestaurantName());
                }
            }
        }

        /// <summary>
        /// Graphics set 1 from the config overrides the icon; with none configured, the element is
        /// cleared, tinted with the clear color and filled with the sink item entity's own icon.
        /// </summary>
        public void LoadSinkItemIcon(Neuron.CRenderElement inElement)
        {
            if (inElement != null)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inConfig.GetSinkItemId());
                    List<string> graphics = inConfig.GetGraphicsWithId(1); // Community_Event_UI_Graphics_Id_SinkItem
                    // Cleared before either branch so graphics from a previous event cannot
                    // remain.
                    inElement.ClearGraphics();
                    if (graphics.Count == 0)
                    {
                        inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                        SCGameObjectManager.Instance.FillItemForElement(inElement, gameEntity.GetEntityType(), (int)gameEntity.GetEntityID(), true, true);
                    }
                    else
                    {
                        inElement.ClearGraphics();
                        inElement.SetColor(SCDefaults.SC_WHITE_COLOR);
                        inElement.SetGraphics(graphics);
                    }
                }
            }
        }
        /// <summary>
        /// Image version of the sink item icon. Configured art is tried first; if no sprite
        /// results, the entity icon is used.
        /// </summary>
        public void LoadSinkItemIcon(Image inImage, Action<Texture2D> callBk , string prefixName)
        {
            if (inImage != null)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inConfig.GetSinkItemId());
                    List<string> graphics = inConfig.GetGraphicsWithId(1); // Community_Event_UI_Graphics_Id_SinkItem
                    if (graphics.Count == 0)
                    {
                        SCGameObjectManager.Instance.FillItemForElement(inImage, gameEntity.GetEntityType(), (int)gameEntity.GetEntityID(), true, null , "gen_texture/" , true);
                    }
                    else
                    {
                        inImage.gameObject.SetActive(true);
                        // The sprite is nulled first so the check after FillImage shows whether
                        // FillImage assigned a sprite during the call; without this, an old sprite
                        // would hide a failed load.
                        inImage.sprite = null;
                        UIUtilities.FillImage(inImage, graphics[0], callBk, prefixName,false);
                        if ( inImage.sprite == null )
                        {
                            SCGameObjectManager.Instance.FillItemForElement(inImage, gameEntity.GetEntityType(), (int)gameEntity.GetEntityID(), true, null , "gen_texture/" , true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Graphics set 2 from the config sets the intro art; with none configured, an asset path
        /// already on the element is kept, and otherwise the element is cleared and tinted with the
        /// clear color.
        /// </summary>
        public void LoadIntroIcon(Neuron.CRenderElement  inElement)
        {
            if (inElement != null)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    List<string> graphics = inConfig.GetGraphicsWithId(2); // Community_Event_UI_Graphics_Id_Intro
                    if (graphics.Count == 0)
                    {
                        if (inElement.GetGraphics().Count > 0 && SCUtilities.IsAssetPath(inElement.GetGraphics()[0]))
                        {
                            // Currently we set an intro graphics path
                            // The case something different is set don't worry about it as of now.
                        }
                        else
                        {
                            inElement.ClearGraphics();
                            inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                        }
                    }
                    else
                    {
                        inElement.ClearGraphics();
                        inElement.SetColor(SCDefaults.SC_WHITE_COLOR);
                        inElement.SetGraphics(graphics);
                    }
                }
            }
        }
        /// <summary>
        /// Image version: configured intro art is loaded and shown; with none configured, an image
        /// that has no sprite is deactivated, while one that already has a sprite is left as is.
        /// </summary>
        public void LoadIntroIcon(Image inImage, Action<Texture2D> callBk , string prefixName)
        {
            if (inImage != null)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    List<string> graphics = inConfig.GetGraphicsWithId(2); // Community_Event_UI_Graphics_Id_Intro
                    if (graphics.Count == 0)
                    {
                        if (inImage.sprite == null)
                        {
                            // Currently we set an intro graphics path
                            // The case something different is set don't worry about it as of now.
                            // Hiding it for now as it might be loaded later
                            inImage.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        inImage.gameObject.SetActive(true);
                        UIUtilities.FillImage(inImage, graphics[0], callBk , prefixName, false);
                    }
                }
            }
        }

        /// <summary>
        /// Same keep-or-clear pattern as LoadIntroIcon, using graphics set 3.
        /// </summary>
        public void LoadVanIcon(Neuron.CRenderElement  inElement)
        {
            if (inElement != null)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    List<string> graphics = inConfig.GetGraphicsWithId(3); // Community_Event_UI_Graphics_Id_Enabled_Van
                    if (graphics.Count == 0)
                    {
                        if (inElement.GetGraphics().Count > 0 && SCUtilities.IsAssetPath(inElement.GetGraphics()[0]))
                        {
                            // Currently we set an intro graphics path
                            // The case something different is set don't worry about it as of now.
                        }
                        else
                        {
                            inElement.ClearGraphics();
                            inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                        }
                    }
                    else
                    {
                        inElement.ClearGraphics();
                        inElement.SetColor(SCDefaults.SC_WHITE_COLOR);
                        inElement.SetGraphics(graphics);
                    }
                }
            }
        }
        /// <summary>
        /// Same show-or-hide pattern as the Image intro loader, using graphics set 3.
        /// </summary>
        public void LoadVanIcon(Image inImage, Action<Texture2D> callBk, string prefixName)
        {
            if (inImage != null)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    List<string> graphics = inConfig.GetGraphicsWithId(3); // Community_Event_UI_Graphics_Id_Enabled_Van
                    if (graphics.Count == 0)
                    {
                        if (inImage.sprite == null)
                        {
                            // Currently we set an intro graphics path
                            // The case something different is set don't worry about it as of now.
                            // Hiding it for now as it might be loaded later
                            inImage.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        inImage.gameObject.SetActive(true);
                        UIUtilities.FillImage(inImage, graphics[0], callBk, prefixName, false);
                    }
                }
            }
        }

        /// <summary>
        /// Same keep-or-clear pattern as LoadIntroIcon, using graphics set 4.
        /// </summary>
        public void LoadDisabledVanIcon(Neuron.CRenderElement inElement)
        {
            if (inElement != null)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    List<string> graphics = inConfig.GetGraphicsWithId(4); //Community_Event_UI_Graphics_Id_Complete_Van
                    if (graphics.Count == 0)
                    {
                        if (inElement.GetGraphics().Count > 0 && SCUtilities.IsAssetPath(inElement.GetGraphics()[0]))
                        {
                            // Currently we set an intro graphics path
                            // The case something different is set don't worry about it as of now.
                        }
                        else
                        {
                            inElement.ClearGraphics();
                            inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                        }
                    }
                    else
                    {
                        inElement.ClearGraphics();
                        inElement.SetColor(SCDefaults.SC_WHITE_COLOR);
                        inElement.SetGraphics(graphics);
                    }
                }
            }
        }
        /// <summary>
        /// Same show-or-hide pattern as the Image intro loader, using graphics set 4.
        /// </summary>
        public void LoadDisabledVanIcon(Image inImage, Action<Texture2D> callBk, string prefixName)
        {
            if (inImage != null)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    List<string> graphics = inConfig.GetGraphicsWithId(4); //Community_Event_UI_Graphics_Id_Complete_Van
                    if (graphics.Count == 0)
                    {
                        if (inImage.sprite == null)
                        {
                            // Currently we set an intro graphics path
                            // The case something different is set don't worry about it as of now.
                            // Hiding it for now as it might be loaded later
                            inImage.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        inImage.gameObject.SetActive(true);
                        UIUtilities.FillImage(inImage, graphics[0], callBk, prefixName, false);
                    }
                }
            }
        }

        /// <summary>
        /// Draws a personal goal's reward. Configured set 5 holds one frame per goal, chosen by
        /// goal id; otherwise the goal's reward item entity icon is drawn, and nothing changes if
        /// that entity is not found.
        /// </summary>
        public void LoadPersonalGoalRewardIcon(Neuron.CRenderElement inElement, SCCommunityEventGoalConfig inGoalConfig)
        {
            if (inElement != null && inGoalConfig != null)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    List<string> graphics = inConfig.GetGraphicsWithId(5); // Community_Event_UI_Graphics_Id_Personal_Goal_Reward
                    if (graphics.Count == 0)
                    {
                        SCGameEntity rewardEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inGoalConfig.GetRewardItemId());
                        if (rewardEntity != null)
                        {
                            inElement.ClearGraphics();
                            inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                            // Frame index reset to 0 so a previously chosen goal frame is not
                            // reused with the entity graphics.
                            inElement.SetCurrentGraphicsIndex(0);
                            SCGameObjectManager.Instance.FillItemForElement(inElement, rewardEntity.GetEntityType(), (int)rewardEntity.GetEntityID(), true, true);
                        }
                    }
                    else
                    {
                        inElement.ClearGraphics();
                        inElement.SetColor(SCDefaults.SC_WHITE_COLOR);
                        inElement.SetGraphics(graphics);
                        // Goal ids are 1-based frames; example: 3 frames, goal 2 gives index 1,
                        // and goal 5, being out of range, gives frame 0.
                        if (1 <= inGoalConfig.GetId() && inGoalConfig.GetId() <= graphics.Count)
                        {
                            inElement.SetCurrentGraphicsIndex(inGoalConfig.GetId() - 1);
                        }
                        else
                        {
                            inElement.SetCurrentGraphicsIndex(0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Image version of the completion reward. Configured set 6 uses its first graphic;
        /// otherwise the reward for the player's level is looked up, and nothing is drawn if the
        /// reward config or entity is missing.
        /// </summary>
        public void LoadCompletionRewardIcon(Image inImage, Action<Texture2D> callBk, string prefixName)
        {
            if (inImage != null)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    List<string> graphics = inConfig.GetGraphicsWithId(6); // Community_Event_UI_Graphics_Id_Completion_Reward
                    if (graphics.Count == 0)
                    {
                        SCCommunityEventRewardConfig rewardConfig = inConfig.GetRewardConfigForLevel(GetPlayerInfo().GetLevel());
                        if (rewardConfig != null)
                        {
                            SCGameEntity rewardEntity = SCGameEntityManager.Instance.GetGameEntity((uint)rewardConfig.GetRewardItemId());
                            if (rewardEntity != null)
                            {
                                SCGameObjectManager.Instance.FillItemForElement(inImage, rewardEntity.GetEntityType(), (int)rewardEntity.GetEntityID(), true, null , "gen_texture/" , true);
                            }
                        }
                    }
                    else
                    {
                        UIUtilities.FillImage(inImage, graphics[0], callBk, prefixName, false);
                    }
                }
            }
        }
        /// <summary>
        /// Element version of the completion reward, with the same lookup; the element is cleared
        /// only once a fallback entity is found.
        /// </summary>
        public void LoadCompletionRewardIcon(Neuron.CRenderElement inElement)
        {
            if (inElement != null)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    List<string> graphics = inConfig.GetGraphicsWithId(6); // Community_Event_UI_Graphics_Id_Completion_Reward
                    if (graphics.Count == 0)
                    {
                        SCCommunityEventRewardConfig rewardConfig = inConfig.GetRewardConfigForLevel(GetPlayerInfo().GetLevel());
                        if (rewardConfig != null)
                        {
                            SCGameEntity rewardEntity = SCGameEntityManager.Instance.GetGameEntity((uint)rewardConfig.GetRewardItemId());
                            if (rewardEntity != null)
                            {
                                inElement.ClearGraphics();
                                inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                SCGameObjectManager.Instance.FillItemForElement(inElement, rewardEntity.GetEntityType(), (int)rewardEntity.GetEntityID(), true, true);
                            }
                        }
                    }
                    else
                    {
                        inElement.ClearGraphics();
                        inElement.SetColor(SCDefaults.SC_WHITE_COLOR);
                        inElement.SetGraphics(graphics);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the leaderboard reward for a rank. Configured set 7 holds one frame per rank;
        /// otherwise the reward for the player's level and that rank is drawn from its entity.
        /// </summary>
        public void LoadLeaderboardRewardIcon(Neuron.CRenderElement inElement, int inRank)
        {
            if (inElement != null)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    List<string> graphics = inConfig.GetGraphicsWithId(7); // Community_Event_UI_Graphics_Id_Leaderboard_Reward
                    if (graphics.Count == 0)
                    {
                        SCCommunityEventRewardConfig rewardConfig = inConfig.GetLeaderboardRewardConfigForLevel(GetPlayerInfo().GetLevel(), inRank);
                        if (rewardConfig != null)
                        {
                            SCGameEntity rewardEntity = SCGameEntityManager.Instance.GetGameEntity((uint)rewardConfig.GetRewardItemId());
                            if (rewardEntity != null)
                            {
                                inElement.ClearGraphics();
                                inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                inElement.SetCurrentGraphicsIndex(0);
                                SCGameObjectManager.Instance.FillItemForElement(inElement, rewardEntity.GetEntityType(), (int)rewardEntity.GetEntityID(), true, true);
                            }
                        }
                    }
                    else
                    {
                        inElement.ClearGraphics();
                        inElement.SetColor(SCDefaults.SC_WHITE_COLOR);
                        inElement.SetGraphics(graphics);
                        // Ranks are 1-based frames; example: 3 frames, rank 3 gives index 2, and
                        // rank 10 or rank 0 gives frame 0.
                        if (1 <= inRank && inRank <= graphics.Count)
                        {
                            inElement.SetCurrentGraphicsIndex(inRank - 1);
                        }
                        else
                        {
                            inElement.SetCurrentGraphicsIndex(0);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Image version: picks the graphic for the rank, or the first graphic when the rank has
        /// none, and falls back to the level and rank reward entity when no graphics are
        /// configured.
        /// </summary>
        public void LoadLeaderboardRewardIcon(Image inImage, int inRank, Action<Texture2D> callBk, string prefixName)
        {
            if (inImage != null)
            {
                SCCommunityEventConfig inConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(GetId());
                if (inConfig != null)
                {
                    List<string> graphics = inConfig.GetGraphicsWithId(7); // Community_Event_UI_Graphics_Id_Leaderboard_Reward
                    if (graphics.Count == 0)
                    {
                        SCCommunityEventRewardConfig rewardConfig = inConfig.GetLeaderboardRewardConfigForLevel(GetPlayerInfo().GetLevel(), inRank);
                        if (rewardConfig != null)
                        {
                            SCGameEntity rewardEntity = SCGameEntityManager.Instance.GetGameEntity((uint)rewardConfig.GetRewardItemId());
                            if (rewardEntity != null)
                            {
                                SCGameObjectManager.Instance.FillItemForElement(inImage, rewardEntity.GetEntityType(), (int)rewardEntity.GetEntityID(), true, null , "gen_texture/" , true);
                            }
                        }
                    }
                    else
                    {
                        if (1 <= inRank && inRank <= graphics.Count)
                        {
                            UIUtilities.FillImage(inImage, graphics[inRank - 1], callBk, prefixName, false);
                        }
                        else
                        {
                            UIUtilities.FillImage(inImage, graphics[0], callBk, prefixName, false);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Comparison for List.Sort that orders by sink count, highest first, because player2 is
        /// compared with player1; List.Sort is not stable, so players with equal counts may change
        /// order.
        /// </summary>
        private int SCCommunityPlayerDescSort(SCCommunityPlayerInfo player1, SCCommunityPlayerInfo player2)
        {
            return player2.GetSinkCount().CompareTo(player1.GetSinkCount());
        }

        /// <summary>
        /// Re-ranks the player, friends and leaderboard together by sink count, keeping the ranks
        /// already held where they are in order and repairing those that are not. The entries are
        /// the same objects held in the friend and leaderboard lists, so rank changes land there.
        /// </summary>
        public void UpdateRanks()
        {
            List<SCCommunityPlayerInfo> allPlayers = new List<SCCommunityPlayerInfo>();
            allPlayers.AddRange(mFriendPlayerInfos);
            allPlayers.AddRange(mLeaderboardPlayerInfos);
            allPlayers.Add(mPlayerInfo);
            for (int i = 0; i < allPlayers.Count; i++)
            {
                // Other rows carrying the player's own game id, in either list, get the local sink
                // count so they sort where the player does.
                if (allPlayers[i] != mPlayerInfo && allPlayers[i].GetGameID() == mPlayerInfo.GetGameID())
                {
                    allPlayers[i].SetSinkCount(mPlayerInfo.GetSinkCount());
                }
            }
            allPlayers.Sort(SCCommunityPlayerDescSort);

            for (int i = 0; i < allPlayers.Count; i++)
            {
                SCCommunityPlayerInfo currentPlayer = allPlayers[i];
                // Each entry is checked against the previous one, which this pass has already
                // fixed, so corrections carry down the sorted list.
                if (i > 0)
                {
                    SCCommunityPlayerInfo prevPlayer = allPlayers[i - 1];
                    // Equal counts share a rank; example: two players with 40 and the earlier one
                    // ranked 3 both end up ranked 3.
                    if (prevPlayer.GetSinkCount() == currentPlayer.GetSinkCount())
                    {
                        if (prevPlayer.GetRank() != currentPlayer.GetRank())
                        {
                            currentPlayer.SetRank(prevPlayer.GetRank());
                        }
                    }
                    else if (prevPlayer.GetRank() >= currentPlayer.GetRank())
                    {
                        int rankDelta = 1;
                        // The bigger jump applies only when the current rank is beyond the rank of
                        // the last leaderboard entry in its current order; example: previous rank
                        // 20 with 100, current rank 18 with 87, last leaderboard rank 15, so 13/5
                        // = 2 and the new rank is 22.
                        if (mLeaderboardPlayerInfos != null && mLeaderboardPlayerInfos.Count > 0 && currentPlayer.GetRank() > mLeaderboardPlayerInfos[mLeaderboardPlayerInfos.Count - 1].GetRank())
                        {
                            rankDelta = (prevPlayer.GetSinkCount() - currentPlayer.GetSinkCount()) / 5;
                        }
                        // Integer division of a gap below 5 gives 0, and a gap of 3 would give 0,
                        // so the jump is raised to 1 so the rank still moves down.
                        if (rankDelta <= 0)
                        {
                            rankDelta = 1;
                        }
                        currentPlayer.SetRank(prevPlayer.GetRank() + rankDelta);
                    }
                    else if ((i + 1) < allPlayers.Count)
                    {
                        SCCommunityPlayerInfo nextPlayer = allPlayers[i + 1];
                        if (currentPlayer.GetRank() >= nextPlayer.GetRank())
                        {
                            // Example: previous rank 4, current 9, next 7, so current becomes 5.
                            currentPlayer.SetRank(prevPlayer.GetRank() + 1);
                        }
                    }
                }
                else
                {
                    // The top entry is forced to rank 1, but only when a leaderboard exists; with
                    // no leaderboard entries, the first rank is left as it is.
                    if (mLeaderboardPlayerInfos.Count > 0)
                    {
                        if (currentPlayer.GetRank() != 1)
                        {
                            currentPlayer.SetRank(1);
                        }
                    }
                }
            }

            // Re-sorts the leaderboard list itself so its order matches the counts, since only the
            // combined list was sorted above.
            mLeaderboardPlayerInfos.Sort(SCCommunityPlayerDescSort);
        }
    }
}

/*
 * Parses special-event configuration from an already-decoded JSON dictionary into two in-memory
 * lists and answers per-event lookups from them. InitFromJSON fills one list with event settings,
 * where each event holds goals and each goal holds per-level entries. It fills a second list with
 * each event's start and end times. Lookups take the first entry whose id matches and fall back to
 * a fixed default when none does. The goal lookups also read the player's current level from
 * SCUserDetailsManager and pick, within a goal, the last level entry not above it, so those
 * entries must be stored in ascending level order. InitFromJSON must run before any lookup,
 * otherwise every method returns its default.
 */
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
    public class SCSpecialEventGoalConfigManager
    {
        /// <summary>
        /// Event settings in the order they appear under spl_evnt_info; every lookup scans it front
        /// to back and stops at the first matching id.
        /// </summary>
        private List<SCSpecialEventInfo> mSpecialEventGoalInfoList;
        /// <summary>
        /// Time windows from spl_evnt_time, kept apart from the settings list; an id can appear in
        /// one list and not the other, so the time getters and the settings getters answer
        /// independently.
        /// </summary>
        private List<SCSpecialEventGoalTimeInfo> mSpecialEventGoalTimeInfoList;
        private static SCSpecialEventGoalConfigManager instance = null;

        public SCSpecialEventGoalConfigManager()
        {
            mSpecialEventGoalInfoList = new List<SCSpecialEventInfo>();
            mSpecialEventGoalTimeInfoList = new List<SCSpecialEventGoalTimeInfo>();

        }

        /// <summary>
        /// Lazily creates one shared object on first access; the constructor is public, so other
        /// instances can still be made and they do not share these lists.
        /// </summary>
        public static SCSpecialEventGoalConfigManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SCSpecialEventGoalConfigManager();
                }

                return instance;
            }
        }

        ~SCSpecialEventGoalConfigManager()
        {
        }

        /// <summary>
        /// Appends to both lists without clearing them, so a second call adds entries after the
        /// first batch and, since lookups stop at the first matching id, the first batch's values
        /// keep being returned. A null argument or a missing top-level key is skipped without
        /// error.
        /// </summary>
        public void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("spl_evnt_info"))
                {
                    List<object> eventInfolist = inJsonValue["spl_evnt_info"] as List<object>;
                    if (eventInfolist != null)
                    {
                        for(int rootIndex = 0; rootIndex < eventInfolist.Count; rootIndex++)
                        {
                            // Each element is expected to be a dictionary; any other value makes
                            // the cast give null and the ContainsKey call below throws.
                            Dictionary<string, object> eventInfoitem = eventInfolist[rootIndex] as Dictionary<string, object>;

                            // Keys absent from the item leave that field as the new object holds
                            // it, and the event is still added even if it has no evnt_id at all.
                            SCSpecialEventInfo specialEventInfo = new SCSpecialEventInfo();

                            if (eventInfoitem.ContainsKey("evnt_id"))
                            {
                                specialEventInfo.mEventId = Convert.ToInt32(eventInfoitem["evnt_id"]);
                            }
                            if (eventInfoitem.ContainsKey("evnt_dur"))
                            {
                                specialEventInfo.mEventDuration = Convert.ToInt32(eventInfoitem["evnt_dur"]);
                            }
                            if (eventInfoitem.ContainsKey("no_of_goal"))
                            {
                                specialEventInfo.mNoOfGoals = Convert.ToInt32(eventInfoitem["no_of_goal"]);
                            }

                            if (eventInfoitem.ContainsKey("lvl_ofst"))
                            {
                                specialEventInfo.mLevelOffset = Convert.ToInt32(eventInfoitem["lvl_ofst"]);
                            }

                            if (eventInfoitem.ContainsKey("coin_rwd_per"))
                            {
                                specialEventInfo.mCoinRewardPercent = Convert.ToInt32(eventInfoitem["coin_rwd_per"]);
                            }

                            if (eventInfoitem.ContainsKey("xp_factor"))
                            {
                                specialEventInfo.mXpFactor = Convert.ToInt32(eventInfoitem["xp_factor"]);
                            }
                            if (eventInfoitem.ContainsKey("deco_rwd_id"))
                            {
                                specialEventInfo.mDecorRewardId = Convert.ToInt32(eventInfoitem["deco_rwd_id"]);
                            }
                            if (eventInfoitem.ContainsKey("spl_evnt_goal_info"))
                            {
                                List<object> eventGoalInfolist = eventInfoitem["spl_evnt_goal_info"] as List<object>;
                                if (eventGoalInfolist != null)
                                {
                                    // Goals keep their JSON order, and that position is the
                                    // inIndex the goal lookups take.
                                    for (int goalInfoIndex = 0; goalInfoIndex < eventGoalInfolist.Count; goalInfoIndex++)
                                    {
                                        Dictionary<string, object> eventGoalItem = eventGoalInfolist[goalInfoIndex] as Dictionary<string, object>;

                                        SCSpecialEventGoalInfo specialEventGoalInfo = new SCSpecialEventGoalInfo();
                                        if (eventGoalItem.ContainsKey("spl_evnt_lvl_info"))
                                        {
                                            List<object> eventGoalLevelInfoList = eventGoalItem["spl_evnt_lvl_info"] as List<object>;
                                            if (eventGoalLevelInfoList != null)
                                            {
                                                // Level entries are stored in JSON order and the
                                                // lookups treat that order as ascending by lvl:
                                                // levels 1, 5, 10 work, but with 5, 1, 10 a level-3
                                                // player stops at the first entry and gets nothing.
                                                for (int goalLevelIndex = 0; goalLevelIndex < eventGoalLevelInfoList.Count; goalLevelIndex++)
                                                {
                                                    Dictionary<string, object> eventGoalLevelInfoItem = eventGoalLevelInfoList[goalLevelIndex] as Dictionary<string, object>;

                                                    SCSpecialEventGoalLevelInfo specialEventGoalLevelInfo = new SCSpecialEventGoalLevelInfo();

                                                    if (eventGoalLevelInfoItem.ContainsKey("lvl"))
                                                    {
                                                        specialEventGoalLevelInfo.mLevelNo = Convert.ToInt32(eventGoalLevelInfoItem["lvl"]);
                                                    }

                                                    if (eventGoalLevelInfoItem.ContainsKey("typ"))
                                                    {
                                                        specialEventGoalLevelInfo.mGoalType = Convert.ToInt32(eventGoalLevelInfoItem["typ"]);
                                                    }
                                                    if (eventGoalLevelInfoItem.ContainsKey("cnt"))
                                                    {
                                                        specialEventGoalLevelInfo.mCount = Convert.ToInt32(eventGoalLevelInfoItem["cnt"]);
                                                    }

                                                    if (eventGoalLevelInfoItem.ContainsKey("lst"))
                                                    {
                                                        // Clearing first means the item list holds only the
                                                        // values from this lst array; a value that is not a
                                                        // list leaves it empty.
                                                        specialEventGoalLevelInfo.mItemList.Clear();
                                                        List<object> itemList = eventGoalLevelInfoItem["lst"] as List<object>;
                                                        if (itemList != null)
                                                        {
                                                            for (int itemIndex = 0; itemIndex < itemList.Count; itemIndex++)
                                                            {
                                                                specialEventGoalLevelInfo.mItemList.Add(Convert.ToInt32(itemList[itemIndex]));
                                                            }
                                                        }
                                                    }

                                                    // Added even when lvl is missing, in which case its
                                                    // level number is whatever the new object holds.
                                                    specialEventGoalInfo.mGoalLevelInfoList.Add(specialEventGoalLevelInfo);
                                                }

                                            }
                                        }

                                        specialEventInfo.mGoalInfoList.Add(specialEventGoalInfo);
                                    }
                                }

                            }

                            // The event is added after its goals are filled, whether or not it has
                            // any.
                            mSpecialEventGoalInfoList.Add(specialEventInfo);
                        }

                    }
                }

                // Time entries are read independently of spl_evnt_info and are not matched against
                // any event settings id.
                if (inJsonValue.ContainsKey("spl_evnt_time"))
                {
                    List<object> specEventGoalInfolist = inJsonValue["spl_evnt_time"] as List<object>;
                    if (specEventGoalInfolist != null)
                    {
                        for (int goalIndex = 0; goalIndex < specEventGoalInfolist.Count; goalIndex++)
                        {
                            Dictionary<string, object> specEventGoalItem = specEventGoalInfolist[goalIndex] as Dictionary<string, object>;

                            SCSpecialEventGoalTimeInfo specialEventGoalTimeInfo = new SCSpecialEventGoalTimeInfo();

                            if (specEventGoalItem.ContainsKey("evnt_id"))
                            {
                                specialEventGoalTimeInfo.mEventId = Convert.ToInt32(specEventGoalItem["evnt_id"]);
                            }
                            if (specEventGoalItem.ContainsKey("evnt_nam"))
                            {
                                // The as-cast gives null when evnt_nam is not a string.
                                specialEventGoalTimeInfo.mEventName = specEventGoalItem["evnt_nam"] as string;
                            }

                            if (specEventGoalItem.ContainsKey("start_tim"))
                            {
                                specialEventGoalTimeInfo.mStartTime = Convert.ToInt32(specEventGoalItem["start_tim"]);
                            }
                            if (specEventGoalItem.ContainsKey("end_tim"))
                            {
                                specialEventGoalTimeInfo.mEndTime = Convert.ToInt32(specEventGoalItem["end_tim"]);
                            }

                            mSpecialEventGoalTimeInfoList.Add(specialEventGoalTimeInfo);

                        }

                    }
                }
            }
        }


        /// <summary>
        /// Only the first time entry with the id is checked, because of the break below, even if a
        /// later duplicate would fall inside the window. Both stored times pass through
        /// SCUtilities.GetLocalTime, and the window is inclusive at both ends: with converted start
        /// 100 and end 200, current times 100 and 200 give true and 201 gives false. An id missing
        /// from the time list gives false.
        /// </summary>
        public bool IsSpecialEventExistForEventId(int inEventId)
        {
            bool specialEventExist = false;
            foreach (SCSpecialEventGoalTimeInfo iterEventTimeInfo in mSpecialEventGoalTimeInfoList)
            {
                if (iterEventTimeInfo.mEventId == inEventId)
                {
                    double currentServerTimestamp = CTimeManager.Instance().GetCurrentTime();
                    double eventStartTime = SCUtilities.GetLocalTime(iterEventTimeInfo.mStartTime);
                    double eventEndTime = SCUtilities.GetLocalTime(iterEventTimeInfo.mEndTime);
                    if ((currentServerTimestamp >= eventStartTime) && (currentServerTimestamp <= eventEndTime))
                    {
                        specialEventExist = true;
                    }
                    break;
                }
            }
            return specialEventExist;
        }

        /// <summary>
        /// Returns the raw stored start value, not passed through SCUtilities.GetLocalTime as
        /// IsSpecialEventExistForEventId does; 1 is returned when no time entry has the id.
        /// </summary>
        public int GetSpecialEventStartTimeForEvent(int inEventId)
        {
            int eventStarttime = 1;
            foreach (SCSpecialEventGoalTimeInfo iterEventTimeInfo in mSpecialEventGoalTimeInfoList)
            {
                if (iterEventTimeInfo.mEventId == inEventId)
                {
                    eventStarttime = iterEventTimeInfo.mStartTime;
                    break;
                }
            }
            return eventStarttime;

        }

        /// <summary>
        /// Same lookup as the start-time getter but for the end value, again unconverted, with 1
        /// when the id is absent.
        /// </summary>
        public int GetSpecialEventEndTimeForEvent(int inEventId)
        {
            int eventEndtime = 1;
            foreach (SCSpecialEventGoalTimeInfo iterEventTimeInfo in mSpecialEventGoalTimeInfoList)
            {
                if (iterEventTimeInfo.mEventId == inEventId)
                {
                    eventEndtime = iterEventTimeInfo.mEndTime;
                    break;
                }
            }
            return eventEndtime;
        }

        /// <summary>
        /// Reads the settings list, not the time list; a found entry returns its stored value even
        /// if no_of_goal was absent from the JSON, so the default of 1 applies only to an unknown
        /// id.
        /// </summary>
        public int GetNumberOfGoalsForEvent(int inEventId)
        {
            int noOfGoals = 1;
            foreach (SCSpecialEventInfo iterEventGoalInfo in mSpecialEventGoalInfoList)
            {
                if (iterEventGoalInfo.mEventId == inEventId)
                {
                    noOfGoals = iterEventGoalInfo.mNoOfGoals;
                    break;
                }
            }
            return noOfGoals;
        }

        /// <summary>
        /// Returns evnt_dur as loaded, in whatever unit the JSON gives, or 1 for an unknown id.
        /// </summary>
        public int GetGoalDurationForEvent(int inEventId)
        {
            int eventGoalDuration = 1;
            foreach (SCSpecialEventInfo iterEventGoalInfo in mSpecialEventGoalInfoList)
            {
                if (iterEventGoalInfo.mEventId == inEventId)
                {
                    eventGoalDuration = iterEventGoalInfo.mEventDuration;
                    break;
                }
            }
            return eventGoalDuration;
        }

        /// <summary>
        /// A matching entry wins over the default even when lvl_ofst was absent, so the 5 here
        /// covers only ids not in the list.
        /// </summary>
        public int GetLevelOffsetForEvent(int inEventId)
        {
            int eventlevelOffset = 5;  /// default level offset if not found
            foreach (SCSpecialEventInfo iterEventGoalInfo in mSpecialEventGoalInfoList)
            {
                if (iterEventGoalInfo.mEventId == inEventId)
                {
                    eventlevelOffset = iterEventGoalInfo.mLevelOffset;
                    break;
                }
            }
            return eventlevelOffset;
        }

        public int GetCoinRewardPercentForEvent(int inEventId)
        {
            int eventcoinRwdPercent = 100;  /// default coin reward percent if not found
            foreach (SCSpecialEventInfo iterEventInfo in mSpecialEventGoalInfoList)
            {
                if (iterEventInfo.mEventId == inEventId)
                {
                    eventcoinRwdPercent = iterEventInfo.mCoinRewardPercent;
                    break;
                }
            }
            return eventcoinRwdPercent;
        }

        /// <summary>
        /// As with the other settings getters, only an unmatched id yields the default.
        /// </summary>
        public int GetXpFactorForEvent(int inEventId)
        {
            int eventXpFactor = 10;  /// default xp factor if its not found
            foreach (SCSpecialEventInfo iterEventInfo in mSpecialEventGoalInfoList)
            {
                if (iterEventInfo.mEventId == inEventId)
                {
                    eventXpFactor = iterEventInfo.mXpFactor;
                    break;
                }
            }
            return eventXpFactor;
        }

        public int GetDecorRewardIdForEvent(int inEventId)
        {
            int decorRwdId = 0;  /// decorative reward id default as zero, zero means invalid id, just in case
            foreach (SCSpecialEventInfo iterEventInfo in mSpecialEventGoalInfoList)
            {
                if (iterEventInfo.mEventId == inEventId)
                {
                    decorRwdId = iterEventInfo.mDecorRewardId;
                    break;
                }
            }
            return decorRwdId;
        }

        /// <summary>
        /// The player's level is read on every call, so the result can change as the player levels
        /// up without reloading config. Within the goal at inIndex, the last level entry whose lvl
        /// is not above the current level wins: with entries at levels 1, 5, 10 holding types 2, 3,
        /// 4 and current level 7, the scan sets 2, then 3, stops at 10 and returns 3. An event
        /// whose goal list is too short for inIndex is skipped.
        /// </summary>
        public int GetGoalTypeForEventAndIndex(int inEventId, int inIndex)
        {
            int goalGype = 0;
            uint levelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCSpecialEventInfo iterEventInfo in mSpecialEventGoalInfoList)
            {
                if ((iterEventInfo.mEventId == inEventId) && iterEventInfo.mGoalInfoList.Count > inIndex)
                {
                    SCSpecialEventGoalInfo goalInfo = iterEventInfo.mGoalInfoList[inIndex];
                    foreach (SCSpecialEventGoalLevelInfo iterGoalLevelInfo in goalInfo.mGoalLevelInfoList)
                    {
                        if (iterGoalLevelInfo.mLevelNo <= levelNumber)
                        {
                            goalGype = iterGoalLevelInfo.mGoalType;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // A result of 0 or less means no level entry applied, so the scan moves on to
                    // any later event with the same id; 0 is returned if none gives a positive
                    // type.
                    if (goalGype > 0)
                    {
                        break;
                    }
                }
            }
            return goalGype;
        }

        /// <summary>
        /// Uses the same last-level-not-above-current rule as GetGoalTypeForEventAndIndex. Because
        /// the starting value 10 is already positive, the first matching event ends the search
        /// unless a level entry set the count to 0 or less. With no applicable level entry the
        /// result stays 10.
        /// </summary>
        public int GetGoalCountForEventAndIndex(int inEventId, int inIndex)
        {
            int goalCount = 10;  /// default goal coint if not found in the config
            uint levelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCSpecialEventInfo iterEventInfo in mSpecialEventGoalInfoList)
            {
                if ((iterEventInfo.mEventId == inEventId) && iterEventInfo.mGoalInfoList.Count > inIndex)
                {
                    SCSpecialEventGoalInfo goalInfo = iterEventInfo.mGoalInfoList[inIndex];
                    foreach (SCSpecialEventGoalLevelInfo iterGoalLevelInfo in goalInfo.mGoalLevelInfoList)
                    {
                        if (iterGoalLevelInfo.mLevelNo <= levelNumber)
                        {
                            goalCount = iterGoalLevelInfo.mCount;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (goalCount > 0)
                    {
                        break;
                    }
                }
            }
            return goalCount;
        }

        public List<int> GetGoalItemListForEventAndIndex(int inEventId, int inIndex)
        {
            List<int> goalItemList = new List<int>();
            uint levelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCSpecialEventInfo iterEventInfo in mSpecialEventGoalInfoList)
            {
                if ((iterEventInfo.mEventId == inEventId) && iterEventInfo.mGoalInfoList.Count > inIndex)
                {
                    SCSpecialEventGoalInfo goalInfo = iterEventInfo.mGoalInfoList[inIndex];
                    foreach (SCSpecialEventGoalLevelInfo iterGoalLevelInfo in goalInfo.mGoalLevelInfoList)
                    {
                        if (iterGoalLevelInfo.mLevelNo <= levelNumber)
                        {
                            // Assigns the stored list itself, so a caller that changes the
                            // returned list changes the loaded config.
                            goalItemList = iterGoalLevelInfo.mItemList;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // An empty list, whether no level applied or its lst was empty, lets a later
                    // event with the same id supply items; if none does, a new empty list is
                    // returned.
                    if (goalItemList.Count > 0)
                    {
                        break;
                    }
                }
            }
            return goalItemList;
        }

        /// <summary>
        /// Returns the whole applicable level entry, shared with the loaded config. It returns null
        /// when the id is unknown, when inIndex is out of range for every match, or when no level
        /// entry is at or below the player's level.
        /// </summary>
        public SCSpecialEventGoalLevelInfo GetGoalItemInfoForEventAndIndex(int inEventId, int inIndex)
        {
            SCSpecialEventGoalLevelInfo goalInfo = null;
            uint levelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCSpecialEventInfo iterEventInfo in mSpecialEventGoalInfoList)
            {
                if ((iterEventInfo.mEventId == inEventId) && iterEventInfo.mGoalInfoList.Count > inIndex)
                {
                    SCSpecialEventGoalInfo goalLevelInfo = iterEventInfo.mGoalInfoList[inIndex];
                    foreach (SCSpecialEventGoalLevelInfo iterGoalLevelInfo in goalLevelInfo.mGoalLevelInfoList)
                    {
                        if (iterGoalLevelInfo.mLevelNo <= levelNumber)
                        {
                            goalInfo = iterGoalLevelInfo;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (goalInfo != null)
                    {
                        break;
                    }
                }
            }
            return goalInfo;
        }
    }

}

/*
 * Loads daily-challenge configuration from a parsed JSON dictionary into two lists: per-challenge
 * settings with nested goals, where each goal holds level tiers, and per-challenge time windows.
 * The two lists are linked only by event id. Every lookup scans its list in order and uses the
 * first entry with the requested id. It returns a fixed fallback when no entry matches. The goal
 * lookups also read the player's current level from SCUserDetailsManager and pick the last tier at
 * or below it, which relies on tiers being listed in ascending level. InitFromJSON has to run
 * first, or every getter answers with its fallback.
 */
using System.Collections.Generic;

namespace StarChef
{
    /// <summary>
    /// One entry of the "daily_challenge_time" array. mStartTime and mEndTime are stored as read
    /// and are only converted with SCUtilities.GetLocalTime inside IsDailyChallengeExistForEventId.
    /// </summary>
    public class SCDailyChallengeGoalTimeInfo
    {
        public int mEventId;
        public string mEventName;
        public int mStartTime;
        public int mEndTime;
        public SCDailyChallengeGoalTimeInfo()
        {}
    }
	
    /// <summary>
    /// One level tier of a goal, read from "daily_challenge_lvl_info". The lookups treat mLevelNo
    /// as the lowest player level the tier applies to. Any field whose key is missing stays 0.
    /// </summary>
    public class SCDailyChallengeGoalLevelInfo
    {
        public int mLevelNo;
        public int mLevelOffset;
        public int mGoalType;
        public int mCount;
        /// <summary>
        /// Created empty in the constructor, so it is never null even when "lst" is absent.
        /// </summary>
        public List<int> mItemList;

        public SCDailyChallengeGoalLevelInfo()
        {
            mItemList = new List<int>();
        }
    }
	
	/// <summary>
	/// One goal slot of a challenge. The inIndex argument of the ...ForEventAndIndex lookups
	/// selects a slot by its position in mGoalInfoList, so JSON order defines the index.
	/// </summary>
	public class SCDailyChallengeGoalInfo
	{
        public List<SCDailyChallengeGoalLevelInfo> mGoalLevelInfoList;

        public SCDailyChallengeGoalInfo()
        {
            mGoalLevelInfoList = new List<SCDailyChallengeGoalLevelInfo>();
        }
	}
	
    /// <summary>
    /// Settings for one challenge from "daily_challenge_info". A key missing from the JSON leaves
    /// its field at 0, not at the fallback that the getters return when no challenge matches. For
    /// example, an entry without "lvl_ofst" makes GetLevelOffsetForEvent return 0 rather than 5.
    /// </summary>
    public class SCDailyChallengeInfo
    {
        public int mEventId;
        public int mEventDuration;
        public int mNoOfGoals;
        public int mLevelOffset;
        public int mCoinRewardPercent;
        public int mXpFactor;
        public int mDecorRewardId;
        public List<SCDailyChallengeGoalInfo> mGoalInfoList;

        public SCDailyChallengeInfo()
        {
            mGoalInfoList = new List<SCDailyChallengeGoalInfo>();
        }
    }

    public class SCDailyChallengeGoalConfigManager
    {
        /// <summary>
        /// Both lists are replaced by InitFromJSON and searched linearly by event id. When ids
        /// repeat, the first entry wins for the single-value getters.
        /// </summary>
        List<SCDailyChallengeInfo> mDailyChallengeGoalInfoList;
        List<SCDailyChallengeGoalTimeInfo> mDailyChallengeGoalTimeInfoList;
        List<int> mAlreadyAddedRecipeIds;
        private static SCDailyChallengeGoalConfigManager instance;

        /// <summary>
        /// Created on first access after a null check. The constructor is public, so an instance
        /// made with new keeps its own lists, apart from this one.
        /// </summary>
        public static SCDailyChallengeGoalConfigManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SCDailyChallengeGoalConfigManager();
                }
                return instance;
            }
        }

        public SCDailyChallengeGoalConfigManager()
        {
            mDailyChallengeGoalInfoList = new List<SCDailyChallengeInfo>();
            mDailyChallengeGoalTimeInfoList = new List<SCDailyChallengeGoalTimeInfo>();
            mAlreadyAddedRecipeIds = new List<int>();
        }
		
        ~SCDailyChallengeGoalConfigManager()
        {
        }

        /// <summary>
        /// Both the time list and mDailyChallengeGoalInfoList are replaced on each call, so the
        /// lookups see the most recently loaded values. Each array element is expected to be a
        /// JSON object, because a non-object
        /// element becomes null and throws on ContainsKey.
        /// </summary>
        public void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
			
            // The lists are reset before the null check, so a null inJsonValue leaves both empty
            // and every getter falls back to its default.
            mDailyChallengeGoalTimeInfoList = new List<SCDailyChallengeGoalTimeInfo>();
            mDailyChallengeGoalInfoList = new List<SCDailyChallengeInfo>();
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("daily_challenge_info"))
                {
                    // If the value is not a JSON array, the cast yields null and no challenges are
                    // loaded, but the time section is still read.
                    var lJSONDailyLoginInfos = inJsonValue["daily_challenge_info"] as List<object>;
                    if (lJSONDailyLoginInfos != null)
                    {
                        for (int i = 0; i < lJSONDailyLoginInfos.Count; i++)
                        {
                            var lJSONDailyLoginLevel = lJSONDailyLoginInfos[i] as Dictionary<string, object>;

                            SCDailyChallengeInfo lDailyChallengeGoalInfo = new SCDailyChallengeInfo();

                            if (lJSONDailyLoginLevel.ContainsKey("challenge_id"))
                            {
                                // Convert.ToInt32 accepts whatever boxed number or numeric string
                                // the parser produced, such as a long or a double; a double is
                                // rounded to the nearest integer.
                                lDailyChallengeGoalInfo.mEventId = System.Convert.ToInt32(lJSONDailyLoginLevel["challenge_id"]);
                            }

                            if (lJSONDailyLoginLevel.ContainsKey("challenge_dur"))
                            {
                                lDailyChallengeGoalInfo.mEventDuration = System.Convert.ToInt32(lJSONDailyLoginLevel["challenge_dur"]);
                            }

                            if (lJSONDailyLoginLevel.ContainsKey("no_of_goal"))
                            {
                                lDailyChallengeGoalInfo.mNoOfGoals = System.Convert.ToInt32(lJSONDailyLoginLevel["no_of_goal"]);
                            }
							
							if (lJSONDailyLoginLevel.ContainsKey("lvl_ofst"))
							{
                                lDailyChallengeGoalInfo.mLevelOffset = System.Convert.ToInt32(lJSONDailyLoginLevel["lvl_ofst"]);
							}
							
							if (lJSONDailyLoginLevel.ContainsKey("coin_rwd_per"))
							{
                                lDailyChallengeGoalInfo.mCoinRewardPercent = System.Convert.ToInt32(lJSONDailyLoginLevel["coin_rwd_per"]);
							}
							
							if (lJSONDailyLoginLevel.ContainsKey("xp_factor"))
							{
                                lDailyChallengeGoalInfo.mXpFactor = System.Convert.ToInt32(lJSONDailyLoginLevel["xp_factor"]);				
							}
							
							if (lJSONDailyLoginLevel.ContainsKey("deco_rwd_id"))
							{
                                lDailyChallengeGoalInfo.mDecorRewardId = System.Convert.ToInt32(lJSONDailyLoginLevel["deco_rwd_id"]);
							}
							
							if (lJSONDailyLoginLevel.ContainsKey("daily_challenge_goal_info"))
							{
								// A missing or non-array goal list leaves mGoalInfoList empty, so
								// every index lookup for this challenge gets its default.
								var lJSONDailyGoalInfo = lJSONDailyLoginLevel["daily_challenge_goal_info"] as List<object>;
								if (lJSONDailyGoalInfo != null)
								{
									for (int j = 0; j < lJSONDailyGoalInfo.Count; j++)
									{
										var lJSONDailyGoalLevel = lJSONDailyGoalInfo[j] as Dictionary<string, object>;
										
										SCDailyChallengeGoalInfo lDailyGoalInfo = new SCDailyChallengeGoalInfo();

										// The goal object is added even when it has no tier list,
										// and such a goal matches no level.
										if (lJSONDailyGoalLevel.ContainsKey("daily_challenge_lvl_info"))
										{
										    var lLevelInfoList = lJSONDailyGoalLevel["daily_challenge_lvl_info"] as List<object>;
										    if (lLevelInfoList != null)
										    {
										        for (int k = 0; k < lLevelInfoList.Count; k++)
										        {
										            var lJsonGoalLevelInfo = lLevelInfoList[k] as Dictionary<string, object>;
										            SCDailyChallengeGoalLevelInfo lDailyGoalLevelInfo = new SCDailyChallengeGoalLevelInfo();

                                                    if (lJsonGoalLevelInfo.ContainsKey("lvl"))
                                                    {
                                                        lDailyGoalLevelInfo.mLevelNo = System.Convert.ToInt32(lJsonGoalLevelInfo["lvl"]);
                                                    }
                                                    if (lJsonGoalLevelInfo.ContainsKey("offset"))
                                                    {
                                                        lDailyGoalLevelInfo.mLevelOffset = System.Convert.ToInt32(lJsonGoalLevelInfo["offset"]);
                                                    }
                                                    if (lJsonGoalLevelInfo.ContainsKey("typ"))
                                                    {
                                                        lDailyGoalLevelInfo.mGoalType = System.Convert.ToInt32(lJsonGoalLevelInfo["typ"]);
                                                    }
                                                    if (lJsonGoalLevelInfo.ContainsKey("cnt"))
                                                    {
                                                        lDailyGoalLevelInfo.mCount = System.Convert.ToInt32(lJsonGoalLevelInfo["cnt"]);
                                                    }

                                                    // A null "lst", or one that is not an array, leaves
                                                    // mItemList empty. Each element goes through
                                                    // Convert.ToInt32, so a non-numeric element throws.
                                                    if (lJsonGoalLevelInfo.ContainsKey("lst") && lJsonGoalLevelInfo["lst"] != null)
                                                    {
                                                        lDailyGoalLevelInfo.mItemList.Clear();
                                                        var lItemIDss = lJsonGoalLevelInfo["lst"] as List<object>;
                                                        if (lItemIDss != null && lItemIDss.Count > 0)
                                                        {
                                                            for(int l = 0; l < lItemIDss.Count; l++)
                                                            {
                                                                lDailyGoalLevelInfo.mItemList.Add(System.Convert.ToInt32(lItemIDss[l]));
                                                            }
                                                        }
                                                    }

                                                    // Tiers are kept in JSON order without sorting. The
                                                    // lookups stop at the first tier above the player's
                                                    // level, so this order must ascend by mLevelNo for
                                                    // later tiers to be reached.
                                                    lDailyGoalInfo.mGoalLevelInfoList.Add(lDailyGoalLevelInfo);
                                                }
                                            }
											}
										lDailyChallengeGoalInfo.mGoalInfoList.Add(lDailyGoalInfo);
									}
								}
							}
				
							// Challenges are appended in JSON order. A repeated challenge_id adds
							// a second entry that the single-value getters never reach, though the
							// index lookups can move on to it.
							mDailyChallengeGoalInfoList.Add(lDailyChallengeGoalInfo);
					}
				}
			}
            // Runs only for non-null input, because it sits inside that check. The time entries
            // are built independently of the challenge list and may name ids the challenge list
            // lacks.
            if (inJsonValue.ContainsKey("daily_challenge_time"))
            {
                var lJSONDailyChallengeDateInfo = inJsonValue["daily_challenge_time"] as List<object>;
                if (lJSONDailyChallengeDateInfo != null)
                {
                    for (int i = 0; i < lJSONDailyChallengeDateInfo.Count; i++)
                    {
                        var lJSONLevel = lJSONDailyChallengeDateInfo[i] as Dictionary<string, object>;

                        SCDailyChallengeGoalTimeInfo lDailyChallengeGoalTimeInfo = new SCDailyChallengeGoalTimeInfo();

                        if (lJSONLevel.ContainsKey("challenge_id"))
                        {
                            lDailyChallengeGoalTimeInfo.mEventId = System.Convert.ToInt32(lJSONLevel["challenge_id"]);
                        }
                        if (lJSONLevel.ContainsKey("challenge_nam"))
                        {
                            // The as-cast yields null for a non-string value, so mEventName can be
                            // null even when the key is present.
                            lDailyChallengeGoalTimeInfo.mEventName = lJSONLevel["challenge_nam"] as string;
                        }
                        if (lJSONLevel.ContainsKey("start_tim"))
                        {
                            lDailyChallengeGoalTimeInfo.mStartTime = System.Convert.ToInt32(lJSONLevel["start_tim"]);
                        }
                        if (lJSONLevel.ContainsKey("end_tim"))
                        {
                            lDailyChallengeGoalTimeInfo.mEndTime = System.Convert.ToInt32(lJSONLevel["end_tim"]);
                        }

                        mDailyChallengeGoalTimeInfoList.Add(lDailyChallengeGoalTimeInfo);
                    }
                }
            }
}
    }

        /// <summary>
        /// Takes the first time entry with the id and reports whether the current time lies in its
        /// window, both ends inclusive. The loop breaks at that first match even when it is outside
        /// the window, so a later entry with the same id is never checked. When no entry matches,
        /// the result is false.
        /// </summary>
        public bool IsDailyChallengeExistForEventId(int inEventId)
        {
            bool lchallengeExistFlag = false;
            foreach (SCDailyChallengeGoalTimeInfo lChallengeInfo in mDailyChallengeGoalTimeInfoList)
            {
                if (lChallengeInfo.mEventId == inEventId)
                {
                    // Only the stored start and end pass through SCUtilities.GetLocalTime; the
                    // current time is used as CTimeManager returns it. For example, a current time
                    // of 150 with a converted start of 100 and end of 150 counts as inside.
                    double lcurrenttimeStamp = Neuron.CTimeManager.Instance().GetCurrentTime();
                    double lstartTimeStamp = SCUtilities.GetLocalTime(lChallengeInfo.mStartTime);
                    double lendTimeStamp = SCUtilities.GetLocalTime(lChallengeInfo.mEndTime);

                    if (lcurrenttimeStamp >= lstartTimeStamp && lcurrenttimeStamp <= lendTimeStamp)
                    {
                        lchallengeExistFlag = true;
                    }
                    break;
                }
            }
            return lchallengeExistFlag;
        }

        /// <summary>
        /// Returns the unconverted mStartTime of the first matching time entry, or 1 when no entry
        /// has the id.
        /// </summary>
        public int GetDailyChallengeStartTimeForEvent(int inEventId)
        {
            int lChallengeStartTime = 1;
            foreach (SCDailyChallengeGoalTimeInfo lChallengeInfo in mDailyChallengeGoalTimeInfoList)
            {
                if (lChallengeInfo.mEventId == inEventId)
                {
                    lChallengeStartTime = lChallengeInfo.mStartTime;
                    break;
                }
            }
            return lChallengeStartTime;
        }
        
        /// <summary>
        /// Same search as the start-time getter, returning the unconverted mEndTime, or 1 when the
        /// id is absent.
        /// </summary>
        public int GetDailyChallengeEndTimeForEvent(int inEventId)
        {
            int lChallengeEndTime = 1;
            foreach (SCDailyChallengeGoalTimeInfo lChallengeInfo in mDailyChallengeGoalTimeInfoList)
            {
                if (lChallengeInfo.mEventId == inEventId)
                {
                    lChallengeEndTime = lChallengeInfo.mEndTime;
                    break;
                }
            }
            return lChallengeEndTime;
        }

        /// <summary>
        /// The first challenge with the id supplies mNoOfGoals, read from "no_of_goal". The value
        /// is not checked against mGoalInfoList.Count. The fallback 1 applies only when nothing
        /// matches.
        /// </summary>
        public int GetNumberOfGoalsForEvent(int inEventId)
        {
            int lChallengeNoofGoals = 1;
            foreach (SCDailyChallengeInfo lChallengeInfo in mDailyChallengeGoalInfoList)
            {
                if (lChallengeInfo.mEventId == inEventId)
                {
                    lChallengeNoofGoals = lChallengeInfo.mNoOfGoals;
                    break;
                }
            }
            return lChallengeNoofGoals;
        }

        /// <summary>
        /// Returns mEventDuration, from "challenge_dur", of the first matching challenge, or 1 when
        /// none matches.
        /// </summary>
        public int GetGoalDurationForEvent(int inEventId)
        {
            int lGoalDuration = 1;
            foreach (SCDailyChallengeInfo lChallengeInfo in mDailyChallengeGoalInfoList)
            {
                if (lChallengeInfo.mEventId == inEventId)
                {
                    lGoalDuration = lChallengeInfo.mEventDuration;
                    break;
                }
            }
            return lGoalDuration;
        }
		
		/// <summary>
		/// Reads the challenge-wide offset from "lvl_ofst". The per-tier mLevelOffset of
		/// SCDailyChallengeGoalLevelInfo is separate and is not consulted here.
		/// </summary>
		public int GetLevelOffsetForEvent(int inEventId)
		{
			int lLevelOffset = 5;
            foreach (SCDailyChallengeInfo lChallengeInfo in mDailyChallengeGoalInfoList)
            {
                if (lChallengeInfo.mEventId == inEventId)
                {
					lLevelOffset = lChallengeInfo.mLevelOffset;
                    break;
                }
            }
            return lLevelOffset;
		}
		
		/// <summary>
		/// Returns "coin_rwd_per" of the first matching challenge, or 100 when no challenge has the
		/// id.
		/// </summary>
		public int GetCoinRewardPercentForEvent(int inEventId)
		{
			int lCoinouts = 100;
            foreach (SCDailyChallengeInfo lChallengeInfo in mDailyChallengeGoalInfoList)
            {
                if (lChallengeInfo.mEventId == inEventId)
                {
					lCoinouts = lChallengeInfo.mCoinRewardPercent;
                    break;
                }
            }
            return lCoinouts;
		}
		
		/// <summary>
		/// Returns "xp_factor" of the first matching challenge, or 10 when no challenge has the id.
		/// </summary>
		public int GetXpFactorForEvent(int inEventId)
		{
			int lXpFactor = 10;
            foreach (SCDailyChallengeInfo lChallengeInfo in mDailyChallengeGoalInfoList)
            {
                if (lChallengeInfo.mEventId == inEventId)
                {
					lXpFactor = lChallengeInfo.mXpFactor;
                    break;
                }
            }
            return lXpFactor;
		}
		
		/// <summary>
		/// Returns "deco_rwd_id" of the first matching challenge, or 0. A match whose key was
		/// missing also gives 0, so the two cases look the same.
		/// </summary>
		public int GetDecorRewardIdForEvent(int inEventId)
		{
			int lDecorRewardId = 0;
            foreach (SCDailyChallengeInfo lChallengeInfo in mDailyChallengeGoalInfoList)
            {
                if (lChallengeInfo.mEventId == inEventId)
                {
					lDecorRewardId = lChallengeInfo.mDecorRewardId;
                    break;
                }
            }
            return lDecorRewardId;
		}

        /// <summary>
        /// Takes the goal at position inIndex of the first challenge with the id that has more than
        /// inIndex goals. It then walks that goal's tiers and keeps the type of the last tier whose
        /// mLevelNo is at or below the player's level. Example: tiers at levels 1, 10 and 20 with
        /// types 2, 3 and 4 give 3 at player level 15, and no tier at level 0. A result of 0 or
        /// less moves on to the next challenge with the same id. A negative inIndex passes the
        /// Count check and then throws from the list indexer.
        /// </summary>
        public int GetGoalTypeForEventAndIndex(int inEventId, int inIndex)
        {
            int lGoalType = 0;
            // mLevelNo is an int and this level is a uint, so C# compares them as long values, and
            // a negative mLevelNo matches every level.
            uint lCurrentLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCDailyChallengeInfo lChallengeInfo in mDailyChallengeGoalInfoList)
            {
                if (lChallengeInfo.mEventId == inEventId && lChallengeInfo.mGoalInfoList.Count > inIndex)
                {
                    SCDailyChallengeGoalInfo lGoalInfo = lChallengeInfo.mGoalInfoList[inIndex];
                    foreach (SCDailyChallengeGoalLevelInfo lGoalLevelInfo in lGoalInfo.mGoalLevelInfoList)
                    {
                        if (lGoalLevelInfo.mLevelNo <= lCurrentLevelNo)
                        {
                            lGoalType = lGoalLevelInfo.mGoalType;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (lGoalType > 0)
                    {
                        break;
                    }
                }
            }
            return lGoalType;
        }

        /// <summary>
        /// Same walk as GetGoalTypeForEventAndIndex, returning mCount. The fallback 10 is already
        /// positive, so the first challenge whose goal list is long enough ends the search even
        /// when no tier fits the level, and the result is then 10. Only a matched tier with a count
        /// of 0 or less lets the search go on to a later challenge with the id.
        /// </summary>
        public int GetGoalCountForEventAndIndex(int inEventId, int inIndex)
        {
            int lGoalCount = 10;
            uint lCurrentLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCDailyChallengeInfo lChallengeInfo in mDailyChallengeGoalInfoList)
            {
                if (lChallengeInfo.mEventId == inEventId && lChallengeInfo.mGoalInfoList.Count > inIndex)
                {
                    SCDailyChallengeGoalInfo lGoalInfo = lChallengeInfo.mGoalInfoList[inIndex];
                    foreach (SCDailyChallengeGoalLevelInfo lGoalLevelInfo in lGoalInfo.mGoalLevelInfoList)
                    {
                        if (lGoalLevelInfo.mLevelNo <= lCurrentLevelNo)
                        {
                            lGoalCount = lGoalLevelInfo.mCount;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (lGoalCount > 0)
                    {
                        break;
                    }
                }
            }
            return lGoalCount;
        }

        /// <summary>
        /// Same walk, but it returns the tier's own mItemList rather than a copy, so changes made
        /// by the caller alter the loaded config until the next InitFromJSON. An empty result, from
        /// no fitting tier or a tier with no items, lets the search try a later challenge with the
        /// same id.
        /// </summary>
        public List<int> GetGoalItemListForEventAndIndex(int inEventId, int inIndex)
        {
            List<int> lGoalItemList = new List<int>();
            uint lCurrentLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCDailyChallengeInfo lChallengeInfo in mDailyChallengeGoalInfoList)
            {
                if (lChallengeInfo.mEventId == inEventId && lChallengeInfo.mGoalInfoList.Count > inIndex)
                {
                    SCDailyChallengeGoalInfo lGoalInfo = lChallengeInfo.mGoalInfoList[inIndex];
                    foreach (SCDailyChallengeGoalLevelInfo lGoalLevelInfo in lGoalInfo.mGoalLevelInfoList)
                    {
                        if (lGoalLevelInfo.mLevelNo <= lCurrentLevelNo)
                        {
                            lGoalItemList = lGoalLevelInfo.mItemList;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (lGoalItemList.Count > 0)
                    {
                        break;
                    }
                }
            }
            return lGoalItemList;
        }

        /// <summary>
        /// Same walk, returning the stored tier object itself. It returns null when no challenge
        /// has the id, the index is out of range, or no tier is at or below the player's level.
        /// </summary>
        public SCDailyChallengeGoalLevelInfo GetGoalItemInfoForEventAndIndex(int inEventId, int inIndex)
        {
            SCDailyChallengeGoalLevelInfo lGoalLevelInfo = null;
            uint lCurrentLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCDailyChallengeInfo lChallengeInfo in mDailyChallengeGoalInfoList)
            {
                if (lChallengeInfo.mEventId == inEventId && lChallengeInfo.mGoalInfoList.Count > inIndex)
                {
                    SCDailyChallengeGoalInfo lGoalInfo = lChallengeInfo.mGoalInfoList[inIndex];
                    foreach (SCDailyChallengeGoalLevelInfo lLevelInfo in lGoalInfo.mGoalLevelInfoList)
                    {
                        if (lLevelInfo.mLevelNo <= lCurrentLevelNo)
                        {
                            lGoalLevelInfo = lLevelInfo;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (lGoalLevelInfo != null)
                    {
                        break;
                    }
                }
            }
            return lGoalLevelInfo;
        }

        /// <summary>
        /// Returns the event id of every time entry, in load order and with duplicates kept, so the
        /// list's Count equals the number of time entries.
        /// </summary>
        public List<int> GetDailyChallengeCount()
        {
            List<int> lChallengeCountList = new List<int>();
            if (mDailyChallengeGoalTimeInfoList != null)
            {
                foreach (SCDailyChallengeGoalTimeInfo lInfo in mDailyChallengeGoalTimeInfoList)
                {
                    lChallengeCountList.Add(lInfo.mEventId);
                }
            }
            return lChallengeCountList;
        }


    }
}

/*
 * Loads chef challenge event configuration from parsed JSON into one shared instance and answers
 * queries about it. InitFromJSON turns each entry of the event list into an
 * SCChefChallengeEventInfo stored in mEventInfoMap, an OrderedDictionary keyed by event id that
 * keeps load order; every query looks up or walks that map, so nothing but defaults comes back
 * until InitFromJSON has run. The time queries compare SCGameTimeManager's current time with event
 * dates passed through SCUtilities.GetLocalTime, and they skip terminated events and events
 * already reported as shown. Reward and daily goal queries pick table entries by the user's
 * current level.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace StarChef
{
	// SCRevChefChallengeConfigManager class
	public partial class SCRevChefChallengeConfigManager
	{
		// private constructor to disable instantiation by outsiders
		private SCRevChefChallengeConfigManager ()
		{
			// create default instance member variables
			mEventInfoMap = new OrderedDictionary();
		}
		
		~SCRevChefChallengeConfigManager()
		{
			mEventInfoMap = null;
		}

		// static instance of this class
		private static SCRevChefChallengeConfigManager mInstance = null;
		
		// static method
		public static SCRevChefChallengeConfigManager Instance()
		{
			// The instance is created on the first call and stored in mInstance; later calls
			// return that stored object, so all callers share one mEventInfoMap.
			if (mInstance == null)
			{
				mInstance = new SCRevChefChallengeConfigManager ();
			}
			return mInstance;	
		}

        // method to load JSON data
        public void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            // A null argument, or one without the chf_chall_evnt key, returns without touching
            // mEventInfoMap, so previously loaded events stay; the map is cleared and rebuilt only
            // when the key is present.
            if (inJsonValue != null)
            {
                // check whether event list is present in json
                if (inJsonValue.ContainsKey("chf_chall_evnt") == true)
                {
                    // clear the map before loading data
                    mEventInfoMap.Clear();

                    // get the data list
                    List<object> eventInfoList = inJsonValue ["chf_chall_evnt"] as List<object>;

                    // The value under chf_chall_evnt is read as a List<object> whose items are
                    // Dictionary<string, object> objects; each item becomes one
                    // SCChefChallengeEventInfo, and any key missing from it leaves that field at
                    // its C# default (0, 0.0, false or null).
                    for (int index = 0; index < eventInfoList.Count; index++)
                    {
                        // retrieve the event info json data
                        Dictionary<string, object> eventInfoJsonData = eventInfoList[index] as Dictionary<string, object>;

                        // create an object of event info class
                        SCChefChallengeEventInfo eventInfo = new SCChefChallengeEventInfo();

                        // extract the required data
                        if (eventInfoJsonData.ContainsKey("id"))
                        {
                            // The id becomes the key in mEventInfoMap; an entry without id keeps
                            // 0, and two entries with the same id make OrderedDictionary.Add throw
                            // ArgumentException, which ends the load with only the events before
                            // it in the map.
                            eventInfo.mEventId = System.Convert.ToInt32 (eventInfoJsonData ["id"]);
                        }
                        
                        if (eventInfoJsonData.ContainsKey("strt_dat"))
                        {
                            // Dates are stored exactly as given; the availability checks pass them
                            // through SCUtilities.GetLocalTime before comparing, while the
                            // GetEventEntry date getters return these raw values.
                            eventInfo.mEventEntryStartDate = System.Convert.ToDouble (eventInfoJsonData ["strt_dat"]);
                        }

                        if (eventInfoJsonData.ContainsKey("end_dat"))
                        {
                            eventInfo.mEventEntryEndDate = System.Convert.ToDouble (eventInfoJsonData ["end_dat"]);
                        }
                        
                        // The preview date opens the span in which GetCurrentEventId's second pass
                        // and IsPreviewPeriodOfChefChallengeEvent consider the event.
                        if (eventInfoJsonData.ContainsKey("prev_dat"))
                        {
                            eventInfo.mEventEntryPreviewDate = System.Convert.ToDouble (eventInfoJsonData ["prev_dat"]);
                        }
                        
                        if (eventInfoJsonData.ContainsKey("dura"))
                        {
                            // System.Convert accepts whatever numeric type or numeric string the
                            // JSON parser produced; a double is rounded to the nearest integer
                            // with ties to even, so 7.5 becomes 8 and 6.5 becomes 6.
                            eventInfo.mEventDurationInDays = System.Convert.ToInt32 (eventInfoJsonData ["dura"]);
                        }
                        
                        if (eventInfoJsonData.ContainsKey("trgt_usr"))
                        {
                            // mTargetUser decides who sees the event:
                            // HasAnyChefChallengeEventAtTime and
                            // IsPreviewPeriodOfChefChallengeEvent accept 1 for every user and 2
                            // only when IsSpecificTargetedUser is true; any other value, including
                            // the default 0, never passes those checks.
                            eventInfo.mTargetUser = System.Convert.ToInt32 (eventInfoJsonData ["trgt_usr"]);
                        }
                        
                        if (eventInfoJsonData.ContainsKey("evnt_key"))
                        {
                            // Convert.ToString turns a non-string JSON value, such as a number,
                            // into its text form.
                            eventInfo.mEventKey = System.Convert.ToString (eventInfoJsonData ["evnt_key"]);
                        }
                        
                        if (eventInfoJsonData.ContainsKey("extd_rwd_dur"))
                        {
                            eventInfo.mExtentedRewardDuration = System.Convert.ToInt32(eventInfoJsonData["extd_rwd_dur"]);
                        }
                        
                        if (eventInfoJsonData.ContainsKey("fnl_rwd_typ"))
                        {
                            eventInfo.mFinalRewardType = System.Convert.ToInt32(eventInfoJsonData["fnl_rwd_typ"]);
                        }
                        // ShouldUseSecondaryReward inspects only the primary type, and
                        // GetFinalRewardType returns this secondary type when its flag is set.
                        if (eventInfoJsonData.ContainsKey("snd_rwd_typ"))
                        {
                            eventInfo.mSecondaryRewardType = System.Convert.ToInt32(eventInfoJsonData["snd_rwd_typ"]);
                        }
                        
                        // Set explicitly before the optional override; a true value makes
                        // GetCurrentEventId and both availability checks skip this event.
                        eventInfo.mShouldTerminateEvent = false;
                        if (eventInfoJsonData.ContainsKey("shd_termi"))
                        {
                            eventInfo.mShouldTerminateEvent = System.Convert.ToBoolean(eventInfoJsonData["shd_termi"]);
                        }
                        
                        if (eventInfoJsonData.ContainsKey("termi_rwd_typ"))
                        {
                            // The integer is cast to the enum without a range check, so a value
                            // with no named member is stored as is and later returned by
                            // GetTerminationRewardType.
                            eventInfo.mTerminationRewardType = (SCChefChallengeTerminationRewardType) System.Convert.ToInt32(eventInfoJsonData["termi_rwd_typ"]);
                        }
                        
                        if (eventInfoJsonData.ContainsKey("termi_rwd_cnt"))
                        {
                            eventInfo.mTerminationRewardCount = System.Convert.ToInt32(eventInfoJsonData["termi_rwd_cnt"]);
                        }

                        if (eventInfoJsonData.ContainsKey("hat_eq_key"))
                        {
                            eventInfo.mChefHatEquivalentToKey = System.Convert.ToInt32(eventInfoJsonData["hat_eq_key"]);
                        }
                        
                        if (eventInfoJsonData.ContainsKey("csh_eq_key"))
                        {
                            eventInfo.mCashEquivalentToKey = System.Convert.ToInt32(eventInfoJsonData["csh_eq_key"]);
                        }
                        
                        // Each list and map below is created even when its JSON key is missing, so
                        // the getters can iterate them for any loaded event and simply find no
                        // entries.
                        eventInfo.mReduceCookGrowTimeInfoList = new List<SCChefChallengeReduceCookGrowTimeInfo>();
                        
                        if (eventInfoJsonData.ContainsKey("redu_goal"))
                        {
                            List<object> reduceCookGrowTimeInfoList = eventInfoJsonData["redu_goal"] as List<object>;
                            // Entries keep JSON order; GetCookTimeReductionPercentForTime returns
                            // the first entry whose remaining time is at least the asked time, so
                            // this order decides which percentage wins.
                            for (int index1 = 0; index1 < reduceCookGrowTimeInfoList.Count; index1++)
                            {
                                // retrieve the reduce cook grow time info json data
                                Dictionary<string, object> reduceCookGrowTimeInfoJsonData = reduceCookGrowTimeInfoList[index1] as Dictionary<string, object>;

                                // create an object of reduce cook grow time info class
                                SCChefChallengeReduceCookGrowTimeInfo reduceCookGrowTimeInfo = new SCChefChallengeReduceCookGrowTimeInfo();

                                // A missing rema_tim leaves 0, so the entry matches only asked
                                // times of 0 or less; a missing redu_per gives a 0 percent
                                // reduction.
                                reduceCookGrowTimeInfo.mRemainingTime = 0;
                                reduceCookGrowTimeInfo.mCookGrowTimeReductionPercent = 0;

                                // extract the required data
                                if (reduceCookGrowTimeInfoJsonData.ContainsKey("rema_tim"))
                                {
                                    reduceCookGrowTimeInfo.mRemainingTime = System.Convert.ToInt32(reduceCookGrowTimeInfoJsonData["rema_tim"]);
                                }
                                
                                if (reduceCookGrowTimeInfoJsonData.ContainsKey("redu_per"))
                                {
                                    reduceCookGrowTimeInfo.mCookGrowTimeReductionPercent = System.Convert.ToInt32(reduceCookGrowTimeInfoJsonData["redu_per"]);
                                }

                                eventInfo.mReduceCookGrowTimeInfoList.Add(reduceCookGrowTimeInfo);
                            }
                        }
                        
                        eventInfo.mFinalRewardLevelInfoList = new List<SCChefChallengeFinalRewardLevelInfo>();
                        
                        if (eventInfoJsonData.ContainsKey("rwd_lvl_info"))
                        {
                            List<object> finalRewardLevelInfoList = eventInfoJsonData["rwd_lvl_info"] as List<object>;
                            // The level lookups in GetFinalRewardFrequency and its two sibling
                            // getters stop at the first entry above the user's level, so they read
                            // this list in ascending lvl_no order; the loader keeps JSON order and
                            // does not sort.
                            for (int index1 = 0; index1 < finalRewardLevelInfoList.Count; index1++)
                            {
                                // retrieve the reward level info json data
                                Dictionary<string, object> finalRewardLevelInfoJsonData = finalRewardLevelInfoList[index1] as Dictionary<string, object>;

                                // create an object of reward level info class
                                SCChefChallengeFinalRewardLevelInfo finalRewardLevel = new SCChefChallengeFinalRewardLevelInfo();

                                // The level defaults to 1, so an entry without lvl_no applies from
                                // level 1 upward; the reward values default to 0.
                                finalRewardLevel.mlevelNo = 1;
                                finalRewardLevel.mFinalRewardFrequency = 0;
                                finalRewardLevel.mFinalRewardAmtOrDura = 0;
                                finalRewardLevel.mFinalRewardPercentOrMultiplier = 0;

                                // extract the required data
                                if (finalRewardLevelInfoJsonData.ContainsKey("lvl_no"))
                                {
                                    finalRewardLevel.mlevelNo = System.Convert.ToInt32(finalRewardLevelInfoJsonData["lvl_no"]);
                                }
                                
                                if (finalRewardLevelInfoJsonData.ContainsKey("fnl_rwd_freq"))
                                {
                                    finalRewardLevel.mFinalRewardFrequency = System.Convert.ToInt32(finalRewardLevelInfoJsonData["fnl_rwd_freq"]);
                                }
                                
                                if (finalRewardLevelInfoJsonData.ContainsKey("fnl_rwd_amt"))
                                {
                                    finalRewardLevel.mFinalRewardAmtOrDura = System.Convert.ToInt32(finalRewardLevelInfoJsonData["fnl_rwd_amt"]);
                                }
                                
                                if (finalRewardLevelInfoJsonData.ContainsKey("fnl_rwd_per"))
                                {
                                    finalRewardLevel.mFinalRewardPercentOrMultiplier = System.Convert.ToInt32(finalRewardLevelInfoJsonData["fnl_rwd_per"]);
                                }

                                eventInfo.mFinalRewardLevelInfoList.Add(finalRewardLevel);
                            }
                        }

                        // Built exactly like the primary list, from snd_rwd_lvl_info with the same
                        // keys and defaults; the level getters switch to it when called with
                        // inShouldUseSecondaryReward true.
                        eventInfo.mSecondaryRewardLevelInfoList = new List<SCChefChallengeFinalRewardLevelInfo>();
                        
                        if (eventInfoJsonData.ContainsKey("snd_rwd_lvl_info"))
                        {
                            List<object> finalRewardLevelInfoList = eventInfoJsonData["snd_rwd_lvl_info"] as List<object>;
                            for (int index1 = 0; index1 < finalRewardLevelInfoList.Count; index1++)
                            {
                                // retrieve the reward level info json data
                                Dictionary<string, object> finalRewardLevelInfoJsonData = finalRewardLevelInfoList[index1] as Dictionary<string, object>;
                                
                                // create an object of reward level info class
                                SCChefChallengeFinalRewardLevelInfo finalRewardLevel = new SCChefChallengeFinalRewardLevelInfo();
                                
                                finalRewardLevel.mlevelNo = 1;
                                finalRewardLevel.mFinalRewardFrequency = 0;
                                finalRewardLevel.mFinalRewardAmtOrDura = 0;
                                finalRewardLevel.mFinalRewardPercentOrMultiplier = 0;
                                
                                // extract the required data
                                if (finalRewardLevelInfoJsonData.ContainsKey("lvl_no"))
                                {
                                    finalRewardLevel.mlevelNo = System.Convert.ToInt32(finalRewardLevelInfoJsonData["lvl_no"]);
                                }
                                
                                if (finalRewardLevelInfoJsonData.ContainsKey("fnl_rwd_freq"))
                                {
                                    finalRewardLevel.mFinalRewardFrequency = System.Convert.ToInt32(finalRewardLevelInfoJsonData["fnl_rwd_freq"]);
                                }
                                
                                if (finalRewardLevelInfoJsonData.ContainsKey("fnl_rwd_amt"))
                                {
                                    finalRewardLevel.mFinalRewardAmtOrDura = System.Convert.ToInt32(finalRewardLevelInfoJsonData["fnl_rwd_amt"]);
                                }
                                
                                if (finalRewardLevelInfoJsonData.ContainsKey("fnl_rwd_per"))
                                {
                                    finalRewardLevel.mFinalRewardPercentOrMultiplier = System.Convert.ToInt32(finalRewardLevelInfoJsonData["fnl_rwd_per"]);
                                }
                                
                                eventInfo.mSecondaryRewardLevelInfoList.Add(finalRewardLevel);
                            }
                        }

                        // fill the daily goal level info
                        eventInfo.mDailyGoalLevelInfoMap = new OrderedDictionary();

                        // Daily goal levels are keyed by lvl_no in load order; GetEventLevelInfo
                        // later pairs each key with its value by position in this map.
                        if (eventInfoJsonData.ContainsKey("lvl_info"))
                        {
                            // get the level info list
                            List<object> dailyGoalLevelInfoList = eventInfoJsonData["lvl_info"] as List<object>;
                            
                            // create level infos
                            for (int index1 = 0; index1 < dailyGoalLevelInfoList.Count; index1++)
                            {
                                // retrieve the level info json data
                                Dictionary<string, object> levelInfoJsonData = dailyGoalLevelInfoList[index1] as Dictionary<string, object>;
                                
                                // create an object of level info class
                                SCChefChallengeDailyGoalLevelInfo levelInfo = new SCChefChallengeDailyGoalLevelInfo();

                                // init values with default
                                levelInfo.mLevelNumber = 0;
                                // Each key absent from a level entry falls back to the value set
                                // here, so a level can override only some fields; these defaults
                                // apply only to loaded levels, not to the fresh instance
                                // GetEventLevelInfo returns when no level matches.
                                levelInfo.mNumberOfRecipeGoals = 1;
                                levelInfo.mNumberOfCropGoals = 1;
                                levelInfo.mItemSelectionOffset = 5;                                
                                levelInfo.mDifficultyLevel = 0;                                
                                levelInfo.mEasyCookDuration = 3600;
                                levelInfo.mEasyGrowDuration = 3600;
                                levelInfo.mMediumCookDuration = 1200;
                                levelInfo.mMediumGrowDuration = 1200;
                                levelInfo.mHardCookDuration = 2400;
                                levelInfo.mHardGrowDuration = 2400;
                                levelInfo.mMaxRecipeQuantity = 3;
                                levelInfo.mMaxCropQuantity = 3;
                                levelInfo.mGoalRewardType = 1;
                                levelInfo.mGoalRewardDivisionFactor = 100;
                                
                                // extract the required data
                                if(levelInfoJsonData.ContainsKey("lvl_no"))
                                {
                                    // An entry without lvl_no keeps key 0, and a repeated level
                                    // number makes the Add below throw ArgumentException, ending
                                    // the load before this event reaches mEventInfoMap.
                                    levelInfo.mLevelNumber = System.Convert.ToInt32 (levelInfoJsonData ["lvl_no"]);
                                }

                                if(levelInfoJsonData.ContainsKey("no_of_recp_gols"))
                                {
                                    levelInfo.mNumberOfRecipeGoals = System.Convert.ToInt32 (levelInfoJsonData ["no_of_recp_gols"]);
                                }

                                if(levelInfoJsonData.ContainsKey("no_of_crp_gols"))
                                {
                                    levelInfo.mNumberOfCropGoals = System.Convert.ToInt32 (levelInfoJsonData ["no_of_crp_gols"]);
                                }
                                
                                if(levelInfoJsonData.ContainsKey("ele_sel_ofset"))
                                {
                                    levelInfo.mItemSelectionOffset = System.Convert.ToInt32 (levelInfoJsonData ["ele_sel_ofset"]);
                                }                                
                                
                                if(levelInfoJsonData.ContainsKey("diff_lvl"))
                                {
                                    levelInfo.mDifficultyLevel = System.Convert.ToInt32 (levelInfoJsonData ["diff_lvl"]);
                                }
                                
                                if(levelInfoJsonData.ContainsKey("esy_cok_dur"))
                                {
                                    levelInfo.mEasyCookDuration = System.Convert.ToInt32 (levelInfoJsonData ["esy_cok_dur"]);
                                }

                                if(levelInfoJsonData.ContainsKey("esy_grw_dur"))
                                {
                                    levelInfo.mEasyGrowDuration = System.Convert.ToInt32 (levelInfoJsonData ["esy_grw_dur"]);
                                }
                                
                                if(levelInfoJsonData.ContainsKey("med_cok_dur"))
                                {
                                    levelInfo.mMediumCookDuration = System.Convert.ToInt32 (levelInfoJsonData ["med_cok_dur"]);
                                }
                                
                                if(levelInfoJsonData.ContainsKey("med_grw_dur"))
                                {
                                    levelInfo.mMediumGrowDuration = System.Convert.ToInt32 (levelInfoJsonData ["med_grw_dur"]);
                                }
                                
                                if(levelInfoJsonData.ContainsKey("hrd_cok_dur"))
                                {
                                    levelInfo.mHardCookDuration = System.Convert.ToInt32 (levelInfoJsonData ["hrd_cok_dur"]);
                                }
                                
                                if(levelInfoJsonData.ContainsKey("hrd_grw_dur"))
                                {
                                    levelInfo.mHardGrowDuration = System.Convert.ToInt32 (levelInfoJsonData ["hrd_grw_dur"]);
                                }
                                
                                if(levelInfoJsonData.ContainsKey("max_recp_quan"))
                                {
                                    levelInfo.mMaxRecipeQuantity = System.Convert.ToInt32 (levelInfoJsonData ["max_recp_quan"]);
                                }
                                
                                if(levelInfoJsonData.ContainsKey("max_crop_quan"))
                                {
                                    levelInfo.mMaxCropQuantity = System.Convert.ToInt32 (levelInfoJsonData ["max_crop_quan"]);
                                }

                                if(levelInfoJsonData.ContainsKey("gol_rwd_typ"))
                                {
                                    levelInfo.mGoalRewardType = System.Convert.ToInt32 (levelInfoJsonData ["gol_rwd_typ"]);
                                }
                                
                                if(levelInfoJsonData.ContainsKey("gol_rwd_div_fact"))
                                {
                                    levelInfo.mGoalRewardDivisionFactor = System.Convert.ToInt32 (levelInfoJsonData ["gol_rwd_div_fact"]);
                                }
                                
                                // The level number is boxed as an int key, which GetEventLevelInfo
                                // relies on when it copies the keys into an int array.
                                eventInfo.mDailyGoalLevelInfoMap.Add (levelInfo.mLevelNumber, levelInfo);
                            }
                        }

                        // add the created event info to event info map
                        mEventInfoMap.Add (eventInfo.mEventId, eventInfo);
                    }
                }
            }
        }

		// method to get the current event identifier
        public int GetCurrentEventId()
        {
            // Stays 0 when neither pass finds an event.
            int currEventId = 0;
            
            // get current time
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            // get the event id based the conditions
            foreach (System.Collections.DictionaryEntry eventEntry in mEventInfoMap)
            {
                // Events are visited in load order, so when several windows overlap the
                // earliest-loaded qualifying event wins.
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) eventEntry.Value;
                
                // continue checking for qualified event if the current event doesn't have proper event info
                if (eventInfo == null || eventInfo.mShouldTerminateEvent == true || SCUserDetailsManager.Instance.HasShownChefChallengeEventWithId(eventInfo.mEventId))
                    continue;
                
                // Stored dates are converted with SCUtilities.GetLocalTime before they are
                // compared with the current time from SCGameTimeManager.
                double eventStartTime = SCUtilities.GetLocalTime(eventInfo.mEventEntryStartDate);
                double eventEndTime = SCUtilities.GetLocalTime(eventInfo.mEventEntryEndDate);

                // The entry window is half-open: with a converted start of 1000 and end of 2000,
                // time 1000 matches and 2000 does not. This pass does not look at mTargetUser.
                if (currentTime >= eventStartTime && currentTime < eventEndTime)
                {
                    // found the event, get the eventId
                    currEventId = eventInfo.mEventId;
                    break;
                }
            }

            // if all events are still in preview period check the preview period of events
            if(currEventId == 0)
            {
                // Runs only when no event is inside its entry window; it accepts an event whose
                // preview date has been reached but whose end has not, so a previewed event's id
                // is returned before its start date.
                foreach (System.Collections.DictionaryEntry eventEntry in mEventInfoMap)
                {
                    SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) eventEntry.Value;
                    
                    // continue checking for qualified event if the current event doesn't have proper event info
                    if (eventInfo == null || eventInfo.mShouldTerminateEvent == true || SCUserDetailsManager.Instance.HasShownChefChallengeEventWithId(eventInfo.mEventId))
                        continue;
                    
                    double eventEntryPrevDate = SCUtilities.GetLocalTime(eventInfo.mEventEntryPreviewDate);
                    double eventEndTime = SCUtilities.GetLocalTime(eventInfo.mEventEntryEndDate);
                    
                    // The span runs from the preview date, inclusive, up to the end date,
                    // exclusive, so it also covers the entry window of any event the first pass
                    // already passed over.
                    if (currentTime >= eventEntryPrevDate && currentTime < eventEndTime && !SCUserDetailsManager.Instance.HasShownChefChallengeEventWithId(eventInfo.mEventId))
                    {
                        // found the event, get the eventId
                        currEventId = eventInfo.mEventId;
                        break;
                    }
                }
            }
            
            return currEventId;
        }
        
        // method to check whether any of the Chef challenge events are available
        public bool HasAnyChefChallengeEventToShow()
        {
            // Uses the game manager's current time and leaves all filtering to
            // HasAnyChefChallengeEventAtTime.
            bool hasAnyChefChallengeEventToShow = false;
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            hasAnyChefChallengeEventToShow = HasAnyChefChallengeEventAtTime(currentTime);
            return hasAnyChefChallengeEventToShow;
        }

        /// <summary>
        /// Returns true when some event that is neither terminated nor already shown has the given
        /// time strictly between its converted start and end dates and its target user rule admits
        /// this user. Unlike GetCurrentEventId, both bounds are exclusive and the target user is
        /// checked, so the two answers differ at the exact start instant and for events targeted at
        /// other users.
        /// </summary>
        public bool HasAnyChefChallengeEventAtTime(double inTime)
        {
            bool hasAnyChefChallengeEventToShow = false;
            foreach(System.Collections.DictionaryEntry eventEntry in mEventInfoMap)
			{
				SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) eventEntry.Value;
				
				// continue checking for qualified event if the current event doesn't have proper event info
				if(eventInfo == null || eventInfo.mShouldTerminateEvent == true || SCUserDetailsManager.Instance.HasShownChefChallengeEventWithId(eventInfo.mEventId))
					continue;
				
				double eventStartTime = SCUtilities.GetLocalTime(eventInfo.mEventEntryStartDate);
				double eventEndTime = SCUtilities.GetLocalTime(eventInfo.mEventEntryEndDate);
				
				if(inTime > eventStartTime && inTime < eventEndTime)
				{
					// Target 1 qualifies for everyone; target 2 only when
					// SCRevChefChallengeEventManager reports IsSpecificTargetedUser; any other
					// value lets the loop move on to the next event.
					if (eventInfo.mTargetUser == 1)
					{
						// found the event
						hasAnyChefChallengeEventToShow = true;
						// The first qualifying event ends the search, since only a yes or no
						// answer is needed.
						break;
					}
					else if (eventInfo.mTargetUser == 2 && SCRevChefChallengeEventManager.Instance().IsSpecificTargetedUser())
					{
						// found the event
						hasAnyChefChallengeEventToShow = true;
						break;
					}
				}
			}
            return hasAnyChefChallengeEventToShow;
        }
        
        // method to check whether current time is Preview Period of any of the Chef challenge events
        public bool IsPreviewPeriodOfChefChallengeEvent()
        {
            bool isPreviewPeriod = false;
            // Applies the same skip filter and target user rule as HasAnyChefChallengeEventAtTime,
            // but over the span between preview date and start date.
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            foreach(System.Collections.DictionaryEntry eventEntry in mEventInfoMap)
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) eventEntry.Value;
                
                // continue checking for qualified event if the current event doesn't have proper event info
                if(eventInfo == null || eventInfo.mShouldTerminateEvent == true || SCUserDetailsManager.Instance.HasShownChefChallengeEventWithId(eventInfo.mEventId))
                    continue;
                
                double eventPreviewTime = SCUtilities.GetLocalTime(eventInfo.mEventEntryPreviewDate);
                double eventStartTime = SCUtilities.GetLocalTime(eventInfo.mEventEntryStartDate);
                
                // Both bounds are exclusive: with a converted preview date of 500 and start of
                // 1000, time 750 counts, while exactly 500 or 1000 does not.
                if(currentTime > eventPreviewTime && currentTime < eventStartTime)
                {
					if (eventInfo.mTargetUser == 1)
					{
						// found the event
						isPreviewPeriod = true;
						break;
					}
					else if (eventInfo.mTargetUser == 2 && SCRevChefChallengeEventManager.Instance().IsSpecificTargetedUser())
					{
						// found the event
						isPreviewPeriod = true;
						break;
					}
                }
            }
            return isPreviewPeriod;
        }
        
        /// <summary>
        /// Decides whether an event's secondary reward replaces the primary one: true only when the
        /// primary reward type is one of the academy or workshop kinds and the user's level is
        /// below the unlock level of the matching game entity. Unknown ids, any other reward type,
        /// or a missing entity give false.
        /// </summary>
        public bool ShouldUseSecondaryReward(int inEventId)
        {
            bool shouldUseSecondaryReward = false;
            if (mEventInfoMap.Contains(inEventId))
            {
                // The (object) cast selects OrderedDictionary's key lookup; without it the int
                // overload of the indexer would fetch by position instead of by event id.
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                
                // check whether the event uses secondary rewards
                if (eventInfo.mFinalRewardType == (int)SCChefChallengeFinalRewardType.eRewardTypeAcademyPerDisc || 
                    eventInfo.mFinalRewardType == (int)SCChefChallengeFinalRewardType.eRewardTypeFreeAcademyUpgrades)
                {
                    // Academy rewards are gated by the academy building entity.
                    SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity (10187u);
                    // When the entity is not found, the primary reward stays in use.
                    if (gameEntity != null)
                    {
                        int requiredLevel = gameEntity.GetUnlockLevel ();
                        // A uint compared with an int is widened to long on both sides; for
                        // example level 5 against an unlock level of 8 gives true, and level 8
                        // against 8 gives false.
                        if ((uint)SCUserDetailsManager.Instance.GetCurrentLevelNumber() < requiredLevel)
                        {
                            shouldUseSecondaryReward = true;
                        }
                    }
                }
                else if (eventInfo.mFinalRewardType == (int)SCChefChallengeFinalRewardType.eRewardTypeWorkshopPerDisc || 
                         eventInfo.mFinalRewardType == (int)SCChefChallengeFinalRewardType.eRewardTypeFreeWorkshopUpgrades)
                {
                    // Workshop rewards are gated by the workshop building entity.
                    SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity (10190u);
                    if (gameEntity != null)
                    {
                        int requiredLevel = gameEntity.GetUnlockLevel ();
                        // Same level gate as the academy branch, checked against the workshop
                        // entity's unlock level.
                        if ((uint)SCUserDetailsManager.Instance.GetCurrentLevelNumber() < requiredLevel)
                        {
                            shouldUseSecondaryReward = true;
                        }
                    }
                }
            }
            
            return shouldUseSecondaryReward;
        }
        
        /// <summary>
        /// Returns 0 for an unknown id, the same value stored when trgt_usr was missing.
        /// </summary>
        public int GetEventTargetedUser(int inEventId)
        {
            int eventTargetedUser = 0;
            if (mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                eventTargetedUser = eventInfo.mTargetUser;
            }
            
            return eventTargetedUser;
        }
        
        /// <summary>
        /// Returns the raw stored date, not the SCUtilities.GetLocalTime value the availability
        /// checks use; 0 for an unknown id.
        /// </summary>
        public double GetEventEntryStartDate(int inEventId)
        {
            double eventEntryStartDate = 0;
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                eventEntryStartDate = eventInfo.mEventEntryStartDate;
            }
            
            return eventEntryStartDate;
        }
        
        /// <summary>
        /// Raw stored end date, like the start date getter; 0 when the id is not loaded.
        /// </summary>
        public double GetEventEntryEndDate(int inEventId)
        {
            double eventEntryEndDate = 0;
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                eventEntryEndDate = eventInfo.mEventEntryEndDate;
            }
            
            return eventEntryEndDate;
        }
        
        /// <summary>
        /// Raw stored preview date; 0 when the id is not loaded or prev_dat was absent.
        /// </summary>
        public double GetEventEntryPrevDate(int inEventId)
        {
            double eventEntryPrevDate = 0;
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                eventEntryPrevDate = eventInfo.mEventEntryPreviewDate;
            }
            
            return eventEntryPrevDate;
        }
        
        /// <summary>
        /// 0 for an unknown id or when dura was absent from the event.
        /// </summary>
        public int GetEventDurationInDays(int inEventId)
        {
            int eventDurationInDays = 0;
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                eventDurationInDays = eventInfo.mEventDurationInDays;
            }
            
            return eventDurationInDays;
        }
        
        /// <summary>
        /// string.Empty only for an unknown id; a loaded event without evnt_key yields null.
        /// </summary>
        public string GetEventKey(int inEventId)
        {
            string eventKey = string.Empty;
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                eventKey = eventInfo.mEventKey;
            }
            
            return eventKey;
        }
        
        /// <summary>
        /// 0 for an unknown id or when extd_rwd_dur was absent.
        /// </summary>
        public int GetExtentedRewardDuration(int inEventId)
        {
            int extentedRewardDuration = 0;
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                extentedRewardDuration = eventInfo.mExtentedRewardDuration;
            }
            
            return extentedRewardDuration;
        }

        /// <summary>
        /// With the flag set it returns the snd_rwd_typ value instead of fnl_rwd_typ;
        /// ShouldUseSecondaryReward computes such a flag from the primary type and the user's
        /// level. Unknown ids give 0 either way.
        /// </summary>
        public int GetFinalRewardType(int inEventId, bool inShouldUseSecondaryReward)
        {
            int finalRewardType = 0;
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];

                finalRewardType = eventInfo.mFinalRewardType;
                if(inShouldUseSecondaryReward == true)
                {
                    finalRewardType = eventInfo.mSecondaryRewardType;
                }
            }
            
            return finalRewardType;
        }

        /// <summary>
        /// false both for an unknown id and for an event loaded without shd_termi.
        /// </summary>
        public bool GetShouldTerminateEvent(int inEventId)
        {
            bool shouldTerminateEvent = false;
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                shouldTerminateEvent = eventInfo.mShouldTerminateEvent;
            }
            
            return shouldTerminateEvent;
        }

        /// <summary>
        /// eRewardTypeNone for an unknown id; a loaded event without termi_rwd_typ holds the enum's
        /// zero value.
        /// </summary>
        public SCChefChallengeTerminationRewardType GetTerminationRewardType(int inEventId)
        {
            SCChefChallengeTerminationRewardType terminationRewardType = SCChefChallengeTerminationRewardType.eRewardTypeNone;
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                terminationRewardType = eventInfo.mTerminationRewardType;
            }
            
            return terminationRewardType;
        }
        
        /// <summary>
        /// 0 for an unknown id or a missing termi_rwd_cnt.
        /// </summary>
        public int GetTerminationRewardCount(int inEventId)
        {
            int terminationRewardCount = 0;
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                terminationRewardCount = eventInfo.mTerminationRewardCount;
            }
            
            return terminationRewardCount;
        }

        /// <summary>
        /// Walks the chosen level list in stored order and keeps the frequency of the last entry
        /// whose level is at or below the user's current level, stopping at the first higher one.
        /// With entries at levels 1, 10 and 20 and a user at level 15, entries 1 and 10 match, 20
        /// stops the loop, and level 10's frequency is returned; a user below the first entry, an
        /// empty list or an unknown id gives 0.
        /// </summary>
        public int GetFinalRewardFrequency(int inEventId, bool inShouldUseSecondaryReward)
        {
            int finalRewardFrequency = 0;
            // The level is read once before the lookup; comparing this uint with the int mlevelNo
            // widens both to long.
            uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                List<SCChefChallengeFinalRewardLevelInfo> finalRewardLevelInfoList = eventInfo.mFinalRewardLevelInfoList;
                if(inShouldUseSecondaryReward == true)
                    finalRewardLevelInfoList = eventInfo.mSecondaryRewardLevelInfoList;
                
                for(int index = 0; index < finalRewardLevelInfoList.Count; index++)
                {
                    SCChefChallengeFinalRewardLevelInfo rewardLevelInfo = finalRewardLevelInfoList[index];
                    if(currentLevelNumber >= rewardLevelInfo.mlevelNo)
                    {
                        finalRewardFrequency = rewardLevelInfo.mFinalRewardFrequency;
                    }
                    else
                    {
                        // Leaving at the first higher level means a lower-level entry placed after
                        // it in the list is never considered.
                        break;
                    }
                }
            }
            
            return finalRewardFrequency;
        }

        /// <summary>
        /// Same level walk as GetFinalRewardFrequency, returning the amount or duration field; with
        /// levels 1 and 10 holding 50 and 80, a user at level 12 gets 80 and one at level 9 gets
        /// 50.
        /// </summary>
        public int GetFinalRewardAmtOrDura(int inEventId, bool inShouldUseSecondaryReward)
        {
            int finalRewardAmtOrDura = 0;
            uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                List<SCChefChallengeFinalRewardLevelInfo> finalRewardLevelInfoList = eventInfo.mFinalRewardLevelInfoList;
                if(inShouldUseSecondaryReward == true)
                    finalRewardLevelInfoList = eventInfo.mSecondaryRewardLevelInfoList;

                for(int index = 0; index < finalRewardLevelInfoList.Count; index++)
                {
                    SCChefChallengeFinalRewardLevelInfo rewardLevelInfo = finalRewardLevelInfoList[index];
                    if(currentLevelNumber >= rewardLevelInfo.mlevelNo)
                    {
                        finalRewardAmtOrDura = rewardLevelInfo.mFinalRewardAmtOrDura;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            
            return finalRewardAmtOrDura;
        }

        /// <summary>
        /// Same level walk again, returning the percent or multiplier of the last entry at or below
        /// the user's level, or 0 when none qualifies.
        /// </summary>
        public int GetFinalRewardPercentOrMultiplier(int inEventId, bool inShouldUseSecondaryReward)
        {
            int finalRewardPercentOrMultiplier = 0;
            uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                List<SCChefChallengeFinalRewardLevelInfo> finalRewardLevelInfoList = eventInfo.mFinalRewardLevelInfoList;
                if(inShouldUseSecondaryReward == true)
                    finalRewardLevelInfoList = eventInfo.mSecondaryRewardLevelInfoList;
                
                for(int index = 0; index < finalRewardLevelInfoList.Count; index++)
                {
                    SCChefChallengeFinalRewardLevelInfo rewardLevelInfo = finalRewardLevelInfoList[index];
                    if(currentLevelNumber >= rewardLevelInfo.mlevelNo)
                    {
                        finalRewardPercentOrMultiplier = rewardLevelInfo.mFinalRewardPercentOrMultiplier;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            
            return finalRewardPercentOrMultiplier;
        }
        
        /// <summary>
        /// 0 for an unknown id or a missing hat_eq_key.
        /// </summary>
        public int GetChefHatEquivalentToKey(int inEventId)
        {
            int chefHatEquivalentToKey = 0;
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                chefHatEquivalentToKey = eventInfo.mChefHatEquivalentToKey;
            }
            
            return chefHatEquivalentToKey;
        }
        
        /// <summary>
        /// 0 for an unknown id or a missing csh_eq_key.
        /// </summary>
        public int GetCashEquivalentToKey(int inEventId)
        {
            int cashEquivalentToKey = 0;
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                cashEquivalentToKey = eventInfo.mCashEquivalentToKey;
            }
            
            return cashEquivalentToKey;
        }

        /// <summary>
        /// Scans the reduction table in stored order and returns the percentage of the first entry
        /// whose remaining time is at least inTime. With entries (600, 30) and (1800, 10), inTime
        /// 400 gives 30, inTime 1200 skips the first and gives 10, and inTime 2000 matches nothing
        /// and gives 0.
        /// </summary>
        public int GetCookTimeReductionPercentForTime(int inEventId, int inTime)
        {
            int cookTimeReductionPercent = 0;
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                List<SCChefChallengeReduceCookGrowTimeInfo> cookGrowTimeInfoList = eventInfo.mReduceCookGrowTimeInfoList;
                for(int index = 0; index < cookGrowTimeInfoList.Count; index++)
                {
                    if(cookGrowTimeInfoList[index].mRemainingTime >= inTime)
                    {
                        cookTimeReductionPercent = cookGrowTimeInfoList[index].mCookGrowTimeReductionPercent;
                        break;
                    }
                }
            }
            
            return cookTimeReductionPercent;
        }
        
        /// <summary>
        /// Chooses the daily goal settings for the user's level: the last entry, in load order,
        /// whose level key is at or below that level. With keys 0, 5 and 10 and a user at level 7,
        /// the reverse scan checks 10, then 5, and returns level 5's settings.
        /// </summary>
        public SCChefChallengeDailyGoalLevelInfo GetEventLevelInfo(int inEventId)
        {
            // Fallback returned for an unknown id, an event with no levels, or a user below every
            // key; as a freshly constructed instance it carries the class's own field values
            // rather than the loader's defaults, and the result is never null.
            SCChefChallengeDailyGoalLevelInfo levelInfo = new SCChefChallengeDailyGoalLevelInfo();
            if(mEventInfoMap.Contains(inEventId))
            {
                SCChefChallengeEventInfo eventInfo = (SCChefChallengeEventInfo) mEventInfoMap [(object)inEventId];
                OrderedDictionary dailyGoalLevelInfoMap = eventInfo.mDailyGoalLevelInfoMap;
                // This method reads GetCurrentUserLevelNumber, while the reward-level getters read
                // GetCurrentLevelNumber.
                int currentLevel = (int) (SCUserDetailsManager.Instance.GetCurrentUserLevelNumber());

                if (dailyGoalLevelInfoMap.Count > 0)
                {
                    System.Collections.ICollection  keyCollection = dailyGoalLevelInfoMap.Keys ;
                    int [] keyArray = new int [keyCollection.Count] ;
                    // CopyTo into an int array unboxes each key; it works because InitFromJSON
                    // adds only int keys to this map.
                    keyCollection.CopyTo(keyArray, 0);
                    // Scanning from the end finds the last qualifying key in load order, which is
                    // the highest qualifying level when levels were loaded in ascending order.
                    for(int index = keyArray.Length - 1; index >= 0; index--)
                    {
                        if ((int)keyArray.GetValue(index) <= currentLevel)
                        {
                            // index is an int, so this indexer fetches by position, matching the
                            // key's position in keyArray; an (object) cast here would switch to
                            // lookup by key.
                            levelInfo = (SCChefChallengeDailyGoalLevelInfo) dailyGoalLevelInfoMap[index];
                            break;
                        }
                    }
                }
            }
            
            return levelInfo;
        }
        
        /// <summary>
        /// The value comes from GetEventLevelInfo, so it follows that method's level choice and,
        /// when nothing matches, its fallback instance.
        /// </summary>
        public int GetNumberOfRecipeGoals(int inEventId)
        {
            int numberOfRecipeGoals = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                numberOfRecipeGoals = levelInfo.mNumberOfRecipeGoals;
            }
            return numberOfRecipeGoals;
        }
        
        /// <summary>
        /// Same source as the recipe goal count; loaded levels use 1 when no_of_crp_gols is absent.
        /// </summary>
        public int GetNumberOfCropGoals(int inEventId)
        {
            int numberOfCropGoals = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                numberOfCropGoals = levelInfo.mNumberOfCropGoals;
            }
            return numberOfCropGoals;
        }
        
        /// <summary>
        /// Read from the level chosen for the user's current level; loaded levels use 5 when
        /// ele_sel_ofset is absent.
        /// </summary>
        public int GetItemSelectionOffset(int inEventId)
        {
            int itemSelectionOffset = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                itemSelectionOffset = levelInfo.mItemSelectionOffset;
            }
            return itemSelectionOffset;
        }
        
        /// <summary>
        /// diff_lvl of the chosen level, 0 when that level entry lacks it.
        /// </summary>
        public int GetDifficultyLevel(int inEventId)
        {
            int difficultyLevel = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                difficultyLevel = levelInfo.mDifficultyLevel;
            }
            return difficultyLevel;
        }
        
        /// <summary>
        /// Each of these getters repeats the full level selection through GetEventLevelInfo, so
        /// reading several fields scans the level keys once per call.
        /// </summary>
        public int GetEasyCookDuration(int inEventId)
        {
            int easyCookDuration = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                easyCookDuration = levelInfo.mEasyCookDuration;
            }
            return easyCookDuration;
        }
        
        /// <summary>
        /// esy_grw_dur of the selected level; a loaded level without it uses 3600.
        /// </summary>
        public int GetEasyGrowDuration(int inEventId)
        {
            int easyGrowDuration = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                easyGrowDuration = levelInfo.mEasyGrowDuration;
            }
            return easyGrowDuration;
        }
        
        /// <summary>
        /// med_cok_dur of the selected level; a loaded level without it uses 1200.
        /// </summary>
        public int GetMediumCookDuration(int inEventId)
        {
            int mediumCookDuration = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                mediumCookDuration = levelInfo.mMediumCookDuration;
            }
            return mediumCookDuration;
        }
        
        /// <summary>
        /// med_grw_dur of the selected level, with the same 1200 loader default as the medium cook
        /// duration.
        /// </summary>
        public int GetMediumGrowDuration(int inEventId)
        {
            int mediumGrowDuration = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                mediumGrowDuration = levelInfo.mMediumGrowDuration;
            }
            return mediumGrowDuration;
        }
        
        /// <summary>
        /// hrd_cok_dur of the selected level; a loaded level without it uses 2400.
        /// </summary>
        public int GetHardCookDuration(int inEventId)
        {
            int hardCookDuration = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                hardCookDuration = levelInfo.mHardCookDuration;
            }
            return hardCookDuration;
        }
        
        /// <summary>
        /// hrd_grw_dur of the selected level, with the same 2400 loader default as the hard cook
        /// duration.
        /// </summary>
        public int GetHardGrowDuration(int inEventId)
        {
            int hardGrowDuration = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                hardGrowDuration = levelInfo.mHardGrowDuration;
            }
            return hardGrowDuration;
        }
        
        /// <summary>
        /// max_recp_quan of the chosen level; when the user is below every level key, the fallback
        /// instance supplies this value instead of the loader default of 3.
        /// </summary>
        public int GetMaxRecipeQuantity(int inEventId)
        {
            int maxRecipeQuantity = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                maxRecipeQuantity = levelInfo.mMaxRecipeQuantity;
            }
            return maxRecipeQuantity;
        }
        
        /// <summary>
        /// Crop counterpart of GetMaxRecipeQuantity, read from the same chosen level with a loader
        /// default of 3.
        /// </summary>
        public int GetMaxCropQuantity(int inEventId)
        {
            int maxCropQuantity = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                maxCropQuantity = levelInfo.mMaxCropQuantity;
            }
            return maxCropQuantity;
        }
        
        /// <summary>
        /// gol_rwd_typ of the chosen level; loaded levels use 1 when the key is absent.
        /// </summary>
        public int GetDailyGoalRewardType(int inEventId)
        {
            int dailyGoalRewardType = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                dailyGoalRewardType = levelInfo.mGoalRewardType;
            }
            return dailyGoalRewardType;
        }
        
        /// <summary>
        /// gol_rwd_div_fact of the chosen level; loaded levels without the key use 100.
        /// </summary>
        public int GetDailyGoalRewardDivisionFactor(int inEventId)
        {
            int dailyGoalRewardDivisionFactor = 0;
            SCChefChallengeDailyGoalLevelInfo levelInfo = GetEventLevelInfo(inEventId);
            if (levelInfo != null)
            {
                dailyGoalRewardDivisionFactor = levelInfo.mGoalRewardDivisionFactor;
            }
            return dailyGoalRewardDivisionFactor;
        }

        // member variable declarations
        private OrderedDictionary mEventInfoMap;
	}
}

/*
 * Runs the academy, where characters train one level at a time in a limited number of slots, and
 * turns their levels into coin and XP bonuses. A lazily created singleton keeps a list of slot
 * records plus two counters of extra slots, one from an offer and one from TelraRa; the slot limit
 * is one free slot plus both counters. Slots load from and save to a server dictionary.
 * UpdateAcademy polls each busy slot against game time and hands finished ones to
 * UpgradeCharacterEntityToNextLevel, which raises the level, frees and trims slots, returns the
 * character to the scene, and posts achievements, analytics and a save.
 */
using UnityEngine;
using System ;
using System.Collections.Generic;

namespace StarChef
{
    /// <summary>
    /// A slot is busy while its upgrading entity id is above zero and free while it is zero. Every
    /// search below relies on this: busy tests use "&gt; 0", free tests use "== 0". As a result, an
    /// entity id of zero can never be seen as training.
    /// </summary>
    public class SCAcademyManager
    {
        /// <summary>
        /// Created on the first Instance() call and dropped by DeleteInstance(). After that, the
        /// next Instance() call builds a fresh manager with no slots and zero extra slots.
        /// </summary>
        private static SCAcademyManager mInstance         = null;

        /// <summary>
        /// Slot records in slot order. The index matters to GetSlotInfoForIndex,
        /// GetAvailableSlotIndex and ResetSlotInfoForIndex, and LoadFromJsonServer replaces the
        /// whole list. Free slots stay in the list for reuse until UpdateOfferSlotInfoList trims
        /// them, so Count is not the number of characters in training.
        /// </summary>
        private List<SCAcademySlotInfo> mSlotInfoList             = null;
        /// <summary>
        /// Extra slots granted by the academy offer, added into GetMaxAvailableTrainingSlots. It is
        /// set by InitSlotsAvailableThroughOffer or by loading, and reduced as
        /// UpdateOfferSlotInfoList removes free slots after the free-slot offer ends.
        /// </summary>
        private int                     mSlotsAvailableThroughOffer           = 0;
		/// <summary>
		/// Extra slots granted through TelraRa, counted into the same limit. It is set by
		/// InitSlotsAvailableThroughTelraRa or loading, and reduced or zeroed by the second pass of
		/// UpdateOfferSlotInfoList once TelraRa is inactive.
		/// </summary>
		private int						mSlotsAvailableThroughPlayingLuxury = 0;

        /// <summary>
        /// Slots every player has regardless of offers; the base of GetMaxAvailableTrainingSlots.
        /// Example: with 2 offer slots and 1 TelraRa slot, the limit is 1 + 2 + 1 = 4.
        /// </summary>
        public  const int kAcademyMaxFreeTrainingSlots = 1;
        /// <summary>
        /// Highest level a character can reach. UpgradeCharacterEntityToNextLevel leaves the level
        /// alone once the next level would pass it, and CanUpgradeCharToNextLevel skips characters
        /// already at it.
        /// </summary>
        public  const int kAcademyMaxUpgradeLevel = 5;
        
        /// <summary>
        /// Badge levels 1, 3 and 5 are the thresholds counted by the achievement checks. Each check
        /// asks how many characters of a group are at or above one of these levels.
        /// </summary>
        private const int kCharUpgradeAchivementLevel1 = 1;
        private const int kCharUpgradeAchivementLevel2 = 3;
        private const int kCharUpgradeAchivementLevel3 = 5;
        
        /// <summary>
        /// Private, so instances come only through Instance(). It starts with no slots and no extra
        /// slots, so the limit is the single free slot until the Init or Load methods run.
        /// </summary>
        private SCAcademyManager()
        {
            mSlotInfoList             = new List<SCAcademySlotInfo>();
            mSlotsAvailableThroughOffer           = 0;
			mSlotsAvailableThroughPlayingLuxury = 0;
        }
        
        /// <summary>
        /// Clears the list reference when the garbage collector finalizes an instance that is no
        /// longer referenced.
        /// </summary>
        ~SCAcademyManager()
        {
            mSlotInfoList = null;
        }
        
        /// <summary>
        /// Returns the shared manager, creating it on first use.
        /// </summary>
        public static SCAcademyManager Instance()
        {
            if(mInstance == null)
            {
                mInstance = new SCAcademyManager();
            }
            
            return mInstance;
        }
        
        /// <summary>
        /// Before dropping the instance, it completes the current tutorial step if tutorial number
        /// 351 is active. Code that still holds the old reference keeps using that object; only
        /// later Instance() calls get a new manager.
        /// </summary>
        public static void DeleteInstance()
        {
            if( (SCTutorialManager.Instance().GetIsTutorialActive()) &&
                (SCTutorialManager.Instance().GetCurrentTutorialNumber() == 351))
            {
                SCTutorialManager.Instance().TutorialStepCompleted();
            }
            
            mInstance = null;
        }

        /// <summary>
        /// Returns the slot at inIndex. When inIndex is at or past the end, it appends one new slot
        /// and returns that instead. Only one slot is appended whatever the gap: with 2 slots,
        /// asking for index 5 adds a slot at index 2, not 5. The slot limit is not checked here, so
        /// callers decide whether a new slot is allowed. A negative index passes the test and
        /// reaches the list indexer, which throws ArgumentOutOfRangeException.
        /// </summary>
        public SCAcademySlotInfo GetSlotInfoForIndex(int inIndex)
        {
            SCAcademySlotInfo slotInfo = null;

            if(inIndex < mSlotInfoList.Count)
            {
                slotInfo = mSlotInfoList[inIndex];
            }
            else
            {
                slotInfo = new SCAcademySlotInfo();
                
                mSlotInfoList.Add(slotInfo);
            }

            return slotInfo;
        }

        /// <summary>
        /// Linear search that returns the first busy slot training inId, or null when none is.
        /// Because of the "&gt; 0" test, asking for id 0 or a negative id always returns null
        /// instead of matching a free slot.
        /// </summary>
        public SCAcademySlotInfo GetSlotInfoForEnityId(int inId)
        {
            SCAcademySlotInfo slotInfo = null;
            
            for(int i = 0; i < mSlotInfoList.Count; i++)
            {
                SCAcademySlotInfo info = mSlotInfoList[i];
                
                if( (info.GetUpgradingEntityId() > 0) &&
                    (inId == info.GetUpgradingEntityId()))
                {
                    slotInfo = info;
                    break;
                }
            }

            return slotInfo;
        }

        //this funtion is proper, will return only available slot
        public int GetAvailableSlotIndex()
        {
            // Prefers the first free slot already in the list. Only when none exists and the list
            // is below GetMaxAvailableTrainingSlots does it append a new slot and return its
            // index. It returns -1 when every slot is busy and the limit is reached. Example with
            // a limit of 2: slots [busy] give 1 after appending; slots [busy, busy] give -1.
            int     slotIndex = -1;
            bool    foundSlot = false;
            
            for(int i = 0; i < mSlotInfoList.Count; i++)
            {
                SCAcademySlotInfo info = mSlotInfoList[i];
                
                if(info.GetUpgradingEntityId() == 0)
                {
                    slotIndex = i;
                    foundSlot = true;
                    break;
                }
            }

            if( (foundSlot == false) &&
                (mSlotInfoList.Count < GetMaxAvailableTrainingSlots()))
            {
                SCAcademySlotInfo newInfo = new SCAcademySlotInfo();
                
                mSlotInfoList.Add(newInfo);

                slotIndex = mSlotInfoList.Count - 1;
            }

            return slotIndex;
        }

        /// <summary>
        /// Overwrites the offer counter only while the offer is active. When the offer is inactive,
        /// the previous value is kept, for example one loaded from the server.
        /// </summary>
        public void InitSlotsAvailableThroughOffer()
        {
            if(SCAcademyOfferManager.Instance.IsOfferActive() == true)
            {
                mSlotsAvailableThroughOffer = SCAcademyOfferManager.Instance.GetAdditionalOfferSlotsCount();
            }
        }
		
		/// <summary>
		/// Overwrites the TelraRa counter with the free academy slot benefit value only while
		/// TelraRa is active. Otherwise the loaded or earlier value stays.
		/// </summary>
		public void InitSlotsAvailableThroughTelraRa()
		{
			if( SCTelraRaManager.Instance().IsActive() == true)
			{
				mSlotsAvailableThroughPlayingLuxury = SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eFreeAcademySlot);
			}
		}

		/// <summary>
		/// Extra slots currently counted from TelraRa, as last initialized, loaded or trimmed.
		/// </summary>
		public int GetNoOfSlotsAvailableThroughTelraRa()
		{
			return mSlotsAvailableThroughPlayingLuxury;
		}
        
        /// <summary>
        /// Clears the slot's contents but keeps it in the list, so it becomes a free slot that
        /// GetAvailableSlotIndex can reuse. An index past the end is ignored.
        /// </summary>
        public void ResetSlotInfoForIndex(int inIndex)
        {
            if(inIndex < mSlotInfoList.Count)
            {
                mSlotInfoList[inIndex].ResetSlotInfo();
            }
        }

        /// <summary>
        /// True when any busy slot is training inEntityId; ids of zero or less always give false.
        /// It runs the same search as GetSlotInfoForEnityId but returns a flag instead of the slot.
        /// </summary>
        public bool IsTraningCharacterWithEntityId(int inEntityId)
        {
            bool isUpgrading = false;
            
            for(int i = 0; i < mSlotInfoList.Count; i++)
            {
                SCAcademySlotInfo info = mSlotInfoList[i];
                
                if( (info.GetUpgradingEntityId() > 0) &&
                    (info.GetUpgradingEntityId() == inEntityId))
                {
                    isUpgrading = true;
                    break;
                }
            }
            
            return isUpgrading;
        }

        /// <summary>
        /// Finds the busy slot with the least training time left. Time left is the duration minus
        /// the game time elapsed since the slot's start time. A minimum of 0 marks "nothing chosen
        /// yet", so the first busy slot is taken unconditionally and a later slot replaces it only
        /// if it has less time left. Example at time 1000: one slot started at 900 for 300 and
        /// another at 950 for 150 have 200 and 100 left, so the second is returned. Returns null
        /// when no slot is busy.
        /// </summary>
        public SCAcademySlotInfo GetSlotInfoWithMinimumDuration()
        {
            SCAcademySlotInfo returnSlotInfo = null;
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            double minimumRemainingTime = 0;

            for(int i = 0; i < mSlotInfoList.Count; i++)
            {
                SCAcademySlotInfo info = mSlotInfoList[i];
                
                if( info.GetUpgradingEntityId() > 0)
                {
                    double remainingTime = info.GetUpgradeDuration()- (currentTime - info.GetUpgradeStartTime());

                    if(minimumRemainingTime > 0)
                    {
                        if(minimumRemainingTime > remainingTime)
                        {
                            minimumRemainingTime = remainingTime;
                            returnSlotInfo = info;
                        }
                    }
                    else
                    {
                        minimumRemainingTime = remainingTime;
                        returnSlotInfo = info;
                    }
                }
            }

            return returnSlotInfo;
        }
        
        /// <summary>
        /// Rebuilds state from a server dictionary. A null argument changes nothing, but any
        /// non-null one discards the current slots first, so a dictionary without "slt_info" leaves
        /// the academy with no slots. Each element of "slt_info" becomes one slot in the same
        /// order, so slot indexes survive a save and load. The two counters are overwritten only
        /// when their keys are present; otherwise they keep their current values.
        /// </summary>
        public void LoadFromJsonServer(Dictionary<string, object> inJsonValue)
        {
            if(inJsonValue != null)
            {   
                mSlotInfoList = new List<SCAcademySlotInfo>();
                
                if(inJsonValue.ContainsKey("slt_info") == true)
                {
                    List<object> jsonValue = inJsonValue["slt_info"] as List<object>;
                    
                    for(int i = 0; i < jsonValue.Count; i++)
                    {
                        SCAcademySlotInfo tempSlotInfo = new SCAcademySlotInfo();
                        // Each list element is read as a dictionary and handed to the slot's own
                        // LoadFromJson.
                        Dictionary<string, object> slotDict = jsonValue[i] as Dictionary<string, object>;
                        
                        tempSlotInfo.LoadFromJson( slotDict );
                        
                        mSlotInfoList.Add( tempSlotInfo );
                    }
                }
                
                if (inJsonValue.ContainsKey("offr_slts") == true)
                {
                    // Convert.ToInt32 accepts any boxed numeric type a JSON parser may produce,
                    // such as long or double. A direct unboxing cast to int would throw for those
                    // types.
                    mSlotsAvailableThroughOffer = System.Convert.ToInt32(inJsonValue["offr_slts"]);
                }
                
                if (inJsonValue.ContainsKey("pil_slts") == true)
                {
                    mSlotsAvailableThroughPlayingLuxury = System.Convert.ToInt32(inJsonValue["pil_slts"]);
                }
            }
        }
        
        /// <summary>
        /// Writes the mirror of LoadFromJsonServer with the same keys: the slot list under
        /// "slt_info" and both counters under "offr_slts" and "pil_slts", so a saved dictionary
        /// loads back unchanged. Dictionary.Add throws if a key already exists, so inWriter must
        /// not already hold these keys. Nothing at all is written while the slot list is null,
        /// including the counters.
        /// </summary>
        public void SaveToJsonWriter(Dictionary<string, object> inWriter)
        {
            if(mSlotInfoList != null)
            {
                List<Dictionary<string, object>> slotInfos = new List<Dictionary<string, object>>();
                
                for(int i = 0; i < mSlotInfoList.Count; i++)
                {
                    SCAcademySlotInfo tempSlotInfo = mSlotInfoList[i];
                    Dictionary<string, object> slotDict = new Dictionary<string, object>();
                    
                    // Each slot serializes itself into a fresh dictionary, and the list keeps slot
                    // order.
                    tempSlotInfo.SaveToJsonWriter( slotDict );
                    
                    slotInfos.Add( slotDict );
                }
                
                inWriter.Add( "slt_info", slotInfos );

                inWriter.Add( "offr_slts", mSlotsAvailableThroughOffer);
				
				inWriter.Add( "pil_slts", mSlotsAvailableThroughPlayingLuxury);
            }
        }

        /// <summary>
        /// Per-tick check that completes training whose time has run out. A slot counts only when
        /// it is busy and its start time is above zero. Time left is the duration minus the elapsed
        /// game time, truncated toward zero to an int. Example: duration 600, started at 1000, now
        /// 1600.4 gives (int)(-0.4) = 0, which completes. Completion waits while either the academy
        /// or the workshop completion dialog is showing, and a later tick picks it up once both are
        /// closed.
        /// </summary>
        public void UpdateAcademy()
        {
            for(int i = 0; i < mSlotInfoList.Count; i++)
            {
                SCAcademySlotInfo info = mSlotInfoList[i];
                
                if( info.GetUpgradingEntityId() > 0)
                {
                    double upgradeStartTime = info.GetUpgradeStartTime();
                    int    upgradeDuration  = info.GetUpgradeDuration();

                    if(upgradeStartTime > 0)
                    {
                        double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                        double secondsElapsed = currentTime - upgradeStartTime;
                        double remainingDuration = (int)(upgradeDuration - secondsElapsed);

                        if( (remainingDuration <= 0) &&
                            (SceneHandler.Instance().IsShowingAcademyCompletionDialog() == false) &&
                            (SceneHandler.Instance().IsShowingWorkshopCompletionDialog() == false))
                        {
                            // This call resets the slot and can remove free slots from the list
                            // mid-loop. The loop re-reads Count on every pass, so it stops at the
                            // list's new end.
                            UpgradeCharacterEntityToNextLevel(info.GetUpgradingEntityId());

                        }
                    }
                }
            }

        }

        /// <summary>
        /// Shrinks the slot list after extra slots lapse, in two passes: first for the offer, then
        /// for TelraRa. Each pass acts only when its source is no longer active and more than one
        /// slot exists. It gathers free slots in order and stops once the slots not gathered number
        /// one or fewer, so at least one slot always remains. The gathered slots are removed, and
        /// their count is subtracted from that source's counter and clamped at zero, but only while
        /// the counter is above zero.
        /// </summary>
        public void UpdateOfferSlotInfoList()
        {
            if(SCAcademyOfferManager.Instance.IsFreeSlotOfferActive() == false)
            {
                if(mSlotInfoList.Count > 1)
                {
                    int             readyCount  = 0;
                    List<SCAcademySlotInfo>    removeInfo  = new List<SCAcademySlotInfo>();

                    for(int i = 0; i < mSlotInfoList.Count; i++)
                    {
                        SCAcademySlotInfo info = mSlotInfoList[i];
                        
                        if( info.GetUpgradingEntityId() == 0)
                        {
                            removeInfo.Add(info);
                            readyCount++;
                        }

                        // Example: 4 slots, with slots 0, 1 and 3 free. After gathering 0 and 1, 4
                        // - 2 = 2 is still above 1. Slot 2 is busy. Gathering slot 3 gives 4 - 3 =
                        // 1, which ends the loop with the busy slot left.
                        if( (mSlotInfoList.Count - readyCount) <= 1)
                        {
                            break;
                        }
                    }

                    // When the offer counter is already zero, the gathered slots stay in the list
                    // and nothing changes in this pass.
                    if(mSlotsAvailableThroughOffer > 0)
                    {
                        // Example: a counter of 2 with 3 slots gathered gives -1, which is clamped
                        // to 0 below.
                        mSlotsAvailableThroughOffer -= removeInfo.Count;

                        if(mSlotsAvailableThroughOffer < 0)
                        {
                            mSlotsAvailableThroughOffer = 0;
                        }

                        for(int i = 0; i < removeInfo.Count; i++)
                        {
                            // Removal is by reference, so each gathered slot goes exactly once
                            // even though indexes shift as earlier entries are removed.
                            mSlotInfoList.Remove(removeInfo[i]);
                        }
                        removeInfo.Clear();
                    }
                }
            }
			

			
            // Same trimming for TelraRa slots, run on the list the offer pass may already have
            // shortened. Unlike the offer pass, it also zeroes the TelraRa counter outright when
            // one slot or none is left.
            if(SCTelraRaManager.Instance().IsActive() == false)
            {
				if(mSlotInfoList.Count > 1)
				{
					int readyCount  = 0;
					List<SCAcademySlotInfo>    removeInfo  = new List<SCAcademySlotInfo>();
					
					for(int i = 0; i < mSlotInfoList.Count; i++)
					{
						SCAcademySlotInfo info = mSlotInfoList[i];
						
						if( info.GetUpgradingEntityId() == 0)
						{
							removeInfo.Add(info);
							readyCount++;
						}

                        if( (mSlotInfoList.Count - readyCount) <= 1)
                        {
                            break;
                        }
					}
					
					if(mSlotsAvailableThroughPlayingLuxury > 0)
					{
						mSlotsAvailableThroughPlayingLuxury -= removeInfo.Count;
						
						if(mSlotsAvailableThroughPlayingLuxury < 0)
						{
							mSlotsAvailableThroughPlayingLuxury = 0;
						}
						
						for(int i = 0; i < removeInfo.Count; i++)
						{
							mSlotInfoList.Remove(removeInfo[i]);
						}
						removeInfo.Clear();
					}
				}
				else
				{
					// With at most one slot there is nothing to trim, so the lapsed TelraRa grant
					// is simply cleared.
					mSlotsAvailableThroughPlayingLuxury = 0;
				}
            }
        }

        /// <summary>
        /// Schedules one local notification for each character still in training, due when its
        /// training ends. Time left is computed exactly as in UpdateAcademy, and training that has
        /// already run out gets no notification.
        /// </summary>
        public void AddAnyAcademyLocalNotifications()
        {
            for(int i = 0; i < mSlotInfoList.Count; i++)
            {
                SCAcademySlotInfo info = mSlotInfoList[i];
                
                if( info.GetUpgradingEntityId() > 0)
                {
                    double upgradeStartTime = info.GetUpgradeStartTime();
                    int    upgradeDuration  = info.GetUpgradeDuration();
                    
                    if(upgradeStartTime > 0)
                    {
                        double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                        double secondsElapsed = currentTime - upgradeStartTime;
                        double remainingDuration = (int)(upgradeDuration - secondsElapsed);
                        
                        if(remainingDuration > 0)
                        {
                            // If the lookup returns the key itself unchanged, no notification is
                            // scheduled for this slot.
                            string actorName = CLocalizationManager.Instance().GetLocalizedStringForKey ("LOC_NOTI_ACDMY_TRN_CMPLT", string.Empty); 
                            
                            if(actorName != "LOC_NOTI_ACDMY_TRN_CMPLT")
                            {
                                // The entity must exist for the busy slot's id, because its name
                                // is read without a null check.
                                SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)info.GetUpgradingEntityId());
                                string name = CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetEntityName(), string.Empty);
                                
                                // The character's localized name fills the template through
                                // CStringWithFormat, and the remaining time is passed as the
                                // notification delay.
                                SCLocalNotificationManager.Instance.GenerateLocalNotification(Neuron.CUtilities.CStringWithFormat(actorName, name), remainingDuration, 0);
                            }   
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Schedules reminders before an active academy offer ends. Possible reminders come at half
        /// and at a quarter of the full offer length left (each only when that mark exceeds
        /// minRemindDuration) and at minRemindDuration left. A reminder is added only if its mark
        /// is still ahead of the remaining time, and its delay is the remaining time minus the
        /// mark. Nothing is scheduled when the offer's start time is not above zero.
        /// </summary>
        public void AddAnyAcademyOfferNotifications()
        {
            if(SCAcademyOfferManager.Instance.IsOfferActive())
            {
                int offerDuration = SCAcademyOfferManager.Instance.GetOfferDuration();
                double upgradeStartTime = SCAcademyOfferManager.Instance.GetOfferStartTime();
                
                if(upgradeStartTime > 0)
                {
                    double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                    double secondsElapsed = currentTime - upgradeStartTime;
                    double remainingDuration = (int)(offerDuration - secondsElapsed);

                    // Added to each mark in the "still ahead" tests. At 0, a mark only has to be
                    // strictly less than the remaining time.
                    int offerRemindDelay = 0;
                    int minRemindDuration =3600;

                    Dictionary<string,int> timeDict = new Dictionary<string, int>();

                    // Example: an offer length of 28800 with 20000 left. Half is 14400, above 3600
                    // and below 20000, so it fires after 5600. Quarter is 7200, giving a delay of
                    // 12800. The last reminder fires after 16400. Integer division applies: a
                    // length of 7201 gives a half mark of 3600, which is not above 3600, so there
                    // is no half reminder.
                    if((offerDuration/2 > minRemindDuration) && (remainingDuration > offerDuration/2+ offerRemindDelay))
                    {
                        string remindTime = SCUtilities.GetShortStringForTime(offerDuration/2, false);
                        int remindDelay = (int)(remainingDuration-offerDuration/2);
                        timeDict.Add(remindTime, remindDelay);
                    }

                    if((offerDuration/4 > minRemindDuration) && (remainingDuration > offerDuration/4+ offerRemindDelay))
                    {
                        string remindTime = SCUtilities.GetShortStringForTime(offerDuration/4, false);
                        int remindDelay = (int)(remainingDuration-offerDuration/4);

                        timeDict.Add(remindTime, remindDelay);
                    }

                    if(remainingDuration > minRemindDuration + offerRemindDelay)
                    {
                        string remindTime = SCUtilities.GetShortStringForTime(minRemindDuration, false);
                        timeDict.Add(remindTime, (int)(remainingDuration-minRemindDuration));     
                    }

					// Each entry schedules one notification with its time-left text filled into
					// the localized template. As with training notifications, nothing is sent when
					// the lookup returns the key itself.
					foreach(string remindTime in timeDict.Keys)
					{
						string actorName = CLocalizationManager.Instance().GetLocalizedStringForKey ("LOC_NOTI_ACDMY_OFFR_REM_TIM", string.Empty); 
						
						if(actorName != "LOC_NOTI_ACDMY_OFFR_REM_TIM")
						{
							SCLocalNotificationManager.Instance.GenerateLocalNotification(Neuron.CUtilities.CStringWithFormat(actorName, remindTime), timeDict[remindTime], 0);
						}   	
					}
                }
            }
        }

        /// <summary>
        /// Only the fortune hut character has extra work here: it clears the reset flag for fortune
        /// hut distribution and, once its level is above zero, removes the distribution entries
        /// with group ids 9 and 10. Any other id does nothing. UpgradeCharacterEntityToNextLevel
        /// calls this after storing the new level, so the level test sees the upgraded value.
        /// </summary>
        public void UpdateCharacterSpecificInfo(int inEntityId)
        {
            if(inEntityId == (int)SCGameEntityId.eSCGameEntityIdFortuneHutGuy)
            {
                SCUserDetailsManager.Instance.SetShouldResetFortuneHutDistribution(false);

                SCEntityLevelInfo levelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId(inEntityId);

                //first time, we need to remove all the default options in fortune hut's info
                if(levelInfo != null)
                {
                    if( levelInfo.GetEntityLevel() > 0)
                    {
                        SCUserDetailsManager.Instance.RemoveDistributionInfoWithGroupId(9);
                        SCUserDetailsManager.Instance.RemoveDistributionInfoWithGroupId(10);
                    }
                }
            }
            
        }

        
        /// <summary>
        /// Completes one training step; the order of steps matters. The level is raised first, so
        /// the completion dialog, character return, achievement counts and analytics all see the
        /// new level. The slot is reset before UpdateOfferSlotInfoList so the freed slot can be
        /// trimmed. State is saved last, after everything else has changed. If the next level would
        /// pass kAcademyMaxUpgradeLevel, only the final profile picture check runs. Level info must
        /// exist for inEntityId, since it is used without a null check.
        /// </summary>
        public void UpgradeCharacterEntityToNextLevel(int inEntityId)
        {
            SCEntityLevelInfo levelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId(inEntityId);

            int newLevel = levelInfo.GetEntityLevel()+1;

            if(newLevel <= kAcademyMaxUpgradeLevel)
            {
                levelInfo.SetEntityLevel(newLevel);
                
                SCAcademySlotInfo info = GetSlotInfoForEnityId(inEntityId);
                
                // If no slot holds this character, only the slot reset and trimming are skipped;
                // every later completion step still runs.
                if(info != null)
                {
                    info.ResetSlotInfo();

                    UpdateOfferSlotInfoList();
                }

                // If the academy dialog is open, it is closed before the completion dialog is
                // shown. When tutorial number 355 is active, that close also completes the
                // tutorial step.
                AcademyUIScene scene = SceneHandler.Instance().GetDialogScene<AcademyUIScene>(AcademyUIScene.AcademyUI_ASSET_BUNDLE_ID);
                if(scene != null)
                {
					if( (SCTutorialManager.Instance().GetIsTutorialActive()) && 
					    (SCTutorialManager.Instance().GetCurrentTutorialNumber() == 355))
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
			
                    scene.CloseDialog();
                }

                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowAcademyTrainingCompletedDialog(inEntityId);

                // Runs after the new level is stored, so the fortune hut level test inside it sees
                // the upgraded level.
                UpdateCharacterSpecificInfo(inEntityId);

                // Brings the character back into the scene, the reverse of
                // RemoveCharacterWithEntityId, using the same subtype dispatch.
                AddedCharacterWithEntityId((uint)inEntityId);

                SCUserDetailsManager.Instance.SetLastCharUpgradeEndTime(SCGameTimeManager.Instance().GetCurrentTime());
                
                // The entity's subtype is read once and shared by the achievement check and the
                // analytics event. The entity must exist for this id.
                SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inEntityId);
                uint subType  = gameEntity.GetEntitySubType();
                
                //Check for achievement
                CheckForAcademyAchievements(inEntityId, subType, newLevel);

                //Send apsalar event
                SendChefUpgradeApsalarEvents(inEntityId, subType);

                // Persists the user state after all the changes above.
                SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
            }
            
            // Runs even when the character was already at the top level and nothing else happened.
            SCGameObjectManager.Instance.CheckAndShowAcademyProfilePic();
        }

        /// <summary>
        /// Sums the percentage bonuses that apply to a recipe. With isChefUpgradeConsidered, it
        /// takes the recipe's first station entity, the first placed object of it, and the chef
        /// assigned there, and adds that chef's level bonus; it also adds a flat 1 when
        /// eSCGameEntityIdBruce has any bonus. With isJrChefConsidered, it adds the bonuses of the
        /// two junior chef ids and the cleaner id whatever the recipe. Example: chef at 10, Bruce
        /// above zero, juniors at 2, 3 and 0 gives 10 + 1 + 5 = 16.
        /// </summary>
        public int GetBonusPercentForRecipe(uint inRecipeId , bool isChefUpgradeConsidered = true, bool isJrChefConsidered = true)
        {
            int bonusPer = 0;

            if(isChefUpgradeConsidered == true)
            {
                SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(inRecipeId);
                
                //get it from cooking station
                if( (gameEntity != null) &&
                    (gameEntity.GetStations().Count > 0))
                {
                    List<SCGameObject> eList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)gameEntity.GetStations()[0]);
                    
                    if(eList.Count > 0)
                    {
                        // The first placed object of the station entity is cast directly to
                        // SCCookingStationObject, so objects of that entity must be cooking
                        // stations.
                        SCCookingStationObject stationObj = (SCCookingStationObject)eList[0];
                        
                        if(stationObj != null)
                        {
                            SCCharacterObject chefObj = stationObj.GetAssociatedChef();
                            
                            if(chefObj != null)
                            {
                                bonusPer = GetBonusPerForEntityWithId((int)chefObj.GetGameEntityRef().GetEntityID());
                            }
                        }
                    }
                }

                // The eSCGameEntityIdBruce bonus counts only as present or absent: any positive
                // percentage adds exactly 1, not its own value.
                if(GetBonusPerForEntityWithId((int)SCGameEntityId.eSCGameEntityIdBruce) > 0)
                {
                    bonusPer += 1;
                }
            }

			// These three ids are added whatever the recipe, and each adds 0 while it has no level
			// info or no upgrade info for its level.
			if(isJrChefConsidered == true)
			{
				bonusPer += GetBonusPerForEntityWithId((int)SCGameEntityId.eSCGameEntityIdLindaJrChef);
				bonusPer += GetBonusPerForEntityWithId((int)SCGameEntityId.eSCGameEntityIdSamJrChef);
				bonusPer += GetBonusPerForEntityWithId((int)SCGameEntityId.eSCGameEntityIdTedCleaner);
			}
            return bonusPer;
        }

        /// <summary>
        /// Looks up the entity's current level and returns the benefit percent defined for that
        /// level in its upgrade table. Returns 0 when the level info, the entity or that level's
        /// upgrade info is missing. The entity is cast explicitly to SCTiledGameEntity, so it must
        /// be of that type or derived from it, or the cast throws.
        /// </summary>
        public int GetBonusPerForEntityWithId(int inEntityId)
        {
            int bonusCoins = 0;
            
            SCEntityLevelInfo levelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId(inEntityId);
            
            if(levelInfo != null)
            {
                SCTiledGameEntity tiledEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity((uint)inEntityId);
                
                if(tiledEntity != null)
                {
                    SCEntityLevelUpgradeInfo upgradeInfo = tiledEntity.GetEntityLevelUpgradeInfoForLevel(levelInfo.GetEntityLevel());
                    
                    if(upgradeInfo != null)
                    {
                        bonusCoins = upgradeInfo.GetBenifitPercent();
                    }
                }
            }
            
            return bonusCoins;
        }

        /// <summary>
        /// The slot limit that GetAvailableSlotIndex enforces before appending a slot.
        /// </summary>
        public int GetMaxAvailableTrainingSlots()
        {
            return kAcademyMaxFreeTrainingSlots + mSlotsAvailableThroughOffer + mSlotsAvailableThroughPlayingLuxury;
        }

        /// <summary>
        /// Adds up the extra coins each recipe line of an order earns. The recipe's build time
        /// times its count is converted to coins, and the recipe's full bonus percent of those
        /// coins is rounded. A line with any bonus never earns 0; it is raised to 1. Lines with
        /// recipe id 0 or an unknown recipe add nothing. Example: build time 120 × 3 = 360, worth
        /// 50 coins, at 16% gives RoundToInt(8.0) = 8.
        /// </summary>
        public int GetBonusCoinsForOrderWheelChit(SCOrder inOrder)
        {
            int bonusCoins = 0;

            List<SCDeliverableItem> orderDetails = inOrder.GetOrderDetails();
            
            for(int i = 0; i < orderDetails.Count; i++)
            {
                SCDeliverableItem item = orderDetails[i];
                
                if(item.mRecipeID > 0)
                {
                    SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(item.mRecipeID);
                    
                    if(gameEntity != null)
                    {
                        int buildtDuration  = gameEntity.GetBuildTime() * (int)item.mCount;
                        int coins           = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCoinsForTime((uint)buildtDuration);
                        int bonusPer        = GetBonusPercentForRecipe(item.mRecipeID);
                        // Mathf.RoundToInt rounds a value exactly halfway between two integers to
                        // the even one, so 2.5 gives 2 and 3.5 gives 4.
                        int bonusCoin       = (int)Mathf.RoundToInt(coins * (bonusPer/100.0f));
                        
                        // The minimum of 1 applies only when a bonus exists; a 0% line adds 0.
                        bonusCoins += ((bonusPer > 0)&&(bonusCoin == 0))?1:bonusCoin;
                    }
                }
            }

            return bonusCoins;
        }

        /// <summary>
        /// Same calculation as one order line, but for a single recipe and one bonus family:
        /// isChefUpgrade selects only the chef bonus, otherwise only the junior chef bonus is used.
        /// count defaults to 0, which gives a build duration of 0. Any positive bonus still returns
        /// at least 1, and an unknown recipe returns 0.
        /// </summary>
        public int GetBonusCoinForRecipeFromUpgrade(uint recipeEntityId, bool isChefUpgrade, int count  = 0)
        {
            int bonusCoin = 0;
            int coins = 0;
            bool considerChefBonus      = false;
            bool considerJrChefBonus    = false;
            
            if(isChefUpgrade == true)
            {
                considerChefBonus = true;
            }
            else
            {
                considerJrChefBonus = true;
            }
            
            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(recipeEntityId);
            
            if(gameEntity != null)
            {
                int buildtDuration  = gameEntity.GetBuildTime() * count;
                coins           = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCoinsForTime((uint)buildtDuration);
                int bonusPer        = GetBonusPercentForRecipe(recipeEntityId, considerChefBonus, considerJrChefBonus);
                int _bonusCoin       = (int)Mathf.RoundToInt(coins * (bonusPer/100.0f));
                
                bonusCoin += ((bonusPer > 0)&&(_bonusCoin == 0))?1:_bonusCoin;
            }
            
            
            return bonusCoin;
        }

        /// <summary>
        /// Raises the table's stored XP by the waiter's level bonus percent, rounded. Example: 40
        /// XP with a 15% waiter adds RoundToInt(6.0) = 6, storing 46. Unlike the coin and gardener
        /// bonuses, there is no minimum of 1, so a small XP value can gain nothing. Each call works
        /// from the table's current stored value. Nothing changes when either object is missing or
        /// the waiter has no bonus.
        /// </summary>
        public void CalculateBonusXpForTableWithWaiter(uint inTableId, uint inWaiterObjectId)
        {
            SCGameObject waiterGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inWaiterObjectId);
            
            if(waiterGameObject != null)
            {
                int bonusPer = GetBonusPerForEntityWithId((int)waiterGameObject.GetGameEntityRef().GetEntityID());

                if(bonusPer > 0)
                {
                    SCGameObject tableGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inTableId);
                    
                    if(tableGameObject != null)
                    {
                        int currentTableXP = tableGameObject.GetXPValue();
                        
                        int addXp = (int)Mathf.RoundToInt(currentTableXP * (bonusPer/100.0f));
                        
                        tableGameObject.SetXPValue(currentTableXP + addXp);
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns only the extra XP, not inXp plus the bonus. The extra is the gardener's percent
        /// of inXp, rounded, with a floor of 1 whenever any bonus applies; it is 0 when the
        /// gardener has no bonus. Example: 7 XP at 10% rounds 0.7 to 1, and 3 XP at 10% rounds 0.3
        /// to 0, which is then raised to 1.
        /// </summary>
        public int CalculateBonusXpForGardener(int inXp, int inGardenerId)
        {
            int newXp = 0;
            
            int bonusPer = GetBonusPerForEntityWithId(inGardenerId);
            
            if(bonusPer > 0)
            {
                newXp = (int)Mathf.RoundToInt(inXp * (bonusPer/100.0f));

                if(newXp == 0)
                {
                    newXp = 1;
                }
            }
            
            return newXp;
        }

        /// <summary>
        /// True only when terrain group 11 is unlocked and neither gardener id is in a slot.
        /// </summary>
        public bool CanTrainGardener()
        {
			bool status = false;

			if( (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(11) == true) &&
			   (IsTraningCharacterWithEntityId((int)SCGameEntityId.eSCGameEntityIdGardener) == false) &&
			   (IsTraningCharacterWithEntityId((int)SCGameEntityId.eSCGameEntityIdGardener2) == false))
			{
				status = true;
			}

            for(int i = 0; i < mSlotInfoList.Count; i++)
            {
                SCAcademySlotInfo info = mSlotInfoList[i];
                
                if( info.GetUpgradingEntityId() == (int)SCGameEntityId.eSCGameEntityIdGardener)
                {
                    status = false;
                    break;
                }
                else if( info.GetUpgradingEntityId() == (int)SCGameEntityId.eSCGameEntityIdGardener2)
                {
                    status = false;
                    break;
                }
            }
            
            return status;
        }

		/// <summary>
		/// Counts the three main waiters registered with the waiter manager and how many of them
		/// are training. Training is allowed only if more than one would remain working. Example: 3
		/// registered and 1 training leaves 2, which is allowed; 2 registered and 1 training leaves
		/// 1, which is not.
		/// </summary>
		public bool CanTrainWaiter()
		{
			bool status = false;
			int waiterCount = 0;
			int upgradingWaiterCount = 0;

			if(SCWaiterManager.Instance.IsWaiterRegistered((int)SCGameEntityId.eSCGameEntityIdDefaultWaiter) == true)
			{
				waiterCount++;
			}
			
			if(SCWaiterManager.Instance.IsWaiterRegistered((int)SCGameEntityId.eSCGameEntityIdFatWaiter) == true)
			{
				waiterCount++;
			}

			if(SCWaiterManager.Instance.IsWaiterRegistered((int)SCGameEntityId.eSCGameEntityIdThirdWaiter) == true)
			{
				waiterCount++;
			}

			if(IsTraningCharacterWithEntityId((int)SCGameEntityId.eSCGameEntityIdDefaultWaiter) == true)
			{
				upgradingWaiterCount++;
			}
			
			if(IsTraningCharacterWithEntityId((int)SCGameEntityId.eSCGameEntityIdFatWaiter) == true)
			{
				upgradingWaiterCount++;
			}

			if(IsTraningCharacterWithEntityId((int)SCGameEntityId.eSCGameEntityIdThirdWaiter) == true)
			{
				upgradingWaiterCount++;
			}

			if((waiterCount - upgradingWaiterCount) > 1)
			{
				status = true;
			}
			
			return status;
		}

		/// <summary>
		/// Starts from 1. It adds one when there are enough tables for the third waiter and the
		/// third waiter has been hired, and one more at 4 or more tables. Example: 5 tables, with
		/// the third waiter needing 6: 1 + 0 + 1 = 2.
		/// </summary>
		public int GetHiredWaiterCount()
		{
			int waiterCount = 1;

			List<SCGameObject> tableList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (uint)SCDecorativeSubTypes.eSCDecorativeTypeTable);
			
			if(tableList.Count >= SCGameVariablesConfigManager.Instance().GetTableCntToUnlktirdWaiter())
			{
				if(SCUserDetailsManager.Instance.GetHasHiredThirdWaiter())
				{
					waiterCount++;
				}
			}

			// This 4-table threshold matches the one IsEntityUnlocked uses for the fat waiter.
			if(tableList.Count >= 4)
			{
				waiterCount++;
			}
	
			return waiterCount;
		}

        /// <summary>
        /// Builds the group of entities named by upgardeChar and counts those whose current level
        /// is at least badgeLevel; entities without level info are not counted. For eOthers,
        /// isGardenerRelatedAchvmt swaps the usual list of singers, bartenders, delivery, fortune
        /// hut, caterer, cleaner and line cook actors for just the two gardeners. Any other
        /// upgardeChar value gives an empty group and a count of 0.
        /// </summary>
        public int GetCountOfCharsUpgradedToLevel(int badgeLevel, int upgardeChar, bool isGardenerRelatedAchvmt = false)
        {
            int count = 0;
            List<SCGameEntity> entities = new List<SCGameEntity>();
            switch(upgardeChar)
            {
            case (int)AcademyUpgradeChars.eChefs:
                entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeFemaleChef));
                entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeMaleChef));
                    break;
            case (int)AcademyUpgradeChars.eWaiters:
                entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeWaiter));
                    break;
            case (int)AcademyUpgradeChars.eOthers:
                if(isGardenerRelatedAchvmt == true)
                {
                    entities.Add(SCGameEntityManager.Instance.GetGameEntity( (uint)SCGameEntityId.eSCGameEntityIdGardener));
                    entities.Add(SCGameEntityManager.Instance.GetGameEntity( (uint)SCGameEntityId.eSCGameEntityIdGardener2));
                }
                else
                {
                    entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeSinger));
                    entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeBarTender));
                    entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeDeliveryGuy));
                    entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeFortuneHutGuy));
                    entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeCaterer));
                    entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeCleaner));
                    entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeFemaleLineCook));
                    entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeMaleLineCook));
                }
                break;
            }

            foreach(SCGameEntity s in entities)
            {
                SCEntityLevelInfo levelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId((int)s.GetEntityID());
                if(levelInfo != null && levelInfo.GetEntityLevel() >= badgeLevel)
                {
                    count++;
                }
            }
            return count;
        }

	    /// <summary>
	    /// Only the vegetable chef can train for free, and only while the academy UI tutorial is
	    /// active or while its level is still 0. Every other id returns false.
	    /// </summary>
	    public bool CanUpgradeCharacterForFreeWithEntityId(int inEntityId)
        {
            bool canUpgrade = false;

			if( (SCTutorialManager.Instance().GetTutorialHandler().IsAcademyUITutorialActive() == true) &&
				(inEntityId == (int)SCGameEntityId.eSCGameEntityIdVegetableChef))
            {
                canUpgrade = true;
            }

            SCEntityLevelInfo levelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId(inEntityId);

            if( (inEntityId == (int)SCGameEntityId.eSCGameEntityIdVegetableChef) &&
                (levelInfo != null) &&
                (levelInfo.GetEntityLevel() == 0))
            {
                canUpgrade = true;
            }
			
			return canUpgrade;
		}
		
		/// <summary>
		/// Uses the vegetable chef's level as the record: once its level is above 0, this returns
		/// true, and the level-0 free training in CanUpgradeCharacterForFreeWithEntityId no longer
		/// applies.
		/// </summary>
		public bool HasShownAcademyTutorial()
		{
			bool status = false;
			SCEntityLevelInfo levelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId((int)SCGameEntityId.eSCGameEntityIdVegetableChef);
			
			if( (levelInfo != null) &&
				(levelInfo.GetEntityLevel() > 0))
			{	
				status = true;
			}

			return status;
		}

        /// <summary>
        /// Hides every character in a busy slot through RemoveCharacterWithEntityId; the slots
        /// themselves are left untouched. CheckAndShowSinger runs first and only acts when the
        /// singer is not training, bringing the stage back from a training state before the others
        /// are hidden.
        /// </summary>
        public void RemoveAllTrainingCharacters()
        {
            //if singer is traning we need to show her back
            CheckAndShowSinger();

            for(int i = 0; i < mSlotInfoList.Count; i++)
            {
                SCAcademySlotInfo info = mSlotInfoList[i];
                
                if( info.GetUpgradingEntityId() > 0)
                {
                    RemoveCharacterWithEntityId((uint)info.GetUpgradingEntityId());
                }
            }
        }

        /// <summary>
        /// Maps an entity id to the kind of benefit its levels give: XP for the listed waiters,
        /// singer, catering assistant and both gardeners; time reduction for the delivery
        /// character; fortune hut chance for the fortune hut character; coins for every other id,
        /// including unknown ones.
        /// </summary>
        public AcademyUpgradeBenifitType GetBenifitTypeForEntity(int inEntityID)
        {
            AcademyUpgradeBenifitType benifitType = AcademyUpgradeBenifitType.eCoins;

            if( (inEntityID == (int)SCGameEntityId.eSCGameEntityIdDefaultWaiter) ||
                (inEntityID == (int)SCGameEntityId.eSCGameEntityIdFatWaiter) ||
                (inEntityID == (int)SCGameEntityId.eSCGameEntityIdThirdWaiter) ||
                (inEntityID == (int)SCGameEntityId.eSCGameEntityIdSinger) ||
                (inEntityID == (int)SCGameEntityId.eSCGameEntityIdCateringAsst) ||
				(inEntityID == (int)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter) ||
				(inEntityID == (int)SCGameEntityId.eSCGameEntityIdGardenWaiter) ||
				(inEntityID == (int)SCGameEntityId.eSCGameEntityIdGardener) || 
				(inEntityID == (int)SCGameEntityId.eSCGameEntityIdGardener2))
            {
                benifitType = AcademyUpgradeBenifitType.eXPs;
            }
            else if(inEntityID == (int)SCGameEntityId.eSCGameEntityIdDeliveryGuy)
            {
                benifitType = AcademyUpgradeBenifitType.eTimeReduction;
            }
            else if(inEntityID == (int)SCGameEntityId.eSCGameEntityIdFortuneHutGuy)
            {
                benifitType = AcademyUpgradeBenifitType.eFortuneHutChanceIncrease;
            }
			else
			{
				benifitType = AcademyUpgradeBenifitType.eCoins;
			}

            return benifitType;
        }

        /// <summary>
        /// Listed academy characters use a .png under assets/images/character/academy, named from
        /// GetAcademyActorNameInfo. Any other id uses image 1 of its entity under the "/chefs/"
        /// folder of the default image path. The default branch needs the entity to exist, since it
        /// is used without a null check.
        /// </summary>
        public string GetAcademyProfileImagePathForID(uint inEntityID)
        {
            string name = string.Empty;

            switch (inEntityID) {
			case (uint)SCGameEntityId.eSCGameEntityIdVegetableChef:
				case (uint)SCGameEntityId.eSCGameEntityIdDefaultWaiter:
				case (uint)SCGameEntityId.eSCGameEntityIdGardener:
				case (uint)SCGameEntityId.eSCGameEntityIdGardener2:
				case (uint)SCGameEntityId.eSCGameEntityIdSinger:
				case (uint)SCGameEntityId.eSCGameEntityIdLindaJrChef:
                case (uint)SCGameEntityId.eSCGameEntityIdSamJrChef:
                case (uint)SCGameEntityId.eSCGameEntityIdTedCleaner:
				case (uint)SCGameEntityId.eSCGameEntityIdDeliveryGuy:
                case (uint)SCGameEntityId.eSCGameEntityIdBartender:
                case (uint)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter:
                case (uint)SCGameEntityId.eSCGameEntityIdCateringAsst:
                case (uint)SCGameEntityId.eSCGameEntityIdFortuneHutGuy:
                case (uint)SCGameEntityId.eSCGameEntityIdGardenWaiter:
                    {
                        string tempName = SCGameEntityManager.Instance.GetAcademyActorNameInfo(inEntityID);
                        name = "assets/images/character/academy/"+tempName+".png";
                    }
                    break;
                default:
                    {
                        SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(inEntityID);
                        string tempName = gameEntity.GetImageName(1);
                        name = SCDefaults.kSCImagePath+ "/chefs/"+tempName;
                    }
                    break;
            }

            return name;
        }

        /// <summary>
        /// Returns a character to the scene after training, dispatching on subtype. The pool party
        /// waiter is tested before the general waiter branch because it shares the waiter subtype
        /// but restores pool party callouts instead of going through the waiter manager. Unknown
        /// entities and unlisted subtypes do nothing.
        /// </summary>
        public void AddedCharacterWithEntityId(uint inEntityId)
        {
            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(inEntityId);
            
            if(gameEntity != null)
            {
                uint subType = gameEntity.GetEntitySubType();

                if( (subType == (uint)SCActorSubTypes.eSCActorTypeWaiter) &&
                    (inEntityId == (uint)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter))
                {
                    ShouldShowCalloutsInPoolParty(true);
                }
                else if( (subType == (uint)SCActorSubTypes.eSCActorTypeFemaleChef) ||
                        (subType == (uint)SCActorSubTypes.eSCActorTypeMaleChef))
                {
                    ShowChefWithId(inEntityId);
                }
                else if((subType == (uint)SCActorSubTypes.eSCActorTypeFemaleLineCook) ||
                        (subType == (uint)SCActorSubTypes.eSCActorTypeMaleLineCook) ||
						(subType == (uint)SCActorSubTypes.eSCActorTypeCleaner))
                {
                    ShowJuniorChefWithId(inEntityId);
                }
                else if(subType == (uint)SCActorSubTypes.eSCActorTypeWaiter)
                {
                    ShowWaiterInRestaurant(inEntityId);
                }
                else if(subType == (uint)SCActorSubTypes.eSCActorTypeBarTender)
                {
                    ShowBartenderInRestaurant(inEntityId);
                }
                else if(subType == (uint)SCActorSubTypes.eSCActorTypeSinger)
                {
                    ShowSingerInRestaurant(inEntityId);
                }
				else if(subType == (uint)SCActorSubTypes.eSCActorTypeDeliveryGuy)
                {
                    ShouldShowDeliveryGuyInTerrain(true);
                }
				else if(subType == (uint)SCActorSubTypes.eSCActorTypeCaterer)
                {
                    ShouldShowCatererInTerrain(true);
                }
				else if(subType == (uint)SCActorSubTypes.eSCActorTypeGardener)
                {
                    ShowGardenerInRestaurant(inEntityId);
                }
            }
        }
        
        /// <summary>
        /// Mirror of AddedCharacterWithEntityId: the same subtype order, with each branch hiding or
        /// sending away what the other shows. A subtype added to one method needs the matching
        /// branch in the other.
        /// </summary>
        public void RemoveCharacterWithEntityId(uint inEntityId)
        {
            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(inEntityId);
            
            if(gameEntity != null)
            {
                uint subType = gameEntity.GetEntitySubType();

                if( (subType == (uint)SCActorSubTypes.eSCActorTypeWaiter) &&
                    (inEntityId == (uint)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter))
                {
                    ShouldShowCalloutsInPoolParty(false);
                }
                else if( (subType == (uint)SCActorSubTypes.eSCActorTypeFemaleChef) ||
                        (subType == (uint)SCActorSubTypes.eSCActorTypeMaleChef))
                {
                    HideChefWithId(inEntityId);
                }
                else if((subType == (uint)SCActorSubTypes.eSCActorTypeFemaleLineCook) ||
                        (subType == (uint)SCActorSubTypes.eSCActorTypeMaleLineCook) ||
						(subType == (uint)SCActorSubTypes.eSCActorTypeCleaner))
                {
                    HideJuniorChefWithId(inEntityId);
                }
                else if(subType == (uint)SCActorSubTypes.eSCActorTypeWaiter)
                {
                    HideWaiterInRestaurant(inEntityId);
                }
                else if(subType == (uint)SCActorSubTypes.eSCActorTypeBarTender)
                {
                    HideBartenderInRestaurant(inEntityId);
                }
                else if(subType == (uint)SCActorSubTypes.eSCActorTypeSinger)
                {
                    HideSingerInRestaurant(inEntityId);
                }
				else if(subType == (uint)SCActorSubTypes.eSCActorTypeDeliveryGuy)
                {
                    ShouldShowDeliveryGuyInTerrain(false);
                }
				else if(subType == (uint)SCActorSubTypes.eSCActorTypeCaterer)
                {
                    ShouldShowCatererInTerrain(false);
                }
				else if(subType == (uint)SCActorSubTypes.eSCActorTypeGardener)
                {
                    HideGardenerInRestaurant(inEntityId);
                }
            }
        }

        /// <summary>
        /// Groups an entity as chef, waiter or other by subtype; once the entity is found, eUnknown
        /// is never returned. The entity must exist, since its subtype is read without a null
        /// check.
        /// </summary>
        public AcademyUpgradeChars AcademyUpgradeCharsTypeForId(uint inEntityId)
        {
            AcademyUpgradeChars type = AcademyUpgradeChars.eUnknown;
            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(inEntityId);
            uint subType = gameEntity.GetEntitySubType();

            if( (subType == (uint)SCActorSubTypes.eSCActorTypeFemaleChef) ||
                (subType == (uint)SCActorSubTypes.eSCActorTypeMaleChef))
            {
                type = AcademyUpgradeChars.eChefs;
            }
            else if(subType == (uint)SCActorSubTypes.eSCActorTypeWaiter)
            {
                type = AcademyUpgradeChars.eWaiters;
            }
            else
            {
                type = AcademyUpgradeChars.eOthers;
            }

            return type;
        }

        private void ShowChefWithId(uint inEntityId)
        {
            SCChefManager.Instance.ShowChefWithEntityId(inEntityId);
        }
        
        private void HideChefWithId(uint inEntityId)
        {
            SCChefManager.Instance.HideChefWithEntityId(inEntityId);
        }

        /// <summary>
        /// The two junior chef ids go through the line cook manager by id, while the cleaner id
        /// shows all cleaners at once. Any other line cook or cleaner id does nothing.
        /// </summary>
        private void ShowJuniorChefWithId(uint inEntityId)
        {
			if( inEntityId == (uint)SCGameEntityId.eSCGameEntityIdLindaJrChef )
			{
				SCLineCookManager.Instance.ShowLineCookWithEntityId(inEntityId);
			}
			else if( inEntityId == (uint)SCGameEntityId.eSCGameEntityIdSamJrChef )
			{
				SCLineCookManager.Instance.ShowLineCookWithEntityId(inEntityId);
			}
			else if( inEntityId == (uint)SCGameEntityId.eSCGameEntityIdTedCleaner )
			{
                SCCleanerManager.Instance.ShowCleaners();
			}
        }
        
        /// <summary>
        /// Reverse of ShowJuniorChefWithId, with the same three ids; the cleaner id hides all
        /// cleaners.
        /// </summary>
        private void HideJuniorChefWithId(uint inEntityId)
        {
			if( inEntityId == (uint)SCGameEntityId.eSCGameEntityIdLindaJrChef )
			{
				SCLineCookManager.Instance.HideLineCookWithEntityId(inEntityId);
			}
			else if( inEntityId == (uint)SCGameEntityId.eSCGameEntityIdSamJrChef )
			{
				SCLineCookManager.Instance.HideLineCookWithEntityId(inEntityId);
			}
			else if( inEntityId == (uint)SCGameEntityId.eSCGameEntityIdTedCleaner )
			{
                SCCleanerManager.Instance.HideCleaners();
			}
        }

        private void ShowWaiterInRestaurant(uint inEntityId)
        {
            SCWaiterManager.Instance.ShowWaiterWithEntityId(inEntityId);
        }
        
        private void HideWaiterInRestaurant(uint inEntityId)
        {
            SCWaiterManager.Instance.HideWaiterWithEntityId(inEntityId);
        }

        private void ShowGardenerInRestaurant(uint inEntityId)
        {
            SCGardenerManager.Instance.ShowGardenerWithEntityId(inEntityId);
        }
        
        private void HideGardenerInRestaurant(uint inEntityId)
        {
            SCGardenerManager.Instance.HideGardenerWithEntityId(inEntityId);
        }

        /// <summary>
        /// The singer is restored through the singer stage object rather than a character manager:
        /// the first placed stage returns its actor from training. With no stage placed, nothing
        /// happens.
        /// </summary>
        private void ShowSingerInRestaurant(uint inEntityId)
        {
            List<SCGameObject> singerObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdSingerStage);

            if(singerObjectList.Count > 0)
            {
                // The first stage object is cast directly to SCSpecialObject, so objects of that
                // entity must be special objects.
                SCSpecialObject singerGameObject = (SCSpecialObject)singerObjectList[0];
                
                if(singerGameObject != null)
                {
                    singerGameObject.ReturnActorFromTraining();
                }
            }
        }
        
        /// <summary>
        /// Sends the first placed singer stage's actor to training, the reverse of
        /// ShowSingerInRestaurant.
        /// </summary>
        private void HideSingerInRestaurant(uint inEntityId)
        {
            List<SCGameObject> singerObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdSingerStage);

            if(singerObjectList.Count > 0)
            {
                SCSpecialObject singerGameObject = (SCSpecialObject)singerObjectList[0];
                
                if(singerGameObject != null)
                {
                    singerGameObject.SendActorForTraining();
                }
            }
        }

        /// <summary>
        /// Like the singer, the bartender returns through an object, here the first placed wine
        /// counter.
        /// </summary>
        private void ShowBartenderInRestaurant(uint inEntityId)
        {
            List<SCGameObject> bartenderObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdWineCounter);

            if(bartenderObjectList.Count > 0)
            {
                SCSpecialObject bartenderGameObject = (SCSpecialObject)bartenderObjectList[0];
                
                if(bartenderGameObject != null)
                {
                    bartenderGameObject.ReturnActorFromTraining();
                }
            }
        }
        
        /// <summary>
        /// Sends the first wine counter's actor to training, the reverse of
        /// ShowBartenderInRestaurant.
        /// </summary>
        private void HideBartenderInRestaurant(uint inEntityId)
        {
            List<SCGameObject> bartenderObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdWineCounter);
            
            if(bartenderObjectList.Count > 0)
            {
                SCSpecialObject bartenderGameObject = (SCSpecialObject)bartenderObjectList[0];
                
                if(bartenderGameObject != null)
                {
                    bartenderGameObject.SendActorForTraining();
                }
            }
        }

        /// <summary>
        /// Toggles visibility of the first placed delivery character object, then refreshes the
        /// call booth on the game scene, passing false. With none placed, neither step happens.
        /// </summary>
        public void ShouldShowDeliveryGuyInTerrain(bool state)
        {
            List<SCGameObject> deliveryGuyObj = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdDeliveryGuy);

            if(deliveryGuyObj.Count > 0)
            {
                SCGameObject deliveryGuyGameObj = deliveryGuyObj[0];
                
                if(deliveryGuyGameObj != null)
                {
                    Neuron.CRenderElement renderElement = deliveryGuyGameObj.GetRenderElementRef();
                    renderElement.SetIsVisible(state);

                    SCUserInterfaceManager.Instance().GetGameScene().UpdateCallBooth(false);
                }
            }
        }

        /// <summary>
        /// Toggles visibility of the first placed catering assistant object. Unlike the delivery
        /// version, it refreshes no UI.
        /// </summary>
        public void ShouldShowCatererInTerrain(bool shouldShow)
        {
            List<SCGameObject> gameObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdCateringAsst);
            
            if(gameObjList.Count > 0)
            {
                SCGameObject gameObj = gameObjList[0];
                
                if(gameObj != null)
                {
                    Neuron.CRenderElement renderElement = gameObj.GetRenderElementRef();
                    renderElement.SetIsVisible(shouldShow);
                }
            }
        }

        /// <summary>
        /// Restores or removes the pool party markers that match the current state: menu callouts
        /// while idle, picking or filling a recipe; the maintenance board in maintenance; the dirty
        /// board while dirty. Any other state does nothing in either direction.
        /// </summary>
        public void ShouldShowCalloutsInPoolParty(bool shouldShow)
        {
            int currentState = SCUserDetailsManager.Instance.GetPoolPartyInfo().GetState();

            if(shouldShow == true)
            {
                switch(currentState)
                {
                case (int)SCPoolPartyState.eSCPoolPartyStateIdle:
                case (int)SCPoolPartyState.eSCPoolPartyStatePickRecipe:
                case (int)SCPoolPartyState.eSCPoolPartyStateFillRecipe:
                    SCPoolPartyManager.Instance.SpawnMenuCallout();
                    break;
                case (int)SCPoolPartyState.eSCPoolPartyStateMaintenance:
                    SCPoolPartyManager.Instance.SpawnMaintenanceBoard();
                    break;
                case (int)SCPoolPartyState.eSCPoolPartyStateDirty:
                    SCPoolPartyManager.Instance.SpawnDirtyBoard();
                    break;
                }
            }
            else
            {
                switch(currentState)
                {
                case (int)SCPoolPartyState.eSCPoolPartyStateIdle:
                case (int)SCPoolPartyState.eSCPoolPartyStatePickRecipe:
                case (int)SCPoolPartyState.eSCPoolPartyStateFillRecipe:
                    SCPoolPartyManager.Instance.RemoveAllMenuCallouts();
                    break;
                case (int)SCPoolPartyState.eSCPoolPartyStateMaintenance:
                    SCPoolPartyManager.Instance.RemoveAllMaintenanceBoards();
                    break;
                case (int)SCPoolPartyState.eSCPoolPartyStateDirty:
                    SCPoolPartyManager.Instance.RemoveAllDirtyBoards();
                    break;
                }
            }
        }
        
        //Note : In case of a level that is not 1,3,5 it will not get posted
        private void CheckForAcademyAchievement(int entityId, uint subType, int badgeLevel)
        {
            switch (subType)
            {
            case (uint)SCActorSubTypes.eSCActorTypeFemaleChef:
            case (uint)SCActorSubTypes.eSCActorTypeMaleChef:
                {
                    switch(badgeLevel)
                    {
                    case kCharUpgradeAchivementLevel1:
                        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyChefTrainerI, 1, true);
                        break;
                    case kCharUpgradeAchivementLevel2:
                        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyChefTrainerII, 1, true);
                        break;
                    case kCharUpgradeAchivementLevel3:
                        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyChefTrainerIII, 1, true);
                        break;
                    }
                }
                break;
            case (uint)SCActorSubTypes.eSCActorTypeWaiter:
                {
                    if(badgeLevel == kAcademyMaxUpgradeLevel)
                    {
                        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyWaiterTrainer, 1, true);
                    }
                }
                break;
            case (uint)SCActorSubTypes.eSCActorTypeGardener:
                {
                    if(badgeLevel == kAcademyMaxUpgradeLevel)
                    {
                        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyProfessionalGardener, 1, true);
                    }
                }
                break;
            case (uint)SCActorSubTypes.eSCActorTypeFemaleLineCook:
            case (uint)SCActorSubTypes.eSCActorTypeSinger:
            case (uint)SCActorSubTypes.eSCActorTypeMaleLineCook:
            case (uint)SCActorSubTypes.eSCActorTypeCleaner:
            case (uint)SCActorSubTypes.eSCActorTypeCaterer:
            case (uint)SCActorSubTypes.eSCActorTypeBarTender:
            case (uint)SCActorSubTypes.eSCActorTypeFortuneHutGuy:
            case (uint)SCActorSubTypes.eSCActorTypeDeliveryGuy:
                {
                    switch(badgeLevel)
                    {
                    case kCharUpgradeAchivementLevel1:
                        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyEfficientMentor_i, 1, true);
                        break;
                    case kCharUpgradeAchivementLevel2:
                        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyEfficientMentor_ii, 1, true);
                        break;
                    case kCharUpgradeAchivementLevel3:
                        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyEfficientMentor_iii, 1, true);
                        break;
                    }
                }
                break;
            }
        }

		/// <summary>
		/// Posts academy achievement progress from current character levels: the construction
		/// achievement when terrain group 24 is unlocked, then, for each badge level, the count of
		/// chefs, waiters and other characters at or above it. It posts the same set as
		/// CheckForAcademyAchievements apart from the gardener achievement.
		/// </summary>
		public void CheckForAcademyAchievementsOnLoading()
		{
			int count = 0;
			
			if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(24))
			{
				SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyContructionCompleted, 1, true);
			}
			
			//Chef upgrade
			count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel1, (int)AcademyUpgradeChars.eChefs);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyChefTrainerI, count, false);
			
			count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel2, (int)AcademyUpgradeChars.eChefs);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyChefTrainerII, count, false);
			
			count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel3, (int)AcademyUpgradeChars.eChefs);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyChefTrainerIII, count, false);
			
			//Waiter upgrade
			count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel3, (int)AcademyUpgradeChars.eWaiters);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyWaiterTrainer, count, false);
			
			//Mentor upgrades
			count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel1, (int)AcademyUpgradeChars.eOthers);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyEfficientMentor_i, count, false);
			
			count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel2, (int)AcademyUpgradeChars.eOthers);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyEfficientMentor_ii, count, false);
			
			count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel3, (int)AcademyUpgradeChars.eOthers);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyEfficientMentor_iii, count, false);
		}

        /// <summary>
        /// Sends one SingularSDK event for the upgrade, labelled by role and the character's
        /// academy name, with "Level_" and the new level as the value. Pool party and garden
        /// waiters are labelled "Waitress_", other waiters "Waiter_". Level info must exist, and
        /// the name must be non-empty, since its first character is read.
        /// </summary>
        private void SendChefUpgradeApsalarEvents(int inEntityId, uint subType)
        {
            SCEntityLevelInfo levelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId(inEntityId);
            int level = levelInfo.GetEntityLevel();

            string name = SCGameEntityManager.Instance.GetAcademyActorNameInfo((uint)inEntityId);
            // Capitalizes only the first letter, so a name "cook" becomes "Cook", giving
            // "Chef_Cook_Upgrade" for a chef.
            name = char.ToUpper(name[0]) + name.Substring(1);
            
            switch (subType)
            {
            case (uint)SCActorSubTypes.eSCActorTypeFemaleChef:
            case (uint)SCActorSubTypes.eSCActorTypeMaleChef:
                    SingularSDK.Event( SCEventNames.ACADEMYLEVELUPGRADE, "Chef_"+ name +"_Upgrade", "Level_"+level);
                    break;
            case (uint)SCActorSubTypes.eSCActorTypeFemaleLineCook:
            case (uint)SCActorSubTypes.eSCActorTypeMaleLineCook:
            case (uint)SCActorSubTypes.eSCActorTypeCleaner:
                    SingularSDK.Event( SCEventNames.ACADEMYLEVELUPGRADE, "Junior_Chef_"+ name +"_Upgrade", "Level_"+level);
                    break;
            case (uint)SCActorSubTypes.eSCActorTypeWaiter:
                    {
                        if( (inEntityId == (int)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter) ||
							(inEntityId == (int)SCGameEntityId.eSCGameEntityIdGardenWaiter) )
                        {
                            SingularSDK.Event( SCEventNames.ACADEMYLEVELUPGRADE, "Waitress_"+ name +"_Upgrade", "Level_"+level);
                        }
                        else
                        {
                            SingularSDK.Event( SCEventNames.ACADEMYLEVELUPGRADE, "Waiter_"+ name +"_Upgrade", "Level_"+level);
                        }
                    }
                    break;
            case (uint)SCActorSubTypes.eSCActorTypeGardener:
                    SingularSDK.Event( SCEventNames.ACADEMYLEVELUPGRADE, "Gardener_"+ name +"_Upgrade", "Level_"+level);
                    break;
            case (uint)SCActorSubTypes.eSCActorTypeSinger:
            case (uint)SCActorSubTypes.eSCActorTypeBarTender:
            case (uint)SCActorSubTypes.eSCActorTypeCaterer:
            case (uint)SCActorSubTypes.eSCActorTypeDeliveryGuy:
            case (uint)SCActorSubTypes.eSCActorTypeFortuneHutGuy:
                    SingularSDK.Event( SCEventNames.ACADEMYLEVELUPGRADE, "Others"+ name +"_Upgrade", "Level_"+level);
                    break;
            }
        }

        /// <summary>
        /// Object id of the first placed academy building, or 0 when none is placed.
        /// </summary>
        public uint GetAcademyBuildingObjectId()
        {
            uint objId = 0;
            
            List<SCGameObject> gameObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIDAcademyBuilding);
            
            if(gameObjList.Count > 0)
            {
                SCGameObject gameObj = gameObjList[0];
                
                objId = gameObj.GetObjectID();
            }
            
            return objId;
        }

        /// <summary>
        /// True as soon as any slot is busy; an empty list gives false.
        /// </summary>
        public bool IsAnyCharUnderTraining()
        {
            bool status = false;
            for(int i = 0; i < mSlotInfoList.Count; i++)
            {
                SCAcademySlotInfo info = mSlotInfoList[i];
                
                if( info.GetUpgradingEntityId() > 0)
                {
                    status = true;
                    break;
                }
            }

            return status;
        }

        /// <summary>
        /// Acts only when no slot is training the singer and the first singer stage is still in the
        /// training state; it then returns the singer to the stage.
        /// </summary>
        private void CheckAndShowSinger()
        {
            if(IsTraningCharacterWithEntityId((int)SCGameEntityId.eSCGameEntityIdSinger) == false)
            {
                List<SCGameObject> singerObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdSingerStage);
                
                if(singerObjectList.Count > 0)
                {
                    SCSpecialObject singerGameObject = (SCSpecialObject)singerObjectList[0];
                    
                    if(singerGameObject != null)
                    {
                        if(singerGameObject.GetCurrentWorkingState() == SCSpecialObjectStates.eSCSpecialObjectStateTraining)
                        {
                            singerGameObject.ReturnActorFromTraining();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True if any unlocked character below kAcademyMaxUpgradeLevel can pay for its next level.
        /// The pool party and garden waiters, the second gardener, bartenders and caterers join the
        /// candidate list only when their terrain groups are unlocked, and every candidate must
        /// also pass IsEntityUnlocked. The search stops at the first affordable one. Each candidate
        /// needs level info, which is read without a null check.
        /// </summary>
        public bool CanUpgradeCharToNextLevel()
        {
            bool canUpgrade = false;

            List<SCGameEntity> entityList = new List<SCGameEntity>();

            //chefs
            entityList.AddRange(SCGameEntityManager.Instance.GetGameEntityList( SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeFemaleChef));
            entityList.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeMaleChef));

            //Waiter
            entityList.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdDefaultWaiter));
            entityList.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdFatWaiter));
            entityList.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdThirdWaiter));
            
            if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked((int)SCTerrainGroups.eSCTerrainGroupPoolParty) == true)
            {
                entityList.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter));
            }

			if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked((int)SCTerrainGroups.eSCTerrainGroupGarden) == true)
			{
				entityList.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdGardenWaiter));
			}
            
            //line cooks
			entityList.AddRange(SCGameEntityManager.Instance.GetGameEntityList( SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeFemaleLineCook));
			entityList.AddRange(SCGameEntityManager.Instance.GetGameEntityList( SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeMaleLineCook));	
            entityList.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdTedCleaner));

            //Gardeners
            entityList.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdGardener));

            if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked((int)SCTerrainGroups.eSCTerrainGroupGardenerTwo) == true)
            {
                entityList.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdGardener2));
            }
            
            //Bartender
            if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked((int)SCTerrainGroups.eSCTerrainGroupBartenders) == true)
            {
                entityList.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeBarTender));
            }
            
            if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked((int)SCTerrainGroups.eSCTerrainGroupCatering) == true)
            {
                entityList.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeCaterer));
            }
            
            entityList.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeSinger));
            
            entityList.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeDeliveryGuy));
            
            entityList.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeFortuneHutGuy));

            foreach(SCGameEntity gameEntity in entityList)
            {
                if(IsEntityUnlocked(gameEntity))
                {
                    SCEntityLevelInfo levelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId((int)gameEntity.GetEntityID());
                    
                    int currentLevel = levelInfo.GetEntityLevel();
                    
                    if( (currentLevel != kAcademyMaxUpgradeLevel)&&
                        (HasSufficientCurrencyForTraining((int)gameEntity.GetEntityID(), currentLevel) == true))
                    {
                        canUpgrade = true;
                        break;
                    }
                }
            }

            return canUpgrade;
        }

        /// <summary>
        /// Checks the upgrade info for badgeLevel + 1, the level being bought. The result is true
        /// when the player can pay in coins or, failing that, in standard chef hats. A cost of 0 in
        /// a currency never counts as affordable there, so a level that costs nothing in both
        /// returns false, as does missing upgrade info. Example: 500 coins or 3 hats required,
        /// player has 400 coins and 5 hats: true via hats.
        /// </summary>
        public bool HasSufficientCurrencyForTraining(int inEntityId, int badgeLevel)
        {
            bool flag = false;
            
            SCTiledGameEntity tiledEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity((uint)inEntityId);
            
            if(tiledEntity != null)
            {
                SCEntityLevelUpgradeInfo upgradeInfo = tiledEntity.GetEntityLevelUpgradeInfoForLevel(badgeLevel+1);
                
                if(upgradeInfo != null)
                {
                    if( (upgradeInfo.GetRequiredCoins() > 0) &&
                       (SCUserDetailsManager.Instance.GetCoinsCount() >= upgradeInfo.GetRequiredCoins()))
                    {
                        flag = true;
                    }
                    else if( (upgradeInfo.GetRequiredChefHats() > 0) &&
                            (SCUserDetailsManager.Instance.GetChefHats((int)SCChefHatsType.eSCChefHatsStandardId) >= upgradeInfo.GetRequiredChefHats()))
                    {
                        flag = true;
                    }
                }
            }
            
            return flag;
        }


        /// <summary>
        /// Decides unlock in layers, where later rules can override earlier ones. First, a nonzero
        /// star unlock level is compared with the player's star rating; with no star level, the
        /// entity's unlock level is compared with the player's level. Chefs then also need
        /// IsChefHired. Waiters are decided afresh by tables and hiring, ignoring the first result.
        /// Finally, the garden BBQ rule can lock any entity.
        /// </summary>
        public bool IsEntityUnlocked(SCGameEntity entity)
        {
            bool isEntityUnlocked = false;
            
            uint userLvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

            int starLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)entity.GetEntityID());
            int userStarLevel = (int)SCUserDetailsManager.Instance.GetStarRating();
            
            int unlockLevel = (int)SCGameStateManager.Instance.GetGameEntityUnlockLevel( entity );
            
            if ((starLevel != 0)&& (starLevel <= userStarLevel))
            {
                isEntityUnlocked = true;
            }
            else if((starLevel == 0) && (unlockLevel <= userLvl))
            {
                isEntityUnlocked = true;
            }

            if(entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor)
            {
                if( (entity.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeFemaleChef)||
                   (entity.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeMaleChef))
                {
                    if( (isEntityUnlocked == true) &&
                        (IsChefHired(entity) == false))
                    {
                        isEntityUnlocked = false;
                    }
                }
            }

			if( (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor) &&
			   (entity.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeWaiter))
			{
				List<SCGameObject> tableGameObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (uint)SCDecorativeSubTypes.eSCDecorativeTypeTable);
                
                // Only the first matching case applies. The third waiter needs enough tables and
                // must be hired; the fat waiter needs 4 tables; the garden waiter needs the garden
                // restaurant built. Any other waiter, such as the default one, is unlocked
                // regardless of the level checks above.
                if( (entity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdThirdWaiter)&&
                   (tableGameObjList.Count < SCGameVariablesConfigManager.Instance().GetTableCntToUnlktirdWaiter()))
                {
					isEntityUnlocked = false;
                }
                else if( (entity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdThirdWaiter)&&
                        (SCUserDetailsManager.Instance.GetHasHiredThirdWaiter() == false))
                {
					isEntityUnlocked = false;
                }
				else if( (entity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFatWaiter)&&
				        (tableGameObjList.Count < 4))
				{
					isEntityUnlocked = false;
				}
                else if( (entity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdGardenWaiter) &&
					    (SCGameStateManager.Instance.GetGardenRestaurantContructedLevel () <= 0) )
                {
                    isEntityUnlocked = false;
                }
                else
				{
					isEntityUnlocked = true;
				}
			}
			// While the garden restaurant's built level minus 1 is 0 or less, the garden BBQ and
			// anything whose first associated item is the BBQ stay locked. Example: a built level
			// of 1 gives 0, so they are locked; from level 2 this rule no longer applies. The
			// condition groups as (first item is the BBQ) or (entity is the BBQ), because && binds
			// tighter than ||.
			int gardenRestaurantLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1; 
			if (gardenRestaurantLevel <= 0)
			{
				if (entity.GetAssociatedItems().Count > 0 && entity.GetAssociatedItems()[0].mItemID == (uint)SCGameEntityId.eSCGameEntityIdGardenBBq || entity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdGardenBBq)
				{
					isEntityUnlocked = false;
				}
			}


			
            return isEntityUnlocked;
        }

        /// <summary>
        /// A chef counts as hired when a placed cooking station of the chef's first associated item
        /// entity is available for cooking and has a chef assigned. The station is found by listing
        /// all placed objects with the station entity's type and subtype and taking the first whose
        /// entity id matches. The casts require a character entity and cooking station objects for
        /// that subtype.
        /// </summary>
        private bool IsChefHired(SCGameEntity inEntity)
        {
            bool status = false;
            
            SCCookingStationObject cookingStationObject = null;
            SCCharacterEntity chefEntity = (SCCharacterEntity)inEntity;
            
            if( (chefEntity != null)&& (chefEntity.GetAssociatedItems().Count > 0))
            {
                int stationEntityId = chefEntity.GetAssociatedItems()[0].mItemID;

                SCGameEntity stastionGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)stationEntityId);
                List<SCGameObject> stationGameObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(stastionGameEntity.GetEntityType(), stastionGameEntity.GetEntitySubType());
                
                for (int i = 0; i < stationGameObjList.Count; i++)
                {
                    SCCookingStationObject gameObject = (SCCookingStationObject)stationGameObjList[i];

                    if(gameObject.GetGameEntityRef().GetEntityID() == stationEntityId)
                    {
                        cookingStationObject = gameObject;
                        break;
                    }
                }
            }

            if( (cookingStationObject != null) && 
                cookingStationObject.IsAvailableForCooking() == true && 
                cookingStationObject.GetAssociatedChef() != null)
            {
                status = true;
            }
            
            return status;
        }

        /// <summary>
        /// Called after each completed upgrade. It recomputes every academy achievement from all
        /// current character levels, posting a count for each, rather than from the upgraded
        /// character alone.
        /// </summary>
        public void CheckForAcademyAchievements(int entityId, uint subType, int badgeLevel)
        {
            int count = 0;

			if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(24))
			{
				SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyContructionCompleted, 1, true);
			}
			
            //Chef upgrade
            count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel1, (int)AcademyUpgradeChars.eChefs);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyChefTrainerI, count, false);
            
            count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel2, (int)AcademyUpgradeChars.eChefs);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyChefTrainerII, count, false);

            count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel3, (int)AcademyUpgradeChars.eChefs);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyChefTrainerIII, count, false);

            //Waiter upgrade
            count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel3, (int)AcademyUpgradeChars.eWaiters);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyWaiterTrainer, count, false);

            //Gardener upgrade
            count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel3, (int)AcademyUpgradeChars.eOthers, true);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyProfessionalGardener, count, false);

            //Mentor upgrades
            count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel1, (int)AcademyUpgradeChars.eOthers);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyEfficientMentor_i, count, false);
            
            count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel2, (int)AcademyUpgradeChars.eOthers);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyEfficientMentor_ii, count, false);

            count = GetCountOfCharsUpgradedToLevel(kCharUpgradeAchivementLevel3, (int)AcademyUpgradeChars.eOthers);
            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyEfficientMentor_iii, count, false);
        }

		/// <summary>
		/// Only the three main waiters are limited; any other id, including the pool party and
		/// garden waiters, returns true. It counts how many of the three are unlocked and how many
		/// occupy slots. With fewer than 3 unlocked, none may already be training. With all 3
		/// unlocked, it returns false once two or more are training. Example: 3 unlocked and 1
		/// training gives true; 2 unlocked and 1 training gives false.
		/// </summary>
		public bool CanTrainWaiter(int inEntityId)
		{
			bool status = true;
			int waiterCount = 0;
			if((inEntityId == (int)SCGameEntityId.eSCGameEntityIdDefaultWaiter) || 
			   (inEntityId == (int)SCGameEntityId.eSCGameEntityIdFatWaiter) ||
			   (inEntityId == (int)SCGameEntityId.eSCGameEntityIdThirdWaiter))
			{
				if(IsEntityUnlocked(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdDefaultWaiter)) == true)
				{
					waiterCount++;
				}
				
				if(IsEntityUnlocked(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdFatWaiter)) == true)
				{
					waiterCount++;
				}
				
				if(IsEntityUnlocked(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdThirdWaiter)) == true)
				{
					waiterCount++;
				}
				
				int upgradingWaiterCount = 0;
				for(int i = 0; i < mSlotInfoList.Count; i++)
				{
					SCAcademySlotInfo info = mSlotInfoList[i];
					
					if(info.GetUpgradingEntityId() == (int)SCGameEntityId.eSCGameEntityIdDefaultWaiter)
					{
						upgradingWaiterCount++;
					}
					else if(info.GetUpgradingEntityId() == (int)SCGameEntityId.eSCGameEntityIdFatWaiter)
					{
						upgradingWaiterCount++;
					}
					else if(info.GetUpgradingEntityId() == (int)SCGameEntityId.eSCGameEntityIdThirdWaiter)
					{
						upgradingWaiterCount++;
					}
				}

				if(waiterCount < 3)
				{
					if(upgradingWaiterCount > 0)
					{
						status = false;
					}
				}
				else if(waiterCount >= 3)
				{
					if(upgradingWaiterCount > 1)
					{
						status = false;
					}
				}
			}
			
			return status;
		}
    }
}

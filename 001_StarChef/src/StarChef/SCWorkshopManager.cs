/*
 * Tracks the workshop's upgrade slots in one lazily created shared instance. It holds a list of
 * slot records: a record with upgrading entity id 0 is empty, and a busy record keeps an entity
 * id, a start time and a duration. The slot cap is one base slot plus counts granted by a workshop
 * offer and by TelraRa. GetAvailableSlotIndex grows the list up to that cap, and
 * UpdateOfferSlotInfoList trims idle records once those sources end. UpdateWorkshop is polled and
 * hands finished upgrades to UpgradeMachineEntityToNextLevel, which raises the level, frees the
 * slot, shows the completion dialog, posts achievements, adjusts running cooks and saves. The list
 * and both bonus counts round-trip through LoadFromJsonServer and SaveToJsonWriter under the same
 * three keys.
 */
using UnityEngine;
using System.Collections.Generic;

namespace StarChef
{
	public class SCWorkshopManager
	{
		/// <summary>
		/// Shared instance, created on the first Instance() call and cleared by DeleteInstance(). A
		/// later Instance() call builds a fresh manager with no slot records and no bonus slots.
		/// </summary>
		private static SCWorkshopManager mInstance = null;
		
		/// <summary>
		/// Slot records in slot-index order. Indexes returned by GetAvailableSlotIndex and passed
		/// to GetSlotInfoForIndex or ResetSlotInfoForIndex are positions in this list, so removals
		/// in UpdateOfferSlotInfoList shift the indexes of later records.
		/// </summary>
		private List<SCWorkshopSlotInfo>	mSlotInfoList;
		/// <summary>
		/// Extra slots granted while a workshop offer runs. They are added to the cap in
		/// GetMaxAvailableUpgradeSlots, and the count is reduced by the number of idle records
		/// removed after the free-slot offer ends.
		/// </summary>
		private int 						mSlotsAvailableThroughOffer;
        /// <summary>
        /// Extra slots taken from TelraRa's free-workshop-slot benefit and saved under
        /// fac_pil_slts. The count is reduced or cleared by UpdateOfferSlotInfoList once TelraRa is
        /// inactive.
        /// </summary>
        private int 						mSlotsAvailableThroughPlayingLuxury;
		/// <summary>
		/// Slot count every player has. It is also the floor: UpdateOfferSlotInfoList never trims
		/// the list below it.
		/// </summary>
		public const int 					kWorkshopMaxFreeUpgradeSlots = 1;
		/// <summary>
		/// Level thresholds for the three achievement tiers in CheckForWorkshopAchievements,
		/// applied to both the appliance and the other category.
		/// </summary>
		private const int 					kEntityUpgradeAchivementLevel1 = 1;
		private const int 					kEntityUpgradeAchivementLevel2 = 5;
		private const int 					kEntityUpgradeAchivementLevel3 = 10;
		/// <summary>
		/// Appliance subtype accepted alongside cooking stations when UpdateEntitiesOnUpgrade
		/// shortens running cook times.
		/// </summary>
		private const uint 					kSlotUpgradeApplianceSubType = 5;

        /// <summary>
        /// Private, so a manager is only obtained through Instance(). With both bonus counts at 0
        /// the cap is the base count until the Init methods or LoadFromJsonServer set them.
        /// </summary>
        private SCWorkshopManager()
		{
			mSlotInfoList = new List<SCWorkshopSlotInfo>();
			mSlotsAvailableThroughOffer = 0;
            mSlotsAvailableThroughPlayingLuxury = 0;
		}
		
		~SCWorkshopManager()
		{
			mSlotInfoList = null;
		}
		
		/// <summary>
		/// Creates the manager on the first call and returns that same object until DeleteInstance
		/// clears the reference.
		/// </summary>
		public static SCWorkshopManager Instance()
		{
			if( mInstance == null )
			{
				mInstance = new SCWorkshopManager();
			}
			return mInstance;
		}
		
		/// <summary>
		/// Clears the shared instance. If the active tutorial is at step 361 when this runs, that
		/// step is marked complete first, so tearing the manager down also advances that tutorial
		/// step.
		/// </summary>
		public static void DeleteInstance()
		{
			if( SCTutorialManager.Instance().GetIsTutorialActive() && 
			    SCTutorialManager.Instance().GetCurrentTutorialNumber() == 361)
			{
				// Tutorial completed for campaign
				SCTutorialManager.Instance().TutorialStepCompleted();
			}
			
			mInstance = null;
		}
		
		/// <summary>
		/// Returns the record at inIndex. When inIndex is at or past the end, it instead appends
		/// one new empty record and returns it, and that record sits at Count-1, not at inIndex:
		/// asking for index 5 of a two-record list yields a new record at index 2. No cap check is
		/// made here, unlike GetAvailableSlotIndex.
		/// </summary>
		public SCWorkshopSlotInfo GetSlotInfoForIndex(int inIndex)
		{
			SCWorkshopSlotInfo slotInfo = null;
			if(inIndex < mSlotInfoList.Count)
			{
				slotInfo = mSlotInfoList[inIndex];
			}
			else
			{
				slotInfo = new SCWorkshopSlotInfo();
				mSlotInfoList.Add(slotInfo);
			}
			return slotInfo;
		}
		
		/// <summary>
		/// Linear search for the first record whose upgrading entity id equals inId, returning null
		/// when none matches. Because of the &gt; 0 test, an id of 0 or below never matches, so
		/// empty records are never returned.
		/// </summary>
		public SCWorkshopSlotInfo GetSlotInfoForEnityId(int inId)
		{
			SCWorkshopSlotInfo slotInfo = null;
			for (int i = 0; i < mSlotInfoList.Count; i++)
			{
				SCWorkshopSlotInfo iSlotInfo = mSlotInfoList[i];
				if( iSlotInfo.GetUpgradingEntityId() > 0 && inId == iSlotInfo.GetUpgradingEntityId())
				{
					slotInfo = iSlotInfo;
					break;
				}
			}
			return slotInfo;
		}
		
		/// <summary>
		/// Finds a slot for a new upgrade. It returns the index of the first empty record if there
		/// is one. Otherwise it appends a record when the list is below GetMaxAvailableUpgradeSlots
		/// and returns that record's index, or else returns -1. Example: with a cap of 2 and one
		/// busy record, a record is added and 1 is returned; with two busy records, -1 is returned.
		/// </summary>
		public int GetAvailableSlotIndex()
		{
			int index = -1;
			// Set when an empty record was found, which skips the append branch below.
			bool filled = false;
			for (int i = 0; i < mSlotInfoList.Count; i++) 
			{
				SCWorkshopSlotInfo iSlotInfo = mSlotInfoList[i];
				if(iSlotInfo.GetUpgradingEntityId() == 0)
				{
					index = i;
					filled = true;
					break;
				}
			}

			if (!filled && mSlotInfoList.Count < GetMaxAvailableUpgradeSlots())
			{
				SCWorkshopSlotInfo slotInfo = new SCWorkshopSlotInfo();
				mSlotInfoList.Add(slotInfo);
				index = mSlotInfoList.Count - 1;
			}
			return index;
		}
		
		
		/// <summary>
		/// Classifies an entity for the achievement categories: cooking-station appliances and id
		/// 1021 count as eAppliance, everything else as eOthers. The entity's type is read straight
		/// away, so inEntityId has to resolve to an entity.
		/// </summary>
		public WorkshopUpgradeTypes WorkshopUpgradeTypeForId(uint inEntityId)
		{
			WorkshopUpgradeTypes type = WorkshopUpgradeTypes.eUnknown;
			SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity(inEntityId);
			if (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance && entity.GetEntitySubType() == (int)SCApplianceSubTypes.eSCApplianceCookingStation)
			{
				type = WorkshopUpgradeTypes.eAppliance;
			}
			else if (inEntityId == 1021)  //BBQ Grill
			{
				type = WorkshopUpgradeTypes.eAppliance;
			}
			else
			{
				type = WorkshopUpgradeTypes.eOthers;
			}
			return type;
		}
		
		
		/// <summary>
		/// Maps an entity to the benefit its upgrade gives: cooking stations get faster cooking,
		/// soil farm items and the soil layer yield faster, the food truck gains slots, and the
		/// catering truck gains time. Any other entity keeps the initial eFastCookTime, so eXPs and
		/// eCoins are never returned by this method.
		/// </summary>
		public WorkshopUpgradeBenifitType GetBenifitTypeForEntity(int inEntityID)
		{
			WorkshopUpgradeBenifitType benifitType = WorkshopUpgradeBenifitType.eFastCookTime;
			SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)inEntityID);
			if (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance && entity.GetEntitySubType() == (int)SCApplianceSubTypes.eSCApplianceCookingStation)
			{
				benifitType = WorkshopUpgradeBenifitType.eFastCookTime;
			}
			else if ( (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entity.GetEntitySubType() == (int)SCFarmItemSubTypes.eSCFarmItemTypeSoil ) ||
			          (inEntityID == (int)SCGameEntityId.eSCGameEntityIdSoilLayer ))
			{
				benifitType = WorkshopUpgradeBenifitType.eYieldFast;
			}
			else if( inEntityID == (int)SCGameEntityId.eSCGameEntityIdFoodTruck ) 
			{
				benifitType = WorkshopUpgradeBenifitType.eSlots;
			}
			else if( inEntityID == (int)SCGameEntityId.eSCGameEntityIdCateringTruck )
			{
				benifitType = WorkshopUpgradeBenifitType.eTime;
			}
			return benifitType;
		}
		
		/// <summary>
		/// Icon path for the benefit type chosen by GetBenifitTypeForEntity. The result is null for
		/// any benefit type that has no case in the switch.
		/// </summary>
		public string GetBenifitTypeImagePathForId(int inEntityID)
		{
			string imagePath = null;
			switch (GetBenifitTypeForEntity(inEntityID)) 
			{
			case WorkshopUpgradeBenifitType.eXPs:
				imagePath = "assets/images/ui_graphics/gameplay_scene/xp_icon.png";
				break;
			case WorkshopUpgradeBenifitType.eFastCookTime:
				imagePath = "assets/images/ui_graphics/workshop_scene/factory_cook_icon.png";
				break;
			case WorkshopUpgradeBenifitType.eSlots:
				imagePath = "assets/images/ui_graphics/workshop_scene/factory_slot_icon.png";
				break;
			case WorkshopUpgradeBenifitType.eCoins:
				imagePath = "assets/images/ui_graphics/in_app_scene/coin_icon_n.png";
				break;
			case WorkshopUpgradeBenifitType.eTime:
				imagePath = "assets/images/ui_graphics/charity_scene/charity_clock_01.png";
				break;
			case WorkshopUpgradeBenifitType.eYieldFast:
				imagePath = "assets/images/ui_graphics/in_app_scene/yield_doubled.png";
				break;
			}
			return imagePath;
		}
		
		/// <summary>
		/// Copies the offer's extra slot count only while an offer is active. Otherwise the stored
		/// count, which may have come from saved state, is left as it is, and
		/// UpdateOfferSlotInfoList is what lowers it.
		/// </summary>
		public void InitSlotsAvailableThroughOffer()
		{
			if (SCWorkshopOfferManager.Instance.IsOfferActive())
			{
				mSlotsAvailableThroughOffer = SCWorkshopOfferManager.Instance.GetAdditionalOfferSlotsCount();
			}
		}

        /// <summary>
        /// Copies TelraRa's free-workshop-slot benefit value only while TelraRa is active. An
        /// inactive TelraRa leaves the stored count unchanged.
        /// </summary>
        public void InitSlotsAvailableThroughTelraRa()
        {
            if (SCTelraRaManager.Instance().IsActive())
            {
                mSlotsAvailableThroughPlayingLuxury = SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eFreeWorkshopSlot);
            }
        }

        /// <summary>
        /// Reads the count set by InitSlotsAvailableThroughTelraRa, LoadFromJsonServer or the
        /// trimming in UpdateOfferSlotInfoList.
        /// </summary>
        public int GetNoOfSlotsAvailableThroughTelraRa()
        {
            return mSlotsAvailableThroughPlayingLuxury;
        }
		
		/// <summary>
		/// Empties the record in place instead of removing it, so the indexes of other slots stay
		/// stable. An index at or past the end is ignored.
		/// </summary>
		public void ResetSlotInfoForIndex(int inIndex)
		{
			if(inIndex < mSlotInfoList.Count)
			{
				mSlotInfoList[inIndex].ResetSlotInfo();
			}
		}
		
		/// <summary>
		/// True when any record is upgrading inEntityId. An inEntityId of 0 or below never matches,
		/// because of the &gt; 0 test.
		/// </summary>
		public bool IsUpgradingMachineWithEntityId(int inEntityId)
		{
			bool isUpgrading = false;
			for (int i = 0; i < mSlotInfoList.Count; i++)
			{
				SCWorkshopSlotInfo slotInfo = mSlotInfoList[i];
				if(slotInfo.GetUpgradingEntityId() > 0 && slotInfo.GetUpgradingEntityId() == inEntityId)
				{
					isUpgrading = true;
					break;
				}
			}
			return isUpgrading;
		}
		
		/// <summary>
		/// Returns the busy record with the least remaining time, where remaining is duration minus
		/// (now minus start). The first busy record seeds the minimum, and a later record replaces
		/// it when it is smaller. Example at now 1000: a slot with start 900 and duration 300 has
		/// 200 left, and one with start 950 and duration 100 has 50 left, so the second is
		/// returned. Returns null when no record is busy.
		/// </summary>
		public SCWorkshopSlotInfo GetSlotInfoWithMinimumDuration()
        {
			SCWorkshopSlotInfo slotInfo = null;
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            double minutesLeft = 0;
			for(int i = 0; i < mSlotInfoList.Count; i++)
			{
				SCWorkshopSlotInfo iSlotInfo = mSlotInfoList[i];
				if(iSlotInfo.GetUpgradingEntityId() > 0)
				{
                    double remainingTime = iSlotInfo.GetUpgradeDuration() - (currentTime - iSlotInfo.GetUpgradeStartTime());
					if(minutesLeft > 0)
					{
						if(minutesLeft > ((remainingTime)))
						{
							minutesLeft = remainingTime;
							slotInfo = iSlotInfo;
						}
					}
					else
					{
						minutesLeft = remainingTime;
						slotInfo = iSlotInfo;
					}
				}
			}
			return slotInfo;
		}

        /// <summary>
        /// Rebuilds slot state from server data. A null argument leaves everything untouched.
        /// </summary>
        public void LoadFromJsonServer(Dictionary <string, object> inJsonValue)
		{
			if (inJsonValue != null)
			{
				// The list is replaced before the key check, so data without fac_slt_info leaves
				// zero slot records.
				mSlotInfoList = new List<SCWorkshopSlotInfo>();
				if (inJsonValue.ContainsKey("fac_slt_info"))
				{
					// Records are created in saved order, so slot indexes match the saved array.
					// Each element is cast with as, so an element that is not a dictionary reaches
					// LoadFromJson as null.
					List<object> slotInfoJsonArray = inJsonValue["fac_slt_info"] as List<object>;
					for(int i = 0; i < slotInfoJsonArray.Count; i++)
					{
						SCWorkshopSlotInfo slotInfo = new SCWorkshopSlotInfo();
						Dictionary<string, object> iSlotInfoJsonObject = slotInfoJsonArray[i] as Dictionary<string, object>;
						slotInfo.LoadFromJson(iSlotInfoJsonObject);
						mSlotInfoList.Add(slotInfo);
					}
				}

                if (inJsonValue.ContainsKey("fac_offr_slts"))
                {
                    // Convert.ToInt32 accepts whatever numeric type the JSON parser produced, such
                    // as long or double, instead of requiring an int.
                    mSlotsAvailableThroughOffer = System.Convert.ToInt32(inJsonValue["fac_offr_slts"]);
                }

                if (inJsonValue.ContainsKey("fac_pil_slts"))
                {
                    mSlotsAvailableThroughPlayingLuxury = System.Convert.ToInt32(inJsonValue["fac_pil_slts"]);
                }
			}
		}
		
		/// <summary>
		/// Writes the three keys that LoadFromJsonServer reads. The bonus counts are written only
		/// together with the slot list, so a null list writes nothing at all. Dictionary.Add throws
		/// if inWriter already holds one of these keys.
		/// </summary>
		public void SaveToJsonWriter(Dictionary <string, object> inWriter)
		{
			if (mSlotInfoList != null)
			{
				List<Dictionary<string, object>> slotInfoList = new List<Dictionary<string, object>>();
				for (int i = 0; i < mSlotInfoList.Count; i++)
				{
					SCWorkshopSlotInfo iSlotInfo = mSlotInfoList[i];
					Dictionary<string, object> slotInfoDict = new Dictionary<string, object>();
					iSlotInfo.SaveToJsonWriter(slotInfoDict);
					slotInfoList.Add(slotInfoDict);
				}
				inWriter.Add("fac_slt_info", slotInfoList);
				inWriter.Add("fac_offr_slts", mSlotsAvailableThroughOffer);
                inWriter.Add("fac_pil_slts", mSlotsAvailableThroughPlayingLuxury);
			}
		}

        /// <summary>
        /// Polled step that completes due upgrades. For each busy record with a positive start
        /// time, remaining is (int)(duration - (now - start)). At zero or below the entity is
        /// upgraded. Example: start 100, duration 60 and now 170 give -10, so the upgrade fires.
        /// </summary>
        public void UpdateWorkshop() 
		{
			for (int i = 0; i < mSlotInfoList.Count; i++)
			{
				SCWorkshopSlotInfo slotInfo = mSlotInfoList[i];
				if (slotInfo.GetUpgradingEntityId() > 0)
				{
					double upgradeStartTime = slotInfo.GetUpgradeStartTime();
					int upgradeDuration = slotInfo.GetUpgradeDuration() ;
					if (upgradeStartTime > 0)
					{
						double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
						double endTime = (currentTime - upgradeStartTime);
						// Truncation to int happens before the test, so a leftover below 1 already
						// counts as done: a remaining 0.5 becomes 0.
						double minutesLeft = (int)(upgradeDuration - endTime);
						if(minutesLeft <= 0 )
						{
                            // While an academy or workshop completion dialog is showing, the
                            // record stays busy and a later call retries the upgrade.
                            if (!SceneHandler.Instance().IsShowingAcademyCompletionDialog() && !SceneHandler.Instance().IsShowingWorkshopCompletionDialog())
                                UpgradeMachineEntityToNextLevel(slotInfo.GetUpgradingEntityId(), false);
						}
					}
				}
			}
		}

        /// <summary>
        /// Removes extra free slots once the offer or TelraRa that granted them has ended.
        /// Slots with an upgrade running are never removed, so the list may stay above the base
        /// count until they finish.
        /// </summary>
        public void UpdateOfferSlotInfoList()
        {
            // Offer
            if (!SCWorkshopOfferManager.Instance.IsFreeSlotOfferActive() && mSlotInfoList.Count > kWorkshopMaxFreeUpgradeSlots)
            {
                // Collects idle records from the front until removing them would leave only the
                // base count. Busy records are skipped but still count toward the list size.
                // Example with base 1 and records [idle, busy, idle]: the first idle is taken
                // (3-1=2 is above 1), the busy one is passed over, and the second idle is taken
                // (3-2=1), so two records are collected.
                int removeCount = 0;
                List<SCWorkshopSlotInfo> tempInfoList = new List<SCWorkshopSlotInfo>();
                for (int i = 0; i < mSlotInfoList.Count; i++)
                {
                    SCWorkshopSlotInfo slotInfo = mSlotInfoList[i];
                    if (slotInfo.GetUpgradingEntityId() == 0)
                    {
                        tempInfoList.Add(slotInfo);
                        removeCount++;
                    }
                    if (mSlotInfoList.Count - removeCount <= kWorkshopMaxFreeUpgradeSlots)
                    {
                        break;
                    }
                }

                // Records are removed only while offer slots are still counted. The count drops by
                // the number removed and is clamped at 0. If the count is already 0, the collected
                // records stay in the list.
                if (mSlotsAvailableThroughOffer > 0)
                {
                    mSlotsAvailableThroughOffer -= tempInfoList.Count;
                    if (mSlotsAvailableThroughOffer < 0)
                    {
                        mSlotsAvailableThroughOffer = 0;
                    }

                    for (int i = 0; i < tempInfoList.Count; i++)
                    {
                        mSlotInfoList.Remove(tempInfoList[i]);
                    }
                    tempInfoList.Clear();
                }
            }

            // TelraRa
            if (!SCTelraRaManager.Instance().IsActive())
            {
                // Same trimming as the offer block, run on the list as the offer block left it and
                // charged to the TelraRa count instead.
                if (mSlotInfoList.Count > kWorkshopMaxFreeUpgradeSlots)
                {
                    int removeCount = 0;
                    List<SCWorkshopSlotInfo> tempInfoList = new List<SCWorkshopSlotInfo>();
                    for (int i = 0; i < mSlotInfoList.Count; i++)
                    {
                        SCWorkshopSlotInfo slotInfo = mSlotInfoList[i];
                        if (slotInfo.GetUpgradingEntityId() == 0)
                        {
                            tempInfoList.Add(slotInfo);
                            removeCount++;
                        }
                        if (mSlotInfoList.Count - removeCount <= kWorkshopMaxFreeUpgradeSlots)
                        {
                            break;
                        }
                    }

                    // Removal happens only while TelraRa slots are still counted. The count is
                    // lowered by the number removed and clamped at 0.
                    if (mSlotsAvailableThroughPlayingLuxury > 0)
                    {
                        mSlotsAvailableThroughPlayingLuxury -= tempInfoList.Count;
                        if (mSlotsAvailableThroughPlayingLuxury < 0)
                        {
                            mSlotsAvailableThroughPlayingLuxury = 0;
                        }

                        for (int i = 0; i < tempInfoList.Count; i++)
                        {
                            mSlotInfoList.Remove(tempInfoList[i]);
                        }
                        tempInfoList.Clear();
                    }
                }
                else
                {
                    // With no more than the base count of records there is nothing to trim, and
                    // the TelraRa count is simply cleared.
                    mSlotsAvailableThroughPlayingLuxury = 0;
                }
            }
        }
			
		/// <summary>
		/// Schedules one local notification per busy record that still has time left. It fills the
		/// LOC_NOTI_WRKSP_TRN_CMPLT template with the entity's localized name and fires after the
		/// remaining time, truncated to int. Records already due are skipped.
		/// </summary>
		public void AddAnyWorkshopLocalNotifications()
		{
			for (int i = 0; i < mSlotInfoList.Count; i++)
			{
				SCWorkshopSlotInfo slotInfo = mSlotInfoList[i];
				if (slotInfo.GetUpgradingEntityId() > 0)
				{
					double upgradeStartTime = slotInfo.GetUpgradeStartTime();
					int upgradeDuration = slotInfo.GetUpgradeDuration();
					if (upgradeStartTime > 0)
					{	
						double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
						double endTime = currentTime - upgradeStartTime;
						double minutesLeft = (int)(upgradeDuration - endTime);
						if( minutesLeft > 0 )
						{
							string messageToShow = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_WRKSP_TRN_CMPLT", string.Empty);
							// Nothing is scheduled when the lookup returns the key itself instead
							// of a template.
							if(messageToShow != "LOC_NOTI_WRKSP_TRN_CMPLT")
							{
								SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)slotInfo.GetUpgradingEntityId());
								string entityNameKeys = entity.GetEntityName();
								// The soil layer's name is looked up with the SOIL_LAYER key
								// instead of its entity name.
								if(entity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdSoilLayer)
								{
									entityNameKeys = "SOIL_LAYER";
								}
								string localizedName = CLocalizationManager.Instance().GetLocalizedStringForKey(entityNameKeys, string.Empty);
									
							
								string message = Neuron.CUtilities.CStringWithFormat(messageToShow, localizedName);
								SCLocalNotificationManager.Instance.GenerateLocalNotification(message, (int)minutesLeft, 0);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// While a workshop offer is active, schedules up to three reminders before it ends: at
		/// half the duration left, at a quarter left, and at minTime left. The half and quarter
		/// reminders need their mark to be larger than minTime. Each reminder also needs the
		/// remaining time to exceed its mark, and it fires after remaining minus the mark, with the
		/// formatted mark inserted into the LOC_NOTI_WRKSHP_OFFR_REM_TIM template.
		/// </summary>
		public void AddAnyWorkshopOfferNotifications()
		{
			if(SCWorkshopOfferManager.Instance.IsOfferActive())
			{
				int totalDuration = SCWorkshopOfferManager.Instance.GetOfferDuration();
				double offerStartTime = SCWorkshopOfferManager.Instance.GetOfferStartTime();
				if(offerStartTime > 0)
				{
					double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
					double endTime = currentTime - offerStartTime;
					double minutesLeft = (int)(totalDuration - endTime);
					// With allowDurationSecs at 0, each test below reduces to remaining greater
					// than the mark.
					int allowDurationSecs = 0;
					int minTime = 3600;
					
					// Keyed by the formatted mark text; each value is the delay before that
					// reminder fires.
					Dictionary<string, int> messageList = new Dictionary<string, int>();
					//Half Time Notification
					int halfTime = totalDuration/2;
					// Example: duration 20000 with 2000 elapsed leaves 18000. The half mark of
					// 10000 is scheduled at 8000, the quarter mark of 5000 at 13000, and the
					// minTime mark of 3600 at 14400.
					if(halfTime > minTime && minutesLeft > (halfTime + allowDurationSecs))
					{
						string halfTimeMessage = SCUtilities.GetShortStringForTime(halfTime, false);						
						int halfTimeSchedule = (int)(minutesLeft - halfTime);
						messageList.Add(halfTimeMessage, halfTimeSchedule);
					}
					
					//Quarter Time Notification
					int quarterTime = totalDuration/4;
					if(quarterTime > minTime && minutesLeft > (quarterTime + allowDurationSecs))
					{
						string quarterTimeMessage = SCUtilities.GetShortStringForTime(quarterTime, false);
						int quarterTimeSchedule = (int)(minutesLeft - quarterTime);
						messageList.Add(quarterTimeMessage, quarterTimeSchedule);
					}
					
					//Fixed Time Notification
					if( minutesLeft > (minTime + allowDurationSecs) )
					{
						string fixedMessage = SCUtilities.GetShortStringForTime((int)minTime, false);
						int fixedTimeSchedule = (int)(minutesLeft - minTime);
						messageList.Add(fixedMessage, fixedTimeSchedule);
					}
					
					foreach(string message in messageList.Keys)
					{
						int schedule = messageList[message];
						
						string messageToShow = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_WRKSHP_OFFR_REM_TIM", string.Empty);
						if(messageToShow != "LOC_NOTI_WRKSHP_OFFR_REM_TIM")
						{
							SCLocalNotificationManager.Instance.GenerateLocalNotification
							(Neuron.CUtilities.CStringWithFormat(messageToShow, message), schedule, 0);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Completes one upgrade. If the next level does not exceed the configured maximum, it
		/// raises the entity's level by 1, frees its slot and trims bonus slots, closes an open
		/// workshop dialog, and shows the completion dialog. It then posts achievements, shortens
		/// running cooks, records the end time, sends the analytics event and saves user state. If
		/// the next level would exceed the maximum, neither the level nor the slot is touched. The
		/// level info for inEntityId must exist, since it is read before any check.
		/// </summary>
		public void UpgradeMachineEntityToNextLevel(int inEntityId, bool isThroughSpeedupCash = false)
		{
			// Upgrade the entity level by 1
			SCEntityLevelInfo entityLevel = SCGameStateManager.Instance.GetEntityLevelInfoForId(inEntityId);
			int nextLevel = entityLevel.GetEntityLevel() + 1;
			//Check if maximum level required
			if(nextLevel <= SCGameVariablesConfigManager.Instance().GetWorkShopMaxUpgradeLevels())
			{
				entityLevel.SetEntityLevel(nextLevel);
				
				// The slot is reset before UpdateOfferSlotInfoList runs, so the record just freed
				// is idle and can be among those trimmed.
				SCWorkshopSlotInfo upgradingSlot = GetSlotInfoForEnityId(inEntityId);
				if(upgradingSlot != null)
				{
					upgradingSlot.ResetSlotInfo();
                    UpdateOfferSlotInfoList();
				}
				
				WorkshopUIScene workshopUiRef = SceneHandler.Instance().GetDialogScene<WorkshopUIScene> (WorkshopUIScene.WorkshopUI_ASSET_BUNDLE_ID);
				// When the workshop dialog is present, tutorial step 365 is completed if it is the
				// active step, and the dialog is closed before the completion dialog appears.
				if (workshopUiRef) 
				{
					if( SCTutorialManager.Instance().GetIsTutorialActive() && 
					    SCTutorialManager.Instance().GetCurrentTutorialNumber() == 365 )
					{
						// Tutorial completed for campaign
						SCTutorialManager.Instance().TutorialStepCompleted();
					}	
					workshopUiRef.CloseDialog();
				}

				// After a speed-up purchase, the completion dialog is shown through
				// LeanTween.delayedCall 0.1 s later instead of at once.
				if(isThroughSpeedupCash)
				{
					LeanTween.delayedCall(0.1f, ()=>{
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowWorkshopUpgradeCompleteDialog(inEntityId);	
					});
				}
				else
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowWorkshopUpgradeCompleteDialog(inEntityId);
				}
			
				// Check & assign for achievements
				CheckForWorkshopAchievements(inEntityId, nextLevel);
				UpdateEntitiesOnUpgrade(inEntityId);
				SCUserDetailsManager.Instance.SetLastEntityUpgradeEndTime( SCGameTimeManager.Instance().GetCurrentTime() );

                SendWorkshopUpgradeApsalarEvents((uint)inEntityId);

				//Save to server and local user state
				SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
			}
		}
		
		/// <summary>
		/// Only the soil plot can be upgraded for free: either while the workshop UI tutorial is
		/// active, or while its level is still 0. Every other id returns false.
		/// </summary>
		public bool CanUpgradeMachineForFreeWithEntityId(int inEntityId)
		{
			bool isFree = false;
			if(SCTutorialManager.Instance().GetTutorialHandler().IsWorkshopUITutorialActive() && inEntityId == (int)SCGameEntityId.eSCGameEntityIdSoilPlot)
			{
				isFree = true;
			}
			
			SCEntityLevelInfo entityLevel = SCGameStateManager.Instance.GetEntityLevelInfoForId(inEntityId);
			if(inEntityId == (int)SCGameEntityId.eSCGameEntityIdSoilPlot && entityLevel != null &&	 entityLevel.GetEntityLevel() == 0)
			{
				isFree = true;
			}

			return isFree;
		}

		/// <summary>
		/// Counts the tutorial as shown once the soil plot is above level 0, the counterpart of the
		/// level-0 test in CanUpgradeMachineForFreeWithEntityId.
		/// </summary>
		public bool HasShownWorkshopTutorial()
		{
			bool isShown = false;				
			SCEntityLevelInfo entityLevel = SCGameStateManager.Instance.GetEntityLevelInfoForId((int)SCGameEntityId.eSCGameEntityIdSoilPlot);
			if(entityLevel != null && entityLevel.GetEntityLevel() > 0)
			{
				isShown = true;
			}
			return isShown;
		}

		/// <summary>
		/// Benefit percent at the entity's current level, taken from the entity's level-upgrade
		/// info. It is 0 when the level info or the upgrade info is missing. The entity is cast
		/// straight to SCTiledGameEntity, so an entity of another class throws InvalidCastException
		/// instead of giving 0.
		/// </summary>
		public int GetBonusPerForEntityWithId(int inEntityId)
		{
			int bonusPer = 0;
			
			SCEntityLevelInfo entityLevel = SCGameStateManager.Instance.GetEntityLevelInfoForId(inEntityId);
			if(entityLevel != null)
			{
				SCTiledGameEntity tileEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity((uint)inEntityId);
				if(tileEntity != null)
				{
					SCEntityLevelUpgradeInfo eluInfo = tileEntity.GetEntityLevelUpgradeInfoForLevel(entityLevel.GetEntityLevel());
					if(eluInfo != null)
					{
						bonusPer = eluInfo.GetBenifitPercent();
					}
				}
			}	
			return bonusPer;
		}
		
		/// <summary>
		/// Cap used by GetAvailableSlotIndex. Example: base 1, offer 2 and TelraRa 1 give 4 slots.
		/// </summary>
		public int GetMaxAvailableUpgradeSlots()
		{
            return kWorkshopMaxFreeUpgradeSlots + mSlotsAvailableThroughOffer + mSlotsAvailableThroughPlayingLuxury;
		}

		/// <summary>
		/// Sends the upgrade event through SingularSDK with the entity's attribute name and the
		/// text Level_N for its current level, which has already been raised when called from
		/// UpgradeMachineEntityToNextLevel.
		/// </summary>
		public void SendWorkshopUpgradeApsalarEvents(uint inEntityId)
		{
			// grab the level		
			SCEntityLevelInfo entityLevel = SCGameStateManager.Instance.GetEntityLevelInfoForId((int)inEntityId);
			int badgeLevel = entityLevel.GetEntityLevel();

			SingularSDK.Event(SCEventNames.WORKSHOP_LEVEL_UPGRADE, GetWorkshopApsalarAtrributeNameForEntityId(inEntityId), "Level_"+badgeLevel);
		}

		/// <summary>
		/// Fixed table from entity id to analytics attribute name; the uint id is compared against
		/// enum values cast to int. Ids not listed return string.Empty.
		/// </summary>
		private string GetWorkshopApsalarAtrributeNameForEntityId(uint entityId)
		{
			string eventName = string.Empty;
			
			switch (entityId) {
				case (int)SCGameEntityId.eSCGameEntityIdSoupStation:
					{
						eventName = "Soup_Station_Upgrade";
						break;
					}		
				case (int)SCGameEntityId.eSCGameEntityIdBBQGrill:
					{
						eventName = "Bbq_Grill_Upgrade";
						break;
					}
				case (int)SCGameEntityId.eSCGameEntityIdSaladBar:
					{
						eventName = "Salad_Bar_Upgrade";
						break;
					}
				case (int)SCGameEntityId.eSCGameEntityIdFoodCutter:
					{
						eventName = "Food_Cutter_Upgrade";
						break;
					}
				case (int)SCGameEntityId.eSCGameEntityIdSaucer:
					{
						eventName = "Sauce_Station_Upgrade";
						break;
					}			
				case (int)SCGameEntityId.eSCGameEntityIdBlender:
					{
						eventName = "Blender_Upgrade";
						break;
					}					
				case (int)SCGameEntityId.eSCGameEntityIdWoodFireOven:
					{
						eventName = "Wood_Fired_Oven_Upgrade";
						break;
					}			
				case (int)SCGameEntityId.eSCGameEntityIdSpiceGrinder:
					{
						eventName = "Spice_Grinder_Upgrade";
						break;
					}
				case (int)SCGameEntityId.eSCGameEntityIdJuicerAndShaker:
					{
						eventName = "Juicer_N_Shaker_Upgrade";
						break;
					}				
				case (int)SCGameEntityId.eSCGameEntityIdPastaAndNoodleMaker:
					{
						eventName = "Pasta_And_Noodle_Maker_Upgrade";
						break;
					}				
				case (int)SCGameEntityId.eSCGameEntityIdOven:
					{
						eventName = "Oven_Upgrade";
						break;
					}		
				case (int)SCGameEntityId.eSCGameEntityIdSushiBar:
					{
						eventName = "Sushi_Bar_Upgrade";
						break;
					}
				case (int)SCGameEntityId.eSCGameEntityIdFryer:
					{
						eventName = "Fryer_Upgrade";
						break;
					}				
				case (int)SCGameEntityId.eSCGameEntityIdSauteStation:
					{
						eventName = "Saute_Station_Upgrade";
						break;
					}				
				case (int)SCGameEntityId.eSCGameEntityIdIndianStation:
					{
						eventName = "Indian_Station_Upgrade";
						break;
					}	
				case (int)SCGameEntityId.eSCGameEntityIdMexicanStation:
					{
						eventName = "Mexican_Station_Upgrade";
						break;
					}		
				case (int)SCGameEntityId.eSCGameEntityIdTortillaPress:
					{
						eventName = "Tortilla_Press_Upgrade";
						break;
					}	
				case (int)SCGameEntityId.eSCGameEntityIdBeverageStation:
					{
						eventName = "Beverage_Station_Upgrade";
						break;
					}	
				case (int)SCGameEntityId.eSCGameEntityIdCandyPress:
					{
						eventName = "Candy_Press_Upgrade";
						break;
					}				
				case (int)SCGameEntityId.eSCGameEntityIdHawaiiStation:
					{
						eventName = "Hawaii_Station_Upgrade";
						break;
					}		
				
				case (int)SCGameEntityId.eSCGameEntityIdDimSumStation:
					{
						eventName = "Dimsum_Station_Upgrade";
						break;
					}		

				case (int)SCGameEntityId.eSCGameEntityIdSoilPlot:
					{
						eventName = "Soil_Plots_Upgrade";
						break;
					}							
				case (int)SCGameEntityId.eSCGameEntityIdSoilLayer:
					{
						eventName = "Soil_Layers_Upgrade";
						break;
					}						
				case (int)SCGameEntityId.eSCGameEntityIdFoodTruck:			//food truck 
					{
						eventName = "Food_Truck_Upgrade";
						break;
					}						
			
				case (int)SCGameEntityId.eSCGameEntityIdCateringTruck:		//catering truck 
					{
						eventName = "Catering_Truck_Upgrade";
						break;
					}						
				case (int)SCGameEntityId.eSCGameEntityIdOfferWall:		//offer booth 
					{
						eventName = "Offer_Booth_Upgrade";
						break;
					}	
				case (int)SCGameEntityId.eSCGameEntityIdGardenBBq:		//garden bbq grill
					{
						eventName = "Outdoor_BBQ_Grill_Upgrade";
						break;
					}
				default:
					break;
			}
			return eventName;
		}
		
		
		/// <summary>
		/// Builds a workshop_scene image path from the workshop entity name, for the six listed
		/// soil, truck, offer-wall and garden BBQ ids. Every other id returns string.Empty.
		/// </summary>
		public string GetWorkshopEntityImagePathForID(uint inEntityID)
		{
			string imagePath = string.Empty;
			switch (inEntityID) 
			{
			case (uint)SCGameEntityId.eSCGameEntityIdSoilLayer:
			case (uint)SCGameEntityId.eSCGameEntityIdSoilPlot:
			case (uint)SCGameEntityId.eSCGameEntityIdFoodTruck:
			case (uint)SCGameEntityId.eSCGameEntityIdOfferWall:
			case (uint)SCGameEntityId.eSCGameEntityIdCateringTruck:
			case (uint)SCGameEntityId.eSCGameEntityIdGardenBBq:
			{
				    string entityName = SCGameEntityManager.Instance.GetWorkshopEnityNameForID(inEntityID);
				    
					imagePath = "assets/images/ui_graphics/workshop_scene/" + entityName + ".png";
				
					break;
			}
			default:
				break;
			}
			return imagePath;
		}
		
        /// <summary>
        /// Posts the academy achievement when that terrain group is unlocked. It then posts six
        /// tiered achievements, each carrying the count of entities at or above level 1, 5 or 10,
        /// separately for the appliance and the other category. The counts cover the whole
        /// category, not only inEntityId.
        /// </summary>
        public void CheckForWorkshopAchievements(int inEntityId, int badgeLevel)
		{
			if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked((int)SCTerrainGroups.eSCTerrainGroupAcademy))
			{										
				SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kAcademyContructionCompleted, 1, true );
			}
			
			SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)inEntityId);
			int totalCount = 0;
			
			//Entities Upgraded to their level 1
			totalCount = GetCountOfEntitiesUpgradedToLevel(kEntityUpgradeAchivementLevel1, (int)WorkshopUpgradeTypes.eAppliance);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kNoviceMechanic, totalCount, false );
			
			// Entities Upgraded to their level 5
			totalCount = GetCountOfEntitiesUpgradedToLevel(kEntityUpgradeAchivementLevel2, (int)WorkshopUpgradeTypes.eAppliance);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kProficientUpgrader, totalCount, false );
			
			//Entities Upgraded to their level 10
			totalCount = GetCountOfEntitiesUpgradedToLevel(kEntityUpgradeAchivementLevel3, (int)WorkshopUpgradeTypes.eAppliance);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kExpertEngineer, totalCount, false );
			
			//Workshop Infra Upgraded to their level 1
			totalCount = GetCountOfEntitiesUpgradedToLevel(kEntityUpgradeAchivementLevel1, (int)WorkshopUpgradeTypes.eOthers);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kIncomingSupportI, totalCount, false );
			
			//Workshop Infra Upgraded to their level 5
			totalCount = GetCountOfEntitiesUpgradedToLevel(kEntityUpgradeAchivementLevel2, (int)WorkshopUpgradeTypes.eOthers);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kIncomingSupportII, totalCount, false );
			
			//Workshop Infra Upgraded to their level 10
			totalCount = GetCountOfEntitiesUpgradedToLevel(kEntityUpgradeAchivementLevel3, (int)WorkshopUpgradeTypes.eOthers);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kIncomingSupportIII, totalCount, false );
		}
		
		
		/// <summary>
		/// True unless some listed entity has level info below badgeLevel. Entities without level
		/// info are passed over, so a list with no level info gives true. category selects the
		/// cooking stations plus the garden BBQ, or the soil plot, soil layer and both trucks; any
		/// other value checks nothing and returns true.
		/// </summary>
		public bool IsAllEntityUpgradedToLevel(int badgeLevel, int category)
		{
			bool isAllUpgraded = true;
            List<SCGameEntity> entities = new List<SCGameEntity>();
				
			if(category == (int)WorkshopUpgradeTypes.eAppliance)
			{
				entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeAppliance, (int)SCApplianceSubTypes.eSCApplianceCookingStation));
				entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdGardenBBq));		//BBQ Grill
			}
			else if(category == (int)WorkshopUpgradeTypes.eOthers)
			{
				entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdSoilPlot));			// Produce Farm
				entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdSoilLayer));			// Bulk Grow
				entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdFoodTruck));		// Food Truck
				entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdCateringTruck));		// Catering Truck
			}

			foreach(SCGameEntity entity in entities)
			{
				SCEntityLevelInfo entityLevel = SCGameStateManager.Instance.GetEntityLevelInfoForId((int)entity.GetEntityID());
				if(entityLevel != null && entityLevel.GetEntityLevel() < badgeLevel)
				{
					isAllUpgraded = false;
					break;	
				}
			}			
			return isAllUpgraded;
		}
		
		/// <summary>
		/// True as soon as one record holds an entity id above 0.
		/// </summary>
		public bool IsAnyEntityBeingUpgraded()
		{
			bool isAnyUpgrading = false;	 
			for (int i = 0; i < mSlotInfoList.Count; i++)
			{
				SCWorkshopSlotInfo slotInfo = mSlotInfoList[i];
				if(slotInfo.GetUpgradingEntityId() > 0)
				{
					isAnyUpgrading = true;
					break;
				}
			}
			return isAnyUpgrading;
		}

		/// <summary>
		/// True when at least one unlocked entity is below the configured maximum level and the
		/// player can pay for its next level. The entities checked are the cooking stations, the
		/// garden BBQ (only once the garden is unlocked and its restaurant built), the soil plot,
		/// the soil layer and both trucks.
		/// </summary>
		public bool CanUpgradeEntityToNextLevel()
		{
			bool canUpgrade = false;	 
			List<SCGameEntity> entities = new List<SCGameEntity>();
			entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeAppliance, (int)SCApplianceSubTypes.eSCApplianceCookingStation));	
			if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked((int)SCTerrainGroups.eSCTerrainGroupGarden) &&
			   SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() > 0)
			{
				SCGameEntity gardenBBQEntity = SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdGardenBBq);
				if(gardenBBQEntity != null)
				{
					entities.Add(gardenBBQEntity);
				}
			}
			
			entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdSoilPlot));			// Produce Farm
			entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdSoilLayer));			// Bulk Grow
			entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdFoodTruck));		// Food Truck
			entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdCateringTruck));		// Catering Truck

			foreach(SCGameEntity entity in entities)
			{
				if (IsEntityUnlocked(entity))
				{
					SCEntityLevelInfo entityLevel = SCGameStateManager.Instance.GetEntityLevelInfoForId((int)entity.GetEntityID());
					int nextLevel = entityLevel.GetEntityLevel();
					// The current level is passed on as is, because
					// HasSufficientCurrencyForUpgrade itself looks up the cost of level + 1. The
					// != test excludes only a level exactly at the maximum.
					if (nextLevel != SCGameVariablesConfigManager.Instance().GetWorkShopMaxUpgradeLevels()	&& 
						HasSufficientCurrencyForUpgrade((int)entity.GetEntityID(), nextLevel))
					{
						canUpgrade = true;
						break;
					}
				}
			}

			return canUpgrade;
		}
		
		/// <summary>
		/// Applies a finished upgrade to what is already running. The food truck is refreshed
		/// through its manager. For any other id, only the first placed object of that entity is
		/// examined. If it is a cooking station of the cooking-station or slot-upgrade subtype,
		/// each unlocked slot with a recipe and a started or half-done cook has its total time cut
		/// by the new bonus percent.
		/// </summary>
		private void UpdateEntitiesOnUpgrade(int entityId)
		{	
			if(entityId == (int)SCGameEntityId.eSCGameEntityIdFoodTruck)
			{
                // refresh the food truck on station upgrade
                SCFoodTruckManager.Instance.RefreshFoodTruckOnUpgrade();
			}
			else
			{
				List<SCGameObject> desiredEntities = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)entityId);
				if(desiredEntities.Count > 0)
				{
					SCCookingStationObject commoncookingStationObject = desiredEntities[0] as SCCookingStationObject;
					if(commoncookingStationObject != null )
					{
						SCGameEntity gameEntityRef = commoncookingStationObject.GetGameEntityRef();
						if(gameEntityRef.GetEntitySubType() == (int)SCApplianceSubTypes.eSCApplianceCookingStation || 
						   gameEntityRef.GetEntitySubType() == kSlotUpgradeApplianceSubType)
						{
							for (int i = 0; i < commoncookingStationObject.GetSlotCookInfos().Count; i++)
							{
								SCSlotCookInfo slotInfo = commoncookingStationObject.GetSlotCookInfos()[i];
								if((slotInfo != null && slotInfo.mIsUnlocked)				&&
									(slotInfo.mTotalCookTime > 0) 							&& 
									(slotInfo.mSelectedRecipeID > 0))
								{
									if(slotInfo.mCookState == SCCookStates.eSCCookStateStarted || slotInfo.mCookState == SCCookStates.eSCCookStateHalfDone)
									{
										
										// Elapsed time is now minus start, both truncated to int.
										// Only cooks with time still left are shortened.
										int cookedInMins = ((int)(SCGameTimeManager.Instance().GetCurrentTime() - (int)slotInfo.mCookStartTime));
										int remainTime = (int)slotInfo.mTotalCookTime - cookedInMins;
										if(remainTime > 0)
										{
											int bonusPer = Instance().GetBonusPerForEntityWithId(entityId);
											// The cut is taken from the total time, at least 1
											// when the bonus is positive. Example: a total of 90
											// at 10% loses 9, leaving 81. A total of 4 at 10%
											// gives 0.4, which rounds to 0 and is raised to 1,
											// leaving 3.
											int faster = Mathf.RoundToInt((float)slotInfo.mTotalCookTime * (bonusPer / 100f));
											faster = (bonusPer > 0 && faster == 0) ? 1: faster;
											slotInfo.mTotalCookTime -= (uint)faster;											
										}
									}
								}
							}
							
							
						}
					}
				}
			}		
		}

		/// <summary>
		/// Checks the cost of the level after badgeLevel. It is true if that level costs coins and
		/// the balance covers it, or else if it costs standard chef hats and the player holds
		/// enough. A level costing neither, or missing upgrade info, gives false. Example:
		/// badgeLevel 2 reads level 3's info, and a cost of 500 coins with 600 held gives true.
		/// </summary>
		public bool HasSufficientCurrencyForUpgrade(int inEntityId, int badgeLevel)
		{
			bool isSufficient = false;
			SCTiledGameEntity tileEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity((uint)inEntityId);
			if(tileEntity != null)
			{
				SCEntityLevelUpgradeInfo eluInfo = tileEntity.GetEntityLevelUpgradeInfoForLevel(badgeLevel+1);
				if(eluInfo != null)
				{
					if(eluInfo.GetRequiredCoins() > 0 && SCUserDetailsManager.Instance.GetCoinsCount() >= eluInfo.GetRequiredCoins() )
					{
						isSufficient = true;
					}
					else if(eluInfo.GetRequiredChefHats() > 0 && SCUserDetailsManager.Instance.GetChefHats((int)SCChefHatsType.eSCChefHatsStandardId) >= eluInfo.GetRequiredChefHats())
					{
						isSufficient = true;
					}
				}
			}	
			return isSufficient;
		}
		
		/// <summary>
		/// The base unlock comes from star rating when the entity has a nonzero star requirement,
		/// and otherwise from comparing the player's level with the entity's unlock level.
		/// </summary>
		public bool IsEntityUnlocked(SCGameEntity entity)
		{
			bool isUnlocked = false;
			uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int starLevelReq = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)entity.GetEntityID());			
			int userStarRating = (int)SCUserDetailsManager.Instance.GetStarRating();
			int unlockLevel = (int)SCGameStateManager.Instance.GetGameEntityUnlockLevel(entity);
			if(starLevelReq != 0 && (starLevelReq <= userStarRating))
			{
				isUnlocked = true;
			}
			else if(starLevelReq == 0 && unlockLevel <= currentLevel)
			{
				isUnlocked = true;
			}
			
			//If the Cooking Station is Extendable, that particular station's instance count should matter for deciding the Unlock status of station
			if(entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance)
			{
				SCGameEntityTypes entityType = entity.GetEntityType();
				uint entitySubId = entity.GetEntitySubType();
				int appliancePlacingLimit = 0;
				appliancePlacingLimit = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(entityType, (int)entitySubId, (int)currentLevel);
				
				int currentAppliancePlaced = 0;
				currentAppliancePlaced = SCGameObjectManager.Instance.GetObjectCountOfEntity(entity);
				
				if(currentAppliancePlaced < appliancePlacingLimit)
				{
					isUnlocked = false;
				}
				
				
				SCCookingStationObject commoncookingStationObject = null;
				List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(entity.GetEntityType(), entity.GetEntitySubType(), false);
				
				for (int i = 0; i < gameObjects.Count; i++) 
				{
					// Every object of this type and subtype is cast straight to
					// SCCookingStationObject, so an object of another class throws
					// InvalidCastException.
					SCCookingStationObject scCookingStationObject = (SCCookingStationObject)gameObjects[i];

					if(scCookingStationObject.GetGameEntityRef().GetEntityID() == entity.GetEntityID())
					{
						commoncookingStationObject = scCookingStationObject;
						break;
					}
				}
				
				if(commoncookingStationObject != null && !commoncookingStationObject.IsAvailableForCooking())
				{
					isUnlocked = false;
				}
				
			}
			
			return isUnlocked;
		}
		
		/// <summary>
		/// Counts the listed entities that have level info at or above badgeLevel. entityType
		/// selects the same two lists as IsAllEntityUpgradedToLevel, and any other value gives 0.
		/// Example: levels 6, 3 and 10 with badgeLevel 5 give 2.
		/// </summary>
		public int GetCountOfEntitiesUpgradedToLevel(int badgeLevel, int entityType)
		{
			int count = 0;
            List<SCGameEntity> entities = new List<SCGameEntity>();
			
			
			switch(entityType)
			{
			case (int)WorkshopUpgradeTypes.eAppliance:
			{
				entities.AddRange(SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeAppliance, (int)SCApplianceSubTypes.eSCApplianceCookingStation));
				entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdGardenBBq));		//BBQ Grill
				break;
			}
			case (int)WorkshopUpgradeTypes.eOthers:
			{
				entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdSoilPlot));			// Produce Farm
				entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdSoilLayer));			// Bulk Grow
				entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdFoodTruck));		// Food Truck
				entities.Add(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdCateringTruck));		// Catering Truck
				break;
			}
			}
			
			foreach(SCGameEntity entity in entities)
			{
				SCEntityLevelInfo entityLevel = SCGameStateManager.Instance.GetEntityLevelInfoForId((int)entity.GetEntityID());
				if(entityLevel != null && entityLevel.GetEntityLevel() >= badgeLevel)
				{
					count++;	
				}
			}			
			return count;
		}
	}
}

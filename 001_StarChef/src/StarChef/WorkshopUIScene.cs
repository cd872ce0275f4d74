/*
 * Runs the workshop dialog. It lists upgradeable entities in an appliance tab and an others tab,
 * keeps the upgrade slots in step with SCWorkshopManager, and shows any active workshop offer.
 * SelectTab rebuilds the lists; the ListHandler pulls rows back through ListItemOrder and
 * ListItemAtIndex. Update polls each frame: slot countdowns run from the start, and offer state
 * only once a tab has been selected. AlotUISlot animates an item into a slot, and clicking a busy
 * slot pans the list back to its entity.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// Acts as list delegate for both list handlers and as the delegate of every WorkshopListItem
	/// it creates, so list rows call back into this scene.
	/// </summary>
	public class WorkshopUIScene : DialogScene , ListDelegate, SelectableViewDelegate
	{
		// The dialog tag this scene is loaded and found under.
		public const int WorkshopUI_ASSET_BUNDLE_ID = 50005;
		public Text mSceneHeaderTxt;
		public Text mTapOnToTrainTxt;
		public TabOnOffControl mWorkshopTabAppliance;
		public TabOnOffControl mWorkshopTabOther;
		public WorkshopUISlot[] mWorkshopSlots;
		public ListHandler mApplianceListHandler;
		public ListHandler mOthersListHandler;
		public Button mCloseBtn;
		public GameObject mWorkshopListItemPrefab;
		public GameObject mCellSelectTutArrow;
		public GameObject mBtnClickTutArrow;
		public GameObject mOfferTimeGO;
		public Text mRemainingTimeTitleTxt;
		public Text mRemainingTimeStringTxt;
		public Text mRemainingTimeTxt;
		public GameObject mSparkleAnim1;
		public GameObject mSparkleAnim2;
		public GameObject mOfferBadgeGO;
		public GameObject mCoinOfferBadge;
		public Text mCoinOfferPercentTxt;
		public Text mCoinOfferPercentOFFTxt;
		public GameObject mTimeOfferBadge;
		public Text mTimeOfferPercentTxt;
		public GameObject mExtraSlotOfferBadge;
		public Text mExtraSlotTxt;

		/// <summary>
		/// Decides which list, handler and offer group type the shared methods use; every switch
		/// over it handles only the appliance and other values.
		/// </summary>
		WorkshopUITabNames mCurrentWorkshopUITab 	= WorkshopUITabNames.eWorkshopUITabAppliance;
		/// <summary>
		/// Filled by SelectTab. ListItemAtIndex, UpdateListUI and PanToListItemWithSlot read them
		/// by row index, so their order must match the rows on screen.
		/// </summary>
		List<SCGameEntity> mApplianceList 			= new List<SCGameEntity>();
		List<SCGameEntity> mOthersList 				= new List<SCGameEntity>();
		/// <summary>
		/// The item whose upgrade info may be showing; SetListItemInFocus flips the previous one
		/// back when focus moves.
		/// </summary>
		WorkshopListItem mListIteminFocus;
		/// <summary>
		/// Set by the first SelectTab; until then Update skips the offer timer and badge refreshes.
		/// </summary>
		bool mIsUIInitialized 						= false;

		/// <summary>
		/// Hides the main UI buttons and, off iPad, the top menu, while the dialog is open;
		/// OnDestroy restores both with the opposite flags.
		/// </summary>
		public override void Awake ()
		{
			base.Awake ();

			if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true, false);
				if (!SCUtilities.IsDeviceIPad())
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
				}
			}

			// Refreshed before the slot loop so GetMaxAvailableUpgradeSlots reflects current offer
			// slots when deciding which slots to show.
			SCWorkshopManager.Instance().UpdateOfferSlotInfoList();

			for(int i = 0; i < mWorkshopSlots.Length; i++)
			{
				WorkshopUISlot slot = mWorkshopSlots[i];
				// Slots at or past the available count are hidden, e.g. with four slots and a
				// limit of 2 only slots 0 and 1 stay active.
				slot.mSlotGO.SetActive(i < SCWorkshopManager.Instance().GetMaxAvailableUpgradeSlots());
				UIUtilities.FillImage(slot.mSlotBgBtn.gameObject.GetComponent<Image>(),
									  "assets/images/ui_graphics/academy_scene/academy_slot.png",
									  null,
				                      "gen_texture/",true);
			}
			SetupButtonActions();
		}

		/// <summary>
		/// Undoes the visibility changes from Awake and empties both entity lists.
		/// </summary>
		public override void OnDestroy ()
		{
			base.OnDestroy ();

			if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, false);
				if (!SCUtilities.IsDeviceIPad())
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
				}
			}

			mApplianceList.Clear();
			mOthersList.Clear();

			// Stops the fade queued in DialogShowComplete on the tap hint, which is being
			// destroyed with the dialog.
			LeanTween.cancel(mTapOnToTrainTxt.gameObject);

			// The profile picture check runs 0.2 s later, after the dialog is gone.
			LeanTween.delayedCall(0.2f, ()=>
			          {
				SCGameObjectManager.Instance.CheckAndShowWorkshopProfilePic();
			}
			);
		}

		/// <summary>
		/// Both handlers must have their delegate before any Reload, because rows are built through
		/// ListItemAtIndex on this scene.
		/// </summary>
		public override void SetupScene ()
		{
			mApplianceListHandler.ListDelegate = this;
			mOthersListHandler.ListDelegate = this;

			mSceneHeaderTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("WORKSHOP_SCENE_HEADER", string.Empty));
			mTapOnToTrainTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("TAP_CARD_TO_UPGRADE", string.Empty));
			mRemainingTimeTitleTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SALE", string.Empty));
			mRemainingTimeStringTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("APP_SCN_RIM_TIM", string.Empty));
			mCoinOfferPercentOFFTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FOOD_TRUCK_OFF", string.Empty));
			mExtraSlotTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("EXTRA_SLOT", string.Empty));

			for(int i = 0; i < mWorkshopSlots.Length; i++)
			{
				WorkshopUISlot slot = mWorkshopSlots[i];
				string slotTxt = CLocalizationManager.Instance().GetLocalizedStringForKey("SLOT", string.Empty);
				// Slot labels are one-based: the slot at array index 0 is shown with 1 formatted
				// into the localized text.
				slotTxt = Neuron.CUtilities.CStringWithFormat(slotTxt, new object[] {(i+1)} );
				slot.mSlotTxt.SetText(slotTxt);
				slot.ResetSlot();
			}
			// After every slot has been reset, refills the ones the manager reports as busy.
			UpdateSlots();
		}

		/// <summary>
		/// Fades the tap hint to transparent over 0.7 s, five seconds after the dialog appears; the
		/// null check covers the dialog being closed first.
		/// </summary>
		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(null);

			LeanTween.delayedCall(5.0f, ()=>
			          {
				if (mTapOnToTrainTxt != null)
				{
					LeanTween.alpha(mTapOnToTrainTxt.gameObject.GetComponent<RectTransform>(), 0f, 0.7f);
				}
			});
			
			// The offer view is reported at most once per offer, because the viewed flag set here
			// blocks later openings.
			if(SCWorkshopOfferManager.Instance.IsOfferActive() && !SCWorkshopOfferManager.Instance.IsOfferViewed())
			{
				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.
					Instance.SegtarViewed(SCWorkshopOfferManager.Instance.GetSegTarOfferCampainID());
				SCWorkshopOfferManager.Instance.SetIsOfferViewed(true);
			}
		}

		/// <summary>
		/// Closing is refused while the tutorial handler rejects this tap, so the close button does
		/// nothing then.
		/// </summary>
		public override void CloseDialog()
		{
			if(SCTutorialManager.Instance().GetTutorialHandler().WorkshopUICanHandleTap(2,0))
			{
				base.CloseDialog();
			}
		}

		/// <summary>
		/// Called once from Awake; calling it again would add duplicate listeners and run each
		/// action twice per click.
		/// </summary>
		protected void SetupButtonActions()
		{
			mWorkshopTabAppliance.GetComponent<Button>().onClick.AddListener(() => {
				SelectTab(WorkshopUITabNames.eWorkshopUITabAppliance);
			});
			mWorkshopTabOther.GetComponent<Button>().onClick.AddListener(() => {
				SelectTab(WorkshopUITabNames.eWorkshopUITabOther);
			});
			
			mCloseBtn.onClick.AddListener(() => {
				CloseDialog();
			});
		}

		/// <summary>
		/// Rebuilds the chosen tab's list, shows its handler and hides the other, then reloads it.
		/// If the tutorial handler rejects the tap, nothing changes, including
		/// mCurrentWorkshopUITab.
		/// </summary>
		public void SelectTab(WorkshopUITabNames inWorkshopUITab)
		{
			//This restricts the user from switching to other tabs,during the Tutoiral.
			if (!SCTutorialManager.Instance().GetTutorialHandler().WorkshopUICanHandleTap(1,0)) 
				return;

			mCurrentWorkshopUITab = inWorkshopUITab;

			// Clears focus so a row from the old list is flipped back before its list is hidden.
			SetListItemInFocus(null);

			switch(inWorkshopUITab)
			{
			case WorkshopUITabNames.eWorkshopUITabAppliance:
			{
				mWorkshopTabAppliance.SetState(true);
				mWorkshopTabOther.SetState(false);
				mApplianceList.Clear();
				// The list is replaced by the manager's result and then sorted and extended in
				// place.
				mApplianceList = SCGameEntityManager.Instance.GetGameEntityList( SCGameEntityTypes.eSCGameEntityTypeAppliance, 1);

				// Ascending by the adjusted unlock level from GetUnlockLevelForApplience, so
				// entities whose key is Int32.MaxValue end up last.
				mApplianceList.Sort( (SCGameEntity entity1, SCGameEntity entity2) =>
				                     {	
					                     int unlockLevelForEntity1 = GetUnlockLevelForApplience(entity1);
					                     int unlockLevelForEntity2 = GetUnlockLevelForApplience(entity2);
					                     return unlockLevelForEntity1.CompareTo(unlockLevelForEntity2);
				                     });

				// Add Garden Restaurant BBQ in applinace tab
				if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(20)
					&& SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() > 0)
				{
					// The BBQ station is added only when terrain group 20 is unlocked and the
					// garden restaurant has a constructed level above zero.
					SCGameEntity bbQStation = SCGameEntityManager.Instance.GetGameEntity(1021);
					if(bbQStation != null)
					{
						// An index past the end, which happens when unlocked entries reach the
						// last position, falls back to Add, since Insert would throw.
						int index = GetGardenBBQStationPositionIndex();
						if (index >= mApplianceList.Count )
						{
							mApplianceList.Add(bbQStation);
						}
						else
						{
							mApplianceList.Insert(index, bbQStation);
						}
					}
				}

				mApplianceListHandler.gameObject.SetActive(true);
				mOthersListHandler.gameObject.SetActive(false);
				mApplianceListHandler.Reload();
			}
				break;

			case WorkshopUITabNames.eWorkshopUITabOther:
			{
				mWorkshopTabAppliance.SetState(false);
				mWorkshopTabOther.SetState(true);
				mOthersList.Clear();

				int userLevel  = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();

				// The others tab is built in a fixed order: the first farm entity, entity 4014,
				// entity 10087 at level 9 or above when the tutorial allows it, then entity 10107
				// when terrain group 33 and the catering level are reached. Missing entities are
				// skipped.
				List<SCGameEntity> farmEntitiesList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1);
				if(farmEntitiesList != null && farmEntitiesList.Count>0)
				{
					mOthersList.Add(farmEntitiesList[0]);
				}

				SCGameEntity coOpKitchen = SCGameEntityManager.Instance.GetGameEntity(4014);
				if(coOpKitchen != null)
				{
					mOthersList.Add(coOpKitchen);
				}

				if(userLevel >= 9 && SCTutorialManager.Instance().GetTutorialHandler().CanShowFoodTruck())
				{
					SCGameEntity foodTruck = SCGameEntityManager.Instance.GetGameEntity(10087);
					if(foodTruck != null)
					{
						mOthersList.Add(foodTruck);
					}
				}

				if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(33)
					&& userLevel>=SCGameVariablesConfigManager.Instance().GetCateringAreaUnlockLevel())
				{
					SCGameEntity cateringDoor = SCGameEntityManager.Instance.GetGameEntity(10107);
					if(cateringDoor != null)
					{
						mOthersList.Add(cateringDoor);
					}
				}

				mApplianceListHandler.gameObject.SetActive(false);
				mOthersListHandler.gameObject.SetActive(true);
				mOthersListHandler.Reload();
			}
				break;
			}

			// The offer badges depend on the current tab's group type, so they are refreshed after
			// the tab changes.
			mIsUIInitialized = true;
			UpdateOfferUI();

			if(SCTutorialManager.Instance().GetTutorialHandler().IsWorkshopUITutorialActive())
			{
				// Only the appliance list is locked from scrolling during the workshop tutorial.
				mApplianceListHandler.SetCanScroll(false);
			}
		}

		//To identifify the position where to add the BBQStation, for garden
		public int GetGardenBBQStationPositionIndex()
		{
			// Returns the index just after the last unlocked appliance, so the station sits after
			// the unlocked block. For example, unlocked entries at 0, 1 and 3 give 4. If none is
			// unlocked, the starting value, one less than the others list count, is returned.
			int lastPositionIndex = mOthersList.Count - 1;
			if(mApplianceList != null)
			{
				bool restLockFound = false;
				for(int i = 0; i < mApplianceList.Count; i++)
				{
					if(SCWorkshopManager.Instance().IsEntityUnlocked(mApplianceList[i]))
					{
						lastPositionIndex = i;
						restLockFound = true;
					}
				}
				if(restLockFound)
					lastPositionIndex ++;
			}
			return lastPositionIndex;
		}

		/// <summary>
		/// Builds the sort key for appliances: the entity's unlock level, or Int32.MaxValue when
		/// the player owns fewer than the maximum allowed at their level. A null entity gives 0.
		/// </summary>
		int GetUnlockLevelForApplience(SCGameEntity inEntity)
		{
			int unlockLvel = 0;
			if(inEntity != null)
			{
				unlockLvel = inEntity.GetUnlockLevel();
				
				uint userLvl  = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				SCGameEntityTypes entityTye = inEntity.GetEntityType();
				uint subType = inEntity.GetEntitySubType();
				
				int maxAllowedForUserLevel = 0;
				maxAllowedForUserLevel = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(entityTye, (int)subType, (int)userLvl);
				int userCount = 0;
				userCount = SCGameObjectManager.Instance.GetObjectCountOfEntity(inEntity);
				
				// For example, unlock level 5 with 1 owned and 2 allowed gives Int32.MaxValue;
				// with 2 owned it stays 5.
				if(userCount < maxAllowedForUserLevel)
				{
					unlockLvel = Int32.MaxValue;
				}
			}
			return unlockLvel;
		}

		/// <summary>
		/// The first loop fills slots the manager reports as upgrading: it stores the entity id,
		/// switches from the label to the timer and sets the slot image. The second loop redoes
		/// visibility and colours for every slot.
		/// </summary>
		public void UpdateSlots()
		{
			for(int i = 0; i < mWorkshopSlots.Length && i < SCWorkshopManager.Instance().GetMaxAvailableUpgradeSlots(); i++)
			{
				SCWorkshopSlotInfo slotInfo = SCWorkshopManager.Instance().GetSlotInfoForIndex(i);
				if(slotInfo != null && slotInfo.GetUpgradingEntityId() > 0)
				{
					int entityId = slotInfo.GetUpgradingEntityId();

					mWorkshopSlots[i].allottedSlotEntityID = entityId;
					mWorkshopSlots[i].mSlotGO.SetActive(true);
					
					if (!mWorkshopSlots[i].mRemTimeHolder.activeSelf)
					{
						mWorkshopSlots[i].mRemTimeHolder.SetActive(true);
					}
					
					if (mWorkshopSlots[i].mSlotTextHolder.activeSelf)
					{
						mWorkshopSlots[i].mSlotTextHolder.SetActive(false);
					}

					UpdateSlotImage(mWorkshopSlots[i].mSlotImg, entityId);

					if(!mWorkshopSlots[i].mProfilePicAnimGO.activeSelf)
					{
						mWorkshopSlots[i].mProfilePicAnimGO.SetActive(true);
					}
				}
			}

			// Counts the slots granted through TelraRa; they are handed out in array order
			// starting at slot 1.
			int noOfSlotsGrantedThroughPiL = SCWorkshopManager.Instance().GetNoOfSlotsAvailableThroughTelraRa();
			int slotIndexForPiLCheck = 0;

			for(int i = 0; i < mWorkshopSlots.Length; i++)
			{
				WorkshopUISlot slot = mWorkshopSlots[i];
				slot.mSlotGO.SetActive(i < SCWorkshopManager.Instance().GetMaxAvailableUpgradeSlots());
				UIUtilities.FillImage(slot.mSlotBgBtn.gameObject.GetComponent<Image>(),
				                      "assets/images/ui_graphics/academy_scene/academy_slot.png",
				                      null,
				                      "gen_texture/",true);

				if((slot.mPILPlankGO != null) && slot.mPILPlankGO.activeSelf)
					slot.mPILPlankGO.SetActive(false);
				if((slot.mPILFrameGO != null) && slot.mPILFrameGO.activeSelf)
					slot.mPILFrameGO.SetActive(false);

				// Slot 0 is always shown as a normal slot. TelraRa slots are counted from
				// slot 1 on, in array order.
				if(i < 1)
				{
					//These are valid slots for sure.
					slot.mSlotBgBtn.GetComponent<Image>().color = Color.white;	
					slot.mSlotPlankImg.color = Color.white;
				}
				else
				{
					// For example, with 4 slots and 2 granted, slots 1 and 2 get the plank and
					// frame in white, and slot 3 gets the offer tint.
					if(noOfSlotsGrantedThroughPiL>0 && slotIndexForPiLCheck < noOfSlotsGrantedThroughPiL)
					{
						//Slot has been gifted by TelraRa
						slot.mSlotBgBtn.GetComponent<Image>().color = Color.white;	
						slot.mSlotPlankImg.color = Color.white;
						if(slot.mPILPlankGO != null && !slot.mPILPlankGO.activeSelf)
							slot.mPILPlankGO.SetActive(true);
						if(slot.mPILFrameGO != null && !slot.mPILFrameGO.activeSelf)
							slot.mPILFrameGO.SetActive(true);
						slotIndexForPiLCheck++;
					}
					else
					{
						//These slots are said to be invalid for sure.
						slot.mSlotBgBtn.GetComponent<Image>().color = UIConstants.kAcademyOfferSlotAddColor;	
						slot.mSlotPlankImg.color = UIConstants.kAcademyOfferSlotAddColor;
					}
				}
			}
		}

		/// <summary>
		/// Refreshes the offer badges, then each row of the visible list.
		/// </summary>
		public void UpdateUI()
		{
			UpdateOfferUI();
			UpdateListUI();
		}

		/// <summary>
		/// Calls UpdateUI on every row of the current tab. Row i is taken from the handler at
		/// column 0 and row i, which assumes the handler holds a row for every list entry.
		/// </summary>
		public void UpdateListUI()
		{
			ListHandler listHandler = null;
			List<SCGameEntity> list = null;
			
			switch(mCurrentWorkshopUITab)
			{
			case WorkshopUITabNames.eWorkshopUITabAppliance:
				listHandler = mApplianceListHandler;
				list = mApplianceList;
				break;
			case WorkshopUITabNames.eWorkshopUITabOther:
				listHandler = mOthersListHandler;
				list = mOthersList;
				break;
			}
			
			if(listHandler != null && list != null)
			{
				for(int i = 0; i < list.Count; i++)
				{
					WorkshopListItem listItem = listHandler.GetObjectAtIndex(0, i).GetComponent<WorkshopListItem>();
					if(listItem != null)
					{
						listItem.UpdateUI();
					}
				}
			}
		}

		/// <summary>
		/// Sets the badges from the workshop offer for the current tab's group type. The challenge
		/// reward check runs last and overrides them, showing only the coin badge with the reward
		/// percent.
		/// </summary>
		public void UpdateOfferUI()
		{
			if(SCWorkshopOfferManager.Instance.IsOfferActive())
			{
				mOfferBadgeGO.SetActive( true );
				
				string groupType = GetGroupTypeForTab(mCurrentWorkshopUITab);
				SCDiscountInfo discountInfo =  SCWorkshopOfferManager.Instance.GetDiscountInfoForGroupType(groupType);
				
				if(discountInfo != null)
				{
					if(discountInfo.GetCoinDiscountPercent()>0)
					{
						mCoinOfferBadge.SetActive( true );
						mCoinOfferPercentTxt.SetText(discountInfo.GetCoinDiscountPercent() + "%");
					}
					else
					{
						mCoinOfferBadge.SetActive( false );
					}

					if(discountInfo.GetTimeDiscountPercent()>0)
					{
						mTimeOfferBadge.SetActive( true );
						mTimeOfferPercentTxt.SetText(discountInfo.GetTimeDiscountPercent() + "%");
					}
					else
					{
						mTimeOfferBadge.SetActive( false );
					}


				}
				else
				{
					mCoinOfferBadge.SetActive( false );
					mTimeOfferBadge.SetActive( false );	
				}

				if(SCWorkshopOfferManager.Instance.IsFreeSlotOfferActive())
				{
						mExtraSlotOfferBadge.SetActive( true );
				}
				else
				{
						mExtraSlotOfferBadge.SetActive( false );
				}
			}
			else
			{
				mOfferBadgeGO.SetActive( false );	
			}

			// Also runs when no workshop offer is active, so the reward badge can appear on its
			// own.
			if(SCRevChefChallengeEventManager.Instance().IsEnabledRewardWorkshopTrainDiscount())
			{
				mExtraSlotOfferBadge.SetActive( false );
				mTimeOfferBadge.SetActive( false );	
				mOfferBadgeGO.SetActive( true );	
				mCoinOfferBadge.SetActive( true );
				mCoinOfferPercentTxt.SetText(SCRevChefChallengeEventManager.Instance().GetRewardPercent() + "%");			
			}		
		}

		/// <summary>
		/// Maps a tab to the group type key used for the offer discount lookup; any other tab gives
		/// an empty string.
		/// </summary>
		public string GetGroupTypeForTab(WorkshopUITabNames inTabName)
		{
			string result = string.Empty;
			
			if (inTabName == WorkshopUITabNames.eWorkshopUITabAppliance)
			{
				result = "appliance";
			}
			else if (inTabName == WorkshopUITabNames.eWorkshopUITabOther)
			{
				result = "other";
			}

			return result;
		}

		/// <summary>
		/// Refreshes only the first row of the current tab whose entity id matches; does nothing
		/// when no row matches.
		/// </summary>
		public void UpdateListItemWithEnityID(int inEntityID)
		{
			ListHandler listHandler = null;
			List<SCGameEntity> list = null;
			
			switch(mCurrentWorkshopUITab)
			{
			case WorkshopUITabNames.eWorkshopUITabAppliance:
				listHandler = mApplianceListHandler;
				list = mApplianceList;
				break;
			case WorkshopUITabNames.eWorkshopUITabOther:
				listHandler = mOthersListHandler;
				list = mOthersList;
				break;
			}
			
			if(listHandler != null && list != null)
			{
				int entityIndex = -1;
				for(int i = 0; i < list.Count; i++)
				{
					if((int)list[i].GetEntityID() == inEntityID)
					{
						entityIndex = i;
						break;
					}
				}

				if(entityIndex >= 0)
				{
					WorkshopListItem listItem = listHandler.GetObjectAtIndex(0, entityIndex).GetComponent<WorkshopListItem>();
					if(listItem != null)
					{
						listItem.UpdateUI();
					}
				}
			}
		}

		/// <summary>
		/// Removes the first entry with the given id, if any; a null list is ignored.
		/// </summary>
		void RemoveEnityFromEntityList( List<SCGameEntity> inEnityList, uint inEnityID)
		{
			if(inEnityList != null)
			{
				SCGameEntity entityToRemove = null; 
				for(int i = 0; i < inEnityList.Count; i++)
				{
					if(inEnityList[i].GetEntityID() == inEnityID)
					{
						entityToRemove = inEnityList[i];
						break;
					}
				}
				if(entityToRemove != null)
				{
					inEnityList.Remove(entityToRemove);
				}
			}
		}

		/// <summary>
		/// Runs every frame. Each slot shows its countdown only while its allotted id still matches
		/// the manager's upgrading id; otherwise it goes back to the label. Offer state changes are
		/// detected by whether mOfferTimeGO is active.
		/// </summary>
		public void Update()
		{
			for(int i = 0; i < SCWorkshopManager.Instance().GetMaxAvailableUpgradeSlots(); i++)
			{
				WorkshopUISlot slot =  mWorkshopSlots[i];
				SCWorkshopSlotInfo slotInfo = SCWorkshopManager.Instance().GetSlotInfoForIndex(i);

				if(slotInfo != null && slotInfo.GetUpgradingEntityId() > 0 &&
				   slot.allottedSlotEntityID > 0 &&
				   slotInfo.GetUpgradingEntityId() == slot.allottedSlotEntityID)
				{
					if (!slot.mRemTimeHolder.activeSelf)
					{
						slot.mRemTimeHolder.SetActive(true);
					}

					if (slot.mSlotTextHolder.activeSelf)
					{
						slot.mSlotTextHolder.SetActive(false);
					}

					double studyStartTime = slotInfo.GetUpgradeStartTime();
					int studyDuration = slotInfo.GetUpgradeDuration();
					if(studyStartTime > 0)
					{
						double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
						double elapsedTime = currentTime - studyStartTime;
						
						// Truncated to whole seconds: a start of 1000, duration 3600 and time
						// 1600.5 give 2999. At zero or below the text keeps its last value.
						double remainingTime = (int)(studyDuration - elapsedTime);
						
						if(remainingTime > 0)
						{
							slot.mRemTimeTxt.SetText(SCUtilities.GetShortStringForTime(remainingTime, false));
						}
					}
				}
				else
				{
					if (slot.mRemTimeHolder.activeSelf)
					{
						slot.mRemTimeHolder.SetActive(false);
					}
					
					if (!slot.mSlotTextHolder.activeSelf)
					{
						slot.mSlotTextHolder.SetActive(true);
					}
				}
			}

			// Each branch runs its refreshes only on the frame the timer object changes state, so
			// the lists and slots are not rebuilt every frame.
			if(mIsUIInitialized)
			{
				// A challenge reward discount takes priority over the offer timer; it hides the
				// timer and refreshes once.
				if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardWorkshopTrainDiscount())
				{
					if (mOfferTimeGO.activeSelf)
					{
						mOfferTimeGO.SetActive( false );
						UpdateUI();
					}
				}
				else if(SCWorkshopOfferManager.Instance.IsOfferActive())
				{
					if(mOfferTimeGO != null)
					{
						if(!mOfferTimeGO.activeSelf)
						{
							mOfferTimeGO.SetActive( true );
							UpdateUI();
							SCWorkshopManager.Instance().UpdateOfferSlotInfoList();
							UpdateSlots();
						}
						// While the offer lasts, the remaining time is recomputed every frame from
						// start, duration and current game time.
						double offerStartTime = SCWorkshopOfferManager.Instance.GetOfferStartTime();
						double offerDuration = SCWorkshopOfferManager.Instance.GetOfferDuration();
						
						double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
						double elapsedTime = currentTime - offerStartTime;
						
						double remainingTime = (int)(offerDuration - elapsedTime);
						
						if(remainingTime > 0)
						{
							mRemainingTimeTxt.SetText(SCUtilities.GetShortStringForTime(remainingTime, false));
						}
					}
				}
				else
				{
					// When the offer ends, slot info is refreshed before UpdateSlots, so slots
					// return to their non-offer state before the lists reprice.
					if(mOfferTimeGO.activeSelf)
					{
						mOfferTimeGO.SetActive(false);
						//Need to update UI for returning to normal pricing.
						SCWorkshopManager.Instance().UpdateOfferSlotInfoList();
						UpdateSlots();
						UpdateUI();
					}
				}
			}
		}

		/// <summary>
		/// Marks the slot as holding the entity and shows its timer right away, then animates a
		/// copy of the list item's trainee image into the slot. Only slots within the available
		/// count that are currently shown are used.
		/// </summary>
		public void AlotUISlot(int inSlotIndex, int inEntityID, WorkshopListItem inListItem)
		{
			if(inSlotIndex < SCWorkshopManager.Instance().GetMaxAvailableUpgradeSlots() && mWorkshopSlots[inSlotIndex].mSlotGO.activeSelf)
			{
				mWorkshopSlots[inSlotIndex].allottedSlotEntityID = inEntityID;
				mWorkshopSlots[inSlotIndex].mSlotGO.SetActive(true);
				
				if (!mWorkshopSlots[inSlotIndex].mRemTimeHolder.activeSelf)
				{
					mWorkshopSlots[inSlotIndex].mRemTimeHolder.SetActive(true);
				}
				
				if (mWorkshopSlots[inSlotIndex].mSlotTextHolder.activeSelf)
				{
					mWorkshopSlots[inSlotIndex].mSlotTextHolder.SetActive(false);
				}

				// The flight starts 0.2 s later. It is skipped if the list item or its image is
				// gone by then, leaving the slot image unset until UpdateSlots runs.
				LeanTween.delayedCall(0.2f, ()=>
				          {
					if(inListItem != null && inListItem.mTraineeLevelInfo.mTraineeImg != null)
					{
						GameObject dupObj = (GameObject)Instantiate(inListItem.mTraineeLevelInfo.mTraineeImg.gameObject);
						dupObj.transform.SetParent(mWorkshopSlots[inSlotIndex].mSlotImg.transform);
						dupObj.transform.position = inListItem.mTraineeLevelInfo.mTraineeImg.transform.position;
						dupObj.transform.localScale = UnityEngine.Vector3.one;

						Image imgCom = dupObj.GetComponent<Image>();
						imgCom.color = UnityEngine.Color.white;
						dupObj.SetAlpha(0f);

				
						RectTransform srcTransForm = dupObj.GetComponent<RectTransform>();
						RectTransform dstTransForm = mWorkshopSlots[inSlotIndex].mSlotImg.GetComponent<RectTransform>();

						// The copy scales to the slot's size; a 100 by 100 source aimed at a 50 by
						// 80 slot ends at scale 0.5, 0.8.
						var scale = UnityEngine.Vector3.one;
						scale.x = dstTransForm.rect.width / srcTransForm.rect.width;
						scale.y = dstTransForm.rect.height / srcTransForm.rect.height;

						float distance = UnityEngine.Vector3.Distance(dupObj.transform.position,
						                                              mWorkshopSlots[inSlotIndex].mSlotImg.transform.position);
						// Flight time grows with distance but never drops below one second; a
						// phone distance of 5 gives 0.55 s, raised to 1 s, while 20 gives 2.2 s.
						float time = distance * (SCUtilities.IsDeviceIPad() ? 0.14f : 0.11f);
						if(time < 1f)
						{
							time = 1f;
						}

						// The copy fades in over 0.1 s and scales while following the Bezier path.
						LeanTween.alpha(srcTransForm,1f,0.1f).setEase(LeanTweenType.easeOutSine);
						LeanTween.scale(dupObj, scale,time).setEase(LeanTweenType.easeOutSine);
						UIUtilities.ShowBezierMove(	dupObj.transform,
						                        	dupObj.transform.position,
						                        	mWorkshopSlots[inSlotIndex].mSlotImg.transform.position,time,
							LeanTweenType.linear,()=>
							         {
							if(srcTransForm != null)
							{
								LeanTween.alpha(srcTransForm,0f,0.2f).setOnComplete(()=>
								          {
									if(dstTransForm != null)
									{
										// Dims the slot image to half, swaps in the entity image,
										// then fades it back to full. The copy is destroyed as
										// soon as this dim starts.
										LeanTween.alpha(dstTransForm,0.5f,0.2f).setOnComplete(()=>
										          {
											if(mWorkshopSlots != null && mWorkshopSlots[inSlotIndex].mProfilePicAnimGO != null)
											{
												UpdateSlotImage(mWorkshopSlots[inSlotIndex].mSlotImg, inEntityID);
												
												if(!mWorkshopSlots[inSlotIndex].mProfilePicAnimGO.activeSelf)
												{
													mWorkshopSlots[inSlotIndex].mProfilePicAnimGO.SetActive(true);
												}
												
												if(dstTransForm != null)
												{
													LeanTween.alpha(dstTransForm,1f,0.2f);
												}
											}
										});
										if(dupObj != null)
										{
											Destroy(dupObj);
										}
									}
								});
							}
						},0f);
					}
				});
			}
		}

		/// <summary>
		/// Resets every available slot allotted to this entity, not just the first one.
		/// </summary>
		public void ResetUISlot(int inEntityID)
		{
			for(int i = 0; i < mWorkshopSlots.Length && i < SCWorkshopManager.Instance().GetMaxAvailableUpgradeSlots(); i++)
			{
				if(mWorkshopSlots[i].allottedSlotEntityID == inEntityID)
				{
					mWorkshopSlots[i].ResetSlot();
				}
			}
		}

		/// <summary>
		/// Creates a new row from the prefab for the entry at index x + y, wiring this scene as its
		/// delegate; returns null when that index is past the list end.
		/// </summary>
		GameObject GetListItemForIndex(List<SCGameEntity> inList, int x, int y)
		{
			GameObject gameObject = null;
			int index = x + y;
			if(index < inList.Count)
			{
				gameObject = (GameObject)GameObject.Instantiate(mWorkshopListItemPrefab);
				WorkshopListItem listItem = gameObject.GetComponent<WorkshopListItem>();
				listItem.SetListItemIndex(index);
				listItem.listItemTabName = mCurrentWorkshopUITab;
				SCGameEntity entity = inList[index];

				listItem.SetDelegate( this );
				listItem.itemData = entity;
				listItem.UpdateUI();
			}
			return gameObject;
		}

		/// <summary>
		/// The count always comes from the current tab's list, whichever list object is passed in.
		/// </summary>
		uint GetListElementCountForObject(GameObject inListObject)
		{
			uint count = 0;
			
			switch(mCurrentWorkshopUITab)
			{
			case WorkshopUITabNames.eWorkshopUITabAppliance:
				count = (uint)mApplianceList.Count;
				break;
			case WorkshopUITabNames.eWorkshopUITabOther:
				count = (uint)mOthersList.Count;
				break;
			}
			
			return count;
		}

		/// <summary>
		/// Reports one column with one row per entry of the current tab.
		/// </summary>
		public Vector2 ListItemOrder(GameObject inListObject)
		{
			Vector2 result = Vector2.zero;
			uint count = GetListElementCountForObject(inListObject);
			result = new Vector2(1, count);
			return result;
		}

		/// <summary>
		/// Builds the row from the current tab's list; for any other tab value no row is built and
		/// null is returned.
		/// </summary>
		public GameObject ListItemAtIndex(GameObject list, int x, int y)
		{
			GameObject itemResult = null;

			switch(mCurrentWorkshopUITab)
			{
			case WorkshopUITabNames.eWorkshopUITabAppliance:
				itemResult = GetListItemForIndex(mApplianceList, x, y);
				break;
			case WorkshopUITabNames.eWorkshopUITabOther:
				itemResult = GetListItemForIndex(mOthersList, x, y);
				break;
			}
			
			return itemResult;
		}
		
		/// <summary>
		/// Left empty, so selection events from selectable views have no effect here.
		/// </summary>
		public void SelectedObject(System.Object sendingObj, System.Object selectedObj)
		{
		}

		/// <summary>
		/// Shows and animates a tutorial arrow for tutorial ids 363, 364 and 365, rotating it half
		/// a turn around the view axis; other ids do nothing.
		/// </summary>
		public void UpdateUIForTutorial(int inTutorialId)
		{
			switch(inTutorialId)
			{
				case 363:
				{
					mCellSelectTutArrow.SetActive(true);
					AnimationManager.Instance().LoadAnimationForElement(mCellSelectTutArrow ,"ui/tutorial_arrow_anim" ,null ,null );

					//Reverse Tutorial Arrow
					mCellSelectTutArrow.transform.localRotation = UnityEngine.Quaternion.AngleAxis(-180f, UnityEngine.Vector3.forward);
				}
					break;
				case 364:
				{
					// Step 364 also refreshes the first appliance row, which assumes that row
					// exists.
					mBtnClickTutArrow.SetActive(true);
					AnimationManager.Instance().LoadAnimationForElement(mBtnClickTutArrow,"ui/tutorial_arrow_anim", null ,null );

					//Reverse Arrow Direction
					mBtnClickTutArrow.transform.localRotation = UnityEngine.Quaternion.AngleAxis(-180f, UnityEngine.Vector3.forward);

					//Force Update on the list Item
					WorkshopListItem workshopItem = mApplianceListHandler.GetObjectAtIndex(0,0).GetComponent<WorkshopListItem>();
					if(workshopItem != null)
					{
						workshopItem.UpdateUI();
					}
				}
					break;
				case 365:
				{
					mBtnClickTutArrow.SetActive(true);
					AnimationManager.Instance().LoadAnimationForElement(mBtnClickTutArrow,"ui/tutorial_arrow_anim", null ,null );

					mBtnClickTutArrow.transform.localRotation = UnityEngine.Quaternion.AngleAxis(180f, UnityEngine.Vector3.forward);
				}
					break;
				default:
					break;

			}
		}

		/// <summary>
		/// Hides both arrows and removes their animations. Only the button arrow's rotation is
		/// reset here; the cell arrow's rotation is set again when step 363 shows it.
		/// </summary>
		public void HideArrow()
		{
			mCellSelectTutArrow.SetActive(false);
			mCellSelectTutArrow.RemoveAllAnimations();

			mBtnClickTutArrow.SetActive(false);
			mBtnClickTutArrow.transform.localRotation = UnityEngine.Quaternion.AngleAxis(0f, UnityEngine.Vector3.forward);
			mBtnClickTutArrow.RemoveAllAnimations();
		}

		/// <summary>
		/// Pans only for an in-range slot that is shown and has an entity allotted.
		/// </summary>
		public void OnClickWorkshopSlot(int index)
		{
			if(index < mWorkshopSlots.Length &&
			   mWorkshopSlots[index].allottedSlotEntityID > 0 &&
			   mWorkshopSlots[index].mSlotGO.activeSelf)
		        {
				PanToListItemWithSlot(mWorkshopSlots[index]);
			}
		}

		/// <summary>
		/// Maps an upgrade type to its tab; any other type gives the unknown tab.
		/// </summary>
		WorkshopUITabNames GetTabNameForWorkshopUpgradeChar(WorkshopUpgradeTypes inType)
		{
			WorkshopUITabNames tabName = WorkshopUITabNames.eWorkshopUITabUnKnown;
			switch(inType)
			{
			case WorkshopUpgradeTypes.eAppliance:
				tabName = WorkshopUITabNames.eWorkshopUITabAppliance;
				break;
			case WorkshopUpgradeTypes.eOthers:
				tabName = WorkshopUITabNames.eWorkshopUITabOther;
				break;
			}
			
			return tabName;
		}
		
		/// <summary>
		/// Switches to the entity's tab when needed, then pans the list to the entity's row. No pan
		/// is done for lists of three or fewer rows, or when the entity is not in the list.
		/// </summary>
		void PanToListItemWithSlot(WorkshopUISlot inSlot)
		{
			WorkshopUpgradeTypes upgradeType = SCWorkshopManager.Instance().WorkshopUpgradeTypeForId((uint)inSlot.allottedSlotEntityID);
			WorkshopUITabNames tabForEntity = GetTabNameForWorkshopUpgradeChar(upgradeType);
			bool needTabSwitch = false;
			
			if(tabForEntity != mCurrentWorkshopUITab)
			{
				needTabSwitch = true;
				// SelectTab can be refused by the tutorial; the lookup below then uses the
				// unchanged current tab.
				SelectTab(tabForEntity); 
			}
			
			List<SCGameEntity> currentList = null;
			ListHandler currentListHandler = null;

			switch(mCurrentWorkshopUITab)
			{
			case WorkshopUITabNames.eWorkshopUITabAppliance:
				currentList = mApplianceList;
				currentListHandler = mApplianceListHandler;
				break;
			case WorkshopUITabNames.eWorkshopUITabOther:
				currentList = mOthersList;
				currentListHandler = mOthersListHandler;
				break;
			}

			if(currentList.Count > 3)
			{
				int selectedItemIndex = -1;
				for ( int i = 0; i < currentList.Count; i++)
				{
					if(currentList[i].GetEntityID() == inSlot.allottedSlotEntityID)
					{
						selectedItemIndex = i;
						break;
					}
				}
				if(selectedItemIndex != -1)
				{
					if(needTabSwitch)
					{
						// After a tab switch, the pan waits 0.3 s so it runs after the list
						// reloaded in SelectTab rather than in the same frame.
						LeanTween.delayedCall(0.3f, ()=>
						          {
							currentListHandler.PanContentsBy(currentListHandler.GetPanPercent(selectedItemIndex), true);
						});
					}
					else
					{
						currentListHandler.PanContentsBy(currentListHandler.GetPanPercent(selectedItemIndex), true);
					}
				}
			}
		}

		/// <summary>
		/// Moves focus to the given item, or clears it when passed null. Passing the item already
		/// in focus does nothing.
		/// </summary>
		public void SetListItemInFocus(WorkshopListItem inListItem)
		{
			WorkshopListItem lastListIteminFocus = null;
			if(mListIteminFocus != inListItem)
			{
				lastListIteminFocus = mListIteminFocus;
				mListIteminFocus = inListItem;
			}

			if(lastListIteminFocus != null)
			{
				// The previous item is flipped back after 0.4 s, and only if it is still showing
				// its upgrade info by then.
				LeanTween.delayedCall(0.4f, ()=>
				          {
					if(lastListIteminFocus != null && lastListIteminFocus.IsShowingUpgradeInfo)
					{
						lastListIteminFocus.FlipWorkshopListItem(null);
					}
				});
			}
		}

		/// <summary>
		/// Sets a slot image for an entity. Appliance entities with subtype 1 load the entity's own
		/// image, starting from a clear colour; all others load the workshop image path from
		/// resources.
		/// </summary>
		void UpdateSlotImage(Image inImage, int inSlotEntityID)
		{
			SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)inSlotEntityID);
			
			if (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance &&
			    entity.GetEntitySubType() == 1u)
			{
				inImage.color = Color.clear;
				LoadEntityImageToElement(entity, inImage, false, string.Empty);
			}
			else
			{
				string imageName = SCWorkshopManager.Instance().GetWorkshopEntityImagePathForID(entity.GetEntityID());
				UIUtilities.FillImageFromResources(inImage, imageName, null);
			}

			// Forced to full opacity, which also ends the half-alpha dim set by the AlotUISlot
			// animation.
			inImage.gameObject.SetAlpha(1.0f);
		}
	}
}

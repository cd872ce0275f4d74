/*
 * Drives the academy dialog, where staff entities are listed under three tabs and trained in a row
 * of slots. SelectTab rebuilds the chosen tab's entity list from the game entity manager and
 * reloads that tab's ListHandler. The handler then calls back through ListItemOrder and
 * ListItemAtIndex to build AcademyListItem rows, and UpdateListUI and UpdateListItemWithEnityID
 * redraw rows that already exist. Slot state comes from SCAcademyManager: UpdateSlots and
 * AlotUISlot fill slots, ResetUISlot clears them, and Update redraws countdowns every frame and
 * reruns the slot and offer refresh when an academy offer starts or ends. Offer badges come from
 * SCAcademyOfferManager, a challenge-event discount overrides them, and tutorial checks gate tab
 * changes and closing.
 */
using Neuron;
using SegTar;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace StarChef
{
	/// <summary>
	/// Implements ListDelegate so the three ListHandlers pull their row counts and row objects from
	/// this scene, and each row built in GetListItemForIndex is handed this scene through
	/// SetDelegate.
	/// </summary>
	public class AcademyUIScene : DialogScene, ListDelegate, SelectableViewDelegate
	{
		// The dialog tag this scene is loaded and found under.
		public const int AcademyUI_ASSET_BUNDLE_ID = 50003;
		public Text						mSceneHeaderTxt;
		public Text						mTapOnToTrainTxt;
		public TabOnOffControl	        mAcademyTabChef;
		public TabOnOffControl	        mAcademyTabWaiter;
		public TabOnOffControl	        mAcademyTabOther;
		/// <summary>
		/// One entry per slot in the scene. Only the first GetMaxAvailableTrainingSlots entries are
		/// shown. Each slot's allottedSlotEntityID links it to the entity training there, and the
		/// checks below treat any value of 0 or less as empty.
		/// </summary>
		public AcademyUISlot[]			mAcademySlots;
		public ListHandler		        mChefsListHandler;
		public ListHandler		        mWaitersListHandler;
		public ListHandler		        mOthersListHandler;
		public Button					mCloseBtn;
		public GameObject				mAcademyListItemPrefab;
		public GameObject				mCellSelectTutArrow;
		public GameObject				mBtnClickTutArrow;

		public GameObject 				mOfferTimeGO;
		public Text						mRemainingTimeTitleTxt;
		public Text						mRemainingTimeStringTxt;
		public Text						mRemainingTimeTxt;
		public GameObject				mSparkleAnim1;
		public GameObject				mSparkleAnim2;
		public GameObject				mOfferBadgeGO;
		public GameObject				mCoinOfferBadge;
		public Text						mCoinOfferPercentTxt;
		public Text						mCoinOfferPercentOFFTxt;
		public GameObject				mTimeOfferBadge;
		public Text						mTimeOfferPercentTxt;
		public GameObject				mExtraSlotOfferBadge;
		public Text						mExtraSlotTxt;

		/// <summary>
		/// Decides which list, handler and discount group the list callbacks, refresh methods and
		/// offer lookup use. It starts on the chef tab.
		/// </summary>
		private AcademyUITabNames   	mCurrentAcademyUITab 	    = AcademyUITabNames.eAcademyUITabChef;
		/// <summary>
		/// Each tab's entities are rebuilt from scratch by SelectTab and indexed by row number in
		/// the list callbacks.
		/// </summary>
		private List<SCGameEntity>		mChefsList					= new List<SCGameEntity>();
		private List<SCGameEntity>		mWaitersList				= new List<SCGameEntity>();
		private List<SCGameEntity>		mOthersList					= new List<SCGameEntity>();
		/// <summary>
		/// The row currently showing its upgrade info. SetListItemInFocus flips the previous row
		/// back when focus moves.
		/// </summary>
		private AcademyListItem			mListIteminFocus			= null;
		/// <summary>
		/// Stays false until the first SelectTab call, and Update skips all of its offer-timer
		/// handling until then.
		/// </summary>
		private bool					mIsUIInitialized			= false;

		public override void Awake()
		{
			base.Awake();

			// Hides the main UI buttons while the dialog is open, and hides the top menu too
			// except on iPad. OnDestroy restores both using the same device check.
			if(SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true, false);
				
				if(!SCUtilities.IsDeviceIPad())
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
				}
			}
			
			// Refreshes offer slot info before the loop below reads GetMaxAvailableTrainingSlots
			// to decide which slots are visible.
			SCAcademyManager.Instance().UpdateOfferSlotInfoList();
			
			for(int i = 0; i < mAcademySlots.Length; i++)
			{
				AcademyUISlot slot = mAcademySlots[i];
				slot.mSlotGO.SetActive((i < SCAcademyManager.Instance().GetMaxAvailableTrainingSlots()));
			
				UIUtilities.FillImage(slot.mSlotBgBtn.gameObject.GetComponent<Image>(), "assets/images/ui_graphics/academy_scene/academy_slot.png");
			}
			
			SetupButtonActions();
			
			// Subscribes to a static event. The matching unsubscribe in OnDestroy stops a
			// destroyed scene from still receiving waiter registrations.
			SCWaiterManager.OnWaiterRegisterCallBack += OnWaiterRegisterCallBack;
		}
		
		public override void OnDestroy()
		{
			if(SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, false);
				
				if(!SCUtilities.IsDeviceIPad())
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
				}
			}
			
			mChefsList.Clear();
			mWaitersList.Clear();
			mOthersList.Clear();

			// Stops any tween still running on the tap hint, such as the fade started in
			// DialogShowComplete.
			LeanTween.cancel(mTapOnToTrainTxt.gameObject);

			SCWaiterManager.OnWaiterRegisterCallBack -= OnWaiterRegisterCallBack;
		}

		public override void SetupScene()
		{
			// The handlers call back into ListItemOrder and ListItemAtIndex, so the delegate must
			// be set before any Reload.
			mChefsListHandler.ListDelegate = this;
			mWaitersListHandler.ListDelegate = this;
			mOthersListHandler.ListDelegate = this;

			mSceneHeaderTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ACADEMY_SCENE_HEADER"));
			mTapOnToTrainTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("TAP_ON_STAFF_TO_TRAIN"));
			mRemainingTimeTitleTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SALE", string.Empty));
			mRemainingTimeStringTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("APP_SCN_RIM_TIM", string.Empty));
			mCoinOfferPercentOFFTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FOOD_TRUCK_OFF", string.Empty));
			mExtraSlotTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("EXTRA_SLOT", string.Empty));

			for(int i = 0; i < mAcademySlots.Length; i++)
			{
				AcademyUISlot slot = mAcademySlots[i];
				string slotTxt = CLocalizationManager.Instance().GetLocalizedStringForKey("SLOT");
				// Slot labels are numbered from 1, so slot index 0 gets the localized SLOT format
				// filled with 1.
				slotTxt = Neuron.CUtilities.CStringWithFormat(slotTxt, (i + 1));
				slot.mSlotTxt.SetText(slotTxt);
				// Each slot is cleared first, and UpdateSlots then refills only the slots that
				// have an entity training.
				slot.ResetSlot();
			}
			
			UpdateSlots();
			
			// The waiter tab button is hidden when fewer than two waiters are hired. SelectTab
			// itself does not check this, so PanToListItemWithSlot can still open that tab.
			if(SCAcademyManager.Instance().GetHiredWaiterCount() < 2)
			{
				mAcademyTabWaiter.gameObject.SetActive(false);
			}
		}
		
		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(null);

			// After 5 s the tap hint fades to fully transparent over 0.7 s. The null check relies
			// on Unity's destroyed-object comparison, in case the dialog is gone before the call
			// fires.
			LeanTween.delayedCall(5.0f, delegate()
			{
				if(mTapOnToTrainTxt != null)
				{
					LeanTween.alpha(mTapOnToTrainTxt.gameObject.GetComponent<RectTransform>(), 0.0f, 0.7f);
				}
			});

			// Reports the offer view once. Marking it viewed keeps later openings from sending
			// SegtarViewed again while the flag stays set.
			if(SCAcademyOfferManager.Instance.IsOfferActive() && !SCAcademyOfferManager.Instance.IsOfferViewed())
			{
				STEAutoSingletonManager<SegTarEventsManager>.Instance.SegtarViewed(SCAcademyOfferManager.Instance.GetSegTarOfferCampainID());
				SCAcademyOfferManager.Instance.SetIsOfferViewed(true);
			}
		}
		
		public override void CloseDialog()
		{
			// Closing goes ahead only when the tutorial handler accepts this tap; otherwise the
			// request is ignored. The close button routes through here, so the same gate applies
			// to it.
			if(SCTutorialManager.Instance().GetTutorialHandler().AcademyUICanHandleTap(2, 0))
			{
				base.CloseDialog();
			}
		}

		protected void SetupButtonActions()
		{
			mAcademyTabChef.GetComponent<Button>().onClick.AddListener(
			delegate {
				SelectTab(AcademyUITabNames.eAcademyUITabChef);
			});
			
			mAcademyTabWaiter.GetComponent<Button>().onClick.AddListener(
			delegate {
				SelectTab(AcademyUITabNames.eAcademyUITabWaiter);
			});
			
			mAcademyTabOther.GetComponent<Button>().onClick.AddListener(
			delegate {
				SelectTab(AcademyUITabNames.eAcademyUITabOther);
			});
			
			mCloseBtn.onClick.AddListener(
			delegate {
				CloseDialog();
			});
		}
		
		public void SelectTab(AcademyUITabNames inAcademyUITab)
		{
			// A refused tap leaves the current tab, the lists and the handlers untouched.
			if(!SCTutorialManager.Instance().GetTutorialHandler().AcademyUICanHandleTap(1, 0))
			{
				return;
			}
			
			mCurrentAcademyUITab = inAcademyUITab;

			// Clearing focus lets any row still showing upgrade info flip back, since the rows are
			// about to be rebuilt.
			SetListItemInFocus(null);

			switch(inAcademyUITab)
			{	
				case AcademyUITabNames.eAcademyUITabChef :
				{
					mAcademyTabChef.SetState(true);
					mAcademyTabWaiter.SetState(false);
					mAcademyTabOther.SetState(false);
					
					// The list is rebuilt on every selection, so reselecting a tab picks up
					// entities unlocked since the last visit.
					mChefsList.Clear();
					
					List<SCGameEntity> commisChefList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeFemaleChef);
					mChefsList.AddRange(commisChefList);
					
					List<SCGameEntity> headChefList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeMaleChef);
					mChefsList.AddRange(headChefList);
					// Orders chefs by GetUnlockLevelForChef, ascending. List.Sort is unstable, so
					// chefs with equal keys can come out in any order.
					mChefsList.Sort( 
					               delegate(SCGameEntity entity1, SCGameEntity entity2)
					               {
										int unlockLevel1 = GetUnlockLevelForChef(entity1);
										int unlockLevel2 = GetUnlockLevelForChef(entity2);
					                    return unlockLevel1.CompareTo(unlockLevel2);
					                });
					
					// Only the active tab's handler is shown. Reload makes it rebuild its rows
					// from mChefsList through the delegate callbacks.
					mChefsListHandler.gameObject.SetActive(true);
					mWaitersListHandler.gameObject.SetActive(false);
					mOthersListHandler.gameObject.SetActive(false);
					mChefsListHandler.Reload();
					
					break;	
				}
				
				case AcademyUITabNames.eAcademyUITabWaiter :
				{
					mAcademyTabChef.SetState(false);
					mAcademyTabWaiter.SetState(true);
					mAcademyTabOther.SetState(false);
					
					mWaitersList.Clear();
					
					// Three fixed entity IDs are always listed. Two more are added only when
					// terrain group 21 or terrain group 20, respectively, is unlocked.
					SCGameEntity butlerEntity = SCGameEntityManager.Instance.GetGameEntity(6003);
					mWaitersList.Add(butlerEntity);
					
					SCGameEntity waiterEnity = SCGameEntityManager.Instance.GetGameEntity(6015);
					mWaitersList.Add(waiterEnity);

					SCGameEntity foodRunnerEntity = SCGameEntityManager.Instance.GetGameEntity(6025);
					mWaitersList.Add(foodRunnerEntity);

					if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(21))
					{
						SCGameEntity howieEntity = SCGameEntityManager.Instance.GetGameEntity(6026);
						mWaitersList.Add(howieEntity);
					}

					if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(20))
					{
						SCGameEntity gregEntity = SCGameEntityManager.Instance.GetGameEntity(6020);
						mWaitersList.Add(gregEntity);
					}

					
					// Sorts by the fixed keys from GetUnlockLevelForWaiter: 6003 → 1, 6015 → 2,
					// 6025 → 3 and 6020 → 4, while 6026 takes the unlock level of terrain plot 21.
					mWaitersList.Sort( 
					                 delegate(SCGameEntity entity1, SCGameEntity entity2)
					                 {
					                 	int unlockLevel1 = GetUnlockLevelForWaiter(entity1);
					                 	int unlockLevel2 = GetUnlockLevelForWaiter(entity2);
					                 	return unlockLevel1.CompareTo(unlockLevel2);
					               	});
					
					mChefsListHandler.gameObject.SetActive(false);
					mWaitersListHandler.gameObject.SetActive(true);
					mOthersListHandler.gameObject.SetActive(false);
					mWaitersListHandler.Reload();
					
					break;
				}
				
				case AcademyUITabNames.eAcademyUITabOther :
				{
					mAcademyTabChef.SetState(false);
					mAcademyTabWaiter.SetState(false);
					mAcademyTabOther.SetState(true);
					
					// Unlike the other two tabs, this list is not sorted. Rows appear in the order
					// the groups are appended below.
					mOthersList.Clear();
					
					List<SCGameEntity> sommelierList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeFemaleLineCook);
					mOthersList.AddRange(sommelierList);

					List<SCGameEntity> nutritionistList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeMaleLineCook);
					mOthersList.AddRange(nutritionistList);

					SCGameEntity femmeEntity = SCGameEntityManager.Instance.GetGameEntity(6008);
					mOthersList.Add(femmeEntity);

					SCGameEntity reggieEntity = SCGameEntityManager.Instance.GetGameEntity(6007);
					mOthersList.Add(reggieEntity);
					
					if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(11))
					{
						SCGameEntity emmaEntity = SCGameEntityManager.Instance.GetGameEntity(6019);
						mOthersList.Add(emmaEntity);
					}

					List<SCGameEntity> cmoList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeSinger);
					mOthersList.AddRange(cmoList);

					if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(1))
					{
						List<SCGameEntity> avaList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeBarTender);
						mOthersList.AddRange(avaList);
					}

					// This group is included once the player's current level reaches the order-now
					// unlock level from the game variables config.
					if(SCGameVariablesConfigManager.Instance().GetOrderNowUnlockLevel() <= SCUserDetailsManager.Instance.GetCurrentLevelNumber())
					{
						List<SCGameEntity> orderNowList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeDeliveryGuy);
						mOthersList.AddRange(orderNowList);
					}

					// The unlock level of entity 10118 decides whether the group below is listed.
					// The player level is widened to long for the comparison.
					SCGameEntity mrDaleEntity = SCGameEntityManager.Instance.GetGameEntity(10118);
					if((long)SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= mrDaleEntity.GetUnlockLevel())
					{
						List<SCGameEntity> citizenList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeFortuneHutGuy);
						mOthersList.AddRange(citizenList);
					}

					if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(33))
					{
						List<SCGameEntity> transporterList = SCGameEntityManager.Instance.GetGameEntityList (SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeCaterer);
						mOthersList.AddRange(transporterList);
					}

					mChefsListHandler.gameObject.SetActive(false);
					mWaitersListHandler.gameObject.SetActive(false);
					mOthersListHandler.gameObject.SetActive(true);
					mOthersListHandler.Reload();
					
					break;
				}
				default:
					break;
			}

			// Setting this flag lets Update start tracking the offer timer. UpdateOfferUI then
			// redraws the badges for the new tab's discount group.
			mIsUIInitialized = true;
			UpdateOfferUI();

			// During the academy tutorial only the chef list is locked from scrolling.
			if(SCTutorialManager.Instance().GetTutorialHandler().IsAcademyUITutorialActive())
			{
				mChefsListHandler.SetCanScroll(false);
			}
		}
		
		/// <summary>
		/// Fills slots from the manager, then recolours every slot. The first loop covers slots
		/// with an entity training, and the second decides visibility and tint. For example, with
		/// four slots and two offer slots, slot 0 stays white, slots 1 and 2 are white with the PIL
		/// plank and frame shown, and slot 3 gets kAcademyOfferSlotAddColor.
		/// </summary>
		public void UpdateSlots()
		{
			for(int i = 0; i < mAcademySlots.Length && i < SCAcademyManager.Instance().GetMaxAvailableTrainingSlots(); i++)
			{
				SCAcademySlotInfo slotInfo = SCAcademyManager.Instance().GetSlotInfoForIndex (i);
				if(slotInfo != null)
				{
					// Only slots with an upgrading entity are touched here. Empty slots keep
					// whatever ResetSlot or earlier calls left on them.
					if(slotInfo.GetUpgradingEntityId() > 0)
					{
						
						int entityID = slotInfo.GetUpgradingEntityId();
						mAcademySlots[i].allottedSlotEntityID = entityID;
						mAcademySlots[i].mSlotGO.SetActive(true);
						
						if(mAcademySlots[i].mRemTimeHolder.activeSelf == false)
						{
							mAcademySlots[i].mRemTimeHolder.SetActive(true);
						}
						
						if(mAcademySlots[i].mSlotTextHolder.activeSelf)
						{
							mAcademySlots[i].mSlotTextHolder.SetActive(false);
						}
						
						string academyActorNameInfo = SCGameEntityManager.Instance.GetAcademyActorNameInfo((uint)entityID);
						// The portrait path is built from the academy name info, so a name "x"
						// loads "assets/images/character/academy/x_pp.png".
						string chefProfilePicPath = "assets/images/character/academy/" + academyActorNameInfo + "_pp.png";
						UIUtilities.FillImage(mAcademySlots[i].mTraineeImg, chefProfilePicPath);
						
						if(mAcademySlots[i].mProfilePicAnimGO.activeSelf == false)
						{
							mAcademySlots[i].mProfilePicAnimGO.SetActive(true);
						}
					}
				}
			}

			// This is the number of slots granted through TelraRa. They take the slots directly
			// after slot 0.
			int offerSlots = SCAcademyManager.Instance().GetNoOfSlotsAvailableThroughTelraRa();
			int offerSlotCount = 0;

			for(int i = 0; i < mAcademySlots.Length; i++)
			{
				AcademyUISlot slot = mAcademySlots[i];
				slot.mSlotGO.SetActive((i < SCAcademyManager.Instance().GetMaxAvailableTrainingSlots()));
				UIUtilities.FillImage(slot.mSlotBgBtn.gameObject.GetComponent<Image>(), "assets/images/ui_graphics/academy_scene/academy_slot.png");

				// The PIL objects are hidden first so every pass starts from the same state. Only
				// the offer branch below shows them again.
				if(slot.mPILPlankGO != null && slot.mPILPlankGO.activeSelf)
				{
					slot.mPILPlankGO.SetActive(false);
				}

				if(slot.mPILFrameGO != null && slot.mPILFrameGO.activeSelf)
				{
					slot.mPILFrameGO.SetActive(false);
				}

				// Slot 0 is always drawn white, whatever the offer count.
				if(i < 1)
				{
					slot.mSlotBgBtn.GetComponent<Image>().color = Color.white;
					slot.mSlotPlankImg.color = Color.white;
				}
				else if(offerSlots > 0 && offerSlotCount < offerSlots)
				{
					slot.mSlotBgBtn.GetComponent<Image>().color = Color.white;
					slot.mSlotPlankImg.color = Color.white;

					if(slot.mPILPlankGO != null && !slot.mPILPlankGO.activeSelf)
					{
						slot.mPILPlankGO.SetActive(true);
					}
					
					if(slot.mPILFrameGO != null && !slot.mPILFrameGO.activeSelf)
					{
						slot.mPILFrameGO.SetActive(true);
					}

					offerSlotCount++;
				}
				else
				{
					slot.mSlotBgBtn.GetComponent<Image>().color = UIConstants.kAcademyOfferSlotAddColor;
					slot.mSlotPlankImg.color = UIConstants.kAcademyOfferSlotAddColor;
				}
			}
		}
		
		/// <summary>
		/// Redraws the badges first, then every row of the current tab.
		/// </summary>
		public void UpdateUI()
		{
			UpdateOfferUI();
			UpdateListUI();
		}
		
		/// <summary>
		/// Asks every existing row of the current tab to redraw itself. Rows are fetched at (0, i),
		/// matching the single column reported by ListItemOrder. With an unknown tab nothing
		/// happens.
		/// </summary>
		public void UpdateListUI()
		{
			ListHandler currentListHandler = null;
			List<SCGameEntity> currentEntityList = null;
			switch(mCurrentAcademyUITab)
			{
				case AcademyUITabNames.eAcademyUITabChef:
				{
					currentListHandler = mChefsListHandler;
					currentEntityList = mChefsList;
					break;
				}
				
				case AcademyUITabNames.eAcademyUITabWaiter:
				{
					currentListHandler = mWaitersListHandler;
					currentEntityList = mWaitersList;
					break;
				}

				case AcademyUITabNames.eAcademyUITabOther:
				{
					currentListHandler = mOthersListHandler;
					currentEntityList = mOthersList;
					break;
				}
			}

			if(currentListHandler != null && currentEntityList != null)
			{
				for (int i = 0; i < currentEntityList.Count; i++) 
				{
					AcademyListItem listItem = currentListHandler.GetObjectAtIndex(0, i).GetComponent<AcademyListItem>();

					if(listItem != null)
					{
						listItem.UpdateUI();
					}
				}
			}
		}

		/// <summary>
		/// The badges depend on the current tab, because the discount is looked up by the group
		/// name from GetGroupTypeForTab.
		/// </summary>
		public void UpdateOfferUI()
		{
			if(SCAcademyOfferManager.Instance.IsOfferActive())
			{
				mOfferBadgeGO.SetActive(true);

				string groupName = GetGroupTypeForTab(mCurrentAcademyUITab);
				SCDiscountInfo discountInfo = SCAcademyOfferManager.Instance.GetDiscountInfoForGroupType(groupName);

				// Each badge shows only for a positive percent. For example, a coin discount of 20
				// shows "20%", while a time discount of 0 hides the time badge.
				if(discountInfo != null)
				{
					if(discountInfo.GetCoinDiscountPercent() > 0)
					{
						mCoinOfferBadge.SetActive(true);
						mCoinOfferPercentTxt.SetText(discountInfo.GetCoinDiscountPercent() + "%");
					}
					else
					{
						mCoinOfferBadge.SetActive(false);
					}

					if(discountInfo.GetTimeDiscountPercent() > 0)
					{
						mTimeOfferBadge.SetActive(true);
						mTimeOfferPercentTxt.SetText(discountInfo.GetTimeDiscountPercent() + "%");
					}
					else
					{
						mTimeOfferBadge.SetActive(false);
					}
				}
				else
				{
					mCoinOfferBadge.SetActive(false);
					mTimeOfferBadge.SetActive(false);
				}

				if(SCAcademyOfferManager.Instance.IsFreeSlotOfferActive())
				{
					mExtraSlotOfferBadge.SetActive(true);
				}
				else
				{
					mExtraSlotOfferBadge.SetActive(false);
				}
			}
			else
			{
				mOfferBadgeGO.SetActive(false);
			}


			// Checked last so it overrides the offer state. Only the coin badge stays visible,
			// showing the challenge reward percent, even when no academy offer is active.
			if(SCRevChefChallengeEventManager.Instance().IsEnabledRewardAcademyTrainDiscount())
			{
				mExtraSlotOfferBadge.SetActive(false);
				mTimeOfferBadge.SetActive(false);
				mOfferBadgeGO.SetActive(true);
				mCoinOfferBadge.SetActive(true);
				
				mCoinOfferPercentTxt.SetText(SCRevChefChallengeEventManager.Instance().GetRewardPercent() + "%");
			}
		}

		/// <summary>
		/// Maps a tab to the group key used for discount lookups. Any other value, such as the
		/// unknown tab, gives an empty string.
		/// </summary>
		public string GetGroupTypeForTab(AcademyUITabNames inTabName)
		{
			string groupTypeName = string.Empty;

			if(inTabName == AcademyUITabNames.eAcademyUITabChef)
			{
				groupTypeName = "chef";
			}
			else if(inTabName == AcademyUITabNames.eAcademyUITabWaiter)
			{
				groupTypeName = "waiter";
			}
			else if(inTabName == AcademyUITabNames.eAcademyUITabOther)
			{
				groupTypeName = "other";
			}

			return groupTypeName;
		}


		/// <summary>
		/// Refreshes only while the waiter tab is showing, and redraws just the matching row
		/// instead of rebuilding the list.
		/// </summary>
		void OnWaiterRegisterCallBack(uint inWaiterID)
		{
			if(mCurrentAcademyUITab == AcademyUITabNames.eAcademyUITabWaiter)
			{
				UpdateListItemWithEnityID((int)inWaiterID);
			}
		}
		
		/// <summary>
		/// Finds the row by a linear search on entity ID and redraws only that row. An ID not in
		/// the current list does nothing.
		/// </summary>
		public void UpdateListItemWithEnityID(int inEntityID)
		{
			ListHandler currentListHandler = null;
			List<SCGameEntity> currentEntityList = null;

			switch(mCurrentAcademyUITab)
			{
				case AcademyUITabNames.eAcademyUITabChef:
				{
					currentListHandler = mChefsListHandler;
					currentEntityList = mChefsList;
					break;
				}
				
				case AcademyUITabNames.eAcademyUITabWaiter:
				{
					currentListHandler = mWaitersListHandler;
					currentEntityList = mWaitersList;
					break;
				}
				
				case AcademyUITabNames.eAcademyUITabOther:
				{
					currentListHandler = mOthersListHandler;
					currentEntityList = mOthersList;
					break;
				}
			}
			
			if(currentListHandler != null && currentEntityList != null)
			{
				int entityListIndex = -1;
				for (int i = 0; i < currentEntityList.Count; i++) 
				{
					if((int)currentEntityList[i].GetEntityID() == inEntityID)
					{
						entityListIndex = i;
						break;
					}
				}

				if(entityListIndex >= 0)
				{
					AcademyListItem listItem = currentListHandler.GetObjectAtIndex(0, entityListIndex).GetComponent<AcademyListItem>();
					
					if(listItem != null)
					{
						listItem.UpdateUI();
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the chef sort key: the entity's unlock level, shifted for entities whose first
		/// associated item is 1021. For example, unlock level 5 with constructed level 3 gives 5 +
		/// (3 - 1) = 7. A constructed level of 1 or lower gives 99, pushing that chef to the end. A
		/// null entity yields 1.
		/// </summary>
		public int GetUnlockLevelForChef(SCGameEntity inStaffEntity)
		{
			int unlockLevel = 1; 
			
			if(inStaffEntity != null)
			{
				unlockLevel = (int)inStaffEntity.GetUnlockLevel();
				
				if(inStaffEntity.GetAssociatedItems().Count > 0 && inStaffEntity.GetAssociatedItems()[0].mItemID == 1021)
				{
					int gardenRestaurantLevel = 0;
					gardenRestaurantLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
					
					if( gardenRestaurantLevel > 0)
					{
						unlockLevel = gardenRestaurantLevel + unlockLevel;
					}
					else
					{
						unlockLevel = 99;	
					}
				}
			}
			
			return unlockLevel;
		}

		/// <summary>
		/// Returns the waiter sort key by fixed entity ID. Unmatched IDs default to 1, the same key
		/// as 6003. Only 6026 reads config, using the unlock level of terrain plot 21.
		/// </summary>
		public int GetUnlockLevelForWaiter(SCGameEntity inStaffEntity)
		{
			int unlockLevel = 1; 

			if(inStaffEntity.GetEntityID() == 6020u)
			{
				unlockLevel = 4;
			}
			else if(inStaffEntity.GetEntityID() == 6015u)
			{
				unlockLevel = 2;
			}
			else if(inStaffEntity.GetEntityID() == 6025u)
			{
				unlockLevel = 3;
			}
			else if(inStaffEntity.GetEntityID() == 6026u)
			{
				unlockLevel = SCTerrainPlotConfigManager.Instance().GetUnlockLevelNumberForTerrainPlot(21);
			}
			else if(inStaffEntity.GetEntityID() == 6003u)
			{
				unlockLevel = 1;
			}

			return unlockLevel;
		}

		
		/// <summary>
		/// Removes the first entity with the given ID. A null list or a missing ID leaves the list
		/// unchanged.
		/// </summary>
		private void RemoveEnityFromEntityList(List<SCGameEntity> inEnityList, uint inEnityID)
		{
			if(inEnityList != null)
			{
				SCGameEntity foundEntity = null;
				for(int i = 0; i < inEnityList.Count; i++)
				{
					if(inEnityList[i].GetEntityID() == inEnityID)
					{
						foundEntity = inEnityList[i];
						break;
					}
				}
				
				if(foundEntity != null)
				{
					inEnityList.Remove(foundEntity);
				}	
			}
		}
		
		/// <summary>
		/// Runs every frame. It first redraws each available slot's countdown. Once a tab has been
		/// selected, it also tracks the offer state, refreshing the UI only when mOfferTimeGO's
		/// visibility changes, so the heavier refreshes happen once per transition rather than
		/// every frame.
		/// </summary>
		public void Update()
		{
			for(int i = 0; i < SCAcademyManager.Instance().GetMaxAvailableTrainingSlots(); i++)
			{
				AcademyUISlot slot = mAcademySlots[i];

				SCAcademySlotInfo slotInfo = SCAcademyManager.Instance().GetSlotInfoForIndex (i);
				
				if(slotInfo != null)
				{
					// The countdown shows only when the manager's upgrading ID matches the ID this
					// slot was given by UpdateSlots or AlotUISlot. Otherwise the slot label shows
					// instead.
					if(slotInfo.GetUpgradingEntityId() > 0 && slot.allottedSlotEntityID > 0 
					   && slotInfo.GetUpgradingEntityId() == slot.allottedSlotEntityID)
					{
						if(slot.mRemTimeHolder.activeSelf == false)
						{
							slot.mRemTimeHolder.SetActive(true);
						}
						
						if(slot.mSlotTextHolder.activeSelf)
						{
							slot.mSlotTextHolder.SetActive(false);
						}

						double upgradingStartTime = slotInfo.GetUpgradeStartTime();
						int upgradingDuration = slotInfo.GetUpgradeDuration();
						
						if(upgradingStartTime > 0.0)
						{
							double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
							double deltaTime = (currentTime - upgradingStartTime);
							// The remaining time is truncated to whole seconds. For example, start
							// 1000, duration 600 and now 1250 give 350. At zero or below, the text
							// keeps its last value.
							double remainingTime = (int)(upgradingDuration - deltaTime);

							if(remainingTime > 0f)
							{
								slot.mRemTimeTxt.SetText(SCUtilities.GetShortStringForTime( remainingTime, false ));
							}
						}
					}
					else
					{
						if(slot.mRemTimeHolder.activeSelf)
						{
							slot.mRemTimeHolder.SetActive(false);
						}
						
						if(slot.mSlotTextHolder.activeSelf == false)
						{
							slot.mSlotTextHolder.SetActive(true);
						}
					}
				}
				else
				{
					if(slot.mRemTimeHolder.activeSelf)
					{
						slot.mRemTimeHolder.SetActive(false);
					}
					
					if(slot.mSlotTextHolder.activeSelf == false)
					{
						slot.mSlotTextHolder.SetActive(true);
					}
				}
			}
			
			if(mIsUIInitialized)
			{
				// While the challenge discount is on, the offer timer is hidden and the badges are
				// refreshed once, on the frame it is hidden.
				if(SCRevChefChallengeEventManager.Instance().IsEnabledRewardAcademyTrainDiscount())
				{
					if(mOfferTimeGO.activeSelf)
					{
						mOfferTimeGO.SetActive(false);
						UpdateUI();
					}
				}
				else if(SCAcademyOfferManager.Instance.IsOfferActive())
				{
					if(mOfferTimeGO != null)
					{
						// On the first frame the offer is seen active, this shows the timer,
						// refreshes the badges and rows, then rebuilds offer slot info and redraws
						// the slots.
						if(mOfferTimeGO.activeSelf == false)
						{
							mOfferTimeGO.SetActive(true);
							UpdateUI();

							SCAcademyManager.Instance().UpdateOfferSlotInfoList();
							UpdateSlots();
						}

						double startTime = SCAcademyOfferManager.Instance.GetOfferStartTime();
						double duration = SCAcademyOfferManager.Instance.GetOfferDuration();
						double currentTime2 = SCGameTimeManager.Instance ().GetCurrentTime ();
						double deltaTime = (currentTime2 - startTime);
						// Uses the same whole-second truncation as the slot countdowns, measured
						// from the offer start time.
						double remainingTime = (int)(duration - deltaTime);

						if(remainingTime > 0.0)
						{
							mRemainingTimeTxt.SetText(SCUtilities.GetShortStringForTime(remainingTime, false ));
						}
					}
				}
				else
				{
					// When the offer ends, this hides the timer, rebuilds offer slot info and slot
					// colours, then refreshes the badges and rows, all once.
					if(mOfferTimeGO.activeSelf)
					{
						mOfferTimeGO.SetActive(false);
						SCAcademyManager.Instance().UpdateOfferSlotInfoList();
						UpdateSlots();
						UpdateUI();
					}
				}
			}
		}

		/// <summary>
		/// Marks a slot as training inEntityID and shows its countdown and portrait immediately,
		/// without waiting for UpdateSlots. Only a slot that is already visible and lies within
		/// both the manager's slot count and the array is changed.
		/// </summary>
		public void AlotUISlot(int inSlotIndex, int inEntityID)
		{	
			if(inSlotIndex < SCAcademyManager.Instance().GetMaxAvailableTrainingSlots() && mCloseBtn != null)
			{
				if(inSlotIndex < mAcademySlots.Length && mAcademySlots[inSlotIndex].mSlotGO.activeSelf)
				{
					mAcademySlots[inSlotIndex].allottedSlotEntityID = inEntityID;
					mAcademySlots[inSlotIndex].mSlotGO.SetActive(true);
					
					if(mAcademySlots[inSlotIndex].mRemTimeHolder.activeSelf == false)
					{
						mAcademySlots[inSlotIndex].mRemTimeHolder.SetActive(true);
					}
					
					if(mAcademySlots[inSlotIndex].mSlotTextHolder.activeSelf)
					{
						mAcademySlots[inSlotIndex].mSlotTextHolder.SetActive(false);
					}
					
					string academyActorNameInfo = SCGameEntityManager.Instance.GetAcademyActorNameInfo((uint)inEntityID);
					string chefProfilePicPath = "assets/images/character/academy/" + academyActorNameInfo + "_pp.png";
					UIUtilities.FillImage(mAcademySlots[inSlotIndex].mTraineeImg, chefProfilePicPath);
					
					if(mAcademySlots[inSlotIndex].mProfilePicAnimGO.activeSelf == false)
					{
						mAcademySlots[inSlotIndex].mProfilePicAnimGO.SetActive(true);
					}
				}
			}
		}
		
		/// <summary>
		/// Resets every available slot allotted to inEntityID. If several slots hold the same ID,
		/// all of them are reset.
		/// </summary>
		public void ResetUISlot(int inEntityID)
		{
			for(int i = 0; i < mAcademySlots.Length && i < SCAcademyManager.Instance().GetMaxAvailableTrainingSlots(); i++)
			{
				if(mAcademySlots[i].allottedSlotEntityID == inEntityID)
				{
					mAcademySlots[i].ResetSlot();
				}
			}
		}

		
		/// <summary>
		/// Builds one row from the prefab. The index is x + y, so (0, 4) yields the fifth entity,
		/// and an index past the list end returns null. The row records the tab it was built under
		/// and receives this scene as its delegate.
		/// </summary>
		GameObject GetListItemForIndex(List<SCGameEntity> inList, int x, int y)
		{
			GameObject item = null;
			int index = x + y;
			if(index < inList.Count)
			{
				item = Instantiate(mAcademyListItemPrefab);
				AcademyListItem academyItem = item.GetComponent<AcademyListItem>();
				academyItem.SetListItemIndex(index);
				academyItem.listItemTabName = mCurrentAcademyUITab;

				SCGameEntity listGameEntity = inList[index];

				academyItem.SetDelegate(this);
				academyItem.itemData = listGameEntity;
				academyItem.UpdateUI();
			}
			return item;
		}
		
		/// <summary>
		/// Returns the current tab's entity count, or 0 for an unknown tab. The list object passed
		/// in is not consulted.
		/// </summary>
		uint GetListElementCountForObject(GameObject inListObject)
		{
			uint listCount = 0;
			
			switch(mCurrentAcademyUITab)
			{	
				case AcademyUITabNames.eAcademyUITabChef :
				{
					listCount = (uint)mChefsList.Count;
					break;	
				}
				
				case AcademyUITabNames.eAcademyUITabWaiter :
				{
					listCount = (uint)mWaitersList.Count;
					break;
				}
				
				case AcademyUITabNames.eAcademyUITabOther :
				{
					listCount = (uint)mOthersList.Count;
					break;
				}
				default:
					break;
			}
			
			return listCount;
		}
		
		/// <summary>
		/// Reports a grid of one column with one row per entity in the current tab.
		/// </summary>
		public Vector2 ListItemOrder(GameObject inListObject)
		{
			Vector2 listItemOrder = Vector2.zero;
			uint listItemCount = GetListElementCountForObject(inListObject);
			listItemOrder = new Vector2(1, listItemCount);
			
			return listItemOrder;
		}
		
		/// <summary>
		/// Builds the row from whichever list belongs to the current tab. An unknown tab yields
		/// null.
		/// </summary>
		public GameObject ListItemAtIndex( GameObject list, int x, int y  )
		{
			GameObject item = null;
			
			switch(mCurrentAcademyUITab)
			{	
				case AcademyUITabNames.eAcademyUITabChef :
				{
					item = GetListItemForIndex(mChefsList, x, y);
					break;	
				}
				
				case AcademyUITabNames.eAcademyUITabWaiter :
				{
					item = GetListItemForIndex(mWaitersList, x, y);
					break;
				}
				
				case AcademyUITabNames.eAcademyUITabOther :
				{
					item = GetListItemForIndex(mOthersList, x, y);
					break;
				}
				default:
					break;
			}
			
			return item;
		}
		
		/// <summary>
		/// Interface member with an empty body, so selections reported here are ignored.
		/// </summary>
		public void SelectedObject( object sendingObj, object selectedObj )
		{

		}


		/// <summary>
		/// Shows the tutorial arrow for steps 353, 354 or 355; any other ID does nothing. Step 354
		/// also redraws the first chef row so it reflects that step. HideArrow undoes the rotations
		/// and animations set here.
		/// </summary>
		public void UpdateUIForTutorial(int inTutorialId)
		{
			switch(inTutorialId)
			{
				case 353:
				{
					mCellSelectTutArrow.SetActive(true);
					AnimationManager.Instance().LoadAnimationForElement(mCellSelectTutArrow, "ui/tutorial_arrow_anim");
					mCellSelectTutArrow.transform.localRotation = Quaternion.AngleAxis(-180.0f, Vector3.forward);
					break;
				}

				case 354:
				{
					mBtnClickTutArrow.SetActive(true);
					AnimationManager.Instance().LoadAnimationForElement(mBtnClickTutArrow, "ui/tutorial_arrow_anim");
					mBtnClickTutArrow.transform.localRotation = Quaternion.AngleAxis(-180.0f, Vector3.forward);
					
					AcademyListItem listItem = mChefsListHandler.GetObjectAtIndex(0, 0).GetComponent<AcademyListItem>();

					if(listItem != null)
					{
						listItem.UpdateUI();
					}
					break;
				}

				case 355:
				{
					mBtnClickTutArrow.SetActive(true);
					AnimationManager.Instance().LoadAnimationForElement(mBtnClickTutArrow, "ui/tutorial_arrow_anim");
					mBtnClickTutArrow.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.forward);
					break;
				}

				default:
					break;
			}
		}

		/// <summary>
		/// Hides both arrows and stops their animations. The button arrow's rotation goes back to 0
		/// so the next tutorial step starts from a known angle.
		/// </summary>
		public void HideArrow()
		{
			mCellSelectTutArrow.SetActive(false);
			mCellSelectTutArrow.RemoveAllAnimations();

			mBtnClickTutArrow.SetActive(false);
			mBtnClickTutArrow.transform.localRotation = Quaternion.AngleAxis(0.0f, Vector3.forward);
			mBtnClickTutArrow.RemoveAllAnimations();
		}

		/// <summary>
		/// Tapping a slot pans to its trainee only when the slot is visible and has an allotted
		/// entity. Indices at or past the array length are ignored.
		/// </summary>
		public void OnClickAcademySlot(int index)
		{
			if(index < mAcademySlots.Length)
			{
				if(mAcademySlots[index].allottedSlotEntityID > 0 && mAcademySlots[index].mSlotGO.activeSelf)
				{
					PanToListItemWithSlot(mAcademySlots[index]);
				}
			}
		}

		/// <summary>
		/// Maps a trainee's character group to its tab. Any unmatched group yields
		/// eAcademyUITabUnKnown.
		/// </summary>
		AcademyUITabNames GetTabNameForAcademyUpgradeChar(AcademyUpgradeChars inCharType)
		{
			AcademyUITabNames tabName = AcademyUITabNames.eAcademyUITabUnKnown;

			switch(inCharType)
			{	
				case AcademyUpgradeChars.eChefs :
				{
					tabName = AcademyUITabNames.eAcademyUITabChef;
					break;
				}
				
				case AcademyUpgradeChars.eWaiters :
				{
					tabName = AcademyUITabNames.eAcademyUITabWaiter;
					break;
				}
				
				case AcademyUpgradeChars.eOthers :
				{
					tabName = AcademyUITabNames.eAcademyUITabOther;
					break;
				}
			}

			return tabName;
		}

		/// <summary>
		/// Switches to the trainee's tab if needed, then scrolls that list to the trainee's row.
		/// Lists with three or fewer entries are never scrolled.
		/// </summary>
		void PanToListItemWithSlot(AcademyUISlot inSlot)
		{
			AcademyUpgradeChars charType = SCAcademyManager.Instance().AcademyUpgradeCharsTypeForId((uint)inSlot.allottedSlotEntityID);
			AcademyUITabNames newTabName = GetTabNameForAcademyUpgradeChar(charType);

			bool wasChanged = false;

			// SelectTab can be refused by the tutorial gate. In that case the current tab stays,
			// and the search below runs on its list, where the entity may not be found.
			if(newTabName != mCurrentAcademyUITab)
			{
				wasChanged = true;
				SelectTab(newTabName);
			}

			List<SCGameEntity> currentEntityList = null;
			ListHandler currentListHandler = null;
			switch(mCurrentAcademyUITab)
			{
				case AcademyUITabNames.eAcademyUITabChef:
				{
					currentEntityList = mChefsList;
					currentListHandler = mChefsListHandler;
					break;
				}
				
				case AcademyUITabNames.eAcademyUITabWaiter:
				{
					currentEntityList = mWaitersList;
					currentListHandler = mWaitersListHandler;
					break;
				}
				
				case AcademyUITabNames.eAcademyUITabOther:
				{
					currentEntityList = mOthersList;
					currentListHandler = mOthersListHandler;
					break;
				}
			}
			
			if(currentEntityList.Count > 3)
			{
				int selectedItemIndex = -1;
				
				for(int i = 0; i < currentEntityList.Count; i++)
				{
					if(currentEntityList[i].GetEntityID() == (uint)inSlot.allottedSlotEntityID)
					{
						selectedItemIndex = i;
						break;
					}
				}
				
				if(selectedItemIndex != -1)
				{
					if(wasChanged)
					{
						// After a tab change, the pan waits 0.3 s, giving the list reloaded by
						// SelectTab time before GetPanPercent is read.
						LeanTween.delayedCall(0.3f, delegate()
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
		/// Moves focus to inListItem; passing the row already in focus changes nothing. The
		/// previous row is flipped back after 0.4 s if it still shows upgrade info at that moment.
		/// Passing null just clears focus.
		/// </summary>
		public void SetListItemInFocus(AcademyListItem inListItem)
		{
			AcademyListItem lastListIteminFocus = null;

			if(mListIteminFocus != inListItem)
			{
				lastListIteminFocus = mListIteminFocus;
				mListIteminFocus = inListItem;
			}

			if(lastListIteminFocus != null)
			{
				LeanTween.delayedCall(0.4f, delegate()
				{
					if(lastListIteminFocus != null && lastListIteminFocus.IsShowingUpgradeInfo)
					{
						lastListIteminFocus.FlipAcademyListItem();
					}
				});
			}
		}
	}
}

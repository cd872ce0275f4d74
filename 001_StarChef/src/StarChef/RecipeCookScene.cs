/*
 * Runs the recipe dialog for one cooking station. Awake wires each button to HandleButtonAction
 * with a numeric tag and seeds per-slot defaults, and SetupScene registers a booster-offer
 * callback that OnDestroy removes again. LoadRecipeDetailsFor records the station id, builds the
 * cover-flow list and the cooked-before menu list from unlock levels, and computes outstanding
 * demand for the menu items. It then fills the four slots and calls LoadPreviousState, which picks
 * the starting slot and recipe and only then creates the cover flow. GetUnlockLevelFor,
 * CalculateRecipeCountForMenuItems and the save-state methods all look up the station through
 * mSelectedApplianceObjectID, so LoadRecipeDetailsFor must run first. SaveCurrentState and
 * LoadPreviousState share one key scheme in a dictionary held by the UI manager.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Linq;

namespace StarChef
{
	public partial class RecipeCookScene : DialogScene, CCoverFlowDelegate, ListDelegate, SelectableViewDelegate, ItemInfoToolTipDelegate
	{
		#region Members

		// Private Members

		int						kMinimumCountOfUnitToCook;
		int						mNumberOfSlots;
		/// <summary>
		/// Object id of the station being shown. It is the lookup key for the station object and
		/// part of every save-state key, so each station's saved choices are stored separately.
		/// </summary>
		int						mSelectedApplianceObjectID;
		/// <summary>
		/// Slot index, where -1 means no slot is selected. Awake and LoadRecipeDetailsFor start it
		/// at -1, and LoadPreviousState sets it to -1 again before each call to
		/// UpdateUIForSlotSelection.
		/// </summary>
		int						mSelectedSlotIndex;
		/// <summary>
		/// Recipe entity ids shown in the cover flow, in sorted order: every unlocked eligible
		/// recipe, plus at most two locked ones.
		/// </summary>
		List<int>				mRecipeCoverFlowItems = new List<int>();
		/// <summary>
		/// Per-slot map from slot index 0–3 to the index of the recipe picked for that slot. All
		/// four keys are created in Awake because later code reads them with the indexer, which
		/// throws on a missing key.
		/// </summary>
		System.Collections.Generic.Dictionary<int, int>		mSelectedRecipeIndex;
		/// <summary>
		/// Per-slot number of units to cook, keyed 0–3 and starting at kMinimumCountOfUnitToCook.
		/// </summary>
		System.Collections.Generic.Dictionary<int, int>		mRecipeCookCount;
		CSize					mRecipeElementSize;
		bool					mHaveEnoughIngredients;
		bool					mIsFreeButtonAnimating;
		/// <summary>
		/// Ids of recipes that are in the cover flow, unlocked and cooked at least once.
		/// LoadRecipeDetailsFor appends to it, and CalculateRecipeCountForMenuItems reads it.
		/// </summary>
		List<uint>				mRecipeMenuItems;
		/// <summary>
		/// Remaining units still wanted per menu recipe after subtracting what is cooking and what
		/// has been cooked. Only counts above zero are stored.
		/// </summary>
		Dictionary<uint, int>		mRecipeMenuItemReqCounts;

		int 							mPreviousItemIndex;

		int						mCartSelectedIndex;

		// Public Members
		public RecipeIngrediantTags[]	m_RecipeIngrediantTags = new RecipeIngrediantTags[4];
		public GameObject				m_CoverFlowElementItemRef;
		public RecipeCookSlotTags[]		m_RecipeCookSlotTags = new RecipeCookSlotTags[4];
		public RecipeCookSceneTags				m_RecipeCookSceneTags = new RecipeCookSceneTags();
		public RecipeCookTags					m_RecipeCookTags = new RecipeCookTags();
		public RecipeCookDetailsTags				m_RecipeCookDetailsTags = new RecipeCookDetailsTags();
		public GameObject				m_RecipeMenuCartItemPrefab;

		public GameObject				mTutorialMaskTop;
		public GameObject				mTutorialMaskBottom;

		bool							mHasTappedOnce = false;

		GameObject 						mNeedMoreRecipeMark = null;

		string 					lApplSlotUnitCnt = "rec_scene_slot_unit_count";
		string 					lApplSlotUnitTime = "rec_scene_slot_cook_time";
		#endregion

		#region Core
		public override void Awake()
		{
			base.Awake();
			
			// Set to 1 here. LoadRecipeDetailsFor uses it to reset slot 0's count, and the lines
			// below use it as every slot's starting count.
			kMinimumCountOfUnitToCook = 1;
			mSelectedSlotIndex = -1;
			mRecipeElementSize = CGeometry.CSizeMake(0.0f, 0.0f);
			
			mSelectedRecipeIndex = new System.Collections.Generic.Dictionary<int, int>();
			mRecipeCookCount = new System.Collections.Generic.Dictionary<int, int>();
			
			// Keys 0–3 match the four entries of m_RecipeCookSlotTags. SaveCurrentState and
			// LoadPreviousState index these keys directly.
			mSelectedRecipeIndex.Add(0, 0);
			mSelectedRecipeIndex.Add(1, 0);
			mSelectedRecipeIndex.Add(2, 0);
			mSelectedRecipeIndex.Add(3, 0);
			
			mRecipeCookCount.Add(0, kMinimumCountOfUnitToCook);
			mRecipeCookCount.Add(1, kMinimumCountOfUnitToCook);
			mRecipeCookCount.Add(2, kMinimumCountOfUnitToCook);
			mRecipeCookCount.Add(3, kMinimumCountOfUnitToCook);
			
			mHaveEnoughIngredients = false;
			mIsFreeButtonAnimating = false;
			mNeedMoreRecipeMark = null;

			// Allow the dialog to close when the user taps outside the dialog frame.
			CanCloseDialogForOutsideTap = true;

			mHasTappedOnce = false;
			
			mRecipeMenuItems = new List<uint>();
			mRecipeMenuItemReqCounts = new Dictionary<uint, int>();

			// For each button, existing listeners are removed before adding one, so a handler
			// never gets attached twice. The number passed to HandleButtonAction selects the
			// action; the speed-up and unlock buttons both send 5401.
			if (m_RecipeCookSceneTags.m_CloseButton != null && m_RecipeCookSceneTags.m_CloseButton.GetComponent<Button>() != null)
			{
				Button close_btn = m_RecipeCookSceneTags.m_CloseButton.GetComponent<Button>();
				close_btn.onClick.RemoveAllListeners();
				close_btn.onClick.AddListener(() => HandleButtonAction(5140));
			}
			if (m_RecipeCookSceneTags.m_HelpRequestAlertBtn != null && m_RecipeCookSceneTags.m_HelpRequestAlertBtn.GetComponent<Button>() != null)
			{
				Button alert_btn = m_RecipeCookSceneTags.m_HelpRequestAlertBtn.GetComponent<Button>();
				alert_btn.onClick.RemoveAllListeners();
				alert_btn.onClick.AddListener(() => HandleButtonAction(10492));
			}
			if (m_RecipeCookSceneTags.m_HelpRequestBtn != null && m_RecipeCookSceneTags.m_HelpRequestBtn.GetComponent<Button>() != null)
			{
				Button help_btn = m_RecipeCookSceneTags.m_HelpRequestBtn.GetComponent<Button>();
				help_btn.onClick.RemoveAllListeners();
				help_btn.onClick.AddListener(() => HandleButtonAction(10521));
			}
			if (m_RecipeCookDetailsTags.m_CookButton != null && m_RecipeCookDetailsTags.m_CookButton.GetComponent<Button>() != null)
			{
				Button cook_btn = m_RecipeCookDetailsTags.m_CookButton.GetComponent<Button>();
				cook_btn.onClick.RemoveAllListeners();
				cook_btn.onClick.AddListener(() => HandleButtonAction(5151));
			}
			if (m_RecipeCookTags.m_SpeedupButton != null && m_RecipeCookTags.m_SpeedupButton.GetComponent<Button>() != null)
			{
				Button speedup_btn = m_RecipeCookTags.m_SpeedupButton.GetComponent<Button>();
				speedup_btn.onClick.RemoveAllListeners();
				speedup_btn.onClick.AddListener(() => HandleButtonAction(5401));
			}
			if (m_RecipeCookTags.m_CollectButton != null && m_RecipeCookTags.m_CollectButton.GetComponent<Button>() != null)
			{
				Button collect_btn = m_RecipeCookTags.m_CollectButton.GetComponent<Button>();
				collect_btn.onClick.RemoveAllListeners();
				collect_btn.onClick.AddListener(() => HandleButtonAction(5498));
			}
			if (m_RecipeCookTags.m_MenuCartItemList != null && m_RecipeCookTags.m_MenuCartItemList.GetComponent<Button>() != null)
			{
				Button cart_menu_btn = m_RecipeCookTags.m_MenuCartItemList.GetComponent<Button>();
				cart_menu_btn.onClick.RemoveAllListeners();
				cart_menu_btn.onClick.AddListener(() => HandleButtonAction(4601));
			}
			if (m_RecipeCookTags.m_UnlockButton != null && m_RecipeCookTags.m_UnlockButton.GetComponent<Button>() != null)
			{
				Button unlock_btn = m_RecipeCookTags.m_UnlockButton.GetComponent<Button>();
				unlock_btn.onClick.RemoveAllListeners();
				unlock_btn.onClick.AddListener(() => HandleButtonAction(5401));
			}
			
			// Slot buttons get tags 5141 to 5144. The tag is copied into a variable declared
			// inside the loop body, so each lambda captures its own value. Capturing the shared
			// loop variable i would make all four send 5145, its value after the loop ends.
			for (int i = 0; i < 4; i ++)
			{
				if (m_RecipeCookSlotTags[i].m_SlotButton != null && m_RecipeCookSlotTags[i].m_SlotButton.GetComponent<Button>() != null)
				{
					Button slot_btn = m_RecipeCookSlotTags[i].m_SlotButton.GetComponent<Button>();
					slot_btn.onClick.RemoveAllListeners();

					int tag = 5141 + i;
					slot_btn.onClick.AddListener(() => HandleButtonAction(tag));
				}
			}

			// Hides some main UI buttons while the dialog is open, and on non-iPad devices the top
			// menu too. OnDestroy restores both with matching calls.
			if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true, false);

				if(!SCUtilities.IsDeviceIPad())
				{ 
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
				}
			}

			mTutorialMaskTop.SetActive( false );
			mTutorialMaskBottom.SetActive( false );

			// Lets the item info panel call back into this scene; OnDestroy sets the delegate back
			// to null.
			m_RecipeCookSceneTags.m_ItemInfoPanel.mDelegate = this;
		}
		/// <summary>
		/// Undoes Awake and SetupScene. It shows the UI again and unregisters the booster-offer
		/// target. It clears the cover-flow and info-panel delegates so they stop calling this
		/// object, and cancels running tweens on the speed-up holder and on this object.
		/// </summary>
		public override void OnDestroy()
		{
			if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, false);

				if(!SCUtilities.IsDeviceIPad())
				{ 
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
				}
			}

			SCOfferManager.Instance.RemoveBoosterPackOfferDidEndTarget(this);

			m_RecipeCookTags.m_RecipeListCoverFlow.SetDelegate(null);
			m_RecipeCookSceneTags.m_ItemInfoPanel.mDelegate = null;

			LeanTween.cancel(m_RecipeCookTags.m_SpeedupButtonHolder.gameObject);
			LeanTween.cancel(gameObject);

			base.OnDestroy();
		}

		#endregion Core
		
		public override void SetupScene()
		{
			base.SetupScene ();

			// On iPhone X the dialog moves up 7 local units and mBackBGGO moves down 7.
			if( SCUtilities.IsDeviceIPhoneX() )
			{
				Vector3 scPos = gameObject.transform.localPosition;
				scPos.y += 7;
				gameObject.transform.localPosition = scPos;

				scPos = mBackBGGO.transform.localPosition;
				scPos.y -= 7;
				mBackBGGO.transform.localPosition = scPos;
			}

			// Set Localizations
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookSceneTags.m_AlertText, "rec_scn_alt", false, false, false);
			// The alert text gets its localized string but starts hidden, and the ask-help and
			// dish-ready labels below are set up the same way.
			m_RecipeCookSceneTags.m_AlertText.gameObject.SetActive ( false );

			if ( null != m_RecipeCookTags.m_AskHelpSpeedupText )
			{
				m_RecipeCookTags.m_AskHelpSpeedupText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("ASK_HELP_SPEED_UP",string.Empty) );
				m_RecipeCookTags.m_AskHelpSpeedupText.gameObject.SetActive(false);
			}

			if ( null != m_RecipeCookTags.m_DishReadyText )
			{
				m_RecipeCookTags.m_DishReadyText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("DISH_READY",string.Empty) );
				m_RecipeCookTags.m_DishReadyText.gameObject.SetActive(false);
			}

			// Registered here and removed in OnDestroy.
			SCOfferManager.Instance.SetBoosterPackOfferDidEndTarget(this, BoosterPackOfferDidEnd);
		}

		/// <summary>
		/// Returns the player level at which a recipe becomes available at the current station, or
		/// -1 when it should not be offered. The result starts from the recipe's own unlock level.
		/// On a station whose utility subtype is 5, it adds levelTier, which is the garden
		/// restaurant's constructed level minus 1; for example, unlock level 10 with constructed
		/// level 3 gives 10 + 2 = 12.
		/// </summary>
		public int GetUnlockLevelFor(SCGameEntity inRecipeEntity)
		{
			int local_level = 0;	

			int unlock_level = 0;	
			
			SCCookingStationObject cooking_station = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
			SCUtilityItem utility_item = (SCUtilityItem)cooking_station.GetGameEntityRef();
			
			int levelTier = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
			if(utility_item.GetEntitySubType() == 5) // subrecipe station
				local_level = levelTier;
			
			unlock_level = (int)(inRecipeEntity.GetUnlockLevel() + local_level);

			// check if recipe is hidden
			bool hidden =  inRecipeEntity.GetHarvestState() == (int)SCHarvestState.eSCHarvestStateChristmas;
			uint entityId = inRecipeEntity.GetEntityID();

			// Entity 1021's associated items are the stations searched below for this recipe.
			SCGameEntity mainStationEntity = SCGameEntityManager.Instance.GetGameEntity((uint)1021);
			List<SCAssociatedItemInfo> mainStationAssociatedItems = mainStationEntity.GetAssociatedItems();

			//If sub recipe station from main kitchen, check for T2s unlocked
			if( utility_item.GetEntitySubType() != 5 && mainStationEntity != null && inRecipeEntity.GetEntitySubType() == 5)
			{
				bool foundInAssociatedList = false;
				bool t2 = inRecipeEntity.GetHarvestState() == (int)SCHarvestState.eSCHarvestStateSapling;
				if(t2)
				{
					if(levelTier <= 0)
						unlock_level = -1;
					else
					{
						foreach (SCAssociatedItemInfo info in mainStationAssociatedItems)
						{
							SCGameEntity subStationEntity = SCGameEntityManager.Instance.GetGameEntity((uint)info.mItemID);
							List<SCAssociatedItemInfo> associatedItems = subStationEntity.GetAssociatedItems();
							foreach (SCAssociatedItemInfo info2 in associatedItems)
							{
								if(info2.mItemID == entityId)
								{
									unlock_level += levelTier;
									foundInAssociatedList = true;
									break;
								}
							}
							if(foundInAssociatedList)
								break;
						}
					}
				}
			}

			//If recipe is a T3 check for an order or catering order for that recipe
			if(hidden && !SCGameVariablesConfigManager.Instance().IsChristmasRecipeEnabled())
			{
				int orderCount = SCOrderManager.Instance.AlreadyOrderedCount (entityId, true);
				int cateringOrderCount = SCCateringOrderManager.Instance.GetCountOfRecipeOrderedWithEntityId ((int)entityId);
				if (orderCount == 0 && cateringOrderCount == 0)
					unlock_level = -1;
			}

			return unlock_level;
			
		}
		
		/// <summary>
		/// Entry point that loads a station into the dialog. Later steps depend on earlier ones:
		/// the list fields are built first, then the cover flow is sized from the item count, the
		/// slots and bottom menu are filled, and finally the previous selection is restored.
		/// </summary>
		public void LoadRecipeDetailsFor(int inApplianceObjectID)
		{
			mSelectedApplianceObjectID = inApplianceObjectID;
			mSelectedSlotIndex = -1;
			
			// Only slot 0's count is reset here. The other slots keep their values until
			// LoadPreviousState overwrites them from saved keys.
			mRecipeCookCount[0] = kMinimumCountOfUnitToCook;
			
			SCCookingStationObject cooking_station = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
			if (cooking_station != null)
			{
				SCUtilityItem utility_item = (SCUtilityItem)cooking_station.GetGameEntityRef();
				if (utility_item != null)
				{
					mRecipeCoverFlowItems.Clear ();

					List<SCAssociatedItemInfo> associated_recipes = utility_item.GetAssociatedItems();
					List<SCAssociatedItemInfo> eligibleItems = new List<SCAssociatedItemInfo> ();

					for(int i = 0; i < associated_recipes.Count; i++)
					{
						SCGameEntity recipe_entity = SCGameEntityManager.Instance.GetGameEntity((uint)associated_recipes[i].mItemID);
						
						SCAssociatedItemInfo entity = new SCAssociatedItemInfo();
						entity.mItemID = associated_recipes[i].mItemID;
						// mCount is reused to hold the computed unlock level, which the sort and
						// the loop below read.
						entity.mCount = GetUnlockLevelFor(recipe_entity);

						// If recipe is not locked/hidden, add it to the ordered list
						if( entity.mCount > 0 )
						{
							eligibleItems.Add(entity);
						}
					}

					if( eligibleItems.Count > 0 )
					{
						// The order from SCRecipeCookSceneSort decides which locked recipes
						// appear, because the loop below stops at the third locked entry it meets.
						eligibleItems.Sort (SCRecipeCookSceneSort);
					}

					// Make sure at least one locked recipe is always available
					uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					// Adds every unlocked recipe and up to two locked ones, then stops at the next
					// locked one. For example, with current level 5 and sorted unlock levels 1, 3,
					// 6, 7, 9: 1 and 3 are added as unlocked, 6 and 7 as locked, and 9 ends the
					// loop.
					int numLockedRecipes = 2;
					int numLockedAdded = 0;
					for(int i = 0; i < eligibleItems.Count; ++i)
					{
						int unlock_level = eligibleItems[i].mCount;
						
						bool unlocked = (unlock_level <= currentLevel);
						if( unlocked )
						{ 
							mRecipeCoverFlowItems.Add(eligibleItems[i].mItemID);
						}
						else if( numLockedAdded < numLockedRecipes)
						{
							mRecipeCoverFlowItems.Add(eligibleItems[i].mItemID);
							numLockedAdded ++;
						}
						else
							break;
					}

					eligibleItems.Clear ();
				}
			}

			// Get the cook-once items
			uint level_number = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			List<int> mainRecipeIds = SCGameStateManager.Instance.GetCookedOnceRecipes ();
			List<int> subRecipeIds = SCGameStateManager.Instance.GetCookedOnceSubRecipes ();

			List<int> cookedAtLeastOnceRecipes = new List<int> ();
			cookedAtLeastOnceRecipes.AddRange (mainRecipeIds);
			cookedAtLeastOnceRecipes.AddRange (subRecipeIds);

			// Fill the menu item list
			foreach (int menuItemId in mRecipeCoverFlowItems)
			{
				if(cookedAtLeastOnceRecipes.Contains(menuItemId))
				{
					SCGameEntity recipe_entity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)menuItemId);
					
					int unlock_level = GetUnlockLevelFor(recipe_entity); 
					bool unlocked = (unlock_level <= level_number);
					if (unlocked)
					{ 
						mRecipeMenuItems.Add((uint)menuItemId);
					}
				}
			}
			
			// Needs mRecipeMenuItems filled first, since it computes counts only for those ids.
			CalculateRecipeCountForMenuItems();

			m_RecipeCookTags.m_RecipeListCoverFlow.Initialize();
			m_RecipeCookTags.m_RecipeListCoverFlow.SetDelegate(this);
			
			CRect _rf = m_RecipeCookTags.m_RecipeListCoverFlow.GetFrame();
			// Both branches set numberOfElements from mRecipeCoverFlowItems and differ only in
			// element size, gap, scale and vertical offset; the iPad branch takes its height from
			// the cover-flow frame.
			if(SCUtilities.IsDeviceIPad())
			{
				mRecipeElementSize = CGeometry.CSizeMake(250.0f, _rf.size.height);
				
				CoverFlowInfo lCooverFlowInfo;
				lCooverFlowInfo.numberOfElements = mRecipeCoverFlowItems.Count;
				lCooverFlowInfo.gapBetweenElement = 205;
				lCooverFlowInfo.visibleCountOfElementInOneEnd = 1;
				lCooverFlowInfo.elementSize = mRecipeElementSize;
				lCooverFlowInfo.elementScaleValue = 1.9f;
				lCooverFlowInfo.elementYDisplacementValue = -45.0f;
				
				m_RecipeCookTags.m_RecipeListCoverFlow.InitializeCoverFlowElement(lCooverFlowInfo);
				
			}
			else
			{
				
				mRecipeElementSize = CGeometry.CSizeMake(150.0f, 98.0f);
				
				CoverFlowInfo lCooverFlowInfo;
				lCooverFlowInfo.numberOfElements = mRecipeCoverFlowItems.Count;
				lCooverFlowInfo.gapBetweenElement = 115;
				lCooverFlowInfo.visibleCountOfElementInOneEnd = 1;
				lCooverFlowInfo.elementSize = mRecipeElementSize;
				lCooverFlowInfo.elementScaleValue = 1.6f;
				lCooverFlowInfo.elementYDisplacementValue = -30.0f;
				
				m_RecipeCookTags.m_RecipeListCoverFlow.InitializeCoverFlowElement(lCooverFlowInfo);
			}

			// Makes the cover flow's Image fully transparent.
			m_RecipeCookTags.m_RecipeListCoverFlow.GetComponent<Image>().color = Color.clear;
			
			// Applies the header's text style first; when the station entity exists, the text is
			// then replaced with the station's localized name.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookSceneTags.m_HeaderText, "store_header_text", false, true, false);
			
			if (m_RecipeCookSceneTags.m_HeaderText != null && cooking_station != null)
			{
				SCUtilityItem header_title_utility_item_entity = (SCUtilityItem)cooking_station.GetGameEntityRef();
				if (header_title_utility_item_entity != null)
				{
					m_RecipeCookSceneTags.m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(header_title_utility_item_entity.GetEntityName(),""));
				}
			}

			// Fills the four slots before LoadPreviousState selects one of them.
			FillApplianceSlotInfo(0);
			FillApplianceSlotInfo(1);
			FillApplianceSlotInfo(2);
			FillApplianceSlotInfo(3);

			FillRecipeCookSceneBottomMenu();
			
			// Load previous state
			LoadPreviousState();
		}

		/// <summary>
		/// Works out how many more units of each menu recipe are wanted. Demand from the community
		/// event, orders, catering, pool party, garden processing and both chef challenges is added
		/// up. Units queued in this station's slots are subtracted, and then units already cooked.
		/// For example, 5 ordered plus 2 catering minus 3 cooking gives 4, and 1 already cooked
		/// leaves 3 stored.
		/// </summary>
		void CalculateRecipeCountForMenuItems()
		{
			KeyValuePair<uint, int> communityEvent = SCCommunityEventManager.Instance().GetCommunityEventRecipeID();

			Dictionary<uint, int> orderedRecipeList = SCOrderManager.Instance.GetRecipeListForAllOrderes();
			Dictionary<uint, int> cateringOrderedRecipeList = SCCateringOrderManager.Instance.GetRecipeListForOrderes();
			Dictionary<uint, int> orderedPoolPartyRecipeList = SCPoolPartyManager.Instance.GetPoolPartyRecipeList();
			Dictionary<uint, int> orderedChefChallengeRecipeList = SCDailyCalendarEventManager.Instance.GetChefChallengeRecipeList();
			Dictionary<uint, int> orderedRevChefChallengeRecipeList = SCRevChefChallengeEventManager.Instance().GetRevChefChallengeRecipeList();
			Dictionary<uint, int> currentCookingItems = new Dictionary<uint, int>();
			Dictionary<uint, int> orderedGardenRecipeList = new Dictionary<uint, int>();

			SCCookingStationObject cookingStation = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
			// Sums, per recipe, the units queued in this station's slots that have both a recipe
			// and a count above zero.
			List<SCSlotCookInfo> slotInfos = cookingStation.GetSlotCookInfos();
			for(int i = 0; i < slotInfos.Count; ++i)
			{
				if(slotInfos[i].mSelectedRecipeID > 0 && slotInfos[i].mSelectedCountToCook > 0)
				{
					if(currentCookingItems.ContainsKey(slotInfos[i].mSelectedRecipeID))
						currentCookingItems[slotInfos[i].mSelectedRecipeID] += (int)slotInfos[i].mSelectedCountToCook;
					else
						currentCookingItems.Add(slotInfos[i].mSelectedRecipeID, (int)slotInfos[i].mSelectedCountToCook);
				}
			}

			// Only the first object of entity 11003 is checked. Its slot process infos are matched
			// by position with its entity's slot infos, and only left-entry slots with a
			// next-ingredient id and a count add garden demand.
			List<SCGameObject> specialObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(11003);
			if(specialObjects.Count > 0)
			{
				SCSpecialObject potatoProcessor = (SCSpecialObject)specialObjects[0];
				if(potatoProcessor != null)
				{
					SCUtilityItem utilityItem = (SCUtilityItem)potatoProcessor.GetGameEntityRef();

					List<SCSlotProcessInfo> slotProcessInfos = potatoProcessor.GetSlotProcessInfos();
					for(int i = 0; i < slotProcessInfos.Count; ++i)
					{
						SCSlotProcessInfo slotProcessInfo = slotProcessInfos[i];

						List<SCSlotInfo> slotInfosa = utilityItem.GetSlotInfos();

						SCSlotInfo slotInfo = slotInfosa[i];
						
						if(slotInfo.mEntryRegion == (int)SCSlotEntryRegionMask.kSCSlotEntryLeft && slotProcessInfo.mSelectedNextIngreID > 0 && slotProcessInfo.mSelectedCountToProcess > 0)
						{
							if(orderedGardenRecipeList.ContainsKey(slotProcessInfo.mSelectedNextIngreID))
								orderedGardenRecipeList[slotProcessInfo.mSelectedNextIngreID] += (int)slotProcessInfo.mSelectedCountToProcess;
							else
								orderedGardenRecipeList.Add(slotProcessInfo.mSelectedNextIngreID, (int)slotProcessInfo.mSelectedCountToProcess);
						}
					}
				}
			}

			mRecipeMenuItemReqCounts.Clear();
			for (int menuItemIndex = 0; menuItemIndex < mRecipeMenuItems.Count; ++menuItemIndex)
			{
				uint menuItemId = mRecipeMenuItems[menuItemIndex];
				int reqCount = 0;
				// The community-event amount is assigned, not added, but since it is the first
				// source the result is the same.
				if(communityEvent.Key == menuItemId)
					reqCount = communityEvent.Value;

				if(orderedRecipeList.ContainsKey(menuItemId))
				{
					reqCount += orderedRecipeList[menuItemId];
				}
				if(cateringOrderedRecipeList.ContainsKey(menuItemId))
				{
					reqCount += cateringOrderedRecipeList[menuItemId];
				}
				if(orderedPoolPartyRecipeList.ContainsKey(menuItemId))
				{
					reqCount += orderedPoolPartyRecipeList[menuItemId];
				}
				if(orderedGardenRecipeList.ContainsKey(menuItemId))
				{
					reqCount += orderedGardenRecipeList[menuItemId];
				}
				if(orderedChefChallengeRecipeList.ContainsKey(menuItemId))
				{
					reqCount += orderedChefChallengeRecipeList[menuItemId];
				}
				if(orderedRevChefChallengeRecipeList.ContainsKey(menuItemId))
				{
					reqCount += orderedRevChefChallengeRecipeList[menuItemId];
				}
				if(currentCookingItems.ContainsKey(menuItemId))
				{
					reqCount -= currentCookingItems[menuItemId];
				}

				// Cooked units are subtracted only when demand is positive, and the id is stored
				// only if something is still left.
				if(reqCount > 0)
				{
					uint cookedCount = SCGameStateManager.Instance.GetCookedRecipes().ContainsKey(menuItemId)?SCGameStateManager.Instance.GetCookedRecipes()[menuItemId]:0;
					int cookCount = reqCount - (int)cookedCount;

					if(cookCount > 0)
						mRecipeMenuItemReqCounts.Add(menuItemId, cookCount);
				}
			}
		}

		/// <summary>
		/// Writes the selected slot and every slot's recipe index and cook count into the dialog's
		/// saved-state dictionary, creating and registering the dictionary if it is missing. Keys
		/// join the name returned by GetMemberName with the appliance id, and for per-slot values
		/// also the slot index; with appliance 42, slot 3 uses the pattern "&lt;name&gt;_42_3".
		/// LoadPreviousState rebuilds the same keys to read them back.
		/// </summary>
		public void SaveCurrentState()
		{
			Dictionary<string, object> saveState = SCUserInterfaceManager.Instance().GetSaveState(typeof(RecipeCookScene).Name);
			if (saveState == null)
			{
				saveState = new Dictionary<string, object>();
				SCUserInterfaceManager.Instance().SaveState(typeof(RecipeCookScene).Name, saveState);
			}

			AddToDictionary(saveState, CUtilities.CStringWithFormat("%s_%d", CUtilities.GetMemberName(() => mSelectedSlotIndex), mSelectedApplianceObjectID), mSelectedSlotIndex);
			
			for(int i = 0; i < 4; ++i)
			{
				AddToDictionary(saveState, CUtilities.CStringWithFormat("%s_%d_%d", CUtilities.GetMemberName(() => mSelectedRecipeIndex), mSelectedApplianceObjectID, i), mSelectedRecipeIndex[i]);
			}
			
			for(int i = 0; i < 4; ++i)
			{
				AddToDictionary(saveState, CUtilities.CStringWithFormat("%s_%d_%d", CUtilities.GetMemberName(() => mRecipeCookCount), mSelectedApplianceObjectID, i), mRecipeCookCount[i]);
			}
		}
		
		/// <summary>
		/// Inserts the key or overwrites an existing value, so saving twice never throws on a
		/// duplicate key.
		/// </summary>
		void AddToDictionary(Dictionary<string, object> dictionary, string key, object value)
		{
			if(dictionary.ContainsKey(key))
				dictionary[key] = value;
			else
				dictionary.Add(key, value);
		}
		
		/// <summary>
		/// Picks the starting slot and recipe and then builds the cover flow. If the tutorial
		/// handler's callback returns true, normal restoring runs. Otherwise slot 0 opens with a
		/// tutorial-specific recipe index.
		/// </summary>
		void LoadPreviousState()
		{			
			if (SCTutorialManager.Instance().GetTutorialHandler().RecipeSceneLoadPreviousStateCallback())
			{
				SCHelpRequest handledHelpRequest = null;
				int helpSlotIndex = 0;
				// Finds the first slot, in order 0 to 3, that has a help request for this station;
				// later slots are not checked.
				for(int slotNum = 0; slotNum < 4; ++slotNum)
				{
					handledHelpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor((uint)mSelectedApplianceObjectID, slotNum, 0);
					if(handledHelpRequest != null)
					{
						helpSlotIndex = slotNum;
						break;
					}
				}
				
				// If there is a pending help request that has been handled.. Show the dish ready state
				if(handledHelpRequest != null && handledHelpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed)
				{
					mSelectedSlotIndex = -1;
					UpdateUIForSlotSelection(helpSlotIndex, 0, false);
					
					SCCookingStationObject cookingStation = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
					cookingStation.SpeedupCookForSlot(helpSlotIndex);
					cookingStation.Update(0.01f);

					UpdateScene();
					
					SCHelpRequestManager.Instance.ClearAnyHelpRequestFor((uint)mSelectedApplianceObjectID, helpSlotIndex, 0);
				}
				else
				{
					Dictionary<string, object> saveState = SCUserInterfaceManager.Instance().GetSaveState(typeof(RecipeCookScene).Name);
					if (saveState != null)
					{
						string key = CUtilities.CStringWithFormat("%s_%d", CUtilities.GetMemberName(() => mSelectedSlotIndex), mSelectedApplianceObjectID);
						
						int slotIndex = 0;
						if(saveState.ContainsKey(key))
							slotIndex = Convert.ToInt32(saveState[key]);
						
						// A saved -1 (no slot selected) becomes slot 0.
						slotIndex = slotIndex < 0 ? 0 : slotIndex;
						
						// Recipe indexes are reset to 0 before reading so a missing key cannot
						// leave a stale value. Cook counts have no such reset, so a missing key
						// keeps the current count.
						for(int i = 0; i < 4; ++i)
						{
							mSelectedRecipeIndex[i] = 0;
							key = CUtilities.CStringWithFormat("%s_%d_%d", CUtilities.GetMemberName(() => mSelectedRecipeIndex), mSelectedApplianceObjectID, i); 
							
							if(saveState.ContainsKey(key))
								mSelectedRecipeIndex[i] = Convert.ToInt32(saveState[key]);
						}
						
						for(int i = 0; i < 4; ++i)
						{
							key = CUtilities.CStringWithFormat("%s_%d_%d", CUtilities.GetMemberName(() => mRecipeCookCount), mSelectedApplianceObjectID, i); 
							
							if(saveState.ContainsKey(key))
								mRecipeCookCount[i] = Convert.ToInt32(saveState[key]);
						}

						mSelectedSlotIndex = -1;
						// A saved slot that is now locked falls back to slot 0, which then uses
						// slot 0's saved recipe index.
						if(GetCookStateOfIndex(slotIndex) == RecipeCookStates.eSCRecipeCookStateLocked)
						{
							slotIndex = 0;
						}
						UpdateUIForSlotSelection(slotIndex, mSelectedRecipeIndex[slotIndex], true);
					}
					else
					{
						// With no saved dictionary, slot 0 opens with recipe index 0.
						UpdateUIForSlotSelection(0, 0, true);
					}
				}
				
				// Cancel the helper icon if it is alive
				SCGameObjectManager.Instance.RemoveHelperIcon((uint)mSelectedApplianceObjectID);
			}
			else
			{
				uint cur_Level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				uint cur_TutorialNo = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				// In tutorial 61, or at level 4 while step 65 is not completed, slot 0 opens with
				// recipe index 1 instead of 0.
				if(cur_TutorialNo == 61 || (!SCTutorialManager.Instance().IsTutorialStepCompleted(65) && cur_Level == 4))
				{
					UpdateUIForSlotSelection(0, 1, false);
				}
				else
				{
					UpdateUIForSlotSelection(0, 0, false);
				}
			}

			// Create the cover flow
			List<CoverFlowItem> lCoverFlowItems = GetElementsForRecipes();
			m_RecipeCookTags.m_RecipeListCoverFlow.CreateCoverFlow(lCoverFlowItems);

			ShowCoverflowAnimation();
		}

	}
}

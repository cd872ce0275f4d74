/*
 * Runs the dialog where the player picks a cooked recipe or a wooden cabinet ingredient, sets how
 * many units to sell and at what total price, and places that offer into a slot of the chef store
 * dialog. SetupScene fills two ID lists from game state and wires the two storage sub-scenes,
 * which report the chosen item back through SelectedObject. Every quantity or price change ends in
 * UpdateAddItemScene, which clamps both values and enables or disables the stepper and sell
 * buttons. A held plus or minus button repeats in Update with a growing step, driven by flags set
 * on pointer down and cleared on pointer up or exit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	/// <summary>
	/// Serves as StorageSceneDelegate for both storage sub-scenes, so their item taps arrive in
	/// SelectedObject and their close requests in StorageSceneClose. The selected slot, item, unit
	/// count and price stay in the fields below until SellIngredient passes them on.
	/// </summary>
	public class StoreItemPickScene : DialogScene, StorageSceneDelegate
	{
		/// <summary>
		/// Returned by the name lookups when the index is past the end of a list or no entity
		/// matches the ID.
		/// </summary>
		private string kStoreItemPickSceneDefaultItemName = string.Empty;
		
		/// <summary>
		/// Recipe IDs whose cooked count is non-zero, sorted by that count from highest to lowest;
		/// SetupRecipeListData rebuilds it.
		/// </summary>
		private List<int> mRecipeIDList;
		/// <summary>
		/// Wooden cabinet ingredient IDs with a non-zero stored count, sorted by count from highest
		/// to lowest; SetupWoodenCabinetListData refills it in place.
		/// </summary>
		private List<int> mWoodenCabinetItemIDList;
		/// <summary>
		/// Tab now shown, compared against StoreTabTags values; SelectTab acts only when the
		/// requested tab differs from this value.
		/// </summary>
		private int mCurrentTab;
		/// <summary>
		/// Servings to sell; once an item is selected it is kept at least 1 and no more than the
		/// smaller of the stored count and the entity's max sale count.
		/// </summary>
		private int mUnitCount;
		/// <summary>
		/// Total asking price for all units together, held by UpdateAddItemScene between min sale
		/// price times units and max sale price times units.
		/// </summary>
		private int mPriceCount;
		/// <summary>
		/// Chef store slot given to SetupScene; sent back with the offer in SellIngredient.
		/// </summary>
		private uint mSelectedSlotId;
		/// <summary>
		/// Entity ID of the selected item, or 0 when nothing is selected; each refresh resets it to
		/// 0 before setting it again.
		/// </summary>
		private uint mSelectedIngredientId;
		
		/// <summary>
		/// Held flags for the four stepper controls. Each is set on pointer down and cleared on
		/// pointer up, on pointer exit, or when its control is disabled at a limit; Update repeats
		/// a step for every flag still set.
		/// </summary>
		private bool mHasTappedPricePlus;
		private bool mHasTappedPriceMinus;
		private bool mHasTappedUnitPlus;
		private bool mHasTappedUnitMinus;
		
		/// <summary>
		/// Seconds since the latest pointer down on a stepper; it also serves as the exponent of
		/// each repeat step.
		/// </summary>
		private float mStartTime;
		/// <summary>
		/// Value of mStartTime at the last repeat step, so repeat steps stay more than 0.05 seconds
		/// apart.
		/// </summary>
		private float mRefreshTime;
		/// <summary>
		/// Becomes true once a hold has lasted 0.5 seconds; before that only the first step of a
		/// press may run.
		/// </summary>
		private bool mCanIncrementByExpo;
		/// <summary>
		/// Armed on pointer down so that the first step of a press is taken once, by whichever of
		/// the onClick handler or Update clears it first.
		/// </summary>
		private bool mIsFirstTap;
		
		private int mDiscountTag;

		/// <summary>
		/// Holds every control this dialog drives; it must be assigned before Awake, which reads it
		/// at once.
		/// </summary>
		public StoreItemPickSceneTags m_PickScene;
		public GameObject m_StoreItemPrefab;

		/// <summary>
		/// Resets all state and wires every control. Each button gets one onClick listener after
		/// RemoveAllListeners, so running this again does not stack handlers. The four steppers
		/// also get EventTrigger entries: pointer down goes through HandleButtonAction to
		/// HandleControlTouchBegin, pointer up goes to HandleControlTouchEnd, and pointer exit goes
		/// to HandleControlTouchMoved.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			
			// SelectTab does nothing when asked for the tab that is already current, so this
			// starting value decides whether the first SelectTab call from DialogShowWillStart
			// rebuilds the view.
			mCurrentTab = 2;
			
			mUnitCount = 0;
			mPriceCount = 0;
			mSelectedSlotId = 0;
			mSelectedIngredientId = 0;
			
			mStartTime = 0;
			mRefreshTime = 0;
			
			mCanIncrementByExpo = false;
			mIsFirstTap = false;
			
			mHasTappedPricePlus = false;
			mHasTappedPriceMinus = false;
			mHasTappedUnitPlus = false;
			mHasTappedUnitMinus = false;

			mRecipeIDList = new List<int>();
			mWoodenCabinetItemIDList = new List<int>();

			// Each plain button is wired only if its object exists and carries a Button component.
			if ( m_PickScene.m_Close != null && m_PickScene.m_Close.GetComponent<Button>() != null )
			{
				Button closeButton = m_PickScene.m_Close.GetComponent<Button>();
				closeButton.onClick.RemoveAllListeners();
				closeButton.onClick.AddListener( () => { HandleButtonAction( (int)PickSceneButtonTags.ePST_Close ); } );
			}

			if ( m_PickScene.m_TopSceneRecipeTab != null && m_PickScene.m_TopSceneRecipeTab.GetComponent<Button>() != null )
			{
				Button recipeButton = m_PickScene.m_TopSceneRecipeTab.GetComponent<Button>();
				recipeButton.onClick.RemoveAllListeners();
				recipeButton.onClick.AddListener( () => { HandleButtonAction( (int)PickSceneButtonTags.ePST_RecipeTab ); } );
			}

			if ( m_PickScene.m_TopSceneVegRackTab != null && m_PickScene.m_TopSceneVegRackTab.GetComponent<Button>() != null )
			{
				Button vegButton = m_PickScene.m_TopSceneVegRackTab.GetComponent<Button>();
				vegButton.onClick.RemoveAllListeners();
				vegButton.onClick.AddListener( () => { HandleButtonAction( (int)PickSceneButtonTags.ePST_VegTab ); } );
			}

			if ( m_PickScene.m_BottomSceneSellControl != null && m_PickScene.m_BottomSceneSellControl.GetComponent<Button>() != null )
			{
				Button sellButton = m_PickScene.m_BottomSceneSellControl.GetComponent<Button>();
				sellButton.onClick.RemoveAllListeners();
				sellButton.onClick.AddListener( () => { HandleButtonAction( (int)PickSceneButtonTags.ePST_SellButton ); } );
			}
			
			// Existing EventTrigger components and entries are reused and their listeners cleared,
			// so each of these three entries ends up with only the handler added here.
			if ( m_PickScene.m_BottomSceneServingMinus != null )
			{
				EventTrigger touchEvent = m_PickScene.m_BottomSceneServingMinus.GetComponent<EventTrigger>();
				if ( touchEvent == null )
				{
					touchEvent = m_PickScene.m_BottomSceneServingMinus.AddComponent<EventTrigger>();
				}
				
				// Pointer down fires before the button's click, so mIsFirstTap is already armed
				// when UnitDecrementerTapped runs from onClick.
				EventTrigger.Entry entry = touchEvent.triggers.Find( entr => entr.eventID == EventTriggerType.PointerDown );
				if ( entry == null )
				{
					entry = new EventTrigger.Entry();
					entry.eventID = EventTriggerType.PointerDown;
					touchEvent.triggers.Add(entry);
				}
				entry.callback.RemoveAllListeners();
				entry.callback.AddListener( (data) => { HandleButtonAction( (int)PickSceneButtonTags.ePST_ServingMin1Down ); } );
				
				EventTrigger.Entry entry2 = touchEvent.triggers.Find( entr => entr.eventID == EventTriggerType.PointerUp );
				if ( entry2 == null )
				{
					entry2 = new EventTrigger.Entry();
					entry2.eventID = EventTriggerType.PointerUp;
					touchEvent.triggers.Add(entry2);
				}
				entry2.callback.RemoveAllListeners();
				entry2.callback.AddListener((data) => { HandleControlTouchEnd(m_PickScene.m_BottomSceneServingMinus); });
				
				// Pointer exit clears the held flag, so dragging off the control stops the repeat
				// even when the pointer is released elsewhere.
				EventTrigger.Entry entry3 = touchEvent.triggers.Find( entr => entr.eventID == EventTriggerType.PointerExit );
				if ( entry3 == null )
				{
					entry3 = new EventTrigger.Entry();
					entry3.eventID = EventTriggerType.PointerExit;
					touchEvent.triggers.Add(entry3);
				}
				entry3.callback.RemoveAllListeners();
				entry3.callback.AddListener((data) => { HandleControlTouchMoved(m_PickScene.m_BottomSceneServingMinus); });
			}

			// onClick supplies the single step of a short press; it acts only while mIsFirstTap is
			// still armed.
			if ( m_PickScene.m_BottomSceneServingMinus != null && m_PickScene.m_BottomSceneServingMinus.GetComponent<Button>() != null )
			{
				Button servMin = m_PickScene.m_BottomSceneServingMinus.GetComponent<Button>();
				servMin.onClick.RemoveAllListeners();
				servMin.onClick.AddListener( () => { UnitDecrementerTapped(); } );
			}
			
			if ( m_PickScene.m_BottomSceneServingPlus != null )
			{
				EventTrigger touchEvent = m_PickScene.m_BottomSceneServingPlus.GetComponent<EventTrigger>();
				if ( touchEvent == null )
				{
					touchEvent = m_PickScene.m_BottomSceneServingPlus.AddComponent<EventTrigger>();
				}
				
				EventTrigger.Entry entry = touchEvent.triggers.Find( entr => entr.eventID == EventTriggerType.PointerDown );
				if ( entry == null )
				{
					entry = new EventTrigger.Entry();
					entry.eventID = EventTriggerType.PointerDown;
					touchEvent.triggers.Add(entry);
				}
				entry.callback.RemoveAllListeners();
				entry.callback.AddListener( (data) => { HandleButtonAction( (int)PickSceneButtonTags.ePST_ServingPlus1Down ); } );
				
				EventTrigger.Entry entry2 = touchEvent.triggers.Find( entr => entr.eventID == EventTriggerType.PointerUp );
				if ( entry2 == null )
				{
					entry2 = new EventTrigger.Entry();
					entry2.eventID = EventTriggerType.PointerUp;
					touchEvent.triggers.Add(entry2);
				}
				entry2.callback.RemoveAllListeners();
				entry2.callback.AddListener((data) => { HandleControlTouchEnd(m_PickScene.m_BottomSceneServingPlus); });
				
				EventTrigger.Entry entry3 = touchEvent.triggers.Find( entr => entr.eventID == EventTriggerType.PointerExit );
				if ( entry3 == null )
				{
					entry3 = new EventTrigger.Entry();
					entry3.eventID = EventTriggerType.PointerExit;
					touchEvent.triggers.Add(entry3);
				}
				entry3.callback.RemoveAllListeners();
				entry3.callback.AddListener((data) => { HandleControlTouchMoved(m_PickScene.m_BottomSceneServingPlus); });
			}
			
			if ( m_PickScene.m_BottomSceneServingPlus != null && m_PickScene.m_BottomSceneServingPlus.GetComponent<Button>() != null )
			{
				Button servPlus = m_PickScene.m_BottomSceneServingPlus.GetComponent<Button>();
				servPlus.onClick.RemoveAllListeners();
				servPlus.onClick.AddListener( () => { UnitIncrementerTapped(); } );
			}
			
			if ( m_PickScene.m_BottomScenePriceMinus != null )
			{
				EventTrigger touchEvent = m_PickScene.m_BottomScenePriceMinus.GetComponent<EventTrigger>();
				if ( touchEvent == null )
				{
					touchEvent = m_PickScene.m_BottomScenePriceMinus.AddComponent<EventTrigger>();
				}
				
				EventTrigger.Entry entry = touchEvent.triggers.Find( entr => entr.eventID == EventTriggerType.PointerDown );
				if ( entry == null )
				{
					entry = new EventTrigger.Entry();
					entry.eventID = EventTriggerType.PointerDown;
					touchEvent.triggers.Add(entry);
				}
				entry.callback.RemoveAllListeners();
				entry.callback.AddListener( (data) => { HandleButtonAction( (int)PickSceneButtonTags.ePST_PriceMin1Down ); } );
				
				EventTrigger.Entry entry2 = touchEvent.triggers.Find( entr => entr.eventID == EventTriggerType.PointerUp );
				if ( entry2 == null )
				{
					entry2 = new EventTrigger.Entry();
					entry2.eventID = EventTriggerType.PointerUp;
					touchEvent.triggers.Add(entry2);
				}
				entry2.callback.RemoveAllListeners();
				entry2.callback.AddListener((data) => { HandleControlTouchEnd(m_PickScene.m_BottomScenePriceMinus); });
				
				EventTrigger.Entry entry3 = touchEvent.triggers.Find( entr => entr.eventID == EventTriggerType.PointerExit );
				if ( entry3 == null )
				{
					entry3 = new EventTrigger.Entry();
					entry3.eventID = EventTriggerType.PointerExit;
					touchEvent.triggers.Add(entry3);
				}
				entry3.callback.RemoveAllListeners();
				entry3.callback.AddListener((data) => { HandleControlTouchMoved(m_PickScene.m_BottomScenePriceMinus); });
			}

			if ( m_PickScene.m_BottomScenePriceMinus != null && m_PickScene.m_BottomScenePriceMinus.GetComponent<Button>() != null )
			{
				Button price = m_PickScene.m_BottomScenePriceMinus.GetComponent<Button>();
				price.onClick.RemoveAllListeners();
				price.onClick.AddListener( () => { PriceDecrementerTapped(); } );
			}
			
			if ( m_PickScene.m_BottomScenePricePlus != null )
			{
				EventTrigger touchEvent = m_PickScene.m_BottomScenePricePlus.GetComponent<EventTrigger>();
				if ( touchEvent == null )
				{
					touchEvent = m_PickScene.m_BottomScenePricePlus.AddComponent<EventTrigger>();
				}
				
				EventTrigger.Entry entry = touchEvent.triggers.Find( entr => entr.eventID == EventTriggerType.PointerDown );
				if ( entry == null )
				{
					entry = new EventTrigger.Entry();
					entry.eventID = EventTriggerType.PointerDown;
					touchEvent.triggers.Add(entry);
				}
				entry.callback.RemoveAllListeners();
				entry.callback.AddListener( (data) => { HandleButtonAction( (int)PickSceneButtonTags.ePST_PricePlus1Down ); } );
				
				EventTrigger.Entry entry2 = touchEvent.triggers.Find( entr => entr.eventID == EventTriggerType.PointerUp );
				if ( entry2 == null )
				{
					entry2 = new EventTrigger.Entry();
					entry2.eventID = EventTriggerType.PointerUp;
					touchEvent.triggers.Add(entry2);
				}
				entry2.callback.RemoveAllListeners();
				entry2.callback.AddListener((data) => { HandleControlTouchEnd(m_PickScene.m_BottomScenePricePlus); });
				
				EventTrigger.Entry entry3 = touchEvent.triggers.Find( entr => entr.eventID == EventTriggerType.PointerExit );
				if ( entry3 == null )
				{
					entry3 = new EventTrigger.Entry();
					entry3.eventID = EventTriggerType.PointerExit;
					touchEvent.triggers.Add(entry3);
				}
				entry3.callback.RemoveAllListeners();
				entry3.callback.AddListener((data) => { HandleControlTouchMoved(m_PickScene.m_BottomScenePricePlus); });
			}

			if ( m_PickScene.m_BottomScenePricePlus != null && m_PickScene.m_BottomScenePricePlus.GetComponent<Button>() != null )
			{
				Button pricePlus = m_PickScene.m_BottomScenePricePlus.GetComponent<Button>();
				pricePlus.onClick.RemoveAllListeners();
				pricePlus.onClick.AddListener( () => { PriceIncrementerTapped(); } );
			}

			// Registering as delegate lets each storage sub-scene send selections and close
			// requests back to this dialog.
			if ( m_PickScene.mStorageSteamTableScene != null )
			{
				StoreRecipeScene recipeStore = m_PickScene.mStorageSteamTableScene.GetComponent<StoreRecipeScene>();
				if ( recipeStore != null )
				{
					recipeStore.StorageDelegate = this;
				}
			}

			if ( m_PickScene.mStorageWoodenRackScene != null )
			{
				StoreWoodenCabinetScene farmStore = m_PickScene.mStorageWoodenRackScene.GetComponent<StoreWoodenCabinetScene>();
				if ( farmStore != null )
				{
					farmStore.StorageDelegate = this;
				}
			}
			
			// Both discount tags show the same localized suffix after a percent sign.
			m_PickScene.m_YellowOffDiscountText.SetText("% " + CLocalizationManager.Instance().GetLocalizedStringForKey("FOOD_TRUCK_OFF", string.Empty));
			m_PickScene.m_RedOffDiscountText.SetText("% " + CLocalizationManager.Instance().GetLocalizedStringForKey("FOOD_TRUCK_OFF", string.Empty));
		}

		/// <summary>
		/// Clears the delegate on each sub-scene, so neither keeps a reference to this dialog after
		/// it is destroyed.
		/// </summary>
		public override void OnDestroy()
		{
			if ( m_PickScene.mStorageSteamTableScene != null )
			{
				StoreRecipeScene recipeStore = m_PickScene.mStorageSteamTableScene.GetComponent<StoreRecipeScene>();
				if ( recipeStore != null )
				{
					recipeStore.StorageDelegate = null;
				}
			}

			if ( m_PickScene.mStorageWoodenRackScene != null )
			{
				StoreWoodenCabinetScene farmStore = m_PickScene.mStorageWoodenRackScene.GetComponent<StoreWoodenCabinetScene>();
				if ( farmStore != null )
				{
					farmStore.StorageDelegate = null;
				}
			}

			base.OnDestroy();
		}

		/// <summary>
		/// Must run before the dialog is shown, because DialogShowWillStart chooses the tab from
		/// the two lists filled here. The lists are built first because the top scene and the
		/// add-item scene set up after them read those lists and the storage objects. The discount
		/// tutorial is shown only while the tutorial handler reports it has not been shown yet.
		/// </summary>
		public void SetupScene( uint inSlotId )
		{
			mSelectedSlotId = inSlotId;
			SetupRecipeListData();
			SetupWoodenCabinetListData();
			
			SetUpTopScene();
			SetUpAddItemScene();
			SetupProgressBar();

			if ( !SCTutorialManager.Instance().GetTutorialHandler().HasShownChefStoreDiscountTutorial() )
			{
				SCTutorialManager.Instance().GetTutorialHandler().ShowChefStoreDiscountTutorial();
			}
		}

		/// <summary>
		/// Picks the recipe tab unless the recipe list is empty and the cabinet list is not. For
		/// example, 0 recipes and 4 ingredients opens the farm tab, while 0 and 0 opens the recipe
		/// tab with its empty-list alert.
		/// </summary>
		public override void DialogShowWillStart( object inObject )
		{
			base.DialogShowWillStart( inObject );

			int index = 0;
			if ( mRecipeIDList.Count > 0 || mWoodenCabinetItemIDList.Count <= 0 )
			{
				SelectTab( (int)StoreTabTags.eST_RecipeTab );
			}
			else
			{
				SelectTab( (int)StoreTabTags.eST_FarmTab );
			}

			// SelectTab already initializes when it switches tabs; this call also covers the case
			// where the chosen tab was already current.
			InitializeItemCountAndPrice( index );
		}

		/// <summary>
		/// Refreshes the bottom controls once showing completes, using tap state 0 so the unit
		/// count is derived again from the stored count.
		/// </summary>
		public override void DialogShowComplete( object inObject )
		{
			base.DialogShowComplete( inObject );

			UpdateAddItemScene();
		}
		
		public void SortRecipeItems()
		{
			if ( mRecipeIDList.Count > 0 )
			{
				mRecipeIDList.Sort( SCRecipeIDSort );
			}
		}

		/// <summary>
		/// Comparer for List.Sort that orders recipe IDs by cooked count from highest to lowest.
		/// With counts 5 and 9, t2.CompareTo(t1) is positive, so the ID with 9 sorts ahead.
		/// </summary>
		public int SCRecipeIDSort( int inId1, int inId2 )
		{
			Dictionary<uint, uint> recipeDict = SCGameStateManager.Instance.GetCookedRecipes();
			int t1 = (int)recipeDict[(uint)inId1];
			int t2 = (int)recipeDict[(uint)inId2];

			return t2.CompareTo(t1);
		}
		
		/// <summary>
		/// Collects every recipe with a non-zero ID and a non-zero cooked count, so zero-count
		/// entries never appear in the steam table list.
		/// </summary>
		public void SetupRecipeListData()
		{
			mRecipeIDList = new List<int>();

			Dictionary<uint, uint> recipeDict = SCGameStateManager.Instance.GetCookedRecipes();
			foreach (KeyValuePair<uint, uint> stateRecipe in recipeDict)
			{
				if (stateRecipe.Key != 0 && stateRecipe.Value != 0)
				{
					mRecipeIDList.Add((int)stateRecipe.Key);
				}
			}
			SortRecipeItems();
		}

		public void SortFarmItems()
		{
			if ( mWoodenCabinetItemIDList.Count > 0 )
			{
				mWoodenCabinetItemIDList.Sort( SCFarmIDSort );
			}
		}

		/// <summary>
		/// Same ordering as SCRecipeIDSort, but it reads counts from the wooden cabinet ingredient
		/// dictionary.
		/// </summary>
		private int SCFarmIDSort( int inId1, int inId2 )
		{
			Dictionary<uint, uint> farmDict = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredients();
			int t1 = (int)farmDict[(uint)inId1];
			int t2 = (int)farmDict[(uint)inId2];

			return t2.CompareTo(t1);
		}

		/// <summary>
		/// Clears and refills the cabinet list in place, skipping ID 0 and zero counts, then sorts
		/// it by count from highest to lowest.
		/// </summary>
		public void SetupWoodenCabinetListData()
		{
			mWoodenCabinetItemIDList.Clear();

			Dictionary<uint, uint> farmDict = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredients();
			foreach (KeyValuePair<uint, uint> farmItem in farmDict)
			{
				if (farmItem.Key != 0 && farmItem.Value != 0)
				{
					mWoodenCabinetItemIDList.Add((int)farmItem.Key);
				}
			}

			SortFarmItems();
		}

		/// <summary>
		/// Applies text styles and hides the capacity labels until UpdateTopScene decides on them.
		/// It then points each storage sub-scene at the first storage object of its subtype and
		/// sets that sub-scene up. When no such object exists, the sub-scene's StorageGameObjectID
		/// is left unchanged.
		/// </summary>
		public void SetUpTopScene()
		{
			SCTextConfigManager.Instance().ApplyTextToTextComponent( m_PickScene.m_CapacityText, "rec_str_capacity", false, false, false );
			m_PickScene.m_CapacityText.gameObject.SetActive( false );
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent( m_PickScene.m_CapacityValue, "rec_str_capacity_val", true, false, false );
			m_PickScene.m_CapacityValue.gameObject.SetActive( false);
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent( m_PickScene.m_HeaderText, "store_header_text", false, false, false );
			
			if ( m_PickScene.mStorageSteamTableScene != null )
			{
				StoreRecipeScene recipeStore = m_PickScene.mStorageSteamTableScene.GetComponent<StoreRecipeScene>();
				
				if ( recipeStore != null )
				{
					// Only the first pantry storage object is used; the same object supplies the
					// steam table's maximum in GetCurrentRecipeStorageMaxCapacity.
					List<SCGameObject> recipeStorageGOs = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (uint)SCStorageSubTypes.eSCStorageTypePantry, false);
					
					if (  recipeStorageGOs.Count > 0 )
					{
						SCGameObject recipeStorageGO = recipeStorageGOs[0];
						recipeStore.StorageGameObjectID = recipeStorageGO.GetObjectID();
					}

					recipeStore.StorageDelegate = this;
					recipeStore.SetupScene( false );
				}
			}
			
			if ( m_PickScene.mStorageWoodenRackScene != null )
			{
				StoreWoodenCabinetScene farmStore = m_PickScene.mStorageWoodenRackScene.GetComponent<StoreWoodenCabinetScene>();
				
				if ( farmStore != null )
				{
					List<SCGameObject> farmStorageGOs = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (uint)SCStorageSubTypes.eSCStorageTypeWoodenCabinet, false);
					
					if (  farmStorageGOs.Count > 0 )
					{
						SCGameObject farmStorageGO = farmStorageGOs[0];
						farmStore.StorageGameObjectID = farmStorageGO.GetObjectID();
					}

					farmStore.StorageDelegate = this;
					farmStore.SetupScene( false );
				}
			}
		}

		/// <summary>
		/// Resets the bottom area to zero values, an empty item name and localized sell and prompt
		/// labels; UpdateAddItemScene fills in real values once an item is selected.
		/// </summary>
		public void SetUpAddItemScene()
		{
			SCTextConfigManager.Instance().ApplyTextToTextComponent( m_PickScene.m_BottomSceneServingValue, "str_pic_val", true, false, false );
			if ( m_PickScene.m_BottomSceneServingValue != null )
			{
				m_PickScene.m_BottomSceneServingValue.SetText("0");
			}
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent( m_PickScene.m_BottomScenePriceValue, "str_pic_val", true, false, false );
			if ( m_PickScene.m_BottomScenePriceValue != null )
			{
				m_PickScene.m_BottomScenePriceValue.SetText("0");
			}

			SCTextConfigManager.Instance().ApplyTextToTextComponent( m_PickScene.m_BottomSceneSellText, "str_pic_sell", false, false, false );
			m_PickScene.m_BottomSceneSellText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey( "SELL", string.Empty ));

			if ( m_PickScene.m_ItemNameText != null )
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent( m_PickScene.m_ItemNameText, "cs_add_scene_item_name", false, false, false );
				m_PickScene.m_ItemNameText.text = string.Empty;
			}
			
			if ( m_PickScene.m_SelectItemText != null )
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent( m_PickScene.m_SelectItemText, "cs_add_scene_item_name", false, false, false );
				m_PickScene.m_SelectItemText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey( "STR_PIK_SEL_ITM", string.Empty ));
			}
		}
		
		/// <summary>
		/// Hides everything through ResetTabs, then shows the requested tab with its alert text and
		/// header. Both counts are zeroed before InitializeItemCountAndPrice, so the defaults come
		/// from the newly selected item; UpdateAddItemScene then applies the clamps and button
		/// states. Any value other than the recipe tab shows the cabinet tab.
		/// </summary>
		public void SelectTab( int inTab )
		{
			if ( mCurrentTab != inTab )
			{
				ResetTabs();
				mCurrentTab = inTab;
				
				int index = 0;
				if ( inTab == (int)StoreTabTags.eST_RecipeTab )
				{
					m_PickScene.m_TopSceneRecipeTab.GetComponent<TabOnOffControl>().SetState( true );
					
					bool empty = mRecipeIDList.Count > 0 ? false : true;
					
					m_PickScene.mStorageSteamTableScene.SetActive( true );
					m_PickScene.m_AlertText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey( "STR_PIC_RECIPE_NO_ITEMS", string.Empty ));

					if ( m_PickScene.m_HeaderText != null )
					{
						m_PickScene.m_HeaderText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "ENT_STEAM_TABLE", string.Empty ) );
					}
				}
				else
				{
					m_PickScene.m_TopSceneVegRackTab.GetComponent<TabOnOffControl>().SetState( true );
					
					bool empty = mWoodenCabinetItemIDList.Count > 0 ? false : true;
					
					m_PickScene.mStorageWoodenRackScene.SetActive( true );
					m_PickScene.m_AlertText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey( "STR_PIC_FARM_NO_ITEMS", string.Empty ));

					if ( m_PickScene.m_HeaderText != null )
					{
						m_PickScene.m_HeaderText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "ENT_VEGETABLE_RACK", string.Empty ) );
					}
				}
				
				UpdateTopScene();
				UpdateProgressIndicator();
				
				mUnitCount = 0;
				mPriceCount = 0;
				
				InitializeItemCountAndPrice( index );
				UpdateAddItemScene();
			}
		}
		
		/// <summary>
		/// Turns off every tab-dependent element; SelectTab relies on this to leave only one
		/// storage scene visible.
		/// </summary>
		public void ResetTabs()
		{
			m_PickScene.m_TopSceneRecipeTab.GetComponent<TabOnOffControl>().SetState( false );
			m_PickScene.m_TopSceneVegRackTab.GetComponent<TabOnOffControl>().SetState( false );
			m_PickScene.mStorageSteamTableScene.SetActive( false );
			m_PickScene.mStorageWoodenRackScene.SetActive( false );
			m_PickScene.m_CapacityText.gameObject.SetActive( false );
			m_PickScene.m_CapacityValue.gameObject.SetActive( false );
			m_PickScene.m_AlertText.gameObject.SetActive( false );
		}

		/// <summary>
		/// Derives default units and price for the item selected in the current tab's sub-scene.
		/// Default units are half the stored count, at least 1, capped by the stored and max sale
		/// counts, and set to 10 when more are stored than can be sold and that max exceeds 10. The
		/// price becomes half of units times the max price, floored. With nothing selected, only
		/// the item name is cleared.
		/// </summary>
		public void InitializeItemCountAndPrice( int inIndex = 0 )
		{
			uint entityId = 0;
			uint storedItemCount = 0;
			mSelectedIngredientId = 0;

			if ( mCurrentTab == (int)StoreTabTags.eST_RecipeTab )
			{
				if ( m_PickScene.mStorageSteamTableScene != null )
				{
					StoreRecipeScene recipeStore = m_PickScene.mStorageSteamTableScene.GetComponent<StoreRecipeScene>();
					if ( recipeStore != null )
					{
						entityId = (uint)recipeStore.GetSelectedRecipeId();
						
						// The alert is shown while the sub-scene's current tab list is empty.
						m_PickScene.m_AlertText.gameObject.SetActive( recipeStore.IsCurrentTabHasEmptyList() );
						
						storedItemCount = GetRecipeListItemCountForEntityId( entityId );
					}
				}
			}
			else
			{
				if ( m_PickScene.mStorageWoodenRackScene != null )
				{
					StoreWoodenCabinetScene farmStore = m_PickScene.mStorageWoodenRackScene.GetComponent<StoreWoodenCabinetScene>();
					if ( farmStore != null )
					{
						entityId = (uint)farmStore.GetSelectedFarmItemId();
						
						m_PickScene.m_AlertText.gameObject.SetActive( farmStore.IsCurrentTabHasEmptyList() );
						
						storedItemCount = GetFarmListItemCountForEntityId( entityId );
					}
				}
			}
			
			if ( entityId > 0 )
			{
				SCGameEntity inGameEntity = SCGameEntityManager.Instance.GetGameEntity( entityId );
				mSelectedIngredientId = entityId;

				int minimumSalesPrice = inGameEntity.GetMinimiumSalePrice();
				int maximumSalesPrice = inGameEntity.GetMaximumSalePrice();
				int MAX_UNIT_COUNT = inGameEntity.GetMaxSaleCount();

				int percentValue = 0;
				// For recipes the academy bonus raises the max sale price: a max of 40 with a 25
				// percent bonus gives 10 more, so 50. percentValue stays 0 for other items, which
				// picks the plain price font below; a positive bonus turns the price green.
				if ( inGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe )
				{
					percentValue = (int)SCAcademyManager.Instance().GetBonusPercentForRecipe(entityId, true, true);
					// Mathf.RoundToInt rounds a half to the even neighbour: a max of 45 with a 10
					// percent bonus gives 4.5, which becomes 4.
					int bonusAmount = Mathf.RoundToInt( maximumSalesPrice * ( (float)percentValue / 100.0f ) );
					maximumSalesPrice += bonusAmount;
				}

				if (percentValue > 0)
				{
					m_PickScene.m_BottomScenePriceValue.SetTextMaterial("Materials/UI_Green_FontMat");
				}
				else
				{
					m_PickScene.m_BottomScenePriceValue.SetTextMaterial("Materials/Description_01_FontMat");
				}
				
				// On iPad the item name text is left unchanged here.
				if ( !SCUtilities.IsDeviceIPad() )
				{
					if ( m_PickScene.m_ItemNameText != null )
					{
						m_PickScene.m_ItemNameText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey(inGameEntity.GetEntityName(), string.Empty) );
					}
				}
				
				// For example, 7 stored gives floor(3.5) = 3; 1 stored gives 0, which is raised to
				// 1 below.
				mUnitCount = (int)System.Math.Floor( (float)storedItemCount / 2.0f );
				if ( mUnitCount == 0 )
				{
					mUnitCount = 1;
				}
				
				if ( mUnitCount > storedItemCount )
				{
					mUnitCount = (int)storedItemCount;
				}
				if ( mUnitCount > MAX_UNIT_COUNT )
				{
					mUnitCount = MAX_UNIT_COUNT;
				}
				
				// With 40 stored and a max sale count of 25, units become 10 instead of the 20
				// that halving and the max clamp would give.
				if ( storedItemCount > MAX_UNIT_COUNT && MAX_UNIT_COUNT > 10 )
				{
					mUnitCount = 10;
				}

				if ( mPriceCount == 0 || mPriceCount < ( minimumSalesPrice * mUnitCount) )
				{
					mPriceCount = minimumSalesPrice * mUnitCount;
				}
				// The price is set from units times the bonus-raised max, and the halving below
				// turns that into the default asking price: 3 units at 50 gives 150, then 75.
				mPriceCount = mUnitCount * maximumSalesPrice;
				
				// A price of 0 or 1 is left as it is.
				if ( mPriceCount > 1 )
				{
					mPriceCount = (int)System.Math.Floor((float)mPriceCount/2f);
				}
			}
			else
			{
				if ( !SCUtilities.IsDeviceIPad() )
				{
					if ( m_PickScene.m_ItemNameText != null )
					{
						m_PickScene.m_ItemNameText.text = string.Empty;
					}
				}
			}
		}
		
		/// <summary>
		/// Shows either the empty-list alert or the capacity label and value for the current tab,
		/// depending on whether its ID list has entries.
		/// </summary>
		public void UpdateTopScene()
		{
			if ( mCurrentTab == (int)StoreTabTags.eST_RecipeTab )
			{
				bool empty = mRecipeIDList.Count > 0 ? false : true;
				m_PickScene.m_AlertText.gameObject.SetActive( empty );
				m_PickScene.m_CapacityText.gameObject.SetActive( !empty );
				m_PickScene.m_CapacityValue.gameObject.SetActive( !empty );
			}
			else
			{
				bool empty = mWoodenCabinetItemIDList.Count > 0 ? false : true;
				m_PickScene.m_AlertText.gameObject.SetActive( empty );
				m_PickScene.m_CapacityText.gameObject.SetActive( !empty );
				m_PickScene.m_CapacityValue.gameObject.SetActive( !empty );
			}
		}
		
		/// <summary>
		/// Central refresh for the bottom controls; every stepper path ends here. inTapState says
		/// what changed: 0 derives units again from the stored count, 1 and 2 (unit minus and plus)
		/// reset the price to half the new retail price, and 3 and 4 (price minus and plus) keep
		/// the price. Units and price are then clamped, steppers are enabled only where a step can
		/// still be taken, and a discount tag is chosen.
		/// </summary>
		public void UpdateAddItemScene( uint inTapState = 0 )
		{
			uint entityId = 0;
			uint storedItemCount = 0;
			mSelectedIngredientId = 0;

			if ( mCurrentTab == (int)StoreTabTags.eST_RecipeTab )
			{
				if ( m_PickScene.mStorageSteamTableScene != null )
				{
					StoreRecipeScene recipeStore = m_PickScene.mStorageSteamTableScene.GetComponent<StoreRecipeScene>();
					if ( recipeStore != null )
					{
						entityId = (uint)recipeStore.GetSelectedRecipeId();

						m_PickScene.m_AlertText.gameObject.SetActive( recipeStore.IsCurrentTabHasEmptyList() );

						storedItemCount = GetRecipeListItemCountForEntityId( entityId );
					}
				}
			}
			else
			{
				if ( m_PickScene.mStorageWoodenRackScene != null )
				{
					StoreWoodenCabinetScene farmStore = m_PickScene.mStorageWoodenRackScene.GetComponent<StoreWoodenCabinetScene>();
					if ( farmStore != null )
					{
						entityId = (uint)farmStore.GetSelectedFarmItemId();

						m_PickScene.m_AlertText.gameObject.SetActive( farmStore.IsCurrentTabHasEmptyList() );

						storedItemCount = GetFarmListItemCountForEntityId( entityId );
					}
				}
			}
			
			if ( entityId > 0 )
			{
				SCGameEntity inGameEntity = SCGameEntityManager.Instance.GetGameEntity( entityId );
				mSelectedIngredientId = entityId;

				int minimumSalesPrice = inGameEntity.GetMinimiumSalePrice();
				int maximumSalesPrice = inGameEntity.GetMaximumSalePrice();
				int maxUnit = inGameEntity.GetMaxSaleCount();

				if ( inGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe )
				{
					int percentValue = (int)SCAcademyManager.Instance().GetBonusPercentForRecipe(entityId, true, true);
					int bonusAmount = Mathf.RoundToInt( maximumSalesPrice * ( (float)percentValue / 100.0f ) );
					maximumSalesPrice += bonusAmount;
				}

				m_PickScene.m_BottomSceneSellControl.GetComponent<Button>().interactable = true;
				m_PickScene.m_BottonSceneServingView.SetActive( true );
				m_PickScene.m_BottomScenePriceView.SetActive( true );
				m_PickScene.m_BottomSceneSellControl.SetActive( true );
				
				// Tap states 1 to 4 keep the unit count the stepper just produced, subject to the
				// clamps below.
				if ( inTapState == 0 )
				{
					mUnitCount = (int)System.Math.Floor( (float)storedItemCount / 2.0f );
				}
				// A unit count of 0 is raised to 1, then the stored and max counts cap it; with 0
				// stored the result goes back to 0.
				if ( mUnitCount == 0 )
				{
					mUnitCount = 1;
				}
				
				if ( mUnitCount > storedItemCount )
				{
					mUnitCount = (int)storedItemCount;
				}
				if ( mUnitCount > maxUnit )
				{
					mUnitCount = maxUnit;
				}

				if ( m_PickScene.m_BottomSceneServingIcon != null )
				{
					// Old icon children are removed so each refresh leaves a single icon.
					m_PickScene.m_BottomSceneServingIcon.gameObject.RemoveAllChilds();
					
					// Each texture name loaded for the icon is recorded once in
					// mLoadedTextureNames.
					SCGameObjectManager.Instance.FillItemForElement( m_PickScene.m_BottomSceneServingIcon, inGameEntity.GetEntityType(), (int)inGameEntity.GetEntityID(), true, ( Texture2D texObj ) => 
					{ 
						if ( mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains( texObj.name ) )
						{
							mLoadedTextureNames.Add( texObj.name );
						}
					}, "orderNowScene/", true );

					m_PickScene.m_BottomSceneServingIcon.preserveAspect = true;
				}
				
				// After a unit change the price follows the units: a max of 40 and 3 units give
				// 120, halved to 60.
				if ( inTapState == 1 || inTapState == 2 )
				{
					mPriceCount = maximumSalesPrice * mUnitCount;
					mPriceCount = (int)System.Math.Floor((float)(mPriceCount / 2.0f));
				}
				
				// Clamps the price to the valid range for the current units: with min 10, max 40
				// and 3 units, it ends between 30 and 120.
				if ( mPriceCount == 0 || mPriceCount < ( minimumSalesPrice * mUnitCount) )
				{
					mPriceCount = minimumSalesPrice * mUnitCount;
				}
				
				if ( mPriceCount > (maximumSalesPrice * mUnitCount) )
				{
					mPriceCount = (maximumSalesPrice * mUnitCount);
				}

				// Each disabled stepper also clears its held flag, so a repeat running in Update
				// stops at the limit.
				if ( mUnitCount > 1 )
				{
					m_PickScene.m_BottomSceneServingMinus.GetComponent<Button>().interactable = true;
				}
				else
				{
					m_PickScene.m_BottomSceneServingMinus.GetComponent<Button>().interactable = false;
					mHasTappedUnitMinus = false;
				}
				
				// Plus is disabled once units reach either the max sale count or the stored count.
				if ( mUnitCount >= maxUnit || mUnitCount >= storedItemCount )
				{
					m_PickScene.m_BottomSceneServingPlus.GetComponent<Button>().interactable = false;
					mHasTappedUnitPlus = false;
				}
				else
				{
					m_PickScene.m_BottomSceneServingPlus.GetComponent<Button>().interactable = true;
				}

				if ( mPriceCount <= ( minimumSalesPrice * mUnitCount) )
				{
					m_PickScene.m_BottomScenePriceMinus.GetComponent<Button>().interactable = false;
					mHasTappedPriceMinus = false;
				}
				else
				{
					m_PickScene.m_BottomScenePriceMinus.GetComponent<Button>().interactable = true;
				}
				
				if ( mPriceCount >= ( maximumSalesPrice * mUnitCount) )
				{
					m_PickScene.m_BottomScenePricePlus.GetComponent<Button>().interactable = false;
					mHasTappedPricePlus = false;
				}
				else
				{
					m_PickScene.m_BottomScenePricePlus.GetComponent<Button>().interactable = true;
				}
				
				// The format {0:n0} prints a whole number with group separators, for example 1,234
				// for 1234 in cultures that group by thousands.
				m_PickScene.m_BottomSceneServingValue.SetText( string.Format( "{0:n0}", mUnitCount) );
				m_PickScene.m_BottomScenePriceValue.SetText( string.Format( "{0:n0}", mPriceCount ) );
				
				// The discount is the floored percentage below full retail: retail 120 and price
				// 60 give 50, while price 100 gives floor(16.67) = 16.
				int retailPrice = maximumSalesPrice * mUnitCount;
				int discount = (int)System.Math.Floor(((retailPrice - mPriceCount) * 100.0f) / retailPrice);

				int minDiscount = SCGameVariablesConfigManager.Instance().GetFoodTruckMinimumDiscountPercent();
				int maxDiscount = SCGameVariablesConfigManager.Instance().GetFoodTruckMaximumDiscountPercent();
				// At or above the configured max percent the red tag shows; from the min up to the
				// max the yellow tag shows; below the min neither shows.
				if (discount >= maxDiscount)
				{
					m_PickScene.m_RedDiscountTag.SetActive(true);
					m_PickScene.m_YellowDiscountTag.SetActive(false);
				}
				else if(discount >= minDiscount && discount <=maxDiscount)
				{
					m_PickScene.m_YellowDiscountTag.SetActive(true);
					m_PickScene.m_RedDiscountTag.SetActive(false);
				}
				else
				{
					m_PickScene.m_RedDiscountTag.SetActive(false);
					m_PickScene.m_YellowDiscountTag.SetActive(false);
				}
			}
			else
			{
				// With nothing selected, the controls are hidden, zeros are shown and every button
				// is disabled, clearing all held flags.
				m_PickScene.m_BottonSceneServingView.SetActive( false );
				m_PickScene.m_BottomScenePriceView.SetActive( false );
				m_PickScene.m_BottomSceneSellControl.SetActive( false );
				m_PickScene.m_BottomSceneServingValue.SetText( 0.ToString() );
				m_PickScene.m_BottomScenePriceValue.SetText( 0.ToString() );
				m_PickScene.m_RedDiscountTag.SetActive(false);
				m_PickScene.m_YellowDiscountTag.SetActive(false);
				
				m_PickScene.m_BottomSceneServingMinus.GetComponent<Button>().interactable = false;
				mHasTappedUnitMinus = false;
				
				m_PickScene.m_BottomSceneServingPlus.GetComponent<Button>().interactable = false;
				mHasTappedUnitPlus = false;
				
				m_PickScene.m_BottomScenePriceMinus.GetComponent<Button>().interactable = false;
				mHasTappedPriceMinus = false;
				
				m_PickScene.m_BottomScenePricePlus.GetComponent<Button>().interactable = false;
				mHasTappedPricePlus = false;
				
				m_PickScene.m_BottomSceneSellControl.GetComponent<Button>().interactable = false;
			}
		}
		
		/// <summary>
		/// Shows units and the product of price and units, enables minus only above one unit, and
		/// disables plus, both price steppers and sell. Unlike UpdateAddItemScene, it applies no
		/// clamps.
		/// </summary>
		public void UpdateAddItemControl()
		{
			m_PickScene.m_BottomSceneServingValue.SetText(string.Format( "{0:n0}", mUnitCount));
			m_PickScene.m_BottomScenePriceValue.SetText(string.Format( "{0:n0}", (mPriceCount * mUnitCount)));
			
			if ( mUnitCount > 1 )
			{
				m_PickScene.m_BottomSceneServingMinus.GetComponent<Button>().interactable = true;
			}
			else
			{
				m_PickScene.m_BottomSceneServingMinus.GetComponent<Button>().interactable = false;
			}

			m_PickScene.m_BottomSceneServingPlus.GetComponent<Button>().interactable = false;
			m_PickScene.m_BottomScenePriceMinus.GetComponent<Button>().interactable = false;
			m_PickScene.m_BottomScenePricePlus.GetComponent<Button>().interactable = false;
			m_PickScene.m_BottomSceneSellControl.GetComponent<Button>().interactable = false;
		}
		
		/// <summary>
		/// Places the offer only when the chef store dialog exists and is active. That dialog
		/// receives the slot, item, units and total price; an event records the entity name (empty
		/// if no entity is found), the order wheel on the terrain is refreshed and trading activity
		/// is tracked. The dialog closes in either case.
		/// </summary>
		public void SellIngredient()
		{
			ChefStoreScene chefDiag = SceneHandler.Instance().GetDialogScene<ChefStoreScene>( (int)SceneHandler.SceneType.ChefStoreScene );
			if ( chefDiag != null && chefDiag.gameObject.activeSelf  )
			{
				chefDiag.PlaceItemForSale( (int)mSelectedSlotId, (int)mSelectedIngredientId, mUnitCount, mPriceCount );
				SCGameEntity inGameEntity = SCGameEntityManager.Instance.GetGameEntity( mSelectedIngredientId );
				string entityName = string.Empty;

				if (inGameEntity != null)
				{
					entityName = inGameEntity.GetEntityName();
				}

				SCEventManager.Instance.SendChefsStoreItemPutForSoldEvent(entityName, mUnitCount, mPriceCount);

				SCUserInterfaceManager.Instance().GetGameScene().UpdateOrderWheelOnTerrain();
				SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eTrading);
			}
			
			CloseDialog();
		}
		
		public void SetupProgressBar()
		{
		}
		
		/// <summary>
		/// Fills the capacity label as stored over maximum for the current tab, for example
		/// 1,250/2,000.
		/// </summary>
		public void UpdateProgressIndicator()
		{
			int maxCapacity = 0;
			int capacity = 0;
			
			if ( mCurrentTab == (int)StoreTabTags.eST_RecipeTab )
			{
				maxCapacity = (int)GetCurrentRecipeStorageMaxCapacity();
				capacity = (int)GetCurrentRecipeStorageCapacity();
			}
			else
			{
				maxCapacity = (int)GetCurrentFarmStorageMaxCapacity();
				capacity = (int)GetCurrentFarmStorageCapacity();
			}
			
			m_PickScene.m_CapacityValue.SetText(string.Format( "{0:n0}/{1:n0}", capacity, maxCapacity) );
		}

		/// <summary>
		/// Sums the cooked counts of the IDs in mRecipeIDList, reading current game state rather
		/// than the counts seen when the list was built.
		/// </summary>
		public uint GetCurrentRecipeStorageCapacity()
		{
			uint retCapacity = 0;

			Dictionary<uint, uint> recipeDict = SCGameStateManager.Instance.GetCookedRecipes();
			foreach(int recipeId in mRecipeIDList)
			{
				retCapacity += recipeDict[(uint)recipeId];
			}
			
			return retCapacity;
		}
		
		/// <summary>
		/// Capacity of the first pantry storage object, or 0 when there is none.
		/// </summary>
		public uint GetCurrentRecipeStorageMaxCapacity()
		{
			uint retCapacity = 0;
			
			List<SCGameObject> steamTableStorageGOs = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (uint)SCStorageSubTypes.eSCStorageTypePantry, false);
			if ( steamTableStorageGOs.Count > 0 )
			{
				SCStorageObject steamTableObject = (SCStorageObject)steamTableStorageGOs[0];
				retCapacity = steamTableObject.GetStorageCapacity();
			}
			
			return retCapacity;
		}
		
		/// <summary>
		/// Works like the recipe sum, but IDs no longer present in the cabinet dictionary are
		/// skipped.
		/// </summary>
		public uint GetCurrentFarmStorageCapacity()
		{
			uint retCapacity = 0;

			Dictionary<uint, uint> farmIngredientDict = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredients();
			foreach(int ingredientId in mWoodenCabinetItemIDList)
			{
				uint ingId = (uint)ingredientId;
				if ( farmIngredientDict.ContainsKey( ingId ) )
				{
					retCapacity += farmIngredientDict[ingId];
				}
			}
			
			return retCapacity;
		}
		
		private uint GetCurrentFarmStorageMaxCapacity()
		{
			uint retCapacity = 0;

			List<SCGameObject> woodenRackStorageGOs = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeStorage, (uint)SCStorageSubTypes.eSCStorageTypeWoodenCabinet , false);
			if ( woodenRackStorageGOs.Count > 0 )
			{
				SCStorageObject woodenRackObject = (SCStorageObject)woodenRackStorageGOs[0];
				retCapacity = woodenRackObject.GetStorageCapacity();
			}
			
			return retCapacity;
		}
			
		/// <summary>
		/// Returns the entity name at a list position, or kStoreItemPickSceneDefaultItemName when
		/// the index is past the end or no entity matches.
		/// </summary>
		public string GetRecipeListItemNameAtIndex( int index )
		{
			string name = kStoreItemPickSceneDefaultItemName;

			if ( mRecipeIDList.Count > 0 && index < mRecipeIDList.Count )
			{
				int recipeId = mRecipeIDList[index];
				SCGameEntity inEntity = SCGameEntityManager.Instance.GetGameEntity( (uint)recipeId );
				if ( inEntity != null )
				{
					name = inEntity.GetEntityName();
				}
			}
		
			return name;
		}
		
		/// <summary>
		/// Cooked count at a list position, or 0 past the end of the list.
		/// </summary>
		private uint GetRecipeListItemCountAtIndex( int index )
		{
			uint itemCount = 0;

			if ( mRecipeIDList.Count > 0 && index < mRecipeIDList.Count )
			{
				int recipeId = mRecipeIDList[index];
				
				Dictionary<uint, uint> cachedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
				itemCount = cachedRecipes[(uint)recipeId];
			}

			return itemCount;
		}
		
		/// <summary>
		/// Cooked count for an entity ID; 0 for ID 0, which is what the refresh methods pass when
		/// nothing is selected.
		/// </summary>
		private uint GetRecipeListItemCountForEntityId ( uint inEntityId )
		{
			uint itemCount = 0;

			if ( inEntityId > 0 )
			{
				Dictionary<uint, uint> cachedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
				itemCount = cachedRecipes[inEntityId];
			}
			
			return itemCount;
		}
		
		/// <summary>
		/// Activates inItem and fills its Image with the completed-recipe picture, recording each
		/// loaded texture name once. Past the end of the list, inItem is left as it is.
		/// </summary>
		public void GetRecipeListItemImageAtIndex ( int index, GameObject inItem )
		{
			if ( mRecipeIDList.Count > 0 && index < mRecipeIDList.Count )
			{
				int recipeId = mRecipeIDList[index];
				SCGameEntity inEntity = SCGameEntityManager.Instance.GetGameEntity( (uint)recipeId );
				if ( inEntity != null )
				{
					inItem.SetActive( true );
					SCGameObjectManager.Instance.FillRecipeForElement( inItem.GetComponent<Image>(), recipeId, SCCookStates.eSCCookStateComplete, true, ( Texture2D texObj ) => 
					{ 
						if ( mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains( texObj.name ) )
						{
							mLoadedTextureNames.Add( texObj.name );
						}
					} );
				}
			}
		}
		
		/// <summary>
		/// Works like GetRecipeListItemNameAtIndex, but for the cabinet list.
		/// </summary>
		public string GetFarmListItemNameAtIndex( int index )
		{
			string name = kStoreItemPickSceneDefaultItemName;

			if ( mWoodenCabinetItemIDList.Count > 0 && index < mWoodenCabinetItemIDList.Count )
			{
				int farmItem = mWoodenCabinetItemIDList[index];
				SCGameEntity inEntity = SCGameEntityManager.Instance.GetGameEntity( (uint)farmItem );
				if ( inEntity != null )
				{
					name = inEntity.GetEntityName();
				}
			}

			return name;
		}
		
		/// <summary>
		/// Count at a cabinet list position; 0 past the end, for a non-positive ID, or when the
		/// ingredient is no longer stored.
		/// </summary>
		private uint GetFarmListItemCountAtIndex( int index )
		{
			uint itemCount = 0;

			if ( mWoodenCabinetItemIDList.Count > 0 && index < mWoodenCabinetItemIDList.Count )
			{
				int farmId = mWoodenCabinetItemIDList[index];
				
				Dictionary<uint, uint> cachedRecipes = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredients();
				
				if ( farmId > 0 && cachedRecipes.ContainsKey((uint)farmId) )
				{
					itemCount = cachedRecipes[(uint)farmId];
				}
			}

			return itemCount;
		}
		
		/// <summary>
		/// Count for an ingredient ID, or 0 when the ID is 0 or absent from the cabinet dictionary.
		/// </summary>
		private uint GetFarmListItemCountForEntityId ( uint inEntityId )
		{
			uint itemCount = 0;
			Dictionary<uint, uint> cachedRecipes = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredients();

			if ( inEntityId > 0 && cachedRecipes.ContainsKey(inEntityId) )
			{
				itemCount = cachedRecipes[inEntityId];
			}

			return itemCount;
		}
		
		/// <summary>
		/// Builds the image path from the ingredient base image path and the ingredient's image
		/// name, then loads it into inItem's Image.
		/// </summary>
		public void GetFarmListItemImageAtIndex ( int index, GameObject inItem )
		{
			if ( mWoodenCabinetItemIDList.Count > 0 && index < mWoodenCabinetItemIDList.Count )
			{
				int ingredient = mWoodenCabinetItemIDList[index];
				SCGameEntity inEntity = SCGameEntityManager.Instance.GetGameEntity( (uint)ingredient );
				if ( inEntity != null )
				{
					inItem.SetActive( true );
					
					string basePath = SCGameEntityManager.Instance.GetImagePath( SCGameEntityTypes.eSCGameEntityTypeIngredients, 0 );
					string entityPath = basePath + "/" + inEntity.GetIngredientImageName();
					UIUtilities.FillImage( inItem.GetComponent<Image>(), entityPath, null, "gen_texture/", true );
				}
			}
		}
		
		/// <summary>
		/// Called by a storage sub-scene when the player taps an item. Both counts are zeroed so
		/// the defaults come from the new item rather than the last one;
		/// InitializeItemCountAndPrice reads the selection from the sub-scene itself, and
		/// UpdateAddItemScene then clamps and redraws.
		/// </summary>
		public void SelectedObject( object sendingObj, object selectedObj )
		{
			SCAudioManager.SC_PLAY_SFX( "tap" );
			int index = System.Convert.ToInt32( selectedObj );
			mUnitCount = 0;
			mPriceCount = 0;
			
			SCAudioManager.SC_PLAY_SFX( "tap" );
			InitializeItemCountAndPrice( index );
			UpdateAddItemScene();
		}
		
		public void Notify( object sendingObj, object obj )
		{
		}
		
		/// <summary>
		/// Starts a hold on one stepper: it sets that stepper's held flag, restarts the timer at 0
		/// so the step size starts at 2^0, and arms mIsFirstTap. Reached through HandleButtonAction
		/// from the pointer-down trigger.
		/// </summary>
		public void HandleControlTouchBegin( object inObject )
		{
			GameObject obj = (GameObject)inObject;
			
			if ( obj == m_PickScene.m_BottomScenePricePlus )
			{
				mHasTappedPricePlus = true;
				
				mStartTime = 0;
				mRefreshTime = 0;
				mIsFirstTap = true;
			}
			else if ( obj == m_PickScene.m_BottomScenePriceMinus )
			{
				mHasTappedPriceMinus = true;
				
				mStartTime = 0;
				mRefreshTime = 0;
				mIsFirstTap = true;
			}
			else if ( obj == m_PickScene.m_BottomSceneServingPlus )
			{
				mHasTappedUnitPlus = true;
				
				mStartTime = 0;
				mRefreshTime = 0;
				mIsFirstTap = true;
			}
			else if ( obj == m_PickScene.m_BottomSceneServingMinus )
			{
				mHasTappedUnitMinus = true;
				
				mStartTime = 0;
				mRefreshTime = 0;
				mIsFirstTap = true;
			}
		}
		
		/// <summary>
		/// Runs on pointer exit; it clears only the held flag and leaves mIsFirstTap unchanged.
		/// </summary>
		public void HandleControlTouchMoved( object inObject )
		{
			GameObject obj = (GameObject)inObject;
			
			if ( obj == m_PickScene.m_BottomScenePricePlus )
			{
				mHasTappedPricePlus = false;
			}
			else if ( obj == m_PickScene.m_BottomScenePriceMinus )
			{
				mHasTappedPriceMinus = false;
			}
			else if ( obj == m_PickScene.m_BottomSceneServingPlus )
			{
				mHasTappedUnitPlus = false;
			}
			else if ( obj == m_PickScene.m_BottomSceneServingMinus )
			{
				mHasTappedUnitMinus = false;
			}
		}
		
		/// <summary>
		/// Runs on pointer up; it stops the repeat for that control and plays the tap sound.
		/// </summary>
		public void HandleControlTouchEnd( object inObject )
		{
			GameObject obj = (GameObject)inObject;
			
			if ( obj == m_PickScene.m_BottomScenePricePlus )
			{
				mHasTappedPricePlus = false;
				SCAudioManager.SC_PLAY_SFX( "tap" );
			}
			else if ( obj == m_PickScene.m_BottomScenePriceMinus )
			{
				mHasTappedPriceMinus = false;
				SCAudioManager.SC_PLAY_SFX( "tap" );
			}
			else if ( obj == m_PickScene.m_BottomSceneServingPlus )
			{
				mHasTappedUnitPlus = false;
				SCAudioManager.SC_PLAY_SFX( "tap" );
			}
			else if ( obj == m_PickScene.m_BottomSceneServingMinus )
			{
				mHasTappedUnitMinus = false;
				SCAudioManager.SC_PLAY_SFX( "tap" );
			}
		}

		/// <summary>
		/// Drives held steppers. mStartTime grows every frame, and a step runs when more than 0.05
		/// seconds have passed since the last one and either the first step is pending or the hold
		/// has passed 0.5 seconds, so between those times no steps run. Each step is
		/// (int)2^mStartTime: 1 below one second, 2 at one second, 4 at two seconds and 8 at three,
		/// so long holds speed up.
		/// </summary>
		public void Update()
		{
			mStartTime += Time.deltaTime;
			if ( (mStartTime - mRefreshTime) > 0.05 )
			{
				if ( mCanIncrementByExpo || mIsFirstTap )
				{
					mRefreshTime = mStartTime;
					mIsFirstTap = false;

					if ( mHasTappedPricePlus )
					{
						// Plus steps pass tap states 4 and 2, so UpdateAddItemScene clamps the
						// result and disables the control at its limit.
						mPriceCount += (int)System.Math.Pow( 2, mStartTime );
						UpdateAddItemScene( 4 );
					}
					if ( mHasTappedPriceMinus )
					{
						// Price minus is floored at 1 here; UpdateAddItemScene then raises it to
						// the minimum for the current units if needed.
						if (mPriceCount > 1)
						{
							mPriceCount -= (int)System.Math.Pow( 2, mStartTime );
						}
						
						if (mPriceCount < 1)
						{
							mPriceCount = 1;
						}
						UpdateAddItemScene( 3 );
					}
					if ( mHasTappedUnitPlus )
					{
						mUnitCount += (int)System.Math.Pow( 2, mStartTime );
						UpdateAddItemScene( 2 );
					}
					if ( mHasTappedUnitMinus )
					{
						if (mUnitCount > 1)
						{
							// The unit step can overshoot below 1, for example 3 minus 4 at two
							// seconds, and is floored at 1 next.
							mUnitCount -= (int)System.Math.Pow( 2, mStartTime );
						}
						
						if (mUnitCount < 1)
						{
							mUnitCount = 1;
						}
						UpdateAddItemScene( 1 );
					}
				}
			}
			
			// Evaluated after the step check, so the faster mode takes effect from the next frame.
			if ( mStartTime >= 0.5 )
			{
				mCanIncrementByExpo = true;
			}
			else
			{
				mCanIncrementByExpo = false;
			}
		}

		public override void CloseDialog()
		{
			base.CloseDialog();
		}
		#region GUI CALLBACKS
		
		/// <summary>
		/// Single step from onClick; ignored when Update already took the first step of this press.
		/// </summary>
		public void UnitIncrementerTapped()
		{
			if ( mIsFirstTap )
			{
				mIsFirstTap = false;
				mUnitCount++;
				UpdateAddItemScene( 2 );
			}
		}
		
		/// <summary>
		/// Single decrement that never goes below 1; tap state 1 also resets the price to half the
		/// new retail price.
		/// </summary>
		public void UnitDecrementerTapped()
		{
			if ( mIsFirstTap )
			{
				mIsFirstTap = false;
				if ( mUnitCount > 1 )
				{
					mUnitCount--;
				}
				UpdateAddItemScene( 1 );
			}
		}
		
		/// <summary>
		/// Single price increment; tap state 4 keeps the new price unless it exceeds the max price
		/// times units.
		/// </summary>
		public void PriceIncrementerTapped()
		{
			if ( mIsFirstTap )
			{
				mIsFirstTap = false;
				mPriceCount++;
				UpdateAddItemScene( 4 );
			}
		}
		
		/// <summary>
		/// Single price decrement, floored at 1, then raised to the minimum for the units by
		/// UpdateAddItemScene.
		/// </summary>
		public void PriceDecrementerTapped()
		{
			if ( mIsFirstTap )
			{
				mIsFirstTap = false;
				if ( mPriceCount > 1 )
				{
					mPriceCount--;
				}
				UpdateAddItemScene( 3 );
			}
		}
		
		public void SellButtonTapped()
		{
			SellIngredient();
		}

		#endregion

		/// <summary>
		/// Called by a storage sub-scene to close the whole dialog.
		/// </summary>
		public void StorageSceneClose()
		{
			CloseDialog();
		}
		
		/// <summary>
		/// Records a texture name once in mLoadedTextureNames.
		/// </summary>
		public void SetLoadedTextureName( string inTextureName )
		{
			if ( mLoadedTextureNames != null && !mLoadedTextureNames.Contains( inTextureName ) )
			{
				mLoadedTextureNames.Add( inTextureName );
			}
		}

		/// <summary>
		/// Derives and redraws the bottom controls again for whatever item the current sub-scene
		/// has selected.
		/// </summary>
		public void UpdateScene()
		{
			InitializeItemCountAndPrice( 0 );
			UpdateAddItemScene();
		}

		/// <summary>
		/// The tutorial handler sees every button tag first; when it returns true, the tap counts
		/// as the tutorial's expected action and the normal handling below is skipped.
		/// </summary>
		public void HandleButtonAction( int inButtonTag )
		{
			bool expectedAction = SCTutorialManager.Instance().GetTutorialHandler().StoreItemPickButtonTappedCallback( (uint)inButtonTag );
			if ( !expectedAction )
			{
				switch( inButtonTag )
				{
					case (int)PickSceneButtonTags.ePST_Close:
						CloseDialog();
						break;
					case (int)PickSceneButtonTags.ePST_VegTab:
						SelectTab( (int)StoreTabTags.eST_FarmTab );
						break;
					case (int)PickSceneButtonTags.ePST_RecipeTab:
						SelectTab( (int)StoreTabTags.eST_RecipeTab );
						break;
					case (int)PickSceneButtonTags.ePST_SellButton:
						SellButtonTapped();
						break;
					// Pointer-down tags start a hold; the matching onClick handler performs the
					// short-press step.
					case (int)PickSceneButtonTags.ePST_ServingMin1Down:
						HandleControlTouchBegin( m_PickScene.m_BottomSceneServingMinus );
						break;
					case (int)PickSceneButtonTags.ePST_ServingPlus1Down:
						HandleControlTouchBegin( m_PickScene.m_BottomSceneServingPlus );
						break;
					case (int)PickSceneButtonTags.ePST_PriceMin1Down:
						HandleControlTouchBegin( m_PickScene.m_BottomScenePriceMinus );
						break;
					case (int)PickSceneButtonTags.ePST_PricePlus1Down:
						HandleControlTouchBegin( m_PickScene.m_BottomScenePricePlus );
						break;
				}
			}
		}

	}
}

/*
 * Runs a store dialog where the player browses decorative items in a cover-flow carousel under a
 * normal tab and a garden tab, then buys or places the item in the centre. SetupScene fills the
 * labels and sizes the carousel elements. It then restores the last tab and index, or jumps to the
 * first newly unlocked item, and builds the carousel through SelectTab, which fetches, filters and
 * sorts the tab's entities. The shared state is mCoverFlowItems and mSelectedItemIndex, an index
 * into that list that UpdateDescription, UpdateControls, BuyButtonTapped and ShowInfoDialogBegin
 * all read. Carousel selection arrives through SelectedCoverFlowElementIndex, which stores the
 * index and refreshes the labels and the buy button. Closing saves the tab and index for the next
 * opening, unless the tutorial handler keeps the dialog open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Neuron;

namespace StarChef
{
	public class TableSetScene : DialogScene, CCoverFlowDelegate
	{
		public GameObject mSceneContainer;

		public GameObject mSceneDecoHolder;
		public GameObject mSceneStorageHolder;
		public GameObject mSceneCloseButton;
		public GameObject mSceneBuyButton;
		public GameObject mSceneLockBg;
		public GameObject mSceneLock;
		public GameObject mSceneCoinBg;
		// scene top
		public GameObject mSceneTop;
		// scene bottom
		public GameObject mSceneBottom;
		public GameObject mSceneMoreTextImage;
		
		public UnityEngine.UI.Text mSceneMaxText;
		public UnityEngine.UI.Text mSceneMaxValueText;
		public UnityEngine.UI.Text mSceneNameText;
		public UnityEngine.UI.Text mSceneDescriptionText;
		public UnityEngine.UI.Text mSceneCoinText;
		public UnityEngine.UI.Text mSceneDecoValText;
		public UnityEngine.UI.Text mSceneStorageText;
		public UnityEngine.UI.Text mSceneBuyButtonText;
		public UnityEngine.UI.Text mStoreHeaderText;
		
		public GameObject mSceneInfoControl;
		public GameObject mSceneInfoScene;
		public GameObject mSceneInfoBg;
		public UnityEngine.UI.Text mSceneInfoText;
		
		public GameObject mSceneInfoLayer;
		
		public GameObject mSceneDescriptionPanel;
		
		public OnOffControl mSceneInfoTab;
		
		public UnityEngine.UI.Text mSceneLockedText;

		public GameObject mSceneNormalTableIcon;
		public GameObject mSceneNormalTableNotif;
		public UnityEngine.UI.Text mSceneNormalTableNotifText;
		
		public GameObject mSceneGardenTableIcon;
		public GameObject mSceneGardenTableNotif;
		public UnityEngine.UI.Text mSceneGardenTableNotifText;
		
		
		public TabOnOffControl mSceneNormalTableTab;
		public TabOnOffControl mSceneGardenTableTab;

		public GameObject mSceneTapArea;

		public CoverFlowElement mCoverFlowElement;
		
		public GameObject mCoverFlowItemGORef;
		
		public UnityEngine.UI.Image mCoinIcon;
		
		public GameObject mPlaceTextHolder;
		
		/// <summary>
		/// Entities shown in the carousel for the current tab, already filtered by
		/// SCTableSetSceneFilter and sorted by unlock level; SelectTab replaces it whenever a tab
		/// is selected.
		/// </summary>
		List<SCGameEntity> mCoverFlowItems;
		CSize mElementSize;
		/// <summary>
		/// Index into mCoverFlowItems of the centred item. It can be set before the list is built,
		/// from saved state or CheckForNewItemIndex, so UpdateDescription and UpdateControls check
		/// it against the list count before indexing.
		/// </summary>
		int mSelectedItemIndex;
		float mInitialPlaceForBottomElement;
		/// <summary>
		/// Tab currently shown. SelectTab overwrites it only after RestorePreviousTab has switched
		/// off the old tab's control, and SaveCurrentState stores it as an int.
		/// </summary>
		SCTableSetTabNames mPreviousTab;
		bool mInitialized;
		
		/// <summary>
		/// Unique ids of the delayed image-load calls scheduled by GetElementsForEntities, which
		/// creates the list on first use.
		/// </summary>
		List<int> mTweenIds;
		
		/// <summary>
		/// Buy label position captured once in Initialize. UpdateDescription puts the label back
		/// here after it has been moved to mPlaceTextHolder for the place action.
		/// </summary>
		Vector3 mBuyBtnTxtInitPos ;
		
		public GameObject mLockedUI;
		public UnityEngine.UI.Text mStarUnlockText;

		#region CoverFlow Delegate

		/// <summary>
		/// These CCoverFlowDelegate members are empty, so the scene takes no action on these
		/// carousel events.
		/// </summary>
		public void CoverFlowTouchesEnded ()
		{

		}

		public void WillStartToMoveToIndex (int inIndex)
		{
		}

		public void CoverFlowTouchesMoved ()
		{

		}

		public void ReachedToIndex (int inIndex)
		{

		}
		#endregion

		#region  Initialization
		
		/// <summary>
		/// The body runs once per instance because SetupScene may run again. A second capture could
		/// record the buy label at the place-holder position that UpdateDescription moved it to. It
		/// also lets a tap outside the dialog close it.
		/// </summary>
		void Initialize ()
		{
			if (mInitialized == false) {
				mElementSize = CGeometry.CSizeMake (0, 0);
				
				mSelectedItemIndex = 0;
				
				mBuyBtnTxtInitPos = mSceneBuyButtonText.transform.localPosition;
				
				CanCloseDialogForOutsideTap = true;
				mInitialized = true;
			}

		}

		public override void Awake()
		{
			base.Awake();

			// Hides the shared HUD buttons while the store is open, and on non-iPad devices the
			// top menu as well; OnDestroy shows them again.
			if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true, false);

				if (SCUtilities.IsDeviceIPad() == false)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
				}
			}
		}

		public override void OnDestroy()
		{

			if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				// The store button comes back only at level 3 with tutorial 34, or at level 1 with
				// tutorial 1102. For example, level 3 with tutorial 35 leaves it hidden.
				uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

				uint tutorialNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();

				bool showStoreButton = (level == 3 && tutorialNumber == 34) ||
					(level == 1 && tutorialNumber == 1102);

				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, showStoreButton);

				if (SCUtilities.IsDeviceIPad() == false)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
				}
			}
			
			// Detaches this scene from the carousel before base teardown so carousel callbacks no
			// longer reach it.
			mCoverFlowElement.SetDelegate (null);

			SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdTableSet);

			base.OnDestroy();
		}

		#endregion

		#region  SetUp
		
		public override void SetupScene()
		{
			base.SetupScene();

			// Add Margin
			if (SCUtilities.IsDeviceIPhoneX())
			{
				// Moves the dialog up 15 units and mBackBGGO down 15 units, but only when banner
				// config 8 exists, is enabled and AdMob banners can be shown.
				SCAdConfig inAdConfig = SCAdConfigManager.Instance.GetBannerAdConfigWithId(8);
				if (inAdConfig != null && inAdConfig.IsEnabled() && SCAdManager.Instance.CanShowAdMobBannerAds())
				{
					Vector3 pos = gameObject.transform.localPosition;
					pos.y += 15;
					gameObject.transform.localPosition = pos;
					pos = mBackBGGO.transform.localPosition;
					pos.y -= 15;
					mBackBGGO.transform.localPosition = pos;
				}
			}


			// Must run before the labels are set and before LoadPreviousState, since it fixes
			// mBuyBtnTxtInitPos and gives mElementSize its 0x0 starting value.
			Initialize ();

			// header
			SCTextConfigManager.Instance ().ApplyTextToTextComponent (mStoreHeaderText, "store_header_text", false, true, false);

            if (mSceneTop != null)
            {
                // The info popup starts hidden, and the counters get placeholder text that
                // UpdateDescription replaces once an item is selected.
                mSceneInfoScene.SetActive(false);
			
                SCTextConfigManager.Instance ().ApplyTextToTextComponent (mSceneInfoText, "tbl_scene_max_info", false, false, false);
			
                if (mSceneNameText != null) {
                    SCTextConfigManager.Instance ().ApplyTextToTextComponent (mSceneNameText, "tbl_scene_name", false, false, false);
                }
			
                SCTextConfigManager.Instance ().ApplyTextToTextComponent (mSceneMaxText, "tbl_scene_max", false, false, false);
                SCTextConfigManager.Instance ().ApplyTextToTextComponent (mSceneMaxValueText, "tbl_scene_max_val", true, false, false);
                mSceneMaxValueText.SetText ("1/1");
			
                if (mSceneDecoValText != null) {
                    SCTextConfigManager.Instance ().ApplyTextToTextComponent (mSceneDecoValText, "tbl_scene_deco_val", true, false, false);
                    mSceneDecoValText.SetText ("1");
                }
			
                if (mSceneStorageText != null) {
                    SCTextConfigManager.Instance ().ApplyTextToTextComponent (mSceneStorageText, "tbl_scene_stock_val", false, false, false);
                    mSceneStorageText.SetText ("0");
                }
			
                // lock BG line and lock grid off
                mSceneLockBg.SetActive (false);
                mSceneLock.SetActive (false);
			
                // Tabs :

                if (!SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked (20)) {
                    // Garden tab
                    mSceneGardenTableTab.gameObject.SetActive (false);
				
                    // Normal tab
                    mSceneNormalTableTab.gameObject.SetActive (false);
                }
			
                // The carousel must be initialised and mElementSize known before LoadPreviousState
                // runs, because SelectTab passes that size into the cover-flow layout and every
                // element frame.
                mCoverFlowElement.Initialize ();
                mCoverFlowElement.SetDelegate (this);
			
                // Element width is 300 on iPad and 210 elsewhere, and the height follows the
                // carousel frame. If mSceneTop is null this block is skipped and the size stays
                // 0x0.
                CRect frameRect = mCoverFlowElement.GetFrame ();
                if (SCUtilities.IsDeviceIPad ())
                    mElementSize = CGeometry.CSizeMake (300, frameRect.size.height);
                else
                    mElementSize = CGeometry.CSizeMake (210, frameRect.size.height);
			
                // Badges start hidden showing "0"; SelectTab recomputes them from the unlocked
                // counts.
                mSceneNormalTableNotif.SetActive (false);
                mSceneNormalTableNotifText.SetText ("0");
                mSceneGardenTableNotif.SetActive (false);
                mSceneGardenTableNotifText.SetText ("0");
            }

            if (mSceneBottom != null)
            {
                Vector3 pos = mSceneBottom.transform.localPosition;
                mSceneBottom.transform.localPosition = pos;
			
                // Bottom panel labels get their text configuration here. The price and place text
                // is set per item later by UpdateDescription.
                SCTextConfigManager.Instance ().ApplyTextToTextComponent (mSceneCoinText, "tbl_scene_coins", false, false, false);
                SCTextConfigManager.Instance ().ApplyTextToTextComponent (mSceneBuyButtonText, "tbl_scene_buy", true, false, false);

                if (mSceneDescriptionText != null) {
                    SCTextConfigManager.Instance ().ApplyTextToTextComponent (mSceneDescriptionText, "tbl_scene_desc", false, false, false);
                }
			
                if (mSceneDecoValText != null) {
                    SCTextConfigManager.Instance ().ApplyTextToTextComponent (mSceneDecoValText, "tbl_scene_deco_val", true, false, false);
                    mSceneDecoValText.SetText ("1");
                }
			
                if (mSceneStorageText != null) {
                    SCTextConfigManager.Instance ().ApplyTextToTextComponent (mSceneStorageText, "tbl_scene_stock_val", true, false, false);
                    mSceneStorageText.SetText ("0");
                }
			
                if (mSceneLockedText != null) {
                    SCTextConfigManager.Instance ().ApplyTextToTextComponent (mSceneLockedText, "tbl_scene_lckd", false, false, false);
                }
			
                if (mSceneDescriptionPanel != null)
                    mSceneDescriptionPanel.SetActive (false);
			
            }
			
            // Order matters here. LoadPreviousState picks the tab and index and builds the
            // carousel, ShowCoverflowAnimation slides to that index, and only then is the tutorial
            // handler told that setup is done.
            LoadPreviousState ();
			
            ShowCoverflowAnimation ();

            SCTutorialManager.Instance ().GetTutorialHandler ().TableSetSceneSetupCallback (this);

            // initialize bottom elements		
            SetInfoTabState (false, false);
			
            // The banner is loaded, then shown; CloseDialog and OnDestroy both hide it again.
            SCAdManager.Instance.LoadBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdTableSet);

            SCAdManager.Instance.ShowBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdTableSet);
        }
		
		public override void DialogShowComplete (object inObject)
		{
			base.DialogShowComplete (inObject);
			base.DialogShowComplete (inObject);
			
			// The container is activated only when the show animation completes. On non-iPad
			// devices the tile map scene is given CanRender(false, true).
			if (mSceneContainer != null) {
				mSceneContainer.SetActive (true);
			}

			if (SCUtilities.IsDeviceIPad() == false)
			{
				SCGameObjectManager.Instance.GetTileMapScene().CanRender(false, true);
			}
		}
		
		#endregion
		
		#region  Manage CoverFlow Items

		// Remove free entities and, from level 5 on, utility items of sub type 1 with two sub items
		public bool SCTableSetSceneFilter (SCGameEntity entity1)
		{
			// Predicate for List.RemoveAll; true means drop the entity. An entity priced 0 coins
			// and 0 cash is dropped at any level. A sub type 1 item with two sub items is kept at
			// level 4 but dropped at level 5.
			bool retValue = false;
			uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
			
			if ((entity1.GetPriceCoins () == 0) && (entity1.GetPriceCash () == 0)) {
				retValue = true;
			} else if (entity1.GetEntitySubType () == 1 && currentLevel >= 5 && (entity1 as SCUtilityItem).GetSubItems ().Count == 2) {
				retValue = true;
			}
			
			return retValue;
		}
		
		public void SortCoverFlowItems ()
		{
			// Filtering before sorting keeps these indices the same as those found by
			// CheckForNewItemIndex and CheckForNewItemIndexAtIndex, which apply the same filter
			// and comparison.
			mCoverFlowItems.RemoveAll (SCTableSetSceneFilter);
			
			mCoverFlowItems.Sort (SCTableSetSceneSort);
		}
		
		public int SCTableSetSceneSort (SCGameEntity entity1, SCGameEntity entity2)
		{
			// Ascending by unlock level, so items unlocking at 7, 2 and 4 come out as 2, 4, 7.
			return entity1.GetUnlockLevel ().CompareTo (entity2.GetUnlockLevel ());
		}
		
		#endregion
		
		#region  Save or Load State
		
		public void SaveCurrentState ()
		{
			// State is kept under the class's type name; when none exists, a new dictionary is
			// registered first and then filled.
			Dictionary<string, object> currentState = SCUserInterfaceManager.Instance ().GetSaveState (typeof(TableSetScene).ToString ());
			
			if (currentState == null) {
				currentState = new Dictionary<string, object> ();
				SCUserInterfaceManager.Instance ().SaveState (typeof(TableSetScene).ToString (), currentState);
			}
			
			// Keys are the field names taken from the lambda expressions. Renaming
			// mSelectedItemIndex or mPreviousTab therefore changes the keys, and values saved
			// under the old names would not be found.
			AddToDictionary (currentState, CUtilities.GetMemberName<int> (() => mSelectedItemIndex), mSelectedItemIndex);
			
			AddToDictionary (currentState, CUtilities.GetMemberName<SCTableSetTabNames> (() => mPreviousTab), ((int)mPreviousTab));
		}
		
		private void AddToDictionary (Dictionary<string, object> dictionary, string key, object value)
		{
			// Overwrites an existing key rather than letting Add throw on a duplicate, since the
			// same keys are saved on every close.
			if (dictionary.ContainsKey (key)) {
				dictionary [key] = value;
			} else {
				dictionary.Add (key, value);
			}
		}
		
		public void LoadPreviousState ()
		{
			// A newly unlocked item beats saved state. In that case CheckForNewItemIndex has
			// already set mPreviousTab and mSelectedItemIndex to point at it.
			bool isNewItemFound = CheckForNewItemIndex ();
			if (isNewItemFound) {
				SelectTab (mPreviousTab);
			} else {
				Dictionary<string, object> currentState = SCUserInterfaceManager.Instance ().GetSaveState (typeof(TableSetScene).ToString ());
				
				if (currentState != null) {
					// Once state exists both keys must be present, because the indexer throws on a
					// missing key; SaveCurrentState writes both together. The tab is unboxed from
					// the stored int to the enum, and the index is read through Convert.ToInt32.
					mPreviousTab = (SCTableSetTabNames)currentState [CUtilities.GetMemberName<SCTableSetTabNames> (() => mPreviousTab)];
					mSelectedItemIndex = Convert.ToInt32 (currentState [CUtilities.GetMemberName<int> (() => mSelectedItemIndex)]);
					SelectTab (mPreviousTab);
				} else {
					// With no saved state the normal tab opens at index 0, though
					// SelectTabAndSlideCoverFlow may still move the index to a new item in that
					// tab.
					mSelectedItemIndex = 0;
					SelectTabAndSlideCoverFlow (SCTableSetTabNames.eSCTableSetTabNormal);
				}
			}
		}
		
		#endregion
		

		#region Select Scene Bottom Tab

		public void SelectTabAndSlideCoverFlow (SCTableSetTabNames inSelectedTab)
		{
			// Resets to the first item. CheckForNewItemIndexAtIndex may then move the index to
			// this tab's first newly unlocked item before the carousel is built, and the slide
			// animation centres it.
			mSelectedItemIndex = 0;
			CheckForNewItemIndexAtIndex ((int)inSelectedTab);
			
			SelectTab (inSelectedTab);
			
			mCoverFlowElement.gameObject.SetActive (true);
			ShowCoverflowAnimation ();
		}

		public void SelectTab (SCTableSetTabNames inSelectedTab)
		{
			// Must come before the assignment below, because it switches off the control of the
			// tab still held in mPreviousTab.
			RestorePreviousTab ();
			
			mPreviousTab = inSelectedTab;
			
			// Each tab sets its header, lights its control and loads decorative entities of its
			// sub type: 1 for normal, 34 for garden. Any other value keeps the previous list.
			switch (inSelectedTab) {
			case SCTableSetTabNames.eSCTableSetTabNormal:
				if (mStoreHeaderText != null) {
					mStoreHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_TABLES_RESTAURANT_HDR", string.Empty));
				}
					
				mSceneNormalTableTab.SetState (true);
					
				mCoverFlowItems = SCGameEntityManager.Instance.GetGameEntityList (SCGameEntityTypes.eSCGameEntityTypeDecorative, 1);
				break;

			case SCTableSetTabNames.eSCTableSetTabGarden:
				if (mStoreHeaderText != null) {
					mStoreHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_TABLES_GARDEN_HDR", string.Empty));
				}
					
				mSceneGardenTableTab.SetState (true);
				mCoverFlowItems = SCGameEntityManager.Instance.GetGameEntityList (SCGameEntityTypes.eSCGameEntityTypeDecorative, 34);
				break;

			default:
				break;
			}
			
			SortCoverFlowItems ();

			// CoverFlowInfo is filled field by field without construction, so every field must be
			// assigned in both branches before it is passed on, and any new field must be set here
			// too. iPad uses a wider gap (225 against 130), a larger scale (1.9 against 1.6) and a
			// larger downward shift.
			CoverFlowInfo coverFlowInfo;
			if (SCUtilities.IsDeviceIPad ()) {
				coverFlowInfo.numberOfElements = mCoverFlowItems.Count;
				coverFlowInfo.gapBetweenElement = 225;
				coverFlowInfo.visibleCountOfElementInOneEnd = 1;
				coverFlowInfo.elementSize = mElementSize;

				coverFlowInfo.elementScaleValue = 1.9f;
				coverFlowInfo.elementYDisplacementValue = -25.0f;
			} else {
				coverFlowInfo.numberOfElements = mCoverFlowItems.Count;
				coverFlowInfo.gapBetweenElement = 130;
				coverFlowInfo.visibleCountOfElementInOneEnd = 1;
				coverFlowInfo.elementSize = mElementSize;
				coverFlowInfo.elementScaleValue = 1.6f;
				coverFlowInfo.elementYDisplacementValue = -20.0f;
			}
			
			List<CoverFlowItem> coverFlowElements = GetElementsForEntities ();
			
			mCoverFlowElement.InitializeAndCreateCoverFlowElements (coverFlowInfo, coverFlowElements);

			// An empty tab leaves the buy button non-interactable, since there is no item to buy.
			mSceneBuyButton.GetComponent<UnityEngine.UI.Button>().interactable = mCoverFlowItems.Count > 0;
			
			mCoinIcon.SetGrayScale (mCoverFlowItems.Count > 0);
			
			// NEW message
			mSceneNormalTableNotif.SetActive (false);
			// The normal badge counts unlocked actor entities of sub types 3 and 4; for example, 2
			// plus 1 shows "3". The garden badge counts sub types 5 and 6 and also needs terrain
			// group 20 unlocked.
			int itemCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities (SCGameEntityTypes.eSCGameEntityTypeActor, 3);
			itemCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities (SCGameEntityTypes.eSCGameEntityTypeActor, 4);
			if (itemCount > 0) {
				mSceneNormalTableNotif.SetActive (true);
				mSceneNormalTableNotifText.SetText (CUtilities.CStringWithFormat ("%d", itemCount));
			}
			
			mSceneGardenTableNotif.SetActive (false);
			itemCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities (SCGameEntityTypes.eSCGameEntityTypeActor, 5);
			itemCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities (SCGameEntityTypes.eSCGameEntityTypeActor, 6);
			if ((itemCount > 0) && (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked (20))) {
				mSceneGardenTableNotif.SetActive (true);
				mSceneGardenTableNotifText.SetText (CUtilities.CStringWithFormat ("%d", itemCount));
			}
			
			// Refreshes the description and buy controls for mSelectedItemIndex in the newly built
			// list.
			Update ();
		}
		
		public void RestorePreviousTab ()
		{
			// Switches off only the control of the tab in mPreviousTab; any other value does
			// nothing.
			switch (mPreviousTab) {
			case SCTableSetTabNames.eSCTableSetTabNormal:
				mSceneNormalTableTab.SetState (false);
				break;

			case SCTableSetTabNames.eSCTableSetTabGarden:
				mSceneGardenTableTab.SetState (false);
				break;

			default:
				break;
			}
		}
		
		#endregion

		#region Manage New Sign
		
		public void CheckForNewItemIndexAtIndex (int inSelectedTab)
		{
			// Tab 0 scans normal-tab entities and tab 1 scans garden entities, using the same
			// filter and sort as SortCoverFlowItems so the index found matches the carousel. When
			// nothing new is found, mSelectedItemIndex and mPreviousTab keep their values.
			switch (inSelectedTab) {
			case 0:
				List<SCGameEntity> entityList = SCGameEntityManager.Instance.GetGameEntityList (SCGameEntityTypes.eSCGameEntityTypeDecorative, 1);
				entityList.RemoveAll (SCTableSetSceneFilter);
				entityList.Sort (SCTableSetSceneSort);
				
				for (int decorativeIndex = 0; decorativeIndex < entityList.Count; decorativeIndex++)
				{
					SCGameEntity decorative = entityList [decorativeIndex];
					if (SCGameStateManager.Instance.IsNewUnlockedItem (decorative.GetEntityID ())) {
						mSelectedItemIndex = decorativeIndex;
						mPreviousTab = SCTableSetTabNames.eSCTableSetTabNormal;
						break;
					}
				}
				break;

			case 1:
				List<SCGameEntity> entityList1 = SCGameEntityManager.Instance.GetGameEntityList (SCGameEntityTypes.eSCGameEntityTypeDecorative, 34);
				entityList1.RemoveAll (SCTableSetSceneFilter);
				entityList1.Sort (SCTableSetSceneSort);
				
				for (int decorativeIndex = 0; decorativeIndex < entityList1.Count; decorativeIndex++)
				{
					SCGameEntity decorative = entityList1 [decorativeIndex];
					if (SCGameStateManager.Instance.IsNewUnlockedItem (decorative.GetEntityID ())) {
						mSelectedItemIndex = decorativeIndex;
						mPreviousTab = SCTableSetTabNames.eSCTableSetTabGarden;
						break;
					}
				}
				break;

			default:
				break;
			}
		}
		
		bool CheckForNewItemIndex ()
		{
			// Scans the normal tab first and the garden tab only when the normal tab has no new
			// item, so a new normal item always wins. For example, nothing new in normal and
			// garden item 2 new returns true with the garden tab and index 2.
			bool retValue = false;
			List<SCGameEntity> entityList = SCGameEntityManager.Instance.GetGameEntityList (SCGameEntityTypes.eSCGameEntityTypeDecorative, 1);
			entityList.RemoveAll (SCTableSetSceneFilter);
			entityList.Sort (SCTableSetSceneSort);
			
			for (int decorativeIndex = 0; decorativeIndex < entityList.Count; decorativeIndex++)
			{
				SCGameEntity decorative = entityList [decorativeIndex];
				if (SCGameStateManager.Instance.IsNewUnlockedItem (decorative.GetEntityID ())) {
					mSelectedItemIndex = decorativeIndex;
					mPreviousTab = SCTableSetTabNames.eSCTableSetTabNormal;
					retValue = true;
					break;
				}
			}
			
			if (!retValue) {
				entityList.Clear ();
				entityList = SCGameEntityManager.Instance.GetGameEntityList (SCGameEntityTypes.eSCGameEntityTypeDecorative, 34);
				entityList.RemoveAll (SCTableSetSceneFilter);
				entityList.Sort (SCTableSetSceneSort);
				
				for (int decorativeIndex = 0; decorativeIndex < entityList.Count; decorativeIndex++)
				{
					SCGameEntity decorative = entityList [decorativeIndex];
					if (SCGameStateManager.Instance.IsNewUnlockedItem (decorative.GetEntityID ())) {
						mSelectedItemIndex = decorativeIndex;
						mPreviousTab = SCTableSetTabNames.eSCTableSetTabGarden;
						retValue = true;
						break;
					}
				}
			}
			
			return retValue;
		}
		
		#endregion
		

		#region Create CoverFlary Items(Entities)

		public List<CoverFlowItem> GetElementsForEntities ()
		{
			if (mTweenIds == null) {
				mTweenIds = new List<int> ();
			}
				
			List<CoverFlowItem> retElement = new List<CoverFlowItem> ();
				
			// One prefab copy per entity, each framed to mElementSize with a clear background
			// colour.
			for (int itemIndex = 0; itemIndex < mCoverFlowItems.Count; itemIndex++) {
				SCGameEntity entity = mCoverFlowItems [itemIndex];

				GameObject newElementGO = (GameObject)Instantiate (mCoverFlowItemGORef);
					
				CoverFlowItem coverItem = newElementGO.GetComponent<CoverFlowItem> ();
					
				coverItem.SetFrame (CGeometry.CRectMake (0.0f, 0.0f, mElementSize.width, mElementSize.height));
					
				coverItem.SetColor (SCDefaults.SC_CLEAR_COLOR);
					
				// Delay grows with distance from the selected item. With the selection at 5, items
				// 3 to 7 are at most 2 away and load at once, while item 9 is 4 away and waits 4 ×
				// SC_ITEM_LOAD_OFFSET_DELAY plus the start and skip delays.
				int acutalDelayConditionIndex = itemIndex;
					
				if (mSelectedItemIndex > 0) {
					acutalDelayConditionIndex = Mathf.Abs (itemIndex - mSelectedItemIndex);
				}
					
				float delaySpeedOffset = DialogScene.SC_ITEM_LOAD_OFFSET_DELAY * (float)acutalDelayConditionIndex;
					
				// to remove invisible items switching.
				if (acutalDelayConditionIndex < 3) {
					delaySpeedOffset = 0.0f;
				} else {
					delaySpeedOffset += DialogScene.SC_ITEM_LOAD_START_DELAY + DialogScene.SC_ITEM_LOAD_OFFSET_DELAY_SKIP;
				}
					
				// entity and coverItem are declared inside the loop, so each closure loads its own
				// entity's image into its own element when its delay ends.
				LTDescr delayAction = LeanTween.delayedCall (delaySpeedOffset, () => {
					LoadEntityImageToElement (entity, coverItem.mItemImage, false, string.Empty);
				}
				);
					
				mTweenIds.Add (delayAction.uniqueId);
					
				if (SCGameStateManager.Instance.IsNewUnlockedItem (entity.GetEntityID ())) {
						
					// Centres the NEW label with x = width/2 − labelWidth/2; a 210-wide element
					// with a 60-wide label puts it at x = 75.
					CSize textelementSize = SCUtilities.GetUIScaledSize (SCDefaults.SC_NEW_ICON_SIZE);
						
					UIUtilities.AddLocalizedText ("NEW", newElementGO.transform, CGeometry.CRectMake (mElementSize.width * 0.5f - textelementSize.width * 0.5f, mElementSize.height * 0.5f - textelementSize.height * 0.5f, textelementSize.width, textelementSize.height), 0.0f);
						
				}
					
				retElement.Add (newElementGO.GetComponent<CoverFlowItem> ());
			}

			return retElement;
		}
		
		#endregion
		
		#region Update UI
		
		public void Update ()
		{
			// Called directly after tab and selection changes. It fills the labels first, then
			// sets the buy button's locked or active state for the same item.
			UpdateDescription ();
			UpdateControls ();
		}
		
		public void UpdateDescription ()
		{
			// With an empty list or an out-of-range index, every label keeps its current content.
			if (mSelectedItemIndex < mCoverFlowItems.Count) {
				SCGameEntity entityItem = mCoverFlowItems [mSelectedItemIndex];
				SCGameEntityTypes gameEntityType = entityItem.GetEntityType ();
				
				uint level = 0;
					
				level = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();

				uint entityUnlockLevel = (uint)SCGameStateManager.Instance.GetGameEntityUnlockLevel (entityItem);

				// Locked branch, taken when the unlock level is above the player's level. It
				// writes UNLOCKS_AT_LEVEL with that level into the locked text (and the
				// description on iPad), shows the lock, hides the info tab and shows the coin
				// price.
				if (entityUnlockLevel > level) 
				{
					mSceneBuyButtonText.transform.localPosition = mBuyBtnTxtInitPos;
					string unloackLevelString = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_LEVEL", string.Empty);
						
					if (mSceneDescriptionText != null && SCUtilities.IsDeviceIPad ()) {
						mSceneDescriptionText.SetText (CUtilities.CStringWithFormat (unloackLevelString, entityUnlockLevel));
					}
						
					if (mSceneLockedText != null) {
						mSceneLockedText.SetText (CUtilities.CStringWithFormat (unloackLevelString, entityUnlockLevel));
							
						mSceneLockedText.gameObject.SetActive (true);
					}
						
					if (mSceneDecoValText != null)
						mSceneDecoValText.gameObject.SetActive (true);
						
					if (mSceneStorageText != null)
						mSceneStorageText.gameObject.SetActive (true);
						
					mSceneLock.gameObject.SetActive (true);
						
						
					if (mSceneInfoTab != null)
						mSceneInfoTab.gameObject.SetActive (false);
						
					// Coin
					mCoinIcon.gameObject.SetActive (true);
					
					// "{0:n0}" groups thousands with no decimals, so 12500 becomes "12,500" under
					// an English culture.
					mSceneBuyButtonText.SetText (string.Format("{0:n0}", entityItem.GetPriceCoins()));

				} else {

					int inStockEntityCount = 0;
						
					// Stock
					inStockEntityCount = SCGameStateManager.Instance.GetCountInStock ((int)entityItem.GetEntityID());
						
					if (mSceneDescriptionText != null) {
						mSceneDescriptionText.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey (entityItem.GetDescription (), string.Empty));
					}
						
					if (mSceneLockedText != null) {
						mSceneLockedText.gameObject.SetActive (false);
					}
						
					if (mSceneStorageText != null) {
						mSceneStorageText.SetText (CUtilities.CStringWithFormat ("%d", inStockEntityCount));
							
						mSceneStorageText.gameObject.SetActive (true);
					}
						
					mSceneBuyButtonText.transform.localPosition = mBuyBtnTxtInitPos;
						
					mSceneCoinText.gameObject.SetActive(true);
					// With stock, the label reads PLACE, is centred at mPlaceTextHolder's
					// position, and the coin icon and background are hidden. That move is why the
					// other paths reset the label to mBuyBtnTxtInitPos.
					if (inStockEntityCount > 0) {
						
						mSceneCoinBg.SetActive(false);
						mSceneCoinText.gameObject.SetActive (false);

						mSceneBuyButtonText.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("PLACE", string.Empty));

                        mSceneBuyButtonText.alignment = TextAnchor.MiddleCenter;

                        mSceneBuyButtonText.transform.localPosition = mPlaceTextHolder.transform.localPosition;

						// Coin
						mCoinIcon.gameObject.SetActive (false);
						
					} else {
							
						mCoinIcon.gameObject.SetActive (true);
							
						// Reapplies the buy text configuration, since an earlier PLACE state
						// changed the label's alignment and text.
						SCTextConfigManager.Instance ().ApplyTextToTextComponent (mSceneBuyButtonText, "tbl_scene_buy", true, false, false);
						
						mSceneBuyButtonText.SetText (string.Format("{0:n0}", entityItem.GetPriceCoins()));
							
						// Under tutorial schema 2 at level 1, the price is replaced by the FREE
						// text.
						if (SCUtilities.IsTutorialSchemaType2 () && level == 1) {
							mSceneBuyButtonText.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("FREE", string.Empty));
						}

                        mSceneBuyButtonText.transform.localPosition = mBuyBtnTxtInitPos;
					}
						
					if (mSceneDecoValText != null) {
						mSceneDecoValText.SetText (CUtilities.CStringWithFormat ("%d", entityItem.GetDecorPoint ()));
						mSceneDecoValText.gameObject.SetActive (true);
					}
						
					// disable lock grid
					mSceneLockBg.gameObject.SetActive (false);
					mSceneLock.gameObject.SetActive (false);
						

					if (mSceneInfoTab != null)
						mSceneInfoTab.gameObject.SetActive (true);
						
					if (mSceneDecoHolder != null)
						mSceneDecoHolder.gameObject.SetActive (true);
                    if (mSceneStorageHolder != null)
                        mSceneStorageHolder.gameObject.SetActive(true);

					mSceneBuyButtonText.gameObject.SetActive(true);
				}
					
				if (mSceneNameText != null) {
					mSceneNameText.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey (entityItem.GetEntityName (), string.Empty));
				}
				
				uint subTypeOfEntity = entityItem.GetEntitySubType ();
					
				int gardenObjectsConstructLevel = 0;
				// Garden items (sub type 34) are capped against player level minus (constructed
				// garden level − 1). Level 20 with construction level 16 gives 20 − 15 = 5.
				gardenObjectsConstructLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel () - 1;
					
				int actualPlayerLevel = (int)level;
					
				// this is to show actual levels in coral gardens.
				if (entityItem.GetEntitySubType () == 34) {
					actualPlayerLevel = actualPlayerLevel - gardenObjectsConstructLevel;
				}
					
				int maxQuantityOfEntityForPlayerLevel = SCGameEntityManager.Instance.GetMaxQuantityOfEntity (gameEntityType, (int)subTypeOfEntity, actualPlayerLevel);
					
				// Counts objects of the same type and sub type already on the map, shown as "in
				// use/max", for example "4/4".
				int inUseEntityCount = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (gameEntityType, subTypeOfEntity).Count;
					
				mSceneMaxValueText.SetText (CUtilities.CStringWithFormat ("%d/%d", inUseEntityCount, maxQuantityOfEntityForPlayerLevel));
					
				// see if more items
				mSceneMoreTextImage.SetActive (false);
					
				// The blink guide is loaded on both max labels once the count reaches or passes
				// the cap.
				if (inUseEntityCount >= maxQuantityOfEntityForPlayerLevel) {
					AnimationManager.Instance ().LoadGuideAnimationForElement (mSceneMaxText.gameObject, "guide/button_blink_anim",false);
					AnimationManager.Instance ().LoadGuideAnimationForElement (mSceneMaxValueText.gameObject, "guide/button_blink_anim", false);
				}
					
			}
		}
		
		public void UpdateControls ()
		{
			// Lock UI applies only when the unlock level is above the player's level and
			// SCUserInterfaceManager.ShouldCheck is set. Otherwise the button stays active even
			// for a locked entity.
			if (mCoverFlowItems.Count > 0 && mSelectedItemIndex < mCoverFlowItems.Count) {
				SCGameEntity entityItem = mCoverFlowItems [mSelectedItemIndex];
					
				uint level = 0;
					
				level = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();

				if (SCGameStateManager.Instance.GetGameEntityUnlockLevel(entityItem) > level  && SCUserInterfaceManager.ShouldCheck)
				{
					mSceneBuyButton.GetComponent<UnityEngine.UI.Button>().SetIsActive(false);

					mCoinIcon.SetGrayScale(true);
                    mSceneBuyButtonText.SetButtonTextEnable(false);
                    mLockedUI.SetActive(true);
                    uint entityUnlockLevel = (uint)SCGameStateManager.Instance.GetGameEntityUnlockLevel(entityItem);
                    string unloackLevelString = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_LEVEL", string.Empty);
                    // The unlock text is written only on iPad with a description text present;
                    // elsewhere mStarUnlockText keeps its previous content. The description itself
                    // is hidden while locked and shown otherwise.
                    if (mSceneDescriptionText != null && SCUtilities.IsDeviceIPad())
                    {
                        mStarUnlockText.SetText(CUtilities.CStringWithFormat(unloackLevelString, entityUnlockLevel));
                    }
                    mSceneDescriptionText.gameObject.SetActive(false);
				}
				else
				{
					mSceneBuyButton.GetComponent<UnityEngine.UI.Button>().SetIsActive(true);
					mCoinIcon.SetGrayScale(false);
                    mSceneBuyButtonText.SetButtonTextEnable(true);
                    mLockedUI.SetActive(false);
                    mSceneDescriptionText.gameObject.SetActive(true);
				}
			}
		}
		
		public void RefreshTableSetScene ()
		{
			// Re-enables the buy button and clears the coin grayscale without looking at the
			// selected item; the next UpdateControls may lock it again.
			mSceneBuyButton.GetComponent<UnityEngine.UI.Button>().SetIsActive(true);
			mCoinIcon.SetGrayScale(false);
		}
		
		#endregion
		
		#region Close Scene
		
		public override bool CanCloseDialog ()
		{
			bool stayOnSameScene = false;
			
			// The tutorial handler gets the close button's tag 5222, and a true result keeps the
			// dialog open, so closing is allowed only when it returns false.
			stayOnSameScene = SCTutorialManager.Instance ().GetTutorialHandler ().UserInterfaceSceneButtonTappedCallback (5222);
			            
			return (stayOnSameScene == false);
		}
		
		public override void CloseDialog ()
		{
			bool isConditionMet = true;
			
			// without this callback, other scene elements can be visible in case of zoom out. So sending it to tutorial manager.
			isConditionMet = SCTutorialManager.Instance ().GetTutorialHandler ().UserInterfaceSceneButtonTappedCallback (5222);
			
			// Only when the tutorial does not hold the dialog are the tab and index saved, the
			// banner hidden and the base close run.
			if (isConditionMet == false) {
				
				SaveCurrentState ();
				
				SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdTableSet);

                base.CloseDialog ();
			}
		}
		
		#endregion
		
		
		#region Handle Buy & Others
		
		public void BuyButtonTapped ()
		{
			SCAudioManager.SC_PLAY_SFX("tap");

			// place entity
			SCGameEntity entityItem = mCoverFlowItems [mSelectedItemIndex];
				
			// Adds the entity to the game, then closes through base.CloseDialog directly. This
			// skips the tutorial check, SaveCurrentState and banner hiding that this class's
			// CloseDialog performs.
			SCUserInterfaceManager.Instance ().AddNewGameObject (entityItem.GetEntityType (), entityItem.GetEntityID (), true);
				
			if (SCUtilities.IsTutorialSchemaType2 ()) {
				SCTutorialManager.Instance ().GetTutorialHandler ().TableSetSceneBuyTableCallback ();
			}
				
			base.CloseDialog ();
		}

		public void SelectedCoverFlowElementIndex (int inIndex)
		{
			// Only on a real change, and only for an in-range index: if the newly centred item is
			// locked while the info tab is open, the tab is collapsed with animation.
			if (mSelectedItemIndex != inIndex) {
					
				if ((inIndex >= 0) && (inIndex < mCoverFlowItems.Count)) {
					
					SCGameEntity selectedEntity = mCoverFlowItems [inIndex];
					uint entityUnlockLevel = (uint)SCGameStateManager.Instance.GetGameEntityUnlockLevel (selectedEntity);
					if (entityUnlockLevel > SCUserDetailsManager.Instance.GetCurrentLevelNumber () && GetInfoTabState ()) {
						SetInfoTabState (false, true);
					}
				}
			}
				
			// Stores the new index, refreshes the labels and controls, then marks the centred
			// entity as visited in the game state.
			mSelectedItemIndex = inIndex;
			Update ();
				
			// mark as visited
			if (mCoverFlowItems.Count > 0)
				SCGameStateManager.Instance.MarkAsVisitedForUnlockedEnity (mCoverFlowItems [mSelectedItemIndex].GetEntityID ());
		}
		
		public bool GetInfoTabState ()
		{
			// False when there is no top panel or no info tab control.
			bool retValue = false;
			if (mSceneTop != null) {
				retValue = (mSceneInfoTab != null) && (mSceneInfoTab.GetState ());
			}

			return retValue;
		}
		
		public void SetInfoTabState (bool inState, bool shouldAnimate)
		{
			// Turns the info tab on. Without animation, or without a bottom panel, the description
			// panel is shown at once; with animation, BottomPanelMoveUpAnimDidEnd applies the
			// tab's state to the panel later.
			if ((mSceneTop != null) && (mSceneInfoTab != null)) {
                mSceneInfoTab.SetState (true);
                if (!shouldAnimate || mSceneBottom == null) {
					SetDescriptionPanelState (true);
				}
			}
		}

		public void SetDescriptionPanelState (bool inState)
		{
			// Does nothing without a bottom panel. The coin icon is grayed while the description
			// is hidden and in colour while it is shown.
			if (mSceneBottom != null) 
			{
                if (mSceneDescriptionPanel != null)
                    mSceneDescriptionPanel.gameObject.SetActive(inState);

				if (mSceneDescriptionText != null)
					mSceneDescriptionText.gameObject.SetActive (inState);

                mCoinIcon.SetGrayScale(!inState);
			}
		}

		public void HandleButtonAction (int inButtonTag)
		{
			// Tag dispatch: 5221 buys, 5222 closes, 10310 toggles info, 10380 opens the normal tab
			// and 10382 the garden tab. Unknown tags are ignored.
			switch (inButtonTag) {
			case 5221:
                    SCAudioManager.SC_PLAY_SFX("tap");
					BuyButtonTapped ();
					break;

			case 5222:
					CloseDialog ();
					break;
					
			case 10310:
                    SCAudioManager.SC_PLAY_SFX("tap");
					SetInfoTabState (!GetInfoTabState (), true);
					break;
					
			case 10380:
                    SCAudioManager.SC_PLAY_SFX("tap");
					mSelectedItemIndex = 0;
					SelectTabAndSlideCoverFlow (SCTableSetTabNames.eSCTableSetTabNormal);
					break;
					
			case 10382:
                    SCAudioManager.SC_PLAY_SFX("tap");
					mSelectedItemIndex = 0;
					SelectTabAndSlideCoverFlow (SCTableSetTabNames.eSCTableSetTabGarden);
					break;

			default:
				break;
			}
		}
		
		/// <summary>
		/// Toggle handler for the info tab; it flips the state read by GetInfoTabState.
		/// </summary>
		public void OnClickInfoTab ()
		{
            SCAudioManager.SC_PLAY_SFX("tap");
            SetInfoTabState (!GetInfoTabState (), true);
		}

		/// <summary>
		/// Both tab handlers start from index 0, and SelectTabAndSlideCoverFlow may then jump to a
		/// new item in that tab.
		/// </summary>
		public void OnClickNormalTableTab ()
		{
            SCAudioManager.SC_PLAY_SFX("tap");
            mSelectedItemIndex = 0;
			SelectTabAndSlideCoverFlow (SCTableSetTabNames.eSCTableSetTabNormal);
		}
		
		public void OnClickGardenTableTab ()
		{
            SCAudioManager.SC_PLAY_SFX("tap");
            mSelectedItemIndex = 0;
			SelectTabAndSlideCoverFlow (SCTableSetTabNames.eSCTableSetTabGarden);
		}
		
		#endregion
		
		#region Show Information Dialog Message

		public void ShowInfoDialogBegin ()
		{
            SCAudioManager.SC_PLAY_SFX("tap");
            // Requires a valid mSelectedItemIndex, since the entity is read without a bounds
            // check.
            mSceneInfoScene.SetActive (true);
                
			// showInfo
			SCGameEntity entityItem = mCoverFlowItems [mSelectedItemIndex];

			SCGameEntityTypes gameEntityType = entityItem.GetEntityType ();
			uint subTypeOfEntity = entityItem.GetEntitySubType ();
				
			
			uint level = 0;
			
			level = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
				
			// Adjusts garden items as UpdateDescription does, then queries the next upgrade from
			// the adjusted level + 1 and shifts it back for display. Level 20 with construction 16
			// gives 5, the query starts at 6, and a result of 8 is shown as 23.
			int gardenObjectsConstructLevel = 0;
			gardenObjectsConstructLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel () - 1;
				
			int actualPlayerLevel = (int)level;
				
			// this is to show actual levels in coral gardens.
			if (entityItem.GetEntitySubType () == 34) {
				actualPlayerLevel = actualPlayerLevel - gardenObjectsConstructLevel;
			}
				
				
			int maxQuantityOfEntityForPlayerLevel = SCGameEntityManager.Instance.GetMaxQuantityOfEntity (gameEntityType, (int)subTypeOfEntity, actualPlayerLevel);
			int nextUpgradeLevel = SCGameEntityManager.Instance.GetNextUpgradeLevelOfEntity (gameEntityType, (int)subTypeOfEntity, actualPlayerLevel + 1);
				
			int nextLevelMaxQuantityOfEntity = SCGameEntityManager.Instance.GetMaxQuantityOfEntity (gameEntityType, (int)subTypeOfEntity, nextUpgradeLevel);
				
			if (entityItem.GetEntitySubType () == 34) {
				nextUpgradeLevel = nextUpgradeLevel + gardenObjectsConstructLevel;
			}
				
			// Equal caps mean the next upgrade does not raise the limit, so TABLE_MAX_REACHED is
			// shown; otherwise TABLE_MAX_INFO shows the new cap and its level.
			if (maxQuantityOfEntityForPlayerLevel == nextLevelMaxQuantityOfEntity) {
				string maxLevelReachedString = CLocalizationManager.Instance ().GetLocalizedStringForKey ("TABLE_MAX_REACHED", string.Empty);
					
				mSceneInfoText.SetText (CUtilities.CStringWithFormat (maxLevelReachedString, nextLevelMaxQuantityOfEntity, nextUpgradeLevel));
					
			} else {
				string nextUpgradeMaxString = CLocalizationManager.Instance ().GetLocalizedStringForKey ("TABLE_MAX_INFO", string.Empty);
					
				mSceneInfoText.SetText (CUtilities.CStringWithFormat (nextUpgradeMaxString, nextLevelMaxQuantityOfEntity, nextUpgradeLevel));
			}
				
		}

		public void ShowInfoDialogEnd ()
		{
			// Hides the info popup opened by ShowInfoDialogBegin.
			this.mSceneInfoScene.SetActive (false);
		}
		
		#endregion
		

		#region Animation

		public void BottomPanelMoveUpAnimDidEnd (object inObject)
		{
			// When the bottom panel's move finishes, the description panel takes the info tab's
			// current state.
			SetDescriptionPanelState (this.GetInfoTabState ());
		}

		// Move the Description Panel up/down when info tab is toggled
		public void ShowSubBgAnimation (int inMoveDirection)
		{
			// The offset is originY − (mInitialPlaceForBottomElement − height). Direction −1 moves
			// to originY + offset; any other value moves to originY + height − offset. With
			// originY −50, height 100 and initial place 20, the offset is 30, giving −20 or 20.
			RectTransform subBgGoFrameRawData = mSceneBottom.GetComponent<RectTransform>();
			CRect subBgGoFrame = CGeometry.CRectMake (subBgGoFrameRawData.rect.x, subBgGoFrameRawData.rect.y, subBgGoFrameRawData.rect.width, subBgGoFrameRawData.rect.height);
			
			float offyForFullCoveredPlace = (subBgGoFrame.origin.y - (mInitialPlaceForBottomElement - subBgGoFrame.size.height));
			
			float toY;
			
			if (inMoveDirection == -1) {
				toY = subBgGoFrame.origin.y + offyForFullCoveredPlace;
			} else {
				toY = subBgGoFrame.origin.y + (subBgGoFrame.size.height - offyForFullCoveredPlace);
			}
			
			LeanTween.moveLocalY (mSceneBottom, toY, SCUserInterfaceManager.kUIBottomPanelMoveUpDownSpeed).setEase(LeanTweenType.linear);
		}

		public void OnTabSelected (int inTabIndex)
		{
			// Index 0 opens the normal tab and 1 the garden tab; other values are ignored.
			switch (inTabIndex) {
				case 0:
					SCAudioManager.SC_PLAY_SFX("tap");
					mSelectedItemIndex = 0;
					SelectTabAndSlideCoverFlow (SCTableSetTabNames.eSCTableSetTabNormal);
					break;

				case 1:
					SCAudioManager.SC_PLAY_SFX("tap");
					mSelectedItemIndex = 0;
					SelectTabAndSlideCoverFlow (SCTableSetTabNames.eSCTableSetTabGarden);
					break;
			}
		}
		
		public void OnClickInfoButton ()
		{
            // Same toggle as OnClickInfoTab, for the separate info button.
            SCAudioManager.SC_PLAY_SFX("tap");
            SetInfoTabState (!GetInfoTabState (), true);
		}

		public void ShowCoverflowAnimation ()
		{
			// Every branch sets the carousel offset to mSelectedItemIndex and starts the slide, so
			// the carousel moves to centre the selected item.
			if (mSelectedItemIndex == 0) {
				if (mCoverFlowElement.GetOffset () == 0) {
					mCoverFlowElement.SetOffset (mSelectedItemIndex);
					mCoverFlowElement.SetSlideAnimation ();
				} else {
					mCoverFlowElement.SetOffset (mSelectedItemIndex);
					mCoverFlowElement.SetSlideAnimation ();
				}
			} else {
				mCoverFlowElement.SetOffset (mSelectedItemIndex);
				mCoverFlowElement.SetSlideAnimation ();
			}

		}
				
		#endregion
	}
}

/*
 * Runs a dialog where the player picks one unlocked recipe or farm item and orders it, either free
 * or for cash. Awake wires the buttons and hides the main UI. SetupScene builds seven sorted item
 * lists, works out whether the next order is free, fills the price and free-service texts, reloads
 * each ListHandler with this object as delegate and opens the stored primary tab. Two primary tabs
 * each own secondary tabs (0–4 recipes, 5–6 farm items), and mCurrentSecondaryTab decides which
 * list, list view and selection all later calls use. Taps select items, a hold shows an info
 * panel, and the order button spends a free service or cash and closes the dialog after 0.5
 * seconds, while Update counts down an active delivery offer and closes the dialog when it ends.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/**
 * Class handling Order Now Dialog Scene
 */
namespace StarChef
{
	/// <summary>
	/// Serves as delegate to the list handlers, the list cells, the drag handlers added in
	/// SetupAllList and the item info panel, so most input reaches this class through those
	/// callbacks rather than through direct calls.
	/// </summary>
	public class OrderNowScene : DialogScene, ListDelegate, SelectableViewDelegate, ListViewDragDelegate, ItemInfoToolTipDelegate
	{
		// ================================================================================================
		// PUBLIC INTERFACE --------------------------------------------------------------------------------
		public GameObject mTabAppetizer = null;
		public GameObject mTabDessert = null;
		public GameObject mTabMainCourse = null;
		public GameObject mTabBeverages = null;
		public GameObject mTabSubStation = null;
		public GameObject mTabCrops = null;
		public GameObject mTabTreeBush = null;

		/// <summary>
		/// Discount tag and text are shown only while the delivery offer is active; SetupScene
		/// toggles the tag and Start fills the text.
		/// </summary>
		public GameObject mDiscountTag = null;
		public Text mDiscountText = null;

		public Button mFindControl = null;
		public Button mCloseButton = null;

		public Text mHeader = null;
		public Text mSelectItemText = null;
		public Text mNoItemText = null;
		public Text mRecipeNameText = null;
		public Text mFindItemText = null;
		public Text mCashValueText = null;
		public Text mFreeServiceText = null;
		public Image mSelectedObject = null;
		public GameObject mCashIcon = null;

		/// <summary>
		/// Each list GameObject is expected to carry a ListHandler; the seven lists use indices 0
		/// to 6 in the order of the tabs above and the entity lists below. SetupAllList,
		/// ShowSelectedList and HideAllList skip a null list.
		/// </summary>
		public GameObject mAppetizerList = null;
		public GameObject mDessertList = null;
		public GameObject mMainCourseList = null;
		public GameObject mBeveragesList = null;
		public GameObject mSubStationList = null;
		public GameObject mCropsList = null;
		public GameObject mTreeBushList = null;
		public GameObject mListItemPrefab = null;

		/// <summary>
		/// Primary tab controls and their views; SelectTab turns one pair on and RestorePreviousTab
		/// turns the previous pair off.
		/// </summary>
		public TabOnOffControl mOrderNowTabRecipe = null;
		public TabOnOffControl mOrderNowTabCrop = null;
		public GameObject mOrderNowViewRecipe = null;
		public GameObject mOrderNowViewCrop = null;

		public StorageItemInfoPanel mItemInfoPanel = null;

		/// <summary>
		/// Entities behind each list view, rebuilt by SetUpList and sorted with the latest unlock
		/// first; a cell's ItemIndex is a position in one of these lists.
		/// </summary>
		private List<SCGameEntity> mAppetizerListItems = null;
		private List<SCGameEntity> mDessertListItems = null;
		private List<SCGameEntity> mMainCourseListItems = null;
		private List<SCGameEntity> mBeveragesListItems = null;
		private List<SCGameEntity> mSubStationsListItems = null;
		private List<SCGameEntity> mCropsListItems = null;
		private List<SCGameEntity> mTreeBushListItems = null;

		/// <summary>
		/// Counts the non-empty lists found by SetUpList; it is reset to 0 at the start of each
		/// rebuild.
		/// </summary>
		private int mTabCount = 0;
		/// <summary>
		/// Index 0–6 of the active secondary tab; it picks the entity list, list view and selection
		/// used by selection, scrolling and ordering code.
		/// </summary>
		private int mCurrentSecondaryTab = 0;
		/// <summary>
		/// Position of the selected entity in the current list; OrderSelectedItem indexes the list
		/// with it, so it must stay below that list's count when an order is placed.
		/// </summary>
		private int mSelectedListItemIndex = 0;
		private bool mIsVisibleAppetizer = false;
		private bool mIsVisibleDessert = false;
		private bool mIsVisibleMainCourse = false;
		private bool mIsVisibleBeverages = false;
		private bool mIsVisibleSubStations = false;
		private bool mIsVisibleCrops = false;
		private bool mIsVisibleTreeBush = false;

		/// <summary>
		/// Last secondary tab chosen under each primary tab, restored by SelectTab; recipe tabs use
		/// 0–4 and farm tabs 5–6, which is why the crop default is 5.
		/// </summary>
		private int mSelectedRecipeTab = 0;
		private int mSelectedCropTab = 5;

		/// <summary>
		/// Tap-and-hold state: pointer down sets both flags, the 0.4 second timer clears
		/// CanRespondToClick once a hold survives, and pointer up, exit, click or drag end clear
		/// CanRespondToTapHold.
		/// </summary>
		private bool mListItemCanRespondToClick = true;
		private bool mListItemCanRespondToTapHold = false;
		private bool mListItemTapped = true;
		/// <summary>
		/// Set by the first tap when a double tap is required before paying cash; the next tap
		/// places the order and clears it.
		/// </summary>
		private bool mHasTappedOnce = false;

		/// <summary>
		/// Both start on the recipe tab, so the first SelectTab switches the recipe controls off
		/// before turning the chosen tab on.
		/// </summary>
		protected OrderNowPrimaryTab mSelectedPrimaryTab = OrderNowPrimaryTab.eRecipeTab;
		protected OrderNowPrimaryTab mPreviousPrimaryTab = OrderNowPrimaryTab.eRecipeTab;

		public GameObject mSaleTimeUI = null;
		public Text mSaleTimeRemainingtext = null;
		public Text mSaleHeaderText = null;
		public Text mSaleDurationCountText = null;
		public GameObject mSaleTimeSparkle1 = null;
		public GameObject mSaleTimeSparkle2 = null;

		/// <summary>
		/// Alternates between 0 and 1 to choose which sparkle plays next.
		/// </summary>
		private int mSparkleIndex = 0;
		/// <summary>
		/// Becomes true once Update sees the offer active, so the expiry steps run only for an
		/// offer that was running while this dialog was open, and only once.
		/// </summary>
		private bool mIsOfferStarted = false;
		/// <summary>
		/// Assigned in SetupScene; Start, Update and OrderSelectedItem read it for the offer
		/// discount and countdown.
		/// </summary>
		private SCUserOrderDeliveryOfferInfo mOrderDeliveryInfo = null;
		/// <summary>
		/// Set by CanPlaceFreeOrders when the free order comes from the TelraRa day allowance;
		/// OrderSelectedItem then counts the order against that allowance instead of the regular
		/// free count.
		/// </summary>
		private bool mIsServiceFreeFromPIL = false;

		public override void Awake()
		{
			base.Awake ();

			// The lists are created before anything else because SetUpList and OnDestroy call
			// Clear on them, so they must exist from Awake until OnDestroy.
			mAppetizerListItems = new List<SCGameEntity>();
			mDessertListItems = new List<SCGameEntity>();
			mMainCourseListItems = new List<SCGameEntity>();
			mBeveragesListItems = new List<SCGameEntity>();
			mSubStationsListItems = new List<SCGameEntity>();
			mCropsListItems = new List<SCGameEntity>();
			mTreeBushListItems = new List<SCGameEntity>();
			mTabCount = 0;


			mSelectedListItemIndex = 0;

			mIsVisibleAppetizer = false;
			mIsVisibleDessert = false;
			mIsVisibleMainCourse = false;
			mIsVisibleBeverages = false;
			mIsVisibleSubStations = false;
			mIsVisibleCrops = false;
			mIsVisibleTreeBush = false;

			mListItemTapped = true;
			mListItemCanRespondToClick = true;
			mListItemCanRespondToTapHold = false;

			mIsServiceFreeFromPIL = false;

			mCurrentSecondaryTab = 0;
			mSelectedRecipeTab = 0;
			mSelectedCropTab = 5;

			// Event Handlers
			mFindControl.onClick.AddListener(OnOrderItemButtonTapped);
			// The close button goes through CloseDialog so the tutorial can still block closing;
			// RemoveCloseButtonListener drops this listener once an order is placed.
			mCloseButton.onClick.AddListener(() => CloseDialog());

			CanCloseDialogForOutsideTap = true;

			mSelectedPrimaryTab = OrderNowPrimaryTab.eRecipeTab;
			mPreviousPrimaryTab = OrderNowPrimaryTab.eRecipeTab;

			mHasTappedOnce = false;

			mItemInfoPanel.mDelegate = this;

			mSparkleIndex = 0;

			// On the player's own scene the main UI buttons and top menu are hidden while the
			// dialog is open; OnDestroy shows them again under the same check.
			if(SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true);
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
					uint userLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

					// When the player is at exactly level 9, tapping outside the dialog does not
					// close it.
					if(userLevelNumber == 9)
						CanCloseDialogForOutsideTap = false;
				}
			}
		}

		
		/// <summary>
		/// Fills the static texts and the cash price. It calls IsActive on mOrderDeliveryInfo, so
		/// SetupScene must have assigned that field before Start runs.
		/// </summary>
		void Start ()
		{
			// Localisation
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mFindItemText, "order_now_find", false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mCashValueText, "order_now_cash", true, false);

			int orderNowCashCount = 0;
			orderNowCashCount = SCOrderNowConfigManager.Instance.GetOrderCashCountForCurrentLevel();
			if(mOrderDeliveryInfo.IsActive())
			{
				// The offer cuts the price by its percent and truncates to int: 1000 cash at 15
				// percent gives 1000 * 0.85 = 850, and 99 at 15 percent gives 84.15, shown as 84.
				// OrderSelectedItem uses the same formula, so the shown price and the charged
				// price match.
				orderNowCashCount = ((int)(orderNowCashCount * (1d - ((float)mOrderDeliveryInfo.GetDiscountPercent() / 100d))));
				// The n0 format adds group separators and no decimals, so 12500 shows as 12,500
				// under an English culture.
				mCashValueText.SetText(String.Format("{0:n0}", orderNowCashCount));
			}
			else
				mCashValueText.SetText(String.Format("{0:n0}", orderNowCashCount));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mFreeServiceText, "order_now_free_ser", false, true);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeader, "order_now_hdr", false, true);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mSelectItemText, "order_now_sel_itm", false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mNoItemText, "order_now_no_itm", false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mRecipeNameText, "order_now_recp_nam", false, false);
			mSaleHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("JOE_ORDR_NW_OFFR_TXT", string.Empty));
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mSaleTimeRemainingtext, "app_scene_sal_ui_rim", false, false);
			mDiscountText.SetText("% " + CLocalizationManager.Instance().GetLocalizedStringForKey("FOOD_TRUCK_OFF", string.Empty));

		}
		
		/// <summary>
		/// Undoes Awake and SetupScene: empties the lists, removes the button listeners, detaches
		/// from the info panel, hides the banner ad and restores the main UI under the same scene
		/// check Awake used. The lists are set to null afterwards, so no list method may run after
		/// this.
		/// </summary>
		public override void OnDestroy()
		{
			mAppetizerListItems.Clear ();
			mAppetizerListItems = null;

			mDessertListItems.Clear ();
			mDessertListItems = null;

			mMainCourseListItems.Clear ();
			mMainCourseListItems = null;

			mBeveragesListItems.Clear ();
			mBeveragesListItems = null;

			mSubStationsListItems.Clear ();
			mSubStationsListItems = null;

			mCropsListItems.Clear();
			mCropsListItems = null;

			mTreeBushListItems.Clear();
			mTreeBushListItems = null;

			mFindControl.onClick.RemoveListener (OnOrderItemButtonTapped);
			mCloseButton.onClick.RemoveAllListeners ();

			mItemInfoPanel.mDelegate = null;

			SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdJoeService);

			if(SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
				{
					SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().SetUIButtonsVisibility (true, true);
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
				}
			}

			base.OnDestroy ();
		}
		
		/// <summary>
		/// Builds the dialog state, and the order of steps matters. SetUpList must fill the entity
		/// lists before SetupAllList reloads the list handlers from them, and SelectTab runs last
		/// so UpdateList shows and selects within lists that are already loaded.
		/// </summary>
		public override void SetupScene()
		{
			base.SetupScene();

			// On an iPhone X, when banner config 2 is enabled and banner ads may be shown, the
			// dialog moves up 15 units and mBackBGGO moves down 15 in its own local space.
			if(SCUtilities.IsDeviceIPhoneX())
			{
				SCAdConfig bannerAdConfig = SCAdConfigManager.Instance.GetBannerAdConfigWithId(2);
				if(bannerAdConfig != null && bannerAdConfig.IsEnabled() && SCAdManager.Instance.CanShowAdMobBannerAds())
				{
					Vector3 posNow = this.gameObject.transform.localPosition;
					posNow.y += 15;
					this.gameObject.transform.localPosition = posNow;
				
					Vector3 localPos = mBackBGGO.transform.localPosition;
					localPos.y -= 15;
					mBackBGGO.transform.localPosition = localPos;
				}
			}
		
			this.SetUpList();
			// All seven tabs are shown even when their lists are empty; selecting an empty one
			// shows mNoItemText instead of a list.
			ShowAllTabs();
			this.SelectFirstTab();
			
			// Kept off until UpdateList runs; ReloadUIItems then turns it on only when the
			// selected list has items.
			this.mFindControl.interactable = false;
			
			mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ORD_NOW_FIND", string.Empty));
			mSelectItemText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ORD_NOW_SEL_ITM", string.Empty));
		    mNoItemText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ORD_NOW_NO_ITM", string.Empty));
			mRecipeNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ORD_NOW_RECP_NAM", string.Empty));

			// Two free allowances are involved: a day allowance from the TelraRa benefit (the pc
			// values) and the configured regular count (the m values). CanPlaceFreeOrders is
			// called once here and may set mIsServiceFreeFromPIL, which the branches below read.
			int pcFreeServiceDayCount = (int)SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eFreeJoeServicesForDay);
			int pcUsedFreeServiceCount = (int)SCUserDetailsManager.Instance.GetPILJoeFreeServiceCount();
			bool canPlaceFreeOrders = CanPlaceFreeOrders();

			int mConfigFreeServiceCount = (int)SCGameVariablesConfigManager.Instance().GetOrderNowFreeServiceCount();
			int mUsedFreeServiceCount = 0;
			mUsedFreeServiceCount = (int)SCUserDetailsManager.Instance.GetFreeServiceCount ();
		
			string freeServiceText = CLocalizationManager.Instance().GetLocalizedStringForKey("ORD_NOW_FREE_SER", string.Empty);
			// Default text shows the regular used and configured counts; the branches below may
			// replace it.
			mFreeServiceText.SetText(Neuron.CUtilities.CStringWithFormat(freeServiceText, new object[]{mUsedFreeServiceCount, mConfigFreeServiceCount}));
			
			// Free order: the price and cash icon are hidden and the free service text is shown.
			// Example: with the benefit active, 1 of 3 day services used and 2 of 5 regular used,
			// the text shows 3 of 8 because both pairs are summed; once the regular allowance is
			// used up, only the day counts 1 of 3 are shown.
			if(canPlaceFreeOrders)
			{
				int usedFreeCount = 0;
				int maxFreeCount = 0;

				if(SCTelraRaManager.Instance().IsActive())
				{
					usedFreeCount = pcUsedFreeServiceCount;
					maxFreeCount = pcFreeServiceDayCount;
				}

				if(mUsedFreeServiceCount < mConfigFreeServiceCount)
				{
					usedFreeCount = usedFreeCount + mUsedFreeServiceCount;
					maxFreeCount = maxFreeCount + mConfigFreeServiceCount;
					mFreeServiceText.SetText(Neuron.CUtilities.CStringWithFormat(freeServiceText, new object[]{usedFreeCount, maxFreeCount}));
				}
				else if(mIsServiceFreeFromPIL)
				{
					mFreeServiceText.SetText(Neuron.CUtilities.CStringWithFormat(freeServiceText, new object[]{usedFreeCount, maxFreeCount}));
				}
				else if(mUsedFreeServiceCount >= mConfigFreeServiceCount)
				{
					// Reached when the regular allowance is used up and the day allowance did not
					// apply, which means the festive reward made the order free; a fixed text
					// replaces the counts.
					mFreeServiceText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ORD_NOW_PLACE_FREE", string.Empty));
				}

				mCashIcon.SetActive(false);
				mFindItemText.gameObject.SetActive(false);
				mCashValueText.gameObject.SetActive(false);
				mFreeServiceText.gameObject.SetActive(true);
			}
			else if(mUsedFreeServiceCount >= mConfigFreeServiceCount)
			{
				// No free order and the regular allowance is used up: the cash price and icon are
				// shown.
				mFreeServiceText.gameObject.SetActive(false);
				mCashIcon.SetActive(true);
				mFindItemText.gameObject.SetActive(false);
				mCashValueText.gameObject.SetActive(true);
			}
			else
			{
				mCashIcon.SetActive(false);
				mFindItemText.gameObject.SetActive(false);
				mCashValueText.gameObject.SetActive(false);
			}

			// Assigned only here, after the free-order texts; Start and OrderSelectedItem call
			// IsActive on it directly, so it has to be set first.
			mOrderDeliveryInfo = SCUserDetailsManager.Instance.GetOrderDeliveryOfferInfo();

			if(mOrderDeliveryInfo.IsActive())
			{
				mSaleTimeUI.SetActive(true);
				mDiscountTag.SetActive(true);
			}
			else
			{
				mDiscountTag.SetActive(false);
				mSaleTimeUI.SetActive(false);
			}

			SetupAllList();
			// Opens the stored primary tab (the recipe tab after Awake), and through UpdateList
			// selects the first item of that tab's remembered secondary list.
			SelectTab(mSelectedPrimaryTab);

			// The banner ad is loaded and shown here and hidden again in CloseDialog and
			// OnDestroy.
			SCAdManager.Instance.LoadBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdJoeService);
			SCAdManager.Instance.ShowBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdJoeService);

			// Starts the sparkle loop; UpdateSparkleAnimation does nothing while mSaleTimeUI is
			// inactive, so with no active offer the loop ends at this call.
			if(mSaleTimeUI != null)
				UpdateSparkleAnimation(null);
		}

		/// <summary>
		/// Refreshes the offer countdown every frame and handles the offer's end once.
		/// </summary>
		void Update () 
		{
			if(mOrderDeliveryInfo != null)
			{
				if(mOrderDeliveryInfo.IsActive())
				{
					// Remaining time is purchase time plus active duration minus now; bought at
					// 1000 with a 3600 duration and now 2800 leaves 1800, in the game time
					// manager's units.
					String currentTime = SCUtilities.GetShortStringForTime(mOrderDeliveryInfo.GetPurchasedTime() + mOrderDeliveryInfo.GetActiveDuration() - SCGameTimeManager.Instance().GetCurrentTime());
					
					// The label is set only when the formatted string changes, not on every frame.
					if(mSaleDurationCountText.text != currentTime)
					{
						mSaleDurationCountText.SetText(currentTime);
					}
					
					this.mIsOfferStarted = true;
				}
				else if(mIsOfferStarted)
				{
					// Calls base.CloseDialog, so the tutorial check in this class's CloseDialog
					// override does not apply here. The offer is then switched off and its
					// purchase time and shown flag are reset before the call booth is refreshed.
					base.CloseDialog();
					SCOrderNowManager.Instance.SetOrderOfferStatus(false);
					mOrderDeliveryInfo.SetPurchasedTime(0);
					mOrderDeliveryInfo.SetDialogShown(false);
					this.mIsOfferStarted = false;
					
					SCUserInterfaceManager.Instance().GetGameScene().UpdateCallBooth(true);
				}
			}
		}
		
		/// <summary>
		/// Switches primary tab: the previous tab's control and view go off, the new ones on, and
		/// the secondary tab is restored from mSelectedRecipeTab or mSelectedCropTab before
		/// UpdateList refreshes the list. Example: the first move from recipes to crops sets
		/// mCurrentSecondaryTab to 5, the crops list.
		/// </summary>
		public void SelectTab(OrderNowPrimaryTab inSelectedTab)
		{
			mSelectedPrimaryTab = inSelectedTab;

			// Must run before mPreviousPrimaryTab is overwritten on the next line, because it
			// reads that field to know what to turn off.
			RestorePreviousTab();

			mPreviousPrimaryTab = inSelectedTab;

			switch (inSelectedTab) 
			{
			case OrderNowPrimaryTab.eRecipeTab:
				mOrderNowTabRecipe.SetState(true);
				mOrderNowViewRecipe.SetActive(true);
				mCurrentSecondaryTab = mSelectedRecipeTab;
				break;
			case OrderNowPrimaryTab.eCropTab:
				mOrderNowTabCrop.SetState(true);
				mOrderNowViewCrop.SetActive(true);
				mCurrentSecondaryTab = mSelectedCropTab;
				break;
			// Any other tab value leaves mCurrentSecondaryTab unchanged.
			default:
				break;
			}

			this.UpdateList();
		}

		public void RestorePreviousTab()
		{
			switch (mPreviousPrimaryTab) 
			{
			case OrderNowPrimaryTab.eRecipeTab:
				mOrderNowTabRecipe.SetState(false);
				mOrderNowViewRecipe.SetActive(false);
				break;
			case OrderNowPrimaryTab.eCropTab:
				mOrderNowTabCrop.SetState(false);
				mOrderNowViewCrop.SetActive(false);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Handles the order button. When the player's preference asks for a double tap, the order
		/// is not free and the player has enough cash, the first tap only sets mHasTappedOnce,
		/// shows a confirm prompt and plays a button animation; the second tap places the order.
		/// Every other case orders on the first tap.
		/// </summary>
		public void OnOrderItemButtonTapped()
		{
			int orderNowCashCount = SCOrderNowConfigManager.Instance.GetOrderCashCountForCurrentLevel();

			if(PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && !CanPlaceFreeOrders() && SCUserDetailsManager.Instance.GetCashCount() >= orderNowCashCount)
			{
				if(mHasTappedOnce == true)
				{
					mHasTappedOnce = false;
					OrderItemButtonTapped();
				}
				else
				{
					mHasTappedOnce = true;
					SCUtilities.ShowFlyingTextForObject(this.mFindControl.gameObject, "TAP_TO_CONFIRM", false);
					AnimationManager.Instance().LoadGuideAnimationForElement(mFindControl.gameObject, "guide/button_resize_anim", true);
				}
			}
			else
				OrderItemButtonTapped();
		}

		/// <summary>
		/// Chooses the free or cash path; CanPlaceFreeOrders is evaluated again at tap time and may
		/// set mIsServiceFreeFromPIL before OrderSelectedItem reads it.
		/// </summary>
		public void OrderItemButtonTapped()
		{
			if(CanPlaceFreeOrders())
			{
				OrderSelectedItem(true);
			}
			else
			{
				OrderSelectedItem();
			}
		}

		/// <summary>
		/// Index 0 is the recipe tab and 1 the crop tab; other values are ignored without a sound.
		/// </summary>
		public void  OnPrimaryTabTapped(int inTabIndex)
		{
			switch (inTabIndex) 
			{
			case 0:
				SCAudioManager.SC_PLAY_SFX("tap"); 
				SelectTab(OrderNowPrimaryTab.eRecipeTab);
				break;
			case 1:
				SCAudioManager.SC_PLAY_SFX("tap"); 
				SelectTab(OrderNowPrimaryTab.eCropTab);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Called when a secondary tab toggle turns on or off. An on toggle is made
		/// non-interactable so tapping it again can't switch it off, and an off toggle becomes
		/// tappable again. Only the on change records the tab index, 0–4 into mSelectedRecipeTab
		/// and 5–6 into mSelectedCropTab, and refreshes the list.
		/// </summary>
		public void OnTabTapped(GameObject inGameObject)
		{
			inGameObject.GetComponent<Toggle>().interactable = !inGameObject.GetComponent<Toggle>().isOn;
			if(inGameObject.GetComponent<Toggle>().isOn)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
				
				if(mTabAppetizer == inGameObject)
				{
					mCurrentSecondaryTab = 0;
					mSelectedRecipeTab = 0;
				}
				else if(mTabDessert == inGameObject)
				{
					mCurrentSecondaryTab = 1;
					mSelectedRecipeTab = 1;
				}
				else if(mTabMainCourse == inGameObject)
				{
					mCurrentSecondaryTab = 2;
					mSelectedRecipeTab = 2;
				}
				else if(mTabBeverages == inGameObject)
				{
					mCurrentSecondaryTab = 3;
					mSelectedRecipeTab = 3;
				}
				else if(mTabSubStation == inGameObject)
				{
					mCurrentSecondaryTab = 4;
					mSelectedRecipeTab = 4;
				}
				else if(mTabCrops == inGameObject)
				{
					mCurrentSecondaryTab = 5;
					mSelectedCropTab = 5;
				}
				else if(mTabTreeBush == inGameObject)
				{
					mCurrentSecondaryTab = 6;
					mSelectedCropTab = 6;
				}

				UpdateList();
			}
		}

		/// <summary>
		/// Target of the free-order path's delayed call; it only runs CloseDialog.
		/// </summary>
		public void CloseAfterDialog()
		{
			CloseDialog();
		}

		public override bool CanCloseDialog ()
		{
			bool blockDialogClose = false;

			// The tutorial handler's callback returns true to keep the dialog open, so the method
			// returns the inverse.
			blockDialogClose = SCTutorialManager.Instance().GetTutorialHandler().OrderNowSceneButtonTappedCallback((uint)OrderNowSceneTags.eSCOrderNowSceneFreeService);

			return !blockDialogClose;
		}

		/// <summary>
		/// Applies the same tutorial check as CanCloseDialog. When closing is allowed, pending
		/// LeanTween calls on this object are cancelled and the banner ad is hidden before the base
		/// class closes the dialog.
		/// </summary>
		public override void CloseDialog ()
		{
			bool blockDialogClose = true;

			blockDialogClose = SCTutorialManager.Instance().GetTutorialHandler().OrderNowSceneButtonTappedCallback((uint)OrderNowSceneTags.eSCOrderNowSceneFreeService);

			if(!blockDialogClose)
			{
				LeanTween.cancel(this.gameObject);
				SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdJoeService);
				base.CloseDialog();
			}
		}

		/// <summary>
		/// Enables or disables the order button and switches its texts between the button font
		/// material and the recipe-name material; when enabling, the TelraRa benefit material is
		/// applied to the free service text after the generic material.
		/// </summary>
		public void ActivateOrderControl(bool inState)
		{
			mFindControl.interactable = inState;

			if(inState)
			{
				mFindItemText.SetTextMaterial("Materials/Button_FontMat");
				mCashValueText.SetTextMaterial("Materials/Button_FontMat");
				mFreeServiceText.SetTextMaterial("Materials/Button_FontMat");
				SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(mFreeServiceText, TelraRaBenifitType.eFreeJoeServicesForDay, SCDefaults.SC_UI_BUTTON_FONT_MATERIAL, false);
			}
			else
			{
				mFindItemText.SetTextMaterial("Materials/Recipe_name_FontMat");
				mCashValueText.SetTextMaterial("Materials/Recipe_name_FontMat");
				mFreeServiceText.SetTextMaterial("Materials/Recipe_name_FontMat");
			}
		}

		/// <summary>
		/// Removes every close button listener, so the button does nothing during the 0.5 seconds
		/// between an order and the automatic close.
		/// </summary>
		public void RemoveCloseButtonListener()
		{
			mCloseButton.onClick.RemoveAllListeners ();
		}
		
		/// <summary>
		/// Shows a zero price and hides both the price text and the cash icon.
		/// </summary>
		public void SetCashToZero()
		{
			mCashValueText.SetText("0");
			mCashValueText.gameObject.SetActive(false);
			mCashIcon.SetActive(false);
		}
		
		/// <summary>
		/// Disables the Button on mBackBGGO when it has one; mCloseButton itself is not touched.
		/// </summary>
		public void HideCloseButtonForTutorial()
		{
			Button bgButton = this.mBackBGGO.GetComponent<Button>();
			
			if(bgButton != null)
			{
				bgButton.interactable = false;
			}
		}

		/// <summary>
		/// Decides whether the next order is free, checking in order: a festive reward of type 1
		/// that can be provided, then the regular configured allowance, then the TelraRa day
		/// allowance while that benefit is active. Example: with 5 configured and 5 used, and the
		/// benefit active with 3 per day and 1 used, the third check returns true and sets
		/// mIsServiceFreeFromPIL. Nothing here sets that flag back to false.
		/// </summary>
		bool CanPlaceFreeOrders()
		{
			bool orderIsFree = false;
			bool canProvideFestiveReward =	SCFestiveRewardConfigManager.Instance.CanProvideFestiveReward();
			int mConfigFreeServiceCount = (int)SCGameVariablesConfigManager.Instance().GetOrderNowFreeServiceCount();
			int mUsedFreeServiceCount = (int)SCUserDetailsManager.Instance.GetFreeServiceCount ();

			if(canProvideFestiveReward && SCFestiveRewardConfigManager.Instance.IsFestiveTimeForType(1))
			{
				orderIsFree = true;
			}
			else if(mConfigFreeServiceCount > mUsedFreeServiceCount)
			{
				orderIsFree = true;
			}
			else if(SCTelraRaManager.Instance().IsActive())
			{
				int pcFreeServiceDayCount = (int)SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eFreeJoeServicesForDay);
				int pcUsedFreeServiceCount = (int)SCUserDetailsManager.Instance.GetPILJoeFreeServiceCount();

				if(pcUsedFreeServiceCount < pcFreeServiceDayCount)
				{
					orderIsFree = true;
					mIsServiceFreeFromPIL = true;
				}
			}

			return orderIsFree;
		}

		/// <summary>
		/// Orders the entity at mSelectedListItemIndex in the current list. isFree skips the cash
		/// check; otherwise the discounted price must be affordable, and if it is not, only the
		/// cash in-app store opens. Both ordering paths record the item, set order-now state 2,
		/// move the delivery character, send the order event, then either request the item by id or
		/// use the local refill path, and close after 0.5 seconds.
		/// </summary>
		public void OrderSelectedItem(bool isFree = false)
		{
			int currentCashCount = SCUserDetailsManager.Instance.GetCashCount();
			int orderNowCashCount = SCOrderNowConfigManager.Instance.GetOrderCashCountForCurrentLevel();

			if(mOrderDeliveryInfo.IsActive())
			{
				orderNowCashCount = ((int)(orderNowCashCount * (1d - ((float)mOrderDeliveryInfo.GetDiscountPercent() / 100d))));
			}

			// Decides between asking the order manager for this item by id and the local path that
			// clears order info, fills empty slots and sends the delivery character back to the
			// booth.
			bool orderFromServer = SCGameVariablesConfigManager.Instance().ShouldFetchOrderedItemFromServer();

			if(isFree)
			{
				// Order Free Item
				SCAudioManager.SC_PLAY_SFX("sfx_instant_complete");

				// Tells the tutorial that the order button was used and saves user state before
				// the item is recorded.
				SCTutorialManager.Instance().GetTutorialHandler().OrderNowSceneButtonTappedCallback((uint)OrderNowSceneTags.eSCOrderNowSceneFindControl);
				SCUserStateManager.Instance.SaveUserStateForPlayer();


				int selectedIndex = this.mSelectedListItemIndex;
				List<SCGameEntity> gameEntities = GetSelectedListItems(mCurrentSecondaryTab);
				// Indexing fails if the current list is empty or the index is past its end;
				// ReloadUIItems turns the order button off for an empty list, so this path is not
				// reached then.
				int selectedItemId = (int)gameEntities[selectedIndex].GetEntityID();

				SCUserDetailsManager.Instance.SetOrderedItem(selectedItemId);
				SCUserDetailsManager.Instance.SetOrderNowState(2);

				SCUserInterfaceManager.Instance().GetGameScene().MoveDeliveryGuyToCollectItem();

				SCEventManager.Instance.SendOrderNowCallEvent(isFree: true, gameEntities[selectedIndex].GetEntityName());

				if(orderFromServer)
				{
					SCOrderNowManager.Instance.OrderItemWithId(selectedItemId);
				}
				else
				{
					SCOrderNowManager.Instance.RemoveOrderItemInfo();
					SCOrderNowManager.Instance.FillEmptySlots();
					SCUserInterfaceManager.Instance().GetGameScene().MoveDeliveryGuyToBoothForDelivery();
				}

				// A free order counts against the day allowance when CanPlaceFreeOrders chose it,
				// and against the regular free count otherwise.
				if(mIsServiceFreeFromPIL)
				{
					SCUserDetailsManager.Instance.AddPILJoeFreeServiceCount();
				}
				else
				{
					SCUserDetailsManager.Instance.AddFreeServiceCount();
				}

				PostFastFoodDeliveryAchievements();

				// The order button and close listeners are switched off first, so no second order
				// or close can start before the delayed close runs.
				this.ActivateOrderControl(false);
				this.RemoveCloseButtonListener();

				LeanTween.delayedCall(this.gameObject, 0.5f, () =>
				                      {
					                      this.CloseAfterDialog();
				                      });
			}
			else if(currentCashCount >= orderNowCashCount)
			{
				// Order Item With Cash
				SCAudioManager.SC_PLAY_SFX("sfx_instant_complete");

				// Cash path: spends the discounted price and reports it as a cash sink, passing 23
				// as the first argument.
				SCUserDetailsManager.Instance.SpendCash(orderNowCashCount);
				SCEventManager.Instance.SendCashSinksByLevelEvent(23, orderNowCashCount);
				
				int selectedIndex = this.mSelectedListItemIndex;
				List<SCGameEntity> gameEntities = GetSelectedListItems(mCurrentSecondaryTab);
				int selectedItemId = (int)gameEntities[selectedIndex].GetEntityID();
				
				SCUserDetailsManager.Instance.SetOrderedItem(selectedItemId);
				SCUserDetailsManager.Instance.SetOrderNowState(2);

				SCUserInterfaceManager.Instance().GetGameScene().MoveDeliveryGuyToCollectItem();

				SCEventManager.Instance.SendOrderNowCallEvent(isFree: false, gameEntities[selectedIndex].GetEntityName());
				if(orderFromServer)
				{
					SCOrderNowManager.Instance.OrderItemWithId(selectedItemId);
				}
				else
				{
					SCOrderNowManager.Instance.RemoveOrderItemInfo();
					SCOrderNowManager.Instance.FillEmptySlots();
					SCUserInterfaceManager.Instance().GetGameScene().MoveDeliveryGuyToBoothForDelivery();
				}

				// Paid orders also add to the free service count, which CanPlaceFreeOrders
				// compares with the configured allowance and PostFastFoodDeliveryAchievements
				// reads.
				SCUserDetailsManager.Instance.AddFreeServiceCount();
				PostFastFoodDeliveryAchievements();

				this.ActivateOrderControl(false);
				this.RemoveCloseButtonListener();

				LeanTween.delayedCall(this.gameObject, 0.5f, () =>
				                      {
					                      this.CloseDialog();
				                      });
			}
			else
			{
				// Not enough cash: the cash in-app store opens and the dialog stays as it is.
				SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowInAppScene (SCCurrencyType.eSCCurrencyCash);
			}
			
		}


		////////////////////////////////////////////////////////////////
		// StarChef specific code /////////////////////////////////////
		/*
		 * Setups all the lists with the actual content and setup there delegates
		 * 
		 */
		private void SetupAllList()
		{
			// For each list that exists, this object becomes its delegate, the list is reloaded
			// from the entity lists SetUpList built, and a new ListViewDragHandler reports drags
			// to OnBeginDrag, OnDrag and OnEndDrag.
			if(mAppetizerList != null)
			{
				ListHandler list = mAppetizerList.GetComponent<ListHandler>();
				list.ListDelegate = this;
				list.Reload();

				// Add drag handler for this list
				ListViewDragHandler viewDragHandler = mAppetizerList.gameObject.AddComponent<ListViewDragHandler>();
				viewDragHandler.SetDelegate(this);
			}
			
			if(mDessertList != null)
			{
				ListHandler list = mDessertList.GetComponent<ListHandler>();
				list.ListDelegate = this;
				list.Reload();

				// Add drag handler for this list
				ListViewDragHandler viewDragHandler = mDessertList.gameObject.AddComponent<ListViewDragHandler>();
				viewDragHandler.SetDelegate(this);
			}
			
			if(mMainCourseList != null)
			{
				ListHandler list = mMainCourseList.GetComponent<ListHandler>();
				list.ListDelegate = this;
				list.Reload();

				// Add drag handler for this list
				ListViewDragHandler viewDragHandler = mMainCourseList.gameObject.AddComponent<ListViewDragHandler>();
				viewDragHandler.SetDelegate(this);
			}

			if(mBeveragesList != null)
			{
				ListHandler list = mBeveragesList.GetComponent<ListHandler>();
				list.ListDelegate = this;
				list.Reload();

				// Add drag handler for this list
				ListViewDragHandler viewDragHandler = mBeveragesList.gameObject.AddComponent<ListViewDragHandler>();
				viewDragHandler.SetDelegate(this);
			}

			if(mSubStationList != null)
			{
				ListHandler list = mSubStationList.GetComponent<ListHandler>();
				list.ListDelegate = this;
				list.Reload();

				// Add drag handler for this list
				ListViewDragHandler viewDragHandler = mSubStationList.gameObject.AddComponent<ListViewDragHandler>();
				viewDragHandler.SetDelegate(this);
			}
			if(mCropsList != null)
			{
				ListHandler list = mCropsList.GetComponent<ListHandler>();
				list.ListDelegate = this;
				list.Reload();
				
				// Add drag handler for this list
				ListViewDragHandler viewDragHandler = mCropsList.gameObject.AddComponent<ListViewDragHandler>();
				viewDragHandler.SetDelegate(this);
			}
			if(mTreeBushList != null)
			{
				ListHandler list = mTreeBushList.GetComponent<ListHandler>();
				list.ListDelegate = this;
				list.Reload();
				
				// Add drag handler for this list
				ListViewDragHandler viewDragHandler = mTreeBushList.gameObject.AddComponent<ListViewDragHandler>();
				viewDragHandler.SetDelegate(this);
			}

		}
		
		/*
		 * Updates the visible list and selection after tab change
		 */
		private void UpdateList()
		{
			// Shows the current list, clears any highlight, then selects index 0 so the first
			// item's name and picture appear without a tap.
			ShowSelectedList();
			ResetListSelection();
			SelectListItem(0);
		}
		
		/*
		 * Setups all menu lists which are available.
		 */
		private void SetUpList()
		{
			// Rebuilds all seven lists from entities unlocked up to the player's level, replacing
			// each list with the manager's result. The main course and sub-station lists are then
			// filtered for garden items, crops combine the dwarf and medium types, the tree list
			// combines big crops and trees, and each list is sorted with SCOrderNowSceneSort.
			mTabCount = 0;
			int userLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();

			mAppetizerListItems.Clear();
			mAppetizerListItems = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeRecipe, (int)SCRecipeSubTypes.eSCRecipeTypeAppetizer, userLevelNumber);
			mAppetizerListItems.Sort(this.SCOrderNowSceneSort);

			// Visibility flags are only ever set to true here; mTabCount gains one for each
			// non-empty list.
			if(mAppetizerListItems.Count > 0)
			{
				mIsVisibleAppetizer = true;
				mTabCount ++;
			}

			mDessertListItems.Clear();
			mDessertListItems = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeRecipe, (int)SCRecipeSubTypes.eSCRecipeTypeDesserts, userLevelNumber);
			mDessertListItems.Sort(this.SCOrderNowSceneSort);

			if(mDessertListItems.Count > 0)
			{
				mIsVisibleDessert = true;
				mTabCount ++;
			}

			mMainCourseListItems.Clear();
			mMainCourseListItems = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeRecipe, (int)SCRecipeSubTypes.eSCRecipeTypeMainCourse, userLevelNumber);
			// Removes garden items the player can't order yet; see
			// CheckAndUpdateGardenRestaurantItemsInMainCource for the rule.
			CheckAndUpdateGardenRestaurantItemsInMainCource ();

			mMainCourseListItems.Sort(this.SCOrderNowSceneSort);

			if(mMainCourseListItems.Count > 0)
			{
				mIsVisibleMainCourse = true;
				mTabCount ++;
			}

			mBeveragesListItems.Clear();
			mBeveragesListItems = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeRecipe, (int)SCRecipeSubTypes.eSCRecipeTypeBeverages, userLevelNumber);
			mBeveragesListItems.Sort(this.SCOrderNowSceneSort);
			
			if(mBeveragesListItems.Count > 0)
			{
				mIsVisibleBeverages = true;
				mTabCount ++;
			}

			mSubStationsListItems.Clear();
			mSubStationsListItems = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeRecipe, (int)SCRecipeSubTypes.eSCRecipeTypePartialProduct, userLevelNumber);
			CheckAndUpdateGardenRestaurantItemsInPartialProduct ();
			mSubStationsListItems.Sort(this.SCOrderNowSceneSort);
			
			if(mSubStationsListItems.Count > 0)
			{
				mIsVisibleSubStations = true;
				mTabCount ++;
			}

			mCropsListItems.Clear();
			mCropsListItems = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeCropDwarf, userLevelNumber);
			List<SCGameEntity> cropsList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeCropMedium, userLevelNumber);
			mCropsListItems.AddRange(cropsList);
			mCropsListItems.Sort(this.SCOrderNowSceneSort);
			
			if(mCropsListItems.Count > 0)
			{
				mIsVisibleCrops = true;
				mTabCount ++;
			}

			mTreeBushListItems.Clear();
			mTreeBushListItems = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeCropBig, userLevelNumber);
			cropsList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeCropTree, userLevelNumber);
			mTreeBushListItems.AddRange(cropsList);
			mTreeBushListItems.Sort(this.SCOrderNowSceneSort);
			
			if(mTreeBushListItems.Count > 0)
			{
				mIsVisibleTreeBush = true;
				mTabCount ++;
			}
		}
		
		/*
		 * Hides all lists, unhide selected one and reload visible list
		 */
		private void ShowSelectedList()
		{	
			// Hides every list and the no-item text, then shows the current tab's list if it has
			// entries and lets ReloadUIItems switch the order button, preview image and no-item
			// text to match. A tab index outside 0–6 leaves everything hidden.
			HideAllList();	// Hide all lists

			mNoItemText.gameObject.SetActive(false);
			
			switch(mCurrentSecondaryTab)
			{
			case 0:
				if(mAppetizerListItems.Count > 0)
				{
					if(mAppetizerList != null)
						mAppetizerList.SetActive(true);
					ReloadUIItems(true);
				}
				else
				{
					ReloadUIItems(false);
				}
				break;
				
			case 1:
				if(mDessertListItems.Count > 0)
				{
					if(mDessertList != null)
						mDessertList.SetActive(true);
					ReloadUIItems(true);
				}
				else
				{
					ReloadUIItems(false);
				}
				break;
				
			case 2:
				if(mMainCourseListItems.Count > 0)
				{
					if(mMainCourseList != null)
						mMainCourseList.SetActive(true);
					ReloadUIItems(true);
				}
				else
				{
					ReloadUIItems(false);
				}
				break;
				
			case 3:
				if(mBeveragesListItems.Count > 0)
				{
					if(mBeveragesList != null)
						mBeveragesList.SetActive(true);
					ReloadUIItems(true);
				}
				else
				{
					ReloadUIItems(false);
				}
				break;
				
			case 4:
				if(mSubStationsListItems.Count > 0)
				{
					if(mSubStationList != null)
						mSubStationList.SetActive(true);
					ReloadUIItems(true);
				}
				else
				{
					ReloadUIItems(false);
				}
				break;
				
			case 5:
				if(mCropsListItems .Count > 0)
				{
					if(mCropsList != null)
						mCropsList.SetActive(true);
					ReloadUIItems(true);
				}
				else
				{
					ReloadUIItems(false);
				}
				break;
			case 6:
				if(mTreeBushListItems .Count > 0)
				{
					if(mTreeBushList != null)
						mTreeBushList.SetActive(true);
					ReloadUIItems(true);
				}
				else
				{
					ReloadUIItems(false);
				}
				break;
			default:
				break;
			}
		}
		
		/// <summary>
		/// inState true means the list has items: order button on, preview shown and no-item text
		/// hidden; false does the reverse.
		/// </summary>
		private void ReloadUIItems(bool inState)
		{
			ActivateOrderControl(inState);
			mSelectedObject.gameObject.SetActive(inState);
			mNoItemText.gameObject.SetActive(!inState);
		}

		/*
		 * Hides all lists
		 */
		private void HideAllList()
		{	
			if(mAppetizerList != null)
				mAppetizerList.SetActive(false);
			if(mDessertList != null)
				mDessertList.SetActive(false);
			if(mMainCourseList != null)
				mMainCourseList.SetActive(false);
			if(mBeveragesList != null)
				mBeveragesList.SetActive(false);
			if(mSubStationList != null)
				mSubStationList.SetActive(false);
			if(mCropsList != null)
				mCropsList.SetActive(false);
			if(mTreeBushList != null)
				mTreeBushList.SetActive(false);
		}

		private void HideAllTabs()
		{
			mTabAppetizer.SetActive(false);
			mTabDessert.SetActive(false);
			mTabMainCourse.SetActive(false);
			mTabBeverages.SetActive(false);
			mTabSubStation.SetActive(false);
			mTabCrops.SetActive(false);
			mTabTreeBush.SetActive(false);
		}
		
		private void ShowAllTabs()
		{
			mTabAppetizer.SetActive(true);
			mTabDessert.SetActive(true);
			mTabMainCourse.SetActive(true);
			mTabBeverages.SetActive(true);
			mTabSubStation.SetActive(true);
			mTabCrops.SetActive(true);
			mTabTreeBush.SetActive(true);
		}

		/// <summary>
		/// For each of the three fast-food delivery achievements, posts the current free service
		/// count minus the value stored for that achievement; 12 services with a stored value of 10
		/// passes 2. Both order paths call this after adding to the free service count.
		/// </summary>
		public void PostFastFoodDeliveryAchievements()
		{						
			SCUserAchievementInfo gcInfo = null;
			
			gcInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(SCGameCenterHeader.kGCFastFoodDeliver_I);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCFastFoodDeliver_I, SCUserDetailsManager.Instance.GetFreeServiceCount() - gcInfo.GetValue());
			
			gcInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(SCGameCenterHeader.kGCFastFoodDeliver_II);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCFastFoodDeliver_II, SCUserDetailsManager.Instance.GetFreeServiceCount() - gcInfo.GetValue());
			
			gcInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(SCGameCenterHeader.kGCFastFoodDeliver_III);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCFastFoodDeliver_III, SCUserDetailsManager.Instance.GetFreeServiceCount() - gcInfo.GetValue());
		}

		/// <summary>
		/// Comparison for List.Sort that orders entities by effective unlock level, highest first,
		/// because entity2 is compared with entity1; List.Sort is not stable, so entities with
		/// equal levels have no fixed order.
		/// </summary>
		private int SCOrderNowSceneSort(SCGameEntity entity1, SCGameEntity entity2)
		{
			int unlockednumberEntity1 = GetUnlockLevelNumberForEntity(entity1);
			int unlockednumberEntity2 = GetUnlockLevelNumberForEntity(entity2);
			
			return unlockednumberEntity2.CompareTo(unlockednumberEntity1);
		}

		/// <summary>
		/// Returns the effective unlock level: ordinary items use their own unlock level, and
		/// garden items (harvest state sapling) add the garden restaurant's constructed level minus
		/// one. Example: constructed level 5 and unlock level 3 give 4 + 3 = 7.
		/// </summary>
		private int GetUnlockLevelNumberForEntity(SCGameEntity entity)
		{
			int unlockNumber = 0;

			int gardenRestaurantConstructedLevel = (int)SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() -1;

			bool isItemFromGarden = (entity.GetHarvestState() == (int)SCHarvestState.eSCHarvestStateSapling);

			if(isItemFromGarden)
			{
				unlockNumber = gardenRestaurantConstructedLevel + entity.GetUnlockLevel();
			}
			else
			{
				unlockNumber = entity.GetUnlockLevel();
			}

			return unlockNumber;
		}

		/// <summary>
		/// Removes garden items from the main course list unless the garden restaurant exists
		/// (constructed level minus one above 0, so constructed level 2 or more) and the player's
		/// level has reached that offset plus the item's unlock level. Example: constructed level 5
		/// and unlock level 3 need player level 7. Items are removed in a second loop because a
		/// List can't be changed while foreach walks it.
		/// </summary>
		public void CheckAndUpdateGardenRestaurantItemsInMainCource ()
		{
			int userLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();

			int gardenRestaurantConstructedLevel = (int)SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() -1;
		
			bool hasGardenRestaurant = false;
			if(gardenRestaurantConstructedLevel > 0)
			{
				hasGardenRestaurant = true;
			}
		
			List <SCGameEntity> itemsToRemove = new List<SCGameEntity>();

			foreach(SCGameEntity item in mMainCourseListItems)
			{
				bool isItemFromGarden = (item.GetHarvestState() == (int)SCHarvestState.eSCHarvestStateSapling);
			
				if(isItemFromGarden)
				{
					if(!hasGardenRestaurant)
						itemsToRemove.Add(item);
					else if(userLevelNumber < (gardenRestaurantConstructedLevel + item.GetUnlockLevel()))
					{
						itemsToRemove.Add(item);
					}
				}
			}

			foreach(SCGameEntity item in itemsToRemove)
			{
				mMainCourseListItems.Remove(item);
			}
		}

		/// <summary>
		/// Same garden filter as the main course version, applied to the sub-station list.
		/// </summary>
		private void CheckAndUpdateGardenRestaurantItemsInPartialProduct ()
		{
			int userLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			int gardenRestaurantConstructedLevel = (int)SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() -1;
			
			bool hasGardenRestaurant = false;
			if(gardenRestaurantConstructedLevel > 0)
			{
				hasGardenRestaurant = true;
			}
			
			List <SCGameEntity> itemsToRemove = new List<SCGameEntity>();
			
			foreach(SCGameEntity item in mSubStationsListItems)
			{
				bool isItemFromGarden = (item.GetHarvestState() == (int)SCHarvestState.eSCHarvestStateSapling);
				
				if(isItemFromGarden)
				{
					if(!hasGardenRestaurant)
						itemsToRemove.Add(item);
					else if(userLevelNumber < (gardenRestaurantConstructedLevel + item.GetUnlockLevel()))
					{
						itemsToRemove.Add(item);
					}
				}
			}
			
			foreach(SCGameEntity item in itemsToRemove)
			{
				mSubStationsListItems.Remove(item);
			}
		}

		/// <summary>
		/// Maps a secondary tab index to its entity list, returning the stored list itself so
		/// callers see later changes; an index outside 0–6 gets a new empty list.
		/// </summary>
		private List<SCGameEntity> GetSelectedListItems(int inSelectedTab)
		{
			List<SCGameEntity> list = new List<SCGameEntity>();
			list.Clear();
			
			switch (inSelectedTab) 
			{
			case 0:
				list = mAppetizerListItems;
				break;
			case 1:
				list = mDessertListItems;
				break;
			case 2:
				list = mMainCourseListItems;
				break;
			case 3:
				list = mBeveragesListItems;
				break;
			case 4:
				list = mSubStationsListItems;
				break;
			case 5:
				list = mCropsListItems;
				break;
			case 6:
				list = mTreeBushListItems;
				break;
			default:
				break;
			}
			
			return list;
		}
		
		/// <summary>
		/// Maps a secondary tab index to its list GameObject, or null outside 0–6;
		/// ResetListSelection, SelectListItem and EnableListScroll call GetComponent on the result,
		/// so they need mCurrentSecondaryTab in range and that list assigned.
		/// </summary>
		private GameObject GetSelectedList(int inSelectedTab)
		{
			GameObject inList = null;
			
			switch (inSelectedTab) 
			{
			case 0:
				inList = mAppetizerList;
				break;
			case 1:
				inList = mDessertList;
				break;
			case 2:
				inList = mMainCourseList;
				break;
			case 3:
				inList = mBeveragesList;
				break;
			case 4:
				inList = mSubStationList;
				break;
			case 5:
				inList = mCropsList;
				break;
			case 6:
				inList = mTreeBushList;
				break;
			default:
				break;
			}
			
			return inList;
		}
		
		/*
		 * Selects default tab for this scene
		 */
		private void SelectFirstTab()
		{
			// Turns the appetizer toggle on and locks it, the same state OnTabTapped gives an
			// active tab, matching the default secondary tab 0.
			Toggle toggle = mTabAppetizer.GetComponent<Toggle>();
			
			if(toggle != null)
			{
				toggle.isOn = true;
				toggle.interactable = false;
			}
		}
		
		/*
		 * Returns the element count for the given list.
		 */
		private uint GetListElementCount(GameObject inList)
		{
			// Returns the entity count behind a list view; a GameObject that is none of the seven
			// lists gets 10.
			uint listCount = 10;

			if(inList == mAppetizerList)
			{
				listCount = (uint)mAppetizerListItems.Count;
			}
			else if(inList == mDessertList)
			{
				listCount = (uint)mDessertListItems.Count;
			}
			else if(inList == mMainCourseList)
			{
				listCount = (uint)mMainCourseListItems.Count;
			}
			else if(inList == mBeveragesList)
			{
				listCount = (uint)mBeveragesListItems.Count;
			}
			else if(inList == mSubStationList)
			{
				listCount = (uint)mSubStationsListItems.Count;
				
			}
			else if(inList == mCropsList)
			{
				listCount = (uint)mCropsListItems.Count;
			}
			else if(inList == mTreeBushList)
			{
				listCount = (uint)mTreeBushListItems.Count;
			}
			
			return listCount;
		}
		
		// ListHandler delegates
		public Vector2 ListItemOrder(GameObject inList)
		{
			Vector2 order = Vector2.zero;

			uint listCount = GetListElementCount (inList);

			// Two columns with enough rows for every item: rows = (count + 1) / 2 in integer
			// division, so 5 items give 3 rows and 0 items give 0.
			order = new Vector2(2, (listCount+1)/2);

			return order;
		}
		
		/// <summary>
		/// Creates the cell for column x and row y.
		/// </summary>
		public GameObject ListItemAtIndex(GameObject inList, int x, int y)
		{
			// Cells are numbered row by row, so row 2 column 1 is index 5. With an odd count the
			// last row's second cell lies past the list end; it is still created, its ItemId is
			// not taken from the list, and tapping it goes to the else branch of
			// ListItemTappedAtIndex.
			int itemIndex = x + y * 2;
			GameObject item = Instantiate(mListItemPrefab) as GameObject;
			StoreListItem inventoryItem = item.GetComponent<StoreListItem>();
			inventoryItem.SetDelegate(this);
			
			if(inList == mAppetizerList)
			{
				if(itemIndex < mAppetizerListItems.Count)
				{
					inventoryItem.ItemId = (int)mAppetizerListItems[itemIndex].GetEntityID();
				}
			}
			else if(inList == mDessertList)
			{
				if(itemIndex < mDessertListItems.Count)
				{
					inventoryItem.ItemId = (int)mDessertListItems[itemIndex].GetEntityID();
				}
			}
			else if(inList == mMainCourseList)
			{
				if(itemIndex < mMainCourseListItems.Count)
				{
					inventoryItem.ItemId = (int)mMainCourseListItems[itemIndex].GetEntityID();
				}
			}
			else if(inList == mBeveragesList)
			{
				if(itemIndex < mBeveragesListItems.Count)
				{
					inventoryItem.ItemId = (int)mBeveragesListItems[itemIndex].GetEntityID();
				}
			}
			else if(inList == mSubStationList)
			{
				if(itemIndex < mSubStationsListItems.Count)
				{
					inventoryItem.ItemId = (int)mSubStationsListItems[itemIndex].GetEntityID();
				}
				
			}
			else if(inList == mCropsList)
			{
				if(itemIndex < mCropsListItems.Count)
				{
					inventoryItem.ItemId = (int)mCropsListItems[itemIndex].GetEntityID();
				}
			}
			else if(inList == mTreeBushList)
			{
				if(itemIndex < mTreeBushListItems.Count)
				{
					inventoryItem.ItemId = (int)mTreeBushListItems[itemIndex].GetEntityID();
				}
			}

			inventoryItem.ItemIndex = itemIndex;
			
			inventoryItem.Setup();
			inventoryItem.UpdateItem();
			
			inventoryItem.m_CountText.gameObject.SetActive(false);

			// The lambda captures this cell's itemIndex, so each background button reports its own
			// position.
			inventoryItem.m_Bg.onClick.AddListener(() =>
			                                          {
				ListItemTappedAtIndex(itemIndex);
			});

			// The icon is filled only when ItemId resolves to an entity; the callback adds each
			// loaded texture's name to mLoadedTextureNames once.
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inventoryItem.ItemId);
			if(gameEntity != null)
			{
				SCGameObjectManager.Instance.FillItemForElement(inventoryItem.m_Icon, gameEntity.GetEntityType(), (int)gameEntity.GetEntityID(), true, (texObj)=>
				                                                {
					if(mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
					{
						mLoadedTextureNames.Add(texObj.name);
					}
				}, "orderNowScene/");

				inventoryItem.m_Icon.gameObject.SetActive(true);
			}
			
			return item;
		}

		/// <summary>
		/// Selects the tapped cell when its index is inside the current list; otherwise turns the
		/// order button off and clears the highlight without selecting anything.
		/// </summary>
		public void ListItemTappedAtIndex(int inIndex)
		{
			List<SCGameEntity> list = GetSelectedListItems(mCurrentSecondaryTab);
			
			if(inIndex < list.Count)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
				mListItemTapped = true;
				
				ActivateOrderControl(true);
				ResetListSelection();
				SelectListItem(inIndex);
			}
			else
			{
				ActivateOrderControl(false);
				ResetListSelection();
			}
		}
		
		/// <summary>
		/// Re-enables every cell's background button in the current list; SelectListItem then
		/// disables the chosen cell's button, so a non-interactable background marks the selection.
		/// </summary>
		private void ResetListSelection()
		{
			GameObject list = GetSelectedList(mCurrentSecondaryTab);
			
			ListHandler listHandler = list.GetComponent<ListHandler>();
			if(listHandler != null)
			{
				Transform t = listHandler.GetContentTransform();
				if(t != null)
				{
					foreach(Transform child in t)
					{
						StoreListItem item = child.GetComponent<StoreListItem>();
						if(item != null)
						{
							item.m_Bg.interactable = true;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Stores inIndex as the selection and, for the cell whose ItemIndex matches, shows its
		/// entity in the preview and disables its button; when no cell matches, only the index is
		/// stored.
		/// </summary>
		private void SelectListItem(int inIndex)
		{
			mSelectedListItemIndex = inIndex;
			GameObject list = GetSelectedList(mCurrentSecondaryTab);
			
			ListHandler listHandler = list.GetComponent<ListHandler>();
			if(listHandler != null)
			{
				Transform t = listHandler.GetContentTransform();
				if(t != null)
				{
					foreach(Transform child in t)
					{
						StoreListItem item = child.GetComponent<StoreListItem>();
						if(item != null && item.ItemIndex == inIndex)
						{
							ShowSelectedItem(item.ItemId);
							item.m_Bg.interactable = false;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Scrolling is switched off while the hold info panel is open and switched back on by
		/// OnEndDrag.
		/// </summary>
		private void EnableListScroll(bool inState)
		{
			GameObject list = GetSelectedList(mCurrentSecondaryTab);
			ListHandler listHandler = list.GetComponent<ListHandler>();
			
			if(listHandler != null)
			{
				listHandler.SetCanScroll(inState);
			}
		}
		
		/// <summary>
		/// A click that follows a completed hold only re-enables clicks and hides the info panel;
		/// an ordinary click selects the cell and plays a bounce animation on its icon.
		/// </summary>
		public void OnListItemPointerClick(StoreListItem inListItem)
		{
			if(inListItem != null)
			{
				this.mListItemCanRespondToTapHold = false;
				
				if(mListItemCanRespondToClick)
				{
					this.SelectListItem(inListItem.ItemIndex);
					
					AnimationManager.Instance().LoadGuideAnimationForElement(inListItem.m_Icon.gameObject, "guide/attribute_pack_bounce_delay", false); 
				}
				else
				{
					this.mListItemCanRespondToClick = true;
					this.mItemInfoPanel.HideItemPanel();
				}
			}
		}
		
		/// <summary>
		/// Starts the hold timer: if nothing clears mListItemCanRespondToTapHold within 0.4
		/// seconds, clicks are suppressed, the list stops scrolling and the info panel opens at the
		/// cell, offset by half the cell's height.
		/// </summary>
		public void OnListItemPointerDown(StoreListItem inListItem)
		{
			
			if(inListItem != null)
			{
				this.mListItemCanRespondToClick = true;
				this.mListItemCanRespondToTapHold  = true;
				
				LeanTween.delayedCall(0.4f, () => 
				                      {
					if(mListItemCanRespondToTapHold)
					{
						this.mListItemCanRespondToClick = false;
						EnableListScroll(false);
						
						Vector3 itemTransformPos = inListItem.gameObject.transform.position;
						RectTransform itemRect = inListItem.gameObject.GetComponent<RectTransform>();
						float itemHeightOffset = itemRect.rect.height / 2;
						int itemID = inListItem.ItemId;
						
						this.mItemInfoPanel.SetupItemInfoDetail(itemID, "orderNowScene/");
						this.mItemInfoPanel.ShowItemPanel(itemTransformPos, itemHeightOffset);
					}
				});
			}
		}
		
		/// <summary>
		/// Releasing the pointer cancels a pending hold but leaves an info panel that is already
		/// open.
		/// </summary>
		public void OnListItemPointerUp(StoreListItem inListItem)
		{
			if(inListItem != null)
			{
				this.mListItemCanRespondToTapHold = false;
			}
		}
		
		/// <summary>
		/// Leaving the cell cancels a pending hold and hides the info panel.
		/// </summary>
		public void OnListItemPointerExit(StoreListItem inListItem)
		{
			if(inListItem != null)
			{
				this.mListItemCanRespondToTapHold = false;
				this.mItemInfoPanel.HideItemPanel();
			}
		}
		
		// Delegate
		public void SelectedObject (object sendingObj, object selectedObj) 
		{
			// selectedObj carries an ItemPointerType value and sendingObj is the cell's
			// GameObject; each known type is forwarded to its pointer handler and any other value
			// is ignored.
			int type = Convert.ToInt32(selectedObj);
			
			if(type == (int)ItemPointerType.eItemPointerTypeDown)
			{
				GameObject objectPress = sendingObj as GameObject;
				StoreListItem listItem = objectPress.GetComponent<StoreListItem>();
				OnListItemPointerDown(listItem);
			}
			else if(type == (int)ItemPointerType.eItemPointerTypeUp)
			{
				GameObject objectPress = sendingObj as GameObject;
				StoreListItem listItem = objectPress.GetComponent<StoreListItem>();
				OnListItemPointerUp(listItem);
			}
			else if(type == (int)ItemPointerType.eItemPointerTypeClick)
			{
				GameObject objectPress = sendingObj as GameObject;
				StoreListItem listItem = objectPress.GetComponent<StoreListItem>();
				OnListItemPointerClick(listItem);
			}
			else if(type == (int)ItemPointerType.eItemPointerTypeExit)
			{
				GameObject objectPress = sendingObj as GameObject;
				StoreListItem listItem = objectPress.GetComponent<StoreListItem>();
				OnListItemPointerExit(listItem);
			}
		}
		
		public void OnBeginDrag()
		{
		}
		
		public void OnDrag()
		{
			
		}

		// Ending the drag helps to take over control out of ScrollRect
		public void OnEndDrag()
		{
			// Drag end restores scrolling that a hold switched off, cancels any pending hold and
			// hides the info panel.
			EnableListScroll(true);
			this.mListItemCanRespondToTapHold = false;
			this.mItemInfoPanel.HideItemPanel();
		}

		/// <summary>
		/// Adds a texture name only once; when mLoadedTextureNames is null nothing is recorded.
		/// </summary>
		public void AddToLoadedTextureName(string inTexName)
		{
			if(mLoadedTextureNames != null && !mLoadedTextureNames.Contains(inTexName))
			{
				mLoadedTextureNames.Add(inTexName);
			}
		}
		
		/// <summary>
		/// Shows the entity's localized name through the ORD_NOW_RECP_NAM format and replaces the
		/// preview's children with the entity's picture; an id with no entity leaves both
		/// unchanged.
		/// </summary>
		protected void ShowSelectedItem(int inEntityId)
		{
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inEntityId);
			
			if(gameEntity != null)
			{
				string itemName = CLocalizationManager.Instance().GetLocalizedStringForKey("ORD_NOW_RECP_NAM", string.Empty);
				this.mRecipeNameText.SetText(Neuron.CUtilities.CStringWithFormat(itemName, new object[]{CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetEntityName(), string.Empty)}));

				if(this.mSelectedObject != null)
				{
					this.mSelectedObject.gameObject.RemoveAllChilds();
					SCGameObjectManager.Instance.FillItemForElement(this.mSelectedObject, gameEntity.GetEntityType(), (int)gameEntity.GetEntityID(), true, (texObj)=>
					{
						if(mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
						{
							mLoadedTextureNames.Add(texObj.name);
						}
					}, "orderNowScene/");
					
					this.mSelectedObject.preserveAspect = true;
				}
			}
		}

		/// <summary>
		/// Plays the two sparkles in turn while mSaleTimeUI stays active: each animation ends by
		/// calling this method again, which flips mSparkleIndex, so the first call plays sparkle 2,
		/// the next sparkle 1, and so on. The loop stops at the first call that finds the sale UI
		/// inactive or the chosen sparkle null.
		/// </summary>
		public void UpdateSparkleAnimation(System.Object inObject)
		{
			if(mSaleTimeUI != null && mSaleTimeUI.activeSelf)
			{
				mSparkleIndex = (mSparkleIndex + 1) % 2;
				
				GameObject animObject = (mSparkleIndex == 0) ? mSaleTimeSparkle1 : mSaleTimeSparkle2;
				
				if(animObject != null)
				{
					AnimationManager.Instance().LoadAnimationForElement(animObject, "ui/sparkle_anim", string.Empty, "assets/images/ui_graphics/level_up", false, 1, new AnimationDidEndSelector(UpdateSparkleAnimation));
				}
			}
		}
	}
}

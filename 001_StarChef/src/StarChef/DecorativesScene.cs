/*
 * Runs the decoratives store dialog. It has four main tabs, for restaurant, kitchen, backyard and
 * garden, and most of them have up to five sub-tabs. The entities for each sub-tab are gathered by
 * decorative subtype number, filtered, sorted by effective unlock level and shown in a cover flow.
 * SetupScene prepares the widgets and sale tags. LoadPreviousState then picks a tab, either from
 * the first newly unlocked item or from the state SaveCurrentState stored on close, and SelectTab
 * rebuilds mCoverFlowItems and the cover flow elements from that choice. The cover flow reports
 * selection changes through the delegate methods, which set mSelectedItemIndex and call
 * UpdateScene to redraw price, lock, stock and sale panels for that single entity. Update counts
 * the decorative sale down each frame, and CloseDialog saves state before the dialog goes.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using Neuron;
using StarChef;
using UnityEngine.UI;

namespace StarChef
{
	/// <summary>
	/// Most serialized fields below are used without a null check, so the scene must assign them. A
	/// few, such as mSaleTimeUI, mTop, mBottom and mTabGardenButton, are tested for null, and that
	/// test changes which setup steps run. Every cover flow index handled here is an index into
	/// mCoverFlowItems, and SelectTab rebuilds that list from scratch.
	/// </summary>
	public class DecorativesScene : DialogScene, CCoverFlowDelegate
	{
		/// <summary>
		/// Parent of the wall, floor, wall decor, floor decor and board sub-tab buttons.
		/// EnableDecorativeSubTabs hides it for the backyard tab, which gets no sub-tab buttons,
		/// and shows it for the other three tabs.
		/// </summary>
		public GameObject mSubTabsPanel;
		public GameObject mContainer;
		
		/// <summary>
		/// Badge object and count text for each main tab. SetupScene starts them hidden with the
		/// text "0". SelectTab shows a badge when the summed count of unlocked entities over that
		/// tab's subtypes is above zero.
		/// </summary>
		public GameObject mTabNewRestaurantNotif;
		public Text mTabNewRestaurantNotifText;
		public GameObject mTabNewKitchenNotif;
		public Text mTabNewKitchenNotifText;
		public GameObject mTabNewBackyardNotif;
		public Text mTabNewBackyardNotifText;
		public GameObject mTabNewGardenNotif;
		public Text mTabNewGardenNotifText;		
		
		/// <summary>
		/// SelectTab overwrites this header with the localized header key of the selected main tab,
		/// when the field is assigned.
		/// </summary>
		public Text mStoreHeaderText;

		/// <summary>
		/// Lock visuals. UpdateDescription turns these on when the selected entity is still locked
		/// by level or by star rating, and turns them off in the unlocked branch.
		/// </summary>
		public GameObject mLock;
		public GameObject mCoinsBg;
		public GameObject mLockBg;
		public GameObject mDecoBg;
		public GameObject mStorageBg;
		public GameObject mXpBg;
		
		/// <summary>
		/// mTop and mBottom act as switches as well as panels. SetupScene configures the top or
		/// bottom widgets only when the matching one is assigned, and GetInfoTabState returns true
		/// exactly when mTop is assigned.
		/// </summary>
		public GameObject mTop;
		public GameObject mBottom;
		public GameObject mCloseButton;
		public GameObject mBuyButton;

		/// <summary>
		/// Main tab toggles. SelectTab turns the chosen one on after RestorePreviousTab has turned
		/// off the one recorded in mPreviousTab, so only one main tab button is left on.
		/// </summary>
		public TabOnOffControl mTabRestaurantButton;
		public TabOnOffControl mTabKitchenButton;
		public TabOnOffControl mTabBackyardButton;
		public TabOnOffControl mTabGardenButton;
				
		/// <summary>
		/// Sub-tab toggles, listed in the order of the sub-tab indices 0 to 4 used by
		/// OnSelectedDecorativeSubTab and ShowOfferTagsOnSubTabs: wall, floor, wall decor, floor
		/// decor and restaurant board. The board button is made active only through the restaurant
		/// tab.
		/// </summary>
		public TabOnOffControl mWallButton;
		public TabOnOffControl mFloorButton;
		public TabOnOffControl mWallDecorButton;
		public TabOnOffControl mFloorDecorButton;
		public TabOnOffControl mRestaurantBoardDecorButton;
		
		/// <summary>
		/// NEW markers on the sub-tabs. SelectTab clears all five, then sets each one again from
		/// the unlocked-entity count of its subtype group in the current main tab.
		/// </summary>
		public GameObject mWallNewIcon;
		public GameObject mWallDecorNewIcon;
		public GameObject mFloorNewIcon;
		public GameObject mFloorDecorNewIcon;
		public GameObject mRestBoardDecorNewIcon;
		
		/// <summary>
		/// Bottom panel texts that UpdateDescription fills for the selected entity. mDecoValText
		/// shows decor points, mStorageCountText shows the count in stock, and mXpCountText shows
		/// the earned quantity and duration of special decoratives.
		/// </summary>
		public Text mNameText;
		public Text mDescriptionText;
		public Text mCoinText;
		public Text mCountText;
		public Text mBuyButtonText;
		public Text mDecoValText;
		public Text mStorageCountText;
		public Text mXpCountText;

		public GameObject mDescriptionPanel;
		public OnOffControl mInfoTab;

		public Text mLockedText;
		public GameObject mTapArea;

		/// <summary>
		/// Top discount panel showing the sale percentage. UpdateDescription shows it for items on
		/// sale. Cover flow touches and selection changes hide it.
		/// </summary>
		public GameObject mTopDiscPanl;
		public Text mTopDiscPerc;
		public Text mTopDiscOff;

		/// <summary>
		/// Sale countdown widgets. SetupScene hides mSaleTimeUI when no decorative offer exists.
		/// Otherwise Update writes the remaining time into mSaleTimeUITimTxt each frame until the
		/// sale runs out.
		/// </summary>
		public GameObject mSaleTimeUI;
		public GameObject mSaleTimeUIBg;
		public Text mSaleTimeUITitTxt;
		public Text mSaleTimeUIRimTxt;
		public Text mSaleTimeUITimTxt;
		public GameObject mSaleTimeSparkle1;
		public GameObject mSaleTimeSparkle2;

		/// <summary>
		/// Sale price block, shown instead of the normal buy button for a discounted item. It shows
		/// the original and reduced prices with either coin or cash icons, and mOfferSaleUIBuy's
		/// click goes to OnClickBuyButton.
		/// </summary>
		public GameObject mOfferSaleUI;
		public GameObject mOfferSaleUIBuy;
		public GameObject mOfferSaleUICash;
		public GameObject mOfferSaleUICoin;
		public Text mOfferSaleUIOriVal;
		public GameObject mOfferSaleUIStrike;
		public Text mOfferSaleUIOffVal;
		public GameObject mOfferSaleUIOffCash;
		public GameObject mOfferSaleUIOffCoin;

		/// <summary>
		/// Sale tags. The first four mark main tabs and are set by ShowOfferTagsOnMainTabs. The
		/// remaining five mark the sub-tabs of the current tab and are set by
		/// ShowOfferTagsOnSubTabs.
		/// </summary>
		public GameObject mOffTagRest;
		public GameObject mOffTagKitc;
		public GameObject mOffTagBack;
		public GameObject mOffTagGard;		
		public GameObject mOffTagWall;
		public GameObject mOffTagWallDeco;
		public GameObject mOffTagFlor;
		public GameObject mOffTagFlorDeco;
		public GameObject mOffTagRestBoard;

		/// <summary>
		/// mCoverFlowElement lays out the carousel and calls back into this scene as its delegate.
		/// mCoverFlowItemGORef is the prefab cloned once per entity in GetElementsForEntities, and
		/// it must carry a CoverFlowItem component.
		/// </summary>
		public CoverFlowElement mCoverFlowElement;
		public GameObject mCoverFlowItemGORef;
		
		/// <summary>
		/// The two objects UpdateSparkleAnimation alternates the sparkle animation between while
		/// the sale UI is active.
		/// </summary>
		public GameObject mSparkleAnim1;
		public GameObject mSparkleAnim2;

		/// <summary>
		/// Shows the coin, cash or chef hat icon of the selected item's price. It is greyed out
		/// when buying is blocked, and hidden when the button reads "PLACE".
		/// </summary>
		public UnityEngine.UI.Image mCoinIcon;

		/// <summary>
		/// Used only for its local position, which the buy button text moves to whenever it shows
		/// "PLACE".
		/// </summary>
		public GameObject mPlaceTextHolder;
		public GameObject mLockedUI;
		public Text mStarUnlockText;

		/// <summary>
		/// Entities behind the cover flow, in the same order as the elements GetElementsForEntities
		/// builds from them, so cover flow index n describes mCoverFlowItems[n].
		/// </summary>
		private List<SCGameEntity> mCoverFlowItems;
		/// <summary>
		/// Size given to each cover flow element. SetupScene sets the width to 300 on iPad and 210
		/// elsewhere, and takes the height from the cover flow frame.
		/// </summary>
		private CSize mElementSize;
		/// <summary>
		/// Index into mCoverFlowItems of the entity the bottom panel describes. UpdateDescription,
		/// UpdateControls and BuyButtonTapped index the list with it directly, so it must stay
		/// below mCoverFlowItems.Count whenever the list is not empty.
		/// </summary>
		private int mSelectedItemIndex;
		/// <summary>
		/// Flips between 0 and 1 to pick which sparkle object plays next.
		/// </summary>
		private int mSparkleIndex;
		
		/// <summary>
		/// Main tab indices with at least one decorative on sale: 0 restaurant, 1 kitchen, 2
		/// backyard, 3 garden. SetupOfferTags adds an index only when it is not already present.
		/// </summary>
		private List<int> mDecorativeTabOfferTagList;
		/// <summary>
		/// Maps a main tab index to the sub-tab indices of that tab that have an item on sale. For
		/// example, a restaurant wall and a restaurant wall decor on sale give key 0 the list {0,
		/// 2}.
		/// </summary>
		private Dictionary<int,List<int>> mDecorativeSubTabOfferTagInfo;
		
		/// <summary>
		/// Main tab whose button was last turned on, so that RestorePreviousTab can turn it off
		/// before SelectTab turns on another.
		/// </summary>
		private SCDecorativeTabNames mPreviousTab;
		private SCDecorativeTabNames mCurrentTab;
		/// <summary>
		/// Last chosen sub-tab for each main tab. Switching main tabs returns to it, and
		/// SaveCurrentState stores it. Backyard has no such field because it has no sub-tabs.
		/// </summary>
		private SCDecorativeSubTabs mRestaurantDecorativeSubTab;
		private SCDecorativeSubTabs mKitchenDecorativeSubTab;
		private SCDecorativeSubTabs mGardenDecorativeSubTab;
		/// <summary>
		/// Reference height used by ShowSubBgAnimation. The code here leaves it at 0.
		/// </summary>
		private float mInitialPlaceForBottomElement = 0.0f;

		/// <summary>
		/// Positions captured by Initalize before anything moves these widgets. UpdateDescription
		/// writes mBuyBtnTxtInitPos and mCoinIconInitPos back after the "PLACE" text or the chef
		/// hat icon has shifted them.
		/// </summary>
		private Vector3 mDecoBGInitialPos;
		private Vector3 mStorageBGInitialPos;
		private Vector3 mBuyBtnTxtInitPos;
		private Vector3 mCoinIconInitPos;
		
		/// <summary>
		/// Set to true on the first Initalize call, so the setup below runs once per instance even
		/// when SetupScene is called again.
		/// </summary>
		private bool mIsInitalized = false;
		/// <summary>
		/// Sets default tabs and sub-tabs and creates the lists. It records widget positions before
		/// any layout change and wires the close button and the offer-sale buy button.
		/// RemoveAllListeners removes runtime listeners, not persistent ones set in the Inspector,
		/// so each button gains exactly one handler from here.
		/// </summary>
		private void Initalize()
		{
			if (!mIsInitalized)
			{
				mElementSize = CGeometry.CSizeMake(0.0f, 0.0f);
				mSelectedItemIndex = 0;
				mSparkleIndex = 0;
				mIsInitalized = true;
				
				// Every main tab starts on its wall sub-tab and the dialog starts on the
				// restaurant tab. LoadPreviousState may replace these from a new item or from
				// saved state.
				mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWall;
				mKitchenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWall;
				mGardenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWall;
				
				mCoverFlowItems = new List<SCGameEntity>();

				mPreviousTab = SCDecorativeTabNames.eSCDecorativeTabRestaurant;
				mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabRestaurant;
				mInitialPlaceForBottomElement = 0f;

				// These widgets are read without null checks, so mDecoBg, mStorageBg and
				// mBuyButtonText must be assigned before the first SetupScene.
				mDecoBGInitialPos = mDecoBg.transform.localPosition;
				mStorageBGInitialPos = mStorageBg.transform.localPosition;
				mBuyBtnTxtInitPos = mBuyButtonText.transform.localPosition;

				mDecorativeTabOfferTagList = new List<int>();
				mDecorativeSubTabOfferTagInfo = new Dictionary<int,List<int>>();

				CanCloseDialogForOutsideTap = true;

				Button lCloseButton = mCloseButton.GetComponent<Button>();
				lCloseButton.onClick.RemoveAllListeners();
				lCloseButton.onClick.AddListener(delegate {
					this.CloseDialog();
				});

				// The sale block's buy button buys mCoverFlowItems[mSelectedItemIndex] through
				// OnClickBuyButton, just as the normal buy path does.
				Button lBuyButton = mOfferSaleUIBuy.GetComponent<Button>();
				lBuyButton.onClick.RemoveAllListeners();
				lBuyButton.onClick.AddListener(delegate {
					this.OnClickBuyButton(0);
				});

				mCoverFlowItems = new List<SCGameEntity>();

				mCoinIconInitPos = mCoinIcon.transform.localPosition;
			}
		}

		/// <summary>
		/// Hides the shared UI buttons while the store exists, and on non-iPad devices the top menu
		/// as well. OnDestroy makes the matching calls with the first flag set back to true.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			
			if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true, false);

				if (!SCUtilities.IsDeviceIPad()) {
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
				}
			}
		}
				
		/// <summary>
		/// Undoes what Awake hid. It clears the cover flow delegate so the element stops holding
		/// this scene, and hides the store banner ad before the base teardown.
		/// </summary>
		public override void OnDestroy()
		{
			if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, false);

				if (!SCUtilities.IsDeviceIPad()) {
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
				}
			}
			
			mCoverFlowElement.SetDelegate(null);

			SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdDecor);

			base.OnDestroy();
		}

		/// <summary>
		/// Builds the whole dialog. The order matters: Initalize creates the lists and captured
		/// positions that later steps use, SetupOfferTags fills the offer data that
		/// ShowOfferTagsOnMainTabs reads, and LoadPreviousState builds the cover flow for the
		/// chosen tab.
		/// </summary>
		public override void SetupScene()
		{
			base.SetupScene();

			// On iPhone X, when banner ad config 7 is enabled and AdMob banners can be shown, the
			// dialog moves up 15 units and mBackBGGO moves down 15. For example, a dialog at local
			// y 0 goes to 15 and a background at 0 goes to -15.
			if (SCUtilities.IsDeviceIPhoneX())
			{
				SCAdConfig lAdConfig = SCAdConfigManager.Instance.GetBannerAdConfigWithId(7);
				
				if (lAdConfig != null && lAdConfig.IsEnabled() && SCAdManager.Instance.CanShowAdMobBannerAds())
				{
					Vector3 lPos = gameObject.transform.localPosition;
					lPos.y += 15f;
					gameObject.transform.localPosition = lPos;

					lPos = mBackBGGO.transform.localPosition;
					lPos.y -= 15f;
					mBackBGGO.transform.localPosition = lPos;
				}
			}

			// Must come before the steps below, because mCoverFlowItems.Clear and mElementSize
			// both depend on what Initalize sets.
			Initalize();
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreHeaderText, "store_header_text", false, true);

			if (mSaleTimeUI != null)
			{
				// The sparkle loop starts only when a decorative offer exists. Otherwise the sale
				// UI is hidden, and UpdateSparkleAnimation would do nothing anyway because it
				// tests activeSelf.
				if (SCSalesManager.Instance.HasAnyOffersForDecorative())
				{
					UpdateSparkleAnimation(null);
				}
				else
				{
					mSaleTimeUI.SetActive(false);
				}

				if (mSaleTimeUITitTxt != null)
				{
					// iPad and other devices use different text config keys for the sale title and
					// timer, applied only when the text fields are assigned.
					if (!SCUtilities.IsDeviceIPad())
					{
						SCTextConfigManager.Instance().ApplyTextToTextComponent(mSaleTimeUITitTxt, "app_scene_sal_ui_tit_iphn");
					}
					else
					{
						SCTextConfigManager.Instance().ApplyTextToTextComponent(mSaleTimeUITitTxt, "app_scene_sal_ui_tit");		
					}
				}

				if (mSaleTimeUITimTxt != null)
				{
					if (!SCUtilities.IsDeviceIPad())
					{
						SCTextConfigManager.Instance().ApplyTextToTextComponent(mSaleTimeUITimTxt, "app_scene_sal_ui_tim_iphn");
					}
					else
					{
						SCTextConfigManager.Instance().ApplyTextToTextComponent(mSaleTimeUITimTxt, "app_scene_sal_ui_tim");		
					}
				}

				if (mSaleTimeUIRimTxt != null)
				{
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mSaleTimeUIRimTxt, "app_scene_sal_ui_rim");
				}
			}

			// The top panel is configured only when mTop is assigned. The count text gets its
			// style first and is then emptied and hidden, so UpdateDescription decides what it
			// shows.
			if (mTop != null)
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mCountText, "deco_scene_count", true);
				mCountText.text = string.Empty;
				mCountText.gameObject.SetActive(false);
				mLock.SetActive(false);
				mLockedUI.SetActive(false);
				
				mLockBg.SetActive(false);
				mDescriptionText.gameObject.SetActive(true);

				if (mXpCountText != null)
				{
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mXpCountText, "deco_scene_deco_val", true);
					mXpCountText.SetText("0");
				}
				
				if (mDecoValText != null)
				{
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mDecoValText, "deco_scene_deco_val", true);
					mDecoValText.SetText("0");
				}
				
				if (mStorageCountText != null)
				{
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mStorageCountText, "deco_scene_storage_val", true);
					mStorageCountText.SetText("0");
				}

				SCTextConfigManager.Instance().ApplyTextToTextComponent(mTopDiscPerc, "deco_scene_per", true);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mTopDiscOff, "deco_scene_off", true);

				// All five sub-tab buttons start visible and off. SelectTab turns on the active
				// one, and kitchen, backyard and garden hide the board button through
				// DisableRestaurantBoardTab.
				mWallButton.gameObject.SetActive(true);
				mWallButton.SetState(false);
				
				mFloorButton.gameObject.SetActive(true);
				mFloorButton.SetState(false);
				
				mWallDecorButton.gameObject.SetActive(true);
				mWallDecorButton.SetState(false);
				
				mFloorDecorButton.gameObject.SetActive(true);
				mFloorDecorButton.SetState(false);
				
				mRestaurantBoardDecorButton.gameObject.SetActive(true);
				mRestaurantBoardDecorButton.SetState(false);

				// The garden tab stays hidden until terrain group 20 is unlocked. The same check
				// gates the garden sale tag and the garden badge.
				if (!SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(20))
				{
					mTabGardenButton.gameObject.SetActive(false);
				}

				mTabNewRestaurantNotif.SetActive(false);
				mTabNewRestaurantNotifText.SetText("0");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mTabNewRestaurantNotifText, "unlck_noitif_count", true);

				mTabNewKitchenNotif.SetActive(false);
				mTabNewKitchenNotifText.SetText("0");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mTabNewKitchenNotifText, "unlck_noitif_count", true);

				mTabNewBackyardNotif.SetActive(false);
				mTabNewBackyardNotifText.SetText("0");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mTabNewBackyardNotifText, "unlck_noitif_count", true);

				mTabNewGardenNotif.SetActive(false);
				mTabNewGardenNotifText.SetText("0");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mTabNewGardenNotifText, "unlck_noitif_count", true);

				mWallNewIcon.SetActive(false);
				mFloorNewIcon.SetActive(false);
				mWallDecorNewIcon.SetActive(false);
				mFloorDecorNewIcon.SetActive(false);
				mRestBoardDecorNewIcon.SetActive(false);

				// The cover flow is initialized and given this scene as delegate before its frame
				// is read below.
				mCoverFlowElement.Initialize();
				mCoverFlowElement.SetDelegate(this);

				CRect lElementFrame = CGeometry.CRectMake(0.0f, 0.0f, 0.0f, 0.0f);
				lElementFrame = mCoverFlowElement.GetFrame();
				
				// The element width depends on the device and the height follows the cover flow
				// frame. For example, a 400-high frame on an iPad gives 300 by 400 elements.
				if (SCUtilities.IsDeviceIPad())
				{
					mElementSize = CGeometry.CSizeMake(300.0f, lElementFrame.size.height);
				}
				else
				{
					mElementSize = CGeometry.CSizeMake(210.0f, lElementFrame.size.height);
				}

				// The tags start off. ShowOfferTagsOnMainTabs and ShowOfferTagsOnSubTabs turn on
				// only the ones with offers.
				mOffTagRest.SetActive(false);
				mOffTagKitc.SetActive(false);
				mOffTagBack.SetActive(false);
				mOffTagGard.SetActive(false);
				
				mOffTagWall.SetActive(false);
				mOffTagWallDeco.SetActive(false);
				mOffTagFlor.SetActive(false);
				mOffTagFlorDeco.SetActive(false);
				mOffTagRestBoard.SetActive(false);

				ShowDiscountPanel(false);
			}
			
			// The bottom panel is configured only when mBottom is assigned, with text styles
			// applied and placeholder values set before the first UpdateDescription.
			if (mBottom != null)
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mNameText, "deco_scene_name", false, true);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonText, "deco_scene_buy");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "deco_scene_desc");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mCoinText, "deco_scene_coin");

				if (mLockedText != null)
				{
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mLockedText, "deco_scene_lckd");
					mLockedText.gameObject.SetActive(false);
				}

				if (mXpCountText != null)
				{
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mXpCountText, "deco_scene_deco_val", true);
					mXpCountText.SetText("0");
				}

				if (mDecoValText != null)
				{
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mDecoValText, "deco_scene_deco_val", true);
					mDecoValText.SetText("0");
				}
				
				if (mStorageCountText != null)
				{
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mStorageCountText, "deco_scene_storage_val", true);
					mStorageCountText.SetText("0");
				}

				SCTextConfigManager.Instance().ApplyTextToTextComponent(mOfferSaleUIOriVal, "app_scene_ori_coin", true);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mOfferSaleUIOffVal, "app_scene_off_coin", true);
			}
			
			// Emptied here so that LoadPreviousState, through SelectTab, builds the list from
			// scratch.
			mCoverFlowItems.Clear();

			SetupOfferTags();
			ShowOfferTagsOnMainTabs();
			
			// Picks the tab and builds the cover flow. The element is then hidden until
			// DialogShowComplete shows it and runs the slide animation.
			LoadPreviousState();
			
			mCoverFlowElement.gameObject.SetActive(false);
			
			// Turns the info tab off. SetInfoTabState also makes the description panel visible,
			// whatever state it is given.
			SetInfoTabState(false, false);
			
			mFloorDecorButton.gameObject.transform.GetChild(2).gameObject.SetActive(true);

			// Loads and shows the store banner. CloseDialog and OnDestroy hide the same banner
			// config.
			SCAdManager.Instance.LoadBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdDecor);
			SCAdManager.Instance.ShowBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdDecor);
		}
		
		/// <summary>
		/// For each sub-tab group, this collects the entities of the group's subtypes, which are
		/// the same subtypes SelectTab uses, and stops at the first one on sale. It then records
		/// the main tab index in mDecorativeTabOfferTagList and the pair of main tab and sub-tab in
		/// mDecorativeSubTabOfferTagInfo. For example, one restaurant floor item of subtype 3 on
		/// sale adds 0 to the list and appends 1 under key 0. Nothing is ever removed, so entries
		/// from earlier calls stay.
		/// </summary>
		public void SetupOfferTags()
		{
			if (SCSalesManager.Instance.HasAnyOffersForDecorative())
			{
				List<SCGameEntity> lResultEntites = new List<SCGameEntity>();
				
				// **************************************** RESTAURANT BEGIN *****************************************//
				
				//	DECORATIVE RESTAURANT WALLS - 2, 4, 10
				List<SCGameEntity> lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 2);
				lResultEntites.AddRange(lEntities);

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 4);
				lResultEntites.AddRange(lEntities);

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 10);
				lResultEntites.AddRange(lEntities);

				// The break after the first entity on sale adds each main tab and sub-tab pair
				// once per call. The Contains check stops one main tab index from being added
				// twice by its several groups.
				for (int i = 0; i < lResultEntites.Count; i++)
				{
					if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lResultEntites[i].GetEntityID()))
					{
						if (!mDecorativeTabOfferTagList.Contains(0))
						{
							mDecorativeTabOfferTagList.Add(0);
						}

						AddToDictionary(mDecorativeSubTabOfferTagInfo, 0, 0);

						break;
					}
				}
			
				//	DECORATIVE RESTAURANT FLOORS - 3, 5
				lResultEntites.Clear();

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3);
				lResultEntites.AddRange(lEntities);
				
				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 5);
				lResultEntites.AddRange(lEntities);

				for (int i = 0; i < lResultEntites.Count; i++)
				{
					if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lResultEntites[i].GetEntityID()))
					{
						if (!mDecorativeTabOfferTagList.Contains(0))
						{
							mDecorativeTabOfferTagList.Add(0);
						}

						AddToDictionary(mDecorativeSubTabOfferTagInfo, 0, 1);

						break;
					}
				}
				
				//	DECORATIVE RESTAURANT DECORATIONS - 9, 12, 22
				lResultEntites.Clear();

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 9);
				lResultEntites.AddRange(lEntities);
				
				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 12);
				lResultEntites.AddRange(lEntities);
				
				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 22);
				lResultEntites.AddRange(lEntities);

				for (int i = 0; i < lResultEntites.Count; i++)
				{
					if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lResultEntites[i].GetEntityID()))
					{
						if (!mDecorativeTabOfferTagList.Contains(0))
						{
							mDecorativeTabOfferTagList.Add(0);
						}

						AddToDictionary(mDecorativeSubTabOfferTagInfo, 0, 2);

						break;
					}
				}
				
				//	DECORATIVE RESTAURANT FLOOR DECORATIONS - 8
				lResultEntites.Clear();
				
				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 8);
				lResultEntites.AddRange(lEntities);

				for (int i = 0; i < lResultEntites.Count; i++)
				{
					if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lResultEntites[i].GetEntityID()))
					{
						if (!mDecorativeTabOfferTagList.Contains(0))
						{
							mDecorativeTabOfferTagList.Add(0);
						}

						AddToDictionary(mDecorativeSubTabOfferTagInfo, 0, 3);

						break;
					}
				}
				
				// *************************************** RESTAURANT END ******************************************//
				
				// **************************************** KITCHEN BEGIN *****************************************//
				
				//	DECORATIVE KITCHEN WALLS - 16, 17, 21
				lResultEntites.Clear();

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 16);
				lResultEntites.AddRange(lEntities);

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 17);
				lResultEntites.AddRange(lEntities);

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 21);
				lResultEntites.AddRange(lEntities);

				for (int i = 0; i < lResultEntites.Count; i++)
				{
					if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lResultEntites[i].GetEntityID()))
					{
						if (!mDecorativeTabOfferTagList.Contains(1))
						{
							mDecorativeTabOfferTagList.Add(1);
						}

						AddToDictionary(mDecorativeSubTabOfferTagInfo, 1, 0);

						break;
					}
				}

				//	DECORATIVE KITCHEN FLOORS - 14, 15
				lResultEntites.Clear();

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 14);
				lResultEntites.AddRange(lEntities);

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 15);
				lResultEntites.AddRange(lEntities);

				for (int i = 0; i < lResultEntites.Count; i++)
				{
					if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lResultEntites[i].GetEntityID()))
					{
						if (!mDecorativeTabOfferTagList.Contains(1))
						{
							mDecorativeTabOfferTagList.Add(1);
						}

						AddToDictionary(mDecorativeSubTabOfferTagInfo, 1, 1);

						break;
					}
				}

				//	DECORATIVE KITCHEN DECORATIONS - 19, 20, 23
				lResultEntites.Clear();

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 19);
				lResultEntites.AddRange(lEntities);

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 20);
				lResultEntites.AddRange(lEntities);

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 23);
				lResultEntites.AddRange(lEntities);

				for (int i = 0; i < lResultEntites.Count; i++)
				{
					if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lResultEntites[i].GetEntityID()))
					{
						if (!mDecorativeTabOfferTagList.Contains(1))
						{
							mDecorativeTabOfferTagList.Add(1);
						}

						AddToDictionary(mDecorativeSubTabOfferTagInfo, 1, 2);

						break;
					}
				}

				//	DECORATIVE KITCHEN FLOOR DECORATIONS - 18
				lResultEntites.Clear();

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 18);
				lResultEntites.AddRange(lEntities);

				for (int i = 0; i < lResultEntites.Count; i++)
				{
					if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lResultEntites[i].GetEntityID()))
					{
						if (!mDecorativeTabOfferTagList.Contains(1))
						{
							mDecorativeTabOfferTagList.Add(1);
						}

						AddToDictionary(mDecorativeSubTabOfferTagInfo, 1, 3);

						break;
					}
				}
				
				// *************************************** KITCHEN END ******************************************//

				// **************************************** BACKYARD BEGIN *****************************************//

				//	DECORATIVE BACKYARD WALLS - 11, 24
				lResultEntites.Clear();
				
				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 11);
				lResultEntites.AddRange(lEntities);

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 24);
				lResultEntites.AddRange(lEntities);

				// Backyard is recorded under sub-tab 0. Only its main tab tag uses this, because
				// ShowOfferTagsOnSubTabs shows no sub-tab tags for the backyard.
				for (int i = 0; i < lResultEntites.Count; i++)
				{
					if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lResultEntites[i].GetEntityID()))
					{
						if (!mDecorativeTabOfferTagList.Contains(2))
						{
							mDecorativeTabOfferTagList.Add(2);
						}

						AddToDictionary(mDecorativeSubTabOfferTagInfo, 2, 0);

						break;
					}
				}

				// *************************************** BACKYARD END ******************************************//

				// **************************************** GARDEN BEGIN *****************************************//

				//	DECORATIVE GARDEN WALLS - 27, 28, 32
				lResultEntites.Clear();

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 27);
				lResultEntites.AddRange(lEntities);

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 28);
				lResultEntites.AddRange(lEntities);

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 32);
				lResultEntites.AddRange(lEntities);

				for (int i = 0; i < lResultEntites.Count; i++)
				{
					if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lResultEntites[i].GetEntityID()))
					{
						if (!mDecorativeTabOfferTagList.Contains(3))
						{
							mDecorativeTabOfferTagList.Add(3);
						}

						AddToDictionary(mDecorativeSubTabOfferTagInfo, 3, 0);

						break;
					}
				}
				
				//	DECORATIVE GARDEN FLOORS - 25, 26
				lResultEntites.Clear();

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 25);
				lResultEntites.AddRange(lEntities);

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 26);
				lResultEntites.AddRange(lEntities);

				for (int i = 0; i < lResultEntites.Count; i++)
				{
					if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lResultEntites[i].GetEntityID()))
					{
						if (!mDecorativeTabOfferTagList.Contains(3))
						{
							mDecorativeTabOfferTagList.Add(3);
						}
						
						AddToDictionary(mDecorativeSubTabOfferTagInfo, 3, 1);

						break;
					}
				}

				//	DECORATIVE GARDEN DECORATIONS - 30, 31, 33
				lResultEntites.Clear();

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 30);
				lResultEntites.AddRange(lEntities);

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 31);
				lResultEntites.AddRange(lEntities);

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 33);
				lResultEntites.AddRange(lEntities);

				for (int i = 0; i < lResultEntites.Count; i++)
				{
					if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lResultEntites[i].GetEntityID()))
					{
						if (!mDecorativeTabOfferTagList.Contains(3))
						{
							mDecorativeTabOfferTagList.Add(3);
						}

						AddToDictionary(mDecorativeSubTabOfferTagInfo, 3, 2);

						break;
					}
				}

				//	DECORATIVE GARDEN FLOOR DECORATIONS - 29
				lResultEntites.Clear();

				lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 29);
				lResultEntites.AddRange(lEntities);

				for (int i = 0; i < lResultEntites.Count; i++)
				{
					if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lResultEntites[i].GetEntityID()))
					{
						if (!mDecorativeTabOfferTagList.Contains(3))
						{
							mDecorativeTabOfferTagList.Add(3);
						}

						AddToDictionary(mDecorativeSubTabOfferTagInfo, 3, 3);

						break;
					}
				}
				// *************************************** GARDEN END ******************************************//
			}
		}

		/// <summary>
		/// Appends value to the list under key and creates the list on first use. It does not check
		/// for duplicates, so a second SetupOfferTags call on the same instance can append the same
		/// pair again. ShowOfferTagsOnSubTabs only switches tags on, so a repeated value only sets
		/// the same tag active twice.
		/// </summary>
		private void AddToDictionary(Dictionary<int, List<int>> dictionary, int key, int value)
		{
			if (dictionary.ContainsKey(key))
			{
				dictionary[key].Add(value);
			}
			else
			{
				List<int> list = new List<int>();
				list.Add(value);
				dictionary.Add(key,list);
			}
		}

		/// <summary>
		/// Switches off the four main-tab tags and four of the sub-tab tags. Update calls it when
		/// the decorative sale runs out.
		/// </summary>
		public void HideAllOfferTags()
		{
			mOffTagRest.SetActive(false);
			mOffTagKitc.SetActive(false);
			mOffTagBack.SetActive(false);
			mOffTagGard.SetActive(false);
			
			mOffTagWall.SetActive(false);
			mOffTagWallDeco.SetActive(false);
			mOffTagFlor.SetActive(false);
			mOffTagFlorDeco.SetActive(false);
		}
		
		/// <summary>
		/// Only switches tags on. It relies on SetupScene having switched all of them off first.
		/// The garden tag also needs terrain group 20 unlocked, the same condition that shows the
		/// garden tab.
		/// </summary>
		public void ShowOfferTagsOnMainTabs()
		{
			if (SCSalesManager.Instance.HasAnyOffersForDecorative())
			{
				if (mDecorativeTabOfferTagList.Contains(0))
				{
					mOffTagRest.SetActive(true);
				}

				if (mDecorativeTabOfferTagList.Contains(1))
				{
					mOffTagKitc.SetActive(true);
				}

				if (mDecorativeTabOfferTagList.Contains(2))
				{
					mOffTagBack.SetActive(true);
				}

				if (mDecorativeTabOfferTagList.Contains(3) && SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(20))
				{
					mOffTagGard.SetActive(true);
				}
			}
		}
		
		/// <summary>
		/// Clears all five sub-tab tags, then switches on those listed for mCurrentTab. tabList
		/// starts empty, so the backyard tab, or a tab with no entry in the dictionary, ends with
		/// no sub-tab tag visible.
		/// </summary>
		public void ShowOfferTagsOnSubTabs()
		{
			if (SCSalesManager.Instance.HasAnyOffersForDecorative())
			{
				mOffTagWall.SetActive(false);
				mOffTagWallDeco.SetActive(false);
				mOffTagFlor.SetActive(false);
				mOffTagFlorDeco.SetActive(false);
				mOffTagRestBoard.SetActive(false);

				List<int> tabList = new List<int>();

				switch (mCurrentTab)
				{
				case SCDecorativeTabNames.eSCDecorativeTabRestaurant:
				{
					if (mDecorativeSubTabOfferTagInfo.ContainsKey(0))
					{
						tabList = mDecorativeSubTabOfferTagInfo[0];
					}
					break;
				}
				case SCDecorativeTabNames.eSCDecorativeTabKitchen:
				{
					if (mDecorativeSubTabOfferTagInfo.ContainsKey(1))
					{
						tabList = mDecorativeSubTabOfferTagInfo[1];
					}
					break;
				}
				case SCDecorativeTabNames.eSCDecorativeTabBackyard:
				{
					//.......Backyard doesn't have any sub tabs...
					break;
				}
				case SCDecorativeTabNames.eSCDecorativeTabGarden:
				{
					if (mDecorativeSubTabOfferTagInfo.ContainsKey(3))
					{
						tabList = mDecorativeSubTabOfferTagInfo[3];
					}
					break;
				}
				}

				// The indices follow the sub-tab button order. For example, kitchen with dict[1] =
				// {1, 3} lights the floor and floor decor tags.
				foreach (int index in tabList)
				{
					switch (index)
					{
					case 0:
					{
						mOffTagWall.SetActive(true);
						break;
					}
					case 1:
					{
						mOffTagFlor.SetActive(true);
						break;
					}
					case 2:
					{
						mOffTagWallDeco.SetActive(true);
						break;
					}
					case 3:
					{
						mOffTagFlorDeco.SetActive(true);
						break;
					}
					case 4:
					{
						mOffTagRestBoard.SetActive(true);
						break;
					}
					default:
					{
						break;
					}
					}
				}
			}
		}
		
		/// <summary>
		/// Runs when the show transition ends. It makes the cover flow visible and slides it to
		/// mSelectedItemIndex. On non-iPad devices it calls CanRender(false, true) on the tile map
		/// scene while the store covers it.
		/// </summary>
		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(inObject);
			
			mCoverFlowElement.gameObject.SetActive(true);
			ShowCoverflowAnimation();
			
			if (!SCUtilities.IsDeviceIPad())
			{
				SCGameObjectManager.Instance.GetTileMapScene().CanRender(false, true);
			}

			base.DialogShowComplete(inObject);
		}
		
		/// <summary>
		/// When the bottom panel has finished moving up, the description panel takes the state
		/// GetInfoTabState reports, which is true whenever mTop is assigned.
		/// </summary>
		public void BottomPanelMoveUpAnimDidEnd(System.Object inObject)
		{
			SetDescriptionPanelState(GetInfoTabState());
		}

		/// <summary>
		/// Predicate for RemoveAll. It returns true, meaning remove, for a special event item whose
		/// decor the player has not got. The cast to SCUtilityItem throws InvalidCastException for
		/// any other entity type, so every listed decorative must be an SCUtilityItem.
		/// </summary>
		private bool SCRemoveSpecialDecorIfNotGot(SCGameEntity entity)
		{
			bool lFilterYesOrNo = false;
			SCUtilityItem lUtilityItem = (SCUtilityItem)entity;

			if (lUtilityItem.IsSpecialEventItem() && !SCUserDetailsManager.Instance.HasGotSpecialEventDecorWithId((int)lUtilityItem.GetEntityID()))
			{
				lFilterYesOrNo = true;
			}

			return lFilterYesOrNo;
		}

		/// <summary>
		/// Drops special event decor the player has not got, before SortCoverFlowItems filters and
		/// orders the list.
		/// </summary>
		private void RemoveSpecialEventDecorIfNotGot()
		{
			mCoverFlowItems.RemoveAll(SCRemoveSpecialDecorIfNotGot);
		}

		/// <summary>
		/// Predicate for RemoveAll. It removes entities that cost 0 coins, 0 cash and 0 chef hats,
		/// except while mRestaurantDecorativeSubTab is the board sub-tab, so free board items stay
		/// listed. The test reads the restaurant sub-tab field whichever main tab is being built.
		/// </summary>
		private bool SCDecorativesSceneFilter(SCGameEntity entity1)
		{
			bool filterEntities = false;

			if (entity1.GetPriceCoins() == 0 && entity1.GetPriceCash() == 0 && entity1.GetChefHatsRequired() == 0 && mRestaurantDecorativeSubTab != SCDecorativeSubTabs.eSCDecorativeSubTabRestaurantBoardDecor)
			{
				filterEntities = true;
			}

			return filterEntities;
		}

		/// <summary>
		/// Applies the free-item filter and the unlock-level order to the cover flow list in place.
		/// SelectTab calls it after special event removal and before it searches the list for a new
		/// item.
		/// </summary>
		public void SortCoverFlowItems()
		{
			mCoverFlowItems.RemoveAll(SCDecorativesSceneFilter);
			mCoverFlowItems.Sort(SCDecorativesSceneSort);
		}

		/// <summary>
		/// Same filter and order as SortCoverFlowItems, applied to a list passed in, so the
		/// new-item scans see entities in the order SelectTab will show them.
		/// </summary>
		public void SortEntities(List<SCGameEntity> entities)
		{
			entities.RemoveAll(SCDecorativesSceneFilter);
			entities.Sort(SCDecorativesSceneSort);
		}

		/// <summary>
		/// Comparison for List.Sort that orders entities by effective unlock level, lowest first.
		/// Special event items take their level from the user's special event decor data and others
		/// from the game state. List.Sort is unstable, so entities with equal levels come out in no
		/// guaranteed order.
		/// </summary>
		public int SCDecorativesSceneSort(SCGameEntity entity1, SCGameEntity entity2)
		{
			uint lPlayerCurrentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int lPlayerStarRating = (int)SCUserDetailsManager.Instance.GetStarRating();

			SCUtilityItem lEntity1 = (SCUtilityItem)entity1;
			uint lEntity1UnlockLevel = 0;

			if (lEntity1.IsSpecialEventItem())
			{
				lEntity1UnlockLevel = (uint)SCUserDetailsManager.Instance.GetSpecialEventDecorLevelForId((int)lEntity1.GetEntityID());
			}
			else
			{
				lEntity1UnlockLevel = SCGameStateManager.Instance.GetGameEntityUnlockLevel(entity1);
			}

			int lEntity1StarRatingUnlockLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)entity1.GetEntityID());

			SCUtilityItem lEntity2 = (SCUtilityItem)entity2;
			uint lEntity2UnlockLevel = 0;

			if (lEntity2.IsSpecialEventItem())
			{
				lEntity2UnlockLevel = (uint)SCUserDetailsManager.Instance.GetSpecialEventDecorLevelForId((int)lEntity2.GetEntityID());
			}
			else
			{
				lEntity2UnlockLevel = SCGameStateManager.Instance.GetGameEntityUnlockLevel(entity2);
			}

			int lEntity2StarRatingUnlockLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)entity2.GetEntityID());

			// An item with a star unlock level that the player's star rating has reached is
			// treated as unlocked now. For example, with player level 8 and rating 4, an item at
			// level 12 with star level 3 sorts as level 8, while star level 5 keeps it at 12.
			if (lEntity1StarRatingUnlockLevel != 0 && lEntity1StarRatingUnlockLevel <= lPlayerStarRating && lEntity1UnlockLevel > lPlayerCurrentLevel)
			{
				lEntity1UnlockLevel = lPlayerCurrentLevel;
			}

			if (lEntity2StarRatingUnlockLevel != 0 && lEntity2StarRatingUnlockLevel <= lPlayerStarRating && lEntity2UnlockLevel > lPlayerCurrentLevel)
			{
				lEntity2UnlockLevel = lPlayerCurrentLevel;
			}

			// uint.CompareTo returns a negative value when entity1's effective level is lower,
			// which puts it first.
			return lEntity1UnlockLevel.CompareTo(lEntity2UnlockLevel);
		}		
		
		/// <summary>
		/// Stores the selected index, the three per-tab sub-tabs and mCurrentTab under this class's
		/// name in the UI manager. If no dictionary exists yet, an empty one is registered first
		/// and then filled. Enums are stored as int, and the keys come from GetMemberName on each
		/// field, so SaveCurrentState and LoadPreviousState must name the same fields.
		/// </summary>
		public void SaveCurrentState()
		{
			Dictionary<string, object> dict = SCUserInterfaceManager.Instance().GetSaveState(typeof(DecorativesScene).ToString());
			if (dict == null)
			{
				dict = new Dictionary<string, object>();
				SCUserInterfaceManager.Instance().SaveState(typeof(DecorativesScene).ToString(), dict);
			}
			
			string stateKey = CUtilities.GetMemberName(() => mSelectedItemIndex);
			
			if (!dict.ContainsKey(stateKey))
			{
				dict.Add(stateKey, mSelectedItemIndex);
			}
			else
			{
				dict[stateKey] = mSelectedItemIndex;
			}
			
			stateKey = CUtilities.GetMemberName(() => mRestaurantDecorativeSubTab);
			
			if (!dict.ContainsKey(stateKey))
			{
				dict.Add(stateKey, (int)mRestaurantDecorativeSubTab);
			}
			else
			{
				dict[stateKey] = (int)mRestaurantDecorativeSubTab;
			}
			
			stateKey = CUtilities.GetMemberName(() => mKitchenDecorativeSubTab);
			
			if (!dict.ContainsKey(stateKey))
			{
				dict.Add(stateKey, (int)mKitchenDecorativeSubTab);
			}
			else
			{
				dict[stateKey] = (int)mKitchenDecorativeSubTab;
			}

			stateKey = CUtilities.GetMemberName(() => mGardenDecorativeSubTab);

			if (!dict.ContainsKey(stateKey))
			{
				dict.Add(stateKey, (int)mGardenDecorativeSubTab);
			}
			else
			{
				dict[stateKey] = (int)mGardenDecorativeSubTab;
			}
			
			stateKey = CUtilities.GetMemberName(() => mCurrentTab);
			
			if (!dict.ContainsKey(stateKey))
			{
				dict.Add(stateKey, (int)mCurrentTab);
			}
			else
			{
				dict[stateKey] = (int)mCurrentTab;
			}
		}
		
		
		/// <summary>
		/// There are three paths. A newly unlocked item anywhere wins and SelectTab opens its tab,
		/// sub-tab and index. Otherwise saved state, if present, is restored and shown without a
		/// slide. With neither, the default restaurant tab is shown with the slide animation.
		/// </summary>
		public void LoadPreviousState()
		{
			bool found = CheckForNewItemIndex();
			if (found)
			{
				SelectTab(mCurrentTab);
			}
			else
			{
				Dictionary<string, object> dict = SCUserInterfaceManager.Instance().GetSaveState(typeof(DecorativesScene).ToString());
				
				if (dict != null)
				{
					// The dictionary indexer throws KeyNotFoundException for a missing key.
					// SaveCurrentState writes all five keys in one call, so a dictionary it
					// produced holds every key read here.
					mRestaurantDecorativeSubTab = (SCDecorativeSubTabs)dict[CUtilities.GetMemberName(() => mRestaurantDecorativeSubTab)];
					mKitchenDecorativeSubTab = (SCDecorativeSubTabs)dict[CUtilities.GetMemberName(() => mKitchenDecorativeSubTab)];
					mGardenDecorativeSubTab = (SCDecorativeSubTabs)dict[CUtilities.GetMemberName(() => mGardenDecorativeSubTab)];
					mCurrentTab = (SCDecorativeTabNames)dict[CUtilities.GetMemberName(() => mCurrentTab)];
					// Setting mPreviousTab to the restored tab makes RestorePreviousTab, inside
					// SelectTab, turn off that tab's button before turning it on again.
					mPreviousTab = mCurrentTab;
					mSelectedItemIndex = (int) dict[CUtilities.GetMemberName(() => mSelectedItemIndex)];
					
					SelectTab(mCurrentTab);
				}
				else
				{
					// No saved state and no new item: this keeps the restaurant defaults from
					// Initalize, resets the index to 0 and slides.
					SelectTabAndSlideCoverFlow(mCurrentTab);
				}
			}
		}
		
		/// <summary>
		/// Resets the selection to the first item. Only on a real main tab change does
		/// CheckForNewItemIndexAtIndex move that tab's sub-tab to one with a new item. Sub-tab
		/// buttons call this with the current tab, so the sub-tab the user picked is kept.
		/// </summary>
		public void SelectTabAndSlideCoverFlow(SCDecorativeTabNames inSelectedTab)
		{
			mSelectedItemIndex = 0;
			
			if (mCurrentTab != inSelectedTab)
			{
				CheckForNewItemIndexAtIndex((int)inSelectedTab);
			}
			
			SelectTab(inSelectedTab);
			
			ShowCoverflowAnimation();
		}
		
		/// <summary>
		/// Rebuilds the dialog for one main tab. It resets the buttons and NEW icons, gathers the
		/// entities of the tab's stored sub-tab, filters and sorts them, picks the first new item
		/// as the selection, recreates the cover flow elements, and refreshes the tab badges and
		/// sub-tab tags.
		/// </summary>
		public void SelectTab(SCDecorativeTabNames inSelectedTab)
		{
			int entityCount = 0;
			// GetInfoTabState is true whenever mTop is assigned, so with a top panel this runs on
			// every tab change.
			if (GetInfoTabState())
			{
				SetInfoTabState(false, true);
			}

			mCoverFlowItems.Clear();
			
			// Releases the textures of the old elements and turns off the old tab button before
			// anything new is drawn. mPreviousTab is updated right after, so the next call turns
			// off this tab.
			ReleaseLoadedTextures();
			RestorePreviousTab();
			
			mPreviousTab = inSelectedTab;
			
			mWallNewIcon.SetActive(false);
			mFloorNewIcon.SetActive(false);
			mWallDecorNewIcon.SetActive(false);
			mFloorDecorNewIcon.SetActive(false);
			mRestBoardDecorNewIcon.SetActive(false);

			switch (inSelectedTab)
			{
				case SCDecorativeTabNames.eSCDecorativeTabRestaurant:
				{
					if(mStoreHeaderText != null) 
					{
						mStoreHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_DECORATIVE_RESTAURANT_HDR"));
					}
					
					mTabRestaurantButton.SetState(true);
					
					mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabRestaurant;

					// ResetDecorativeSubTabs turns off four buttons but leaves the board button as
					// it is. RestoreDecorativeSubTabs turns the board button off when the user
					// leaves the board sub-tab.
					ResetDecorativeSubTabs(false);
					EnableDecorativeSubTabs(true);
					
					List<SCGameEntity> lEntities = new List<SCGameEntity>();
					
					switch (mRestaurantDecorativeSubTab)
					{
						case SCDecorativeSubTabs.eSCDecorativeSubTabWall:
						{													
							mWallButton.SetState(true);
							
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 2);
							mCoverFlowItems.AddRange(lEntities);
						
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 4);
							mCoverFlowItems.AddRange(lEntities);
						
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 10);
							mCoverFlowItems.AddRange(lEntities);

							break;
						}
						case SCDecorativeSubTabs.eSCDecorativeSubTabFloor:
						{
							mFloorButton.SetState(true);

							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3);
							mCoverFlowItems.AddRange(lEntities);
						
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 5);
							mCoverFlowItems.AddRange(lEntities);
							
							break;
						}
						case SCDecorativeSubTabs.eSCDecorativeSubTabWallDecor:
						{
							mWallDecorButton.SetState(true);

							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 9);
							mCoverFlowItems.AddRange(lEntities);
						
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 12);
							mCoverFlowItems.AddRange(lEntities);
							
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 22);
							mCoverFlowItems.AddRange(lEntities);
							
							break;
						}
						case SCDecorativeSubTabs.eSCDecorativeSubTabFloorDecor:
						{
							mFloorDecorButton.SetState(true);

							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 8);
							mCoverFlowItems.AddRange(lEntities);
							
							break;
						}
						// The board sub-tab lists three fixed entity IDs instead of a subtype
						// group, the same IDs IsEntityRestaurantBoard checks. Whatever
						// GetGameEntity returns for each ID is added as it is.
						case SCDecorativeSubTabs.eSCDecorativeSubTabRestaurantBoardDecor:
						{
							mRestaurantBoardDecorButton.SetState(true);

							lEntities.Add(SCGameEntityManager.Instance.GetGameEntity(10086));
							lEntities.Add(SCGameEntityManager.Instance.GetGameEntity(10184));
							lEntities.Add(SCGameEntityManager.Instance.GetGameEntity(10185));
							 
							mCoverFlowItems.AddRange(lEntities);
							
							break;
						}
						default:
						{
							break;
						}
					}
					
					// NEW icons come from unlocked counts of every sub-tab group of this tab, not
					// only the selected one. For example, 1 unlocked item of subtype 4 and 0
					// elsewhere lights only the wall icon.
					entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 2u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 4u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 10u);

					if (entityCount > 0)
					{	
						mWallNewIcon.SetActive(true);
					}

					entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 5u);

					if (entityCount > 0)
					{	
						mFloorNewIcon.SetActive(true);
					}
					
					entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 9u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 12u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 22u);

					if (entityCount > 0)
					{	
						mWallDecorNewIcon.SetActive(true);
					}
					
					entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 8u);
					if (entityCount > 0)
					{	
						mFloorDecorNewIcon.SetActive(true);
					}
					
					// The board icon counts terrain entities of subtype 7, not decoratives.
					entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeTerrain, 7u);
					if (entityCount > 0)
					{
						mRestBoardDecorNewIcon.SetActive(true);
					}
					break;
				}
				case SCDecorativeTabNames.eSCDecorativeTabKitchen:
				{
					if(mStoreHeaderText != null) 
					{
						mStoreHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_DECORATIVE_KITCHEN_HDR"));
					}
					
					mTabKitchenButton.SetState(true);
					
					mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabKitchen;

					ResetDecorativeSubTabs(false);
					EnableDecorativeSubTabs(true);
					// Only the restaurant tab can show the board button. OnSelectedDecorativeTab
					// makes it active again when the user picks the restaurant tab.
					DisableRestaurantBoardTab();
					
					switch (mKitchenDecorativeSubTab)
					{
						case SCDecorativeSubTabs.eSCDecorativeSubTabWall:
						{													
							mWallButton.SetState(true);
							
							List<SCGameEntity> lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 16);
							mCoverFlowItems.AddRange(lEntities);
							
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 17);
							mCoverFlowItems.AddRange(lEntities);
							
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 21);
							mCoverFlowItems.AddRange(lEntities);
							
							break;
						}
						case SCDecorativeSubTabs.eSCDecorativeSubTabFloor:
						{
							mFloorButton.SetState(true);

							List<SCGameEntity> lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 14);
							mCoverFlowItems.AddRange(lEntities);
							
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 15);
							mCoverFlowItems.AddRange(lEntities);
							
							break;
						}
						case SCDecorativeSubTabs.eSCDecorativeSubTabWallDecor:
						{
							mWallDecorButton.SetState(true);

							List<SCGameEntity> lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 19);
							mCoverFlowItems.AddRange(lEntities);
							
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 20);
							mCoverFlowItems.AddRange(lEntities);
							
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 23);
							mCoverFlowItems.AddRange(lEntities);
							
							break;
						}
						case SCDecorativeSubTabs.eSCDecorativeSubTabFloorDecor:
						{
							mFloorDecorButton.SetState(true);
							
							List<SCGameEntity> lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 18);
							mCoverFlowItems.AddRange(lEntities);
							
							break;
						}
						default:
						{
							break;
						}
					}
					
					entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 16u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 17u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 21u);
					
					if (entityCount > 0)
					{	
						mWallNewIcon.SetActive(true);
					}

					entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 14u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 15u);
					
					if (entityCount > 0)
					{	
						mFloorNewIcon.SetActive(true);
					}
					
					entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 19u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 20u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 23u);
					
					if (entityCount > 0)
					{	
						mWallDecorNewIcon.SetActive(true);
					}
					
					entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 18u);
					
					if (entityCount > 0)
					{	
						mFloorDecorNewIcon.SetActive(true);
					}
					
					break;
				}
				case SCDecorativeTabNames.eSCDecorativeTabBackyard:
				{
					if(mStoreHeaderText != null) 
					{
						mStoreHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_DECORATIVE_BACKYARD_HDR"));
					}
					
					// Backyard skips ResetDecorativeSubTabs and hides the whole sub-tab panel. Its
					// list is subtypes 11 and 24 whatever sub-tab fields hold.
					DisableRestaurantBoardTab();
					mTabBackyardButton.SetState(true);
					
					mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabBackyard;

					List<SCGameEntity> lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 11);
					mCoverFlowItems.AddRange(lEntities);
					
					lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 24);
					mCoverFlowItems.AddRange(lEntities);
					
					EnableDecorativeSubTabs(false);
					
					break;
				}
				case SCDecorativeTabNames.eSCDecorativeTabGarden:
				{
					if(mStoreHeaderText != null) 
					{
						mStoreHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_DECORATIVE_GARDEN_HDR"));
					}
					
					if (mTabGardenButton != null)
					{
						mTabGardenButton.SetState(true);
					}
					
					mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabGarden;
					
					ResetDecorativeSubTabs(false);
					EnableDecorativeSubTabs(true);
					DisableRestaurantBoardTab();

					switch (mGardenDecorativeSubTab)
					{
						case SCDecorativeSubTabs.eSCDecorativeSubTabWall:
						{													
							mWallButton.SetState(true);
							
							List<SCGameEntity> lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 27);
							mCoverFlowItems.AddRange(lEntities);
							
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 28);
							mCoverFlowItems.AddRange(lEntities);
							
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 32);
							mCoverFlowItems.AddRange(lEntities);
							
							break;
						}
						case SCDecorativeSubTabs.eSCDecorativeSubTabFloor:
						{
							mFloorButton.SetState(true);

							List<SCGameEntity> lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 25);
							mCoverFlowItems.AddRange(lEntities);
							
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 26);
							mCoverFlowItems.AddRange(lEntities);
							
							break;
						}
						case SCDecorativeSubTabs.eSCDecorativeSubTabWallDecor:
						{
							mWallDecorButton.SetState(true);

							List<SCGameEntity> lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 30);
							mCoverFlowItems.AddRange(lEntities);
							
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 31);
							mCoverFlowItems.AddRange(lEntities);
							
							lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 33);
							mCoverFlowItems.AddRange(lEntities);
							
							break;
						}
						case SCDecorativeSubTabs.eSCDecorativeSubTabFloorDecor:
						{
							mFloorDecorButton.SetState(true);
							
							List<SCGameEntity> lEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 29);
							mCoverFlowItems.AddRange(lEntities);
							
							break;
						}
						default:
						{
							break;
						}
					}
					
					entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 27u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 28u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 32u);
					
					if (entityCount > 0)
					{	
						mWallNewIcon.SetActive(true);
					}
					
					entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 25u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 26u);
					
					if (entityCount > 0)
					{	
						mFloorNewIcon.SetActive(true);
					}
					
					entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 30u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 31u);
					entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 33u);
					
					if (entityCount > 0)
					{	
						mWallDecorNewIcon.SetActive(true);
					}
					
					entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 29u);
					
					if (entityCount > 0)
					{	
						mFloorDecorNewIcon.SetActive(true);
					}
					
					break;
				}
				default:
				{
					break;
				}
			}
			
			// Special event removal, then the free-item filter and sort, then the new-item search.
			// The index is therefore taken over the final list and matches the element positions
			// built below.
			RemoveSpecialEventDecorIfNotGot();
			SortCoverFlowItems();
			
			// The first new item wins. If there is none, mSelectedItemIndex keeps the value the
			// caller left, which is 0 from SelectTabAndSlideCoverFlow or the restored value from
			// LoadPreviousState.
			for (int i = 0; i < mCoverFlowItems.Count; i++)
			{
				SCGameEntity lEntity = mCoverFlowItems[i];
				
				if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
				{
					mSelectedItemIndex = i;
					
					break; 
				}
			}

			// A struct local declared without an initializer must have every field assigned before
			// use, so both branches set all six fields. Any field added to CoverFlowInfo must be
			// set in both branches as well.
			CoverFlowInfo lCoverFlowInfo;
			
			if (SCUtilities.IsDeviceIPad())
			{
				lCoverFlowInfo.numberOfElements = mCoverFlowItems.Count;
				lCoverFlowInfo.gapBetweenElement = 225;
				lCoverFlowInfo.visibleCountOfElementInOneEnd = 1;
				lCoverFlowInfo.elementSize = mElementSize;
				lCoverFlowInfo.elementScaleValue = 3.0f;
				lCoverFlowInfo.elementYDisplacementValue = -45.0f;
			}
			else
			{
				lCoverFlowInfo.numberOfElements = mCoverFlowItems.Count;
				lCoverFlowInfo.gapBetweenElement = 125;
				lCoverFlowInfo.visibleCountOfElementInOneEnd = 1;
				lCoverFlowInfo.elementSize = mElementSize;
				lCoverFlowInfo.elementScaleValue = 3.0f;
				lCoverFlowInfo.elementYDisplacementValue = -25.0f;
			}
			
			// Builds one element per entity in mCoverFlowItems order, so mElements.Count equals
			// numberOfElements.
			List<CoverFlowItem> mElements = GetElementsForEntities();
			
			// The old elements are reset before the new set is created from lCoverFlowInfo.
			mCoverFlowElement.ResetCoverFlow();
			mCoverFlowElement.InitializeAndCreateCoverFlowElements(lCoverFlowInfo, mElements);
			
			// Each badge sums unlocked counts over all decorative subtypes of its tab, whichever
			// tab is showing. For example, 2 unlocked walls and 1 unlocked floor in the restaurant
			// show "3". The restaurant badge does not include the subtype 7 terrain count used for
			// the board icon.
			mTabNewRestaurantNotif.SetActive(false);
			entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 2u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 4u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 10u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 5u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 9u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 12u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 22u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 8u);
			if (entityCount > 0)
			{
				mTabNewRestaurantNotif.SetActive(true);
				mTabNewRestaurantNotifText.SetText(string.Format("{0}", entityCount));
			}

			mTabNewKitchenNotif.SetActive(false);
			entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 16u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 17u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 21u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 14u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 15u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 19u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 20u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 23u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 18u);
			if (entityCount > 0)
			{
				mTabNewKitchenNotif.SetActive(true);
				mTabNewKitchenNotifText.SetText(string.Format("{0}", entityCount));
			}

			mTabNewBackyardNotif.SetActive(false);
			entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 11u);
			entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 24u);
			if (entityCount > 0)
			{
				mTabNewBackyardNotif.SetActive(true);
				mTabNewBackyardNotifText.SetText(string.Format("{0}", entityCount));
			}

			// The garden badge is skipped when its object is not assigned, and is shown only once
			// terrain group 20 is unlocked.
			if (mTabNewGardenNotif != null)
			{
				mTabNewGardenNotif.SetActive(false);
				entityCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 27u);
				entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 28u);
				entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 32u);
				entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 25u);
				entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 26u);
				entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 30u);
				entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 31u);
				entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 33u);
				entityCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, 29u);
				if (entityCount > 0 && SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(20))
				{
					mTabNewGardenNotif.SetActive(true);
					mTabNewGardenNotifText.SetText(string.Format("{0}", entityCount));
				}
			}

			// Comes last because it reads mCurrentTab, which the switch above has just set.
			ShowOfferTagsOnSubTabs();
		}
		
		/// <summary>
		/// inSelectedTab is the main tab as an int, cast from SCDecorativeTabNames by
		/// SelectTabAndSlideCoverFlow: 0 restaurant, 1 kitchen, 2 backyard, 3 garden. It scans that
		/// tab's groups in the order wall, floor, wall decor, floor decor and points that tab's
		/// sub-tab field at the first group holding a new item. It does not set mSelectedItemIndex,
		/// which SelectTab finds, and never picks the board sub-tab.
		/// </summary>
		public void CheckForNewItemIndexAtIndex(int inSelectedTab)
		{
			bool foundNewItem = false;

			List<SCGameEntity> lListOfEntity = new List<SCGameEntity>();
			List<SCGameEntity> templistOfEntity = new List<SCGameEntity>();
			
			switch(inSelectedTab)
			{
			case 0:
				lListOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 2);
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 4);
				lListOfEntity.AddRange(templistOfEntity);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 10);
				
				lListOfEntity.AddRange(templistOfEntity);
				
				SortEntities(lListOfEntity);
				
				for (int i = 0; i < lListOfEntity.Count; i++)
				{
					SCGameEntity lEntity = lListOfEntity[i];
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
					{
						mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabRestaurant;
						mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWall;
						foundNewItem = true;
						break;
					}
				}
				
				if (!foundNewItem)
				{
					lListOfEntity.Clear();
					
					lListOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3);
					
					templistOfEntity.Clear();
					
					templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 5);
					
					lListOfEntity.AddRange(templistOfEntity);
					
					SortEntities(lListOfEntity);
					
					for (int i = 0; i < lListOfEntity.Count; i++)
					{
						SCGameEntity lEntity = lListOfEntity[i];
						
						if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
						{
							mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabRestaurant;
							mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloor;
							foundNewItem = true;
							break;
						}
					}
				}
				
				if (!foundNewItem)
				{
					lListOfEntity.Clear();
					
					lListOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 9);
					
					templistOfEntity.Clear();
					
					templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 12);
					
					lListOfEntity.AddRange(templistOfEntity);

					templistOfEntity.Clear();
					
					templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 22);
					
					lListOfEntity.AddRange(templistOfEntity);
					
					SortEntities(lListOfEntity);
					
					for (int i = 0; i < lListOfEntity.Count; i++)
					{
						SCGameEntity lEntity = lListOfEntity[i];
						
						if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
						{
							mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabRestaurant;
							mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWallDecor;
							foundNewItem = true;
							break;
						}
					}
				}
				
				if (!foundNewItem)
				{
					lListOfEntity.Clear();
					
					lListOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 8);
					
					SortEntities(lListOfEntity);
					
					for (int i = 0; i < lListOfEntity.Count; i++)
					{
						SCGameEntity lEntity = lListOfEntity[i];
						
						if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
						{
							mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabRestaurant;
							mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloorDecor;
							foundNewItem = true;
							break;
						}
					}
				}
				
				break;
			case 1:
				lListOfEntity.Clear();
				
				lListOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 16);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 17);
				lListOfEntity.AddRange(templistOfEntity);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 21);
				
				lListOfEntity.AddRange(templistOfEntity);
				
				SortEntities(lListOfEntity);
				
				for (int i = 0; i < lListOfEntity.Count; i++)
				{
					SCGameEntity lEntity = lListOfEntity[i];
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
					{
						mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabKitchen;
						mKitchenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWall;
						foundNewItem = true;
						break;
					}
				}
				
				if (!foundNewItem)
				{
					lListOfEntity.Clear();
					
					lListOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 14);
					
					templistOfEntity.Clear();
					
					templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 15);
					
					lListOfEntity.AddRange(templistOfEntity);
					
					SortEntities(lListOfEntity);
					
					for (int i = 0; i < lListOfEntity.Count; i++)
					{
						SCGameEntity lEntity = lListOfEntity[i];
						
						if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
						{
							mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabKitchen;
							mKitchenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloor;
							foundNewItem = true;
							break;
						}
					}
				}
				
				if (!foundNewItem)
				{
					lListOfEntity.Clear();
					
					lListOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 19);
					templistOfEntity.Clear();
					
					templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 20);
					
					lListOfEntity.AddRange(templistOfEntity);
					
					templistOfEntity.Clear();
					
					templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 23);
					
					lListOfEntity.AddRange(templistOfEntity);
					
					SortEntities(lListOfEntity);
					
					for (int i = 0; i < lListOfEntity.Count; i++)
					{
						SCGameEntity lEntity = lListOfEntity[i];
						
						if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
						{
							mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabKitchen;
							mKitchenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWallDecor;
							foundNewItem = true;
							break;
						}
					}
				}
				
				if (!foundNewItem)
				{
					lListOfEntity.Clear();
					
					lListOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 18);
					
					SortEntities(lListOfEntity);
					
					for (int i = 0; i < lListOfEntity.Count; i++)
					{
						SCGameEntity lEntity = lListOfEntity[i];
						
						if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
						{
							mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabKitchen;
							mKitchenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloorDecor;
							foundNewItem = true;
							break;
						}
					}
				}
				
				break;
			// Backyard has one group, so a hit only sets mCurrentTab.
			case 2:
				lListOfEntity.Clear();
				
				lListOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 11);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 24);
				
				lListOfEntity.AddRange(templistOfEntity);
				
				SortEntities(lListOfEntity);
				
				for (int i = 0; i < lListOfEntity.Count; i++)
				{
					SCGameEntity lEntity = lListOfEntity[i];
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
					{
						mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabBackyard;
						foundNewItem = true;
						break;
					}
				}
				
				break;
			case 3:
				lListOfEntity.Clear();
				
				lListOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 27);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 28);
				
				lListOfEntity.AddRange(templistOfEntity);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 32);
				
				lListOfEntity.AddRange(templistOfEntity);
				
				SortEntities(lListOfEntity);
				
				for (int i = 0; i < lListOfEntity.Count; i++)
				{
					SCGameEntity lEntity = lListOfEntity[i];
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
					{
						mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabGarden;
						mGardenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWall;
						foundNewItem = true;
						break;
					}
				}
				
				if (!foundNewItem)
				{
					lListOfEntity.Clear();
					
					lListOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 25);
					
					templistOfEntity.Clear();
					
					templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 26);
					
					lListOfEntity.AddRange(templistOfEntity);
					
					SortEntities(lListOfEntity);
					
					for (int i = 0; i < lListOfEntity.Count; i++)
					{
						SCGameEntity lEntity = lListOfEntity[i];
						
						if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
						{
							mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabGarden;
							mGardenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloor;
							foundNewItem = true;
							break;
						}
					}
				}
				
				if (!foundNewItem)
				{
					lListOfEntity.Clear();
					
					lListOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 30);
					
					templistOfEntity.Clear();
					
					templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 31);
					
					lListOfEntity.AddRange(templistOfEntity);
					
					templistOfEntity.Clear();
					
					templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 33);
					
					lListOfEntity.AddRange(templistOfEntity);
					
					SortEntities(lListOfEntity);
					
					for (int i = 0; i < lListOfEntity.Count; i++)
					{
						SCGameEntity lEntity = lListOfEntity[i];
						
						if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
						{
							mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabGarden;
							mGardenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWallDecor;
							foundNewItem = true;
							break;
						}
					}
				}
				
				if (!foundNewItem)
				{
					lListOfEntity.Clear();
					
					lListOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 29);
					
					SortEntities(lListOfEntity);
					
					for (int i = 0; i < lListOfEntity.Count; i++)
					{
						SCGameEntity lEntity = lListOfEntity[i];
						
						if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
						{
							mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabGarden;
							mGardenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloorDecor;
							foundNewItem = true;
							break;
						}
					}
				}
				
				break;
			default:
				break;
			}
		}
		
		/// <summary>
		/// Scans every sub-tab group of every tab in a fixed order, restaurant, kitchen, backyard
		/// and then garden, each sorted as SelectTab sorts it. The first new item sets
		/// mSelectedItemIndex, mCurrentTab and that tab's sub-tab, and true is returned. With no
		/// hit, nothing changes and false is returned.
		/// </summary>
		public bool CheckForNewItemIndex()
		{
			bool foundNewItem = false;
			
			List<SCGameEntity> listOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 2);
			
			List<SCGameEntity> templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 4);
			listOfEntity.AddRange(templistOfEntity);
			
			templistOfEntity.Clear();
			
			templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 10);
			
			listOfEntity.AddRange(templistOfEntity);
			
			SortEntities(listOfEntity);
			
			for (int i = 0; i < listOfEntity.Count; i++)
			{
				SCGameEntity lEntity = listOfEntity[i];
				
				if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
				{
					// This index is the item's position within its sorted group. SelectTab
					// searches its final list again and overwrites the index whenever it finds a
					// new item there.
					mSelectedItemIndex = i;
					mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabRestaurant;
					mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWall;
					foundNewItem = true;
					break;
				}
			}
			
			if (!foundNewItem)
			{
				listOfEntity.Clear();
				
				listOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 5);
				
				listOfEntity.AddRange(templistOfEntity);
				
				SortEntities(listOfEntity);
				
				for (int i = 0; i < listOfEntity.Count; i++)
				{
					SCGameEntity lEntity = listOfEntity[i];
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
					{
						mSelectedItemIndex = i;
						mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabRestaurant;
						mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloor;
						foundNewItem = true;
						break;
					}
				}
			}
			
			if (!foundNewItem)
			{
				listOfEntity.Clear();
				
				listOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 9);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 12);
				
				listOfEntity.AddRange(templistOfEntity);

				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 22);
				
				listOfEntity.AddRange(templistOfEntity);
				
				SortEntities(listOfEntity);
				
				for (int i = 0; i < listOfEntity.Count; i++)
				{
					SCGameEntity lEntity = listOfEntity[i];
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
					{
						mSelectedItemIndex = i;
						mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabRestaurant;
						mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWallDecor;
						foundNewItem = true;
						break;
					}
				}
			}
			
			if (!foundNewItem)
			{
				listOfEntity.Clear();
				
				listOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 8);
				
				SortEntities(listOfEntity);
				
				for (int i = 0; i < listOfEntity.Count; i++)
				{
					SCGameEntity lEntity = listOfEntity[i];
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
					{
						mSelectedItemIndex = i;
						mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabRestaurant;
						mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloorDecor;
						foundNewItem = true;
						break;
					}
				}
			}
			
			if (!foundNewItem)
			{
				listOfEntity.Clear();
				
				listOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 16);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 17);
				listOfEntity.AddRange(templistOfEntity);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 21);
				
				listOfEntity.AddRange(templistOfEntity);
				
				SortEntities(listOfEntity);
				
				for (int i = 0; i < listOfEntity.Count; i++)
				{
					SCGameEntity lEntity = listOfEntity[i];
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
					{
						mSelectedItemIndex = i;
						mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabKitchen;
						mKitchenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWall;
						foundNewItem = true;
						break;
					}
				}
			}
			
			if (!foundNewItem)
			{
				listOfEntity.Clear();
				
				listOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 14);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 15);
				
				listOfEntity.AddRange(templistOfEntity);
				
				SortEntities(listOfEntity);
				
				for (int i = 0; i < listOfEntity.Count; i++)
				{
					SCGameEntity lEntity = listOfEntity[i];
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
					{
						mSelectedItemIndex = i;
						mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabKitchen;
						mKitchenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloor;
						foundNewItem = true;
						break;
					}
				}
			}
			
			if (!foundNewItem)
			{
				listOfEntity.Clear();
				
				listOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 19);
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 20);
				
				listOfEntity.AddRange(templistOfEntity);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 23);
				
				listOfEntity.AddRange(templistOfEntity);
				
				SortEntities(listOfEntity);
				
				for (int i = 0; i < listOfEntity.Count; i++)
				{
					SCGameEntity lEntity = listOfEntity[i];
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
					{
						mSelectedItemIndex = i;
						mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabKitchen;
						mKitchenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWallDecor;
						foundNewItem = true;
						break;
					}
				}
			}
			
			if (!foundNewItem)
			{
				listOfEntity.Clear();
				
				listOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 18);
				
				SortEntities(listOfEntity);
				
				for (int i = 0; i < listOfEntity.Count; i++)
				{
					SCGameEntity lEntity = listOfEntity[i];
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
					{
						mSelectedItemIndex = i;
						mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabKitchen;
						mKitchenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloorDecor;
						foundNewItem = true;
						break;
					}
				}
			}
			
			if (!foundNewItem)
			{
				listOfEntity.Clear();
				
				listOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 11);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 24);
				
				listOfEntity.AddRange(templistOfEntity);
				
				SortEntities(listOfEntity);
				
				for (int i = 0; i < listOfEntity.Count; i++)
				{
					SCGameEntity lEntity = listOfEntity[i];
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
					{
						mSelectedItemIndex = i;
						mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabBackyard;
						foundNewItem = true;
						break;
					}
				}
			}
			
			// The later garden groups are nested inside this block, so they are reached only when
			// nothing earlier matched, the same order the flat checks above follow.
			if (!foundNewItem)
			{
				listOfEntity.Clear();
				
				listOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 27);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 28);
				
				listOfEntity.AddRange(templistOfEntity);
				
				templistOfEntity.Clear();
				
				templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 32);
				
				listOfEntity.AddRange(templistOfEntity);
				
				SortEntities(listOfEntity);
				
				for (int i = 0; i < listOfEntity.Count; i++)
				{
					SCGameEntity lEntity = listOfEntity[i];
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
					{
						mSelectedItemIndex = i;
						mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabGarden;
						mGardenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWall;
						foundNewItem = true;
						break;
					}
				}
				
				if (!foundNewItem)
				{
					listOfEntity.Clear();
					
					listOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 25);
					
					templistOfEntity.Clear();
					
					templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 26);
					
					listOfEntity.AddRange(templistOfEntity);
					
					SortEntities(listOfEntity);
					
					for (int i = 0; i < listOfEntity.Count; i++)
					{
						SCGameEntity lEntity = listOfEntity[i];
						
						if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
						{
							mSelectedItemIndex = i;
							mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabGarden;
							mGardenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloor;
							foundNewItem = true;
							break;
						}
					}
				}
				
				if (!foundNewItem)
				{
					listOfEntity.Clear();
					
					listOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 30);
					
					templistOfEntity.Clear();
					
					templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 31);
					
					listOfEntity.AddRange(templistOfEntity);
					
					templistOfEntity.Clear();
					
					templistOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 33);
					
					listOfEntity.AddRange(templistOfEntity);
					
					SortEntities(listOfEntity);
					
					for (int i = 0; i < listOfEntity.Count; i++)
					{
						SCGameEntity lEntity = listOfEntity[i];
						
						if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
						{
							mSelectedItemIndex = i;
							mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabGarden;
							mGardenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWallDecor;
							foundNewItem = true;
							break;
						}
					}
				}
				
				if (!foundNewItem)
				{
					listOfEntity.Clear();
					
					listOfEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, 29);
					
					SortEntities(listOfEntity);
					
					for (int i = 0; i < listOfEntity.Count; i++)
					{
						SCGameEntity lEntity = listOfEntity[i];
						
						if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()))
						{
							mSelectedItemIndex = i;
							mCurrentTab = SCDecorativeTabNames.eSCDecorativeTabGarden;
							mGardenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloorDecor;
							foundNewItem = true;
							break;
						}
					}
				}
			}
			
			return foundNewItem;
		}
		
		/// <summary>
		/// Shows or hides the whole sub-tab row. It is turned off for the backyard tab and on for
		/// the other tabs.
		/// </summary>
		public void EnableDecorativeSubTabs(bool inState)
		{
			mSubTabsPanel.SetActive(inState);
		}
		
		/// <summary>
		/// Sets the four wall and floor sub-tab buttons to inState and leaves the board button
		/// alone.
		/// </summary>
		public void ResetDecorativeSubTabs(bool inState)
		{
			mWallButton.SetState(inState);
			mFloorButton.SetState(inState);
			mWallDecorButton.SetState(inState);
			mFloorDecorButton.SetState(inState);
		}
		
		/// <summary>
		/// Turns off the button of the sub-tab stored for the current tab, before
		/// OnSelectedDecorativeSubTab picks another. For example, kitchen on floor decor turns off
		/// mFloorDecorButton. Backyard falls through to the wall default.
		/// </summary>
		public void RestoreDecorativeSubTabs()
		{
			SCDecorativeSubTabs lSubtab = SCDecorativeSubTabs.eSCDecorativeSubTabWall;
			
			if ((int)mCurrentTab == 0)
			{
				lSubtab = mRestaurantDecorativeSubTab;
			}
			else if (mCurrentTab == SCDecorativeTabNames.eSCDecorativeTabKitchen)
			{
				lSubtab = mKitchenDecorativeSubTab;
			}
			else if (mCurrentTab == SCDecorativeTabNames.eSCDecorativeTabGarden)
			{
				lSubtab = mGardenDecorativeSubTab;
			}
			
			switch (lSubtab)
			{
			case SCDecorativeSubTabs.eSCDecorativeSubTabWall:
			{
				mWallButton.SetState(false);
				
				break;
			}
			case SCDecorativeSubTabs.eSCDecorativeSubTabFloor:
			{
				mFloorButton.SetState(false);
				
				break;
			}
			case SCDecorativeSubTabs.eSCDecorativeSubTabWallDecor:
			{
				mWallDecorButton.SetState(false);
				
				break;
			}
			case SCDecorativeSubTabs.eSCDecorativeSubTabFloorDecor:
			{
				mFloorDecorButton.SetState(false);
				
				break;
			}
			case SCDecorativeSubTabs.eSCDecorativeSubTabRestaurantBoardDecor:
			{
				mRestaurantBoardDecorButton.SetState(false);
				
				break;
			}
			default:
			{
				break;
			}
			}
		}
		
		/// <summary>
		/// Clones the item prefab for each entity, sizes it and makes it transparent. It schedules
		/// the image load with a delay that grows with distance from the selected item, adds a
		/// localized "NEW" label to new items the player's star rating has reached, and returns the
		/// elements in list order.
		/// </summary>
		public List<CoverFlowItem> GetElementsForEntities()
		{
			List<CoverFlowItem> lElements = new List<CoverFlowItem>();
			
			for (int i = 0; i < mCoverFlowItems.Count; i++)
			{
				SCGameEntity lEntity = mCoverFlowItems[i];
				GameObject lGameObject = Instantiate(mCoverFlowItemGORef);
				
				CoverFlowItem lCFItem = lGameObject.GetComponent<CoverFlowItem>();
				
				lCFItem.SetFrame(CGeometry.CRectMake(0.0f, 0.0f, mElementSize.width, mElementSize.height));
				lCFItem.SetColor(SCDefaults.SC_CLEAR_COLOR);

				int lIndex = i;

				// The delay step is the distance from the selection. With item 5 selected, items 2
				// and 8 both get step 3. When item 0 is selected, |i - 0| equals i, so the step is
				// the same either way.
				if (mSelectedItemIndex > 0)
				{
					lIndex = Mathf.Abs(i - mSelectedItemIndex);
				}

				float lDelay = SC_ITEM_LOAD_OFFSET_DELAY * lIndex;

				// While the dialog is loading, items within 2 steps of the selection load at once
				// and the rest wait longer. For example, step 5 gives 5 ×
				// SC_ITEM_LOAD_OFFSET_DELAY plus SC_ITEM_LOAD_START_DELAY plus
				// SC_ITEM_LOAD_OFFSET_DELAY_SKIP.
				if (mIsDialogLoading)
				{
					if (lIndex < 3)
					{
						lDelay = 0f;
					}
					else
					{
						lDelay += SC_ITEM_LOAD_START_DELAY + SC_ITEM_LOAD_OFFSET_DELAY_SKIP;
					}
				}

				// lEntity and lCFItem are declared inside the loop, so each delayed call keeps its
				// own entity and image.
				LeanTween.delayedCall(lDelay, delegate {
					LoadEntityImageToElement(lEntity, lCFItem.mItemImage); 
				});
				
				int unlockstarlevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)lEntity.GetEntityID());
				int playerStarRatingFromConfig = (int)SCUserDetailsManager.Instance.GetStarRating();
				
				if (SCGameStateManager.Instance.IsNewUnlockedItem(lEntity.GetEntityID()) && unlockstarlevel <= playerStarRatingFromConfig)
				{
					CSize newmark = SCUtilities.GetUIScaledSize(SCDefaults.SC_NEW_ICON_SIZE);
					
					// The label sits in the element's upper part. For example, a 210 by 300
					// element with a scaled icon 40 wide and 40 high gets x = (157.5 - 20) × 0.5 =
					// 68.75 and y = (75 + 40) × 0.5 = 57.5.
					UIUtilities.AddLocalizedText("NEW", lGameObject.transform, CGeometry.CRectMake((mElementSize.width * 0.75f - newmark.width / 2.0f) * 0.5f, (mElementSize.height * 0.25f + newmark.height) * 0.5f, newmark.width, newmark.height), 0.0f);
				}

				lElements.Add(lCFItem);
			}
			
			return lElements;
		}
		
		/// <summary>
		/// Turns off the button of the last selected main tab. The garden button is null-checked,
		/// as it is elsewhere in this class.
		/// </summary>
		public void RestorePreviousTab()
		{
			switch (mPreviousTab)
			{
			case SCDecorativeTabNames.eSCDecorativeTabRestaurant:
			{
				mTabRestaurantButton.SetState(false);
				
				break;
			}
			case SCDecorativeTabNames.eSCDecorativeTabKitchen:
			{
				mTabKitchenButton.SetState(false);
				
				break;
			}
			case SCDecorativeTabNames.eSCDecorativeTabBackyard:
			{
				mTabBackyardButton.SetState(false);
				
				break;
			}
			case SCDecorativeTabNames.eSCDecorativeTabGarden:
			{
				if (mTabGardenButton != null)
				{
					mTabGardenButton.SetState(false);
				}
				
				break;
			}
			default:
			{
				break;
			}
			}
		}
		
		/// <summary>
		/// UpdateDescription runs first. UpdateControls then sets the buy button's final
		/// interactable and grey state, overriding what UpdateDescription set.
		/// </summary>
		public void UpdateScene()
		{
			UpdateDescription();
			UpdateControls();
		}
		
		/// <summary>
		/// Fills the bottom panel for mCoverFlowItems[mSelectedItemIndex]. It covers the lock state
		/// and messages, stock and decor values, the buy or "PLACE" text and the price icon, and it
		/// chooses between the sale block, the board handling and the normal buy button. An empty
		/// list instead gets placeholder texts and a disabled button.
		/// </summary>
		public void UpdateDescription()
		{
			if (mCoverFlowItems.Count > 0)
			{
				SCGameEntity lEntity = mCoverFlowItems[mSelectedItemIndex];
				uint lPlayerLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				uint lEntityUnlockLevel = SCGameStateManager.Instance.GetGameEntityUnlockLevel(lEntity);
				int lEntityStarratingUnlockLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)lEntity.GetEntityID());
				int lPlayerStarRating = (int)SCUserDetailsManager.Instance.GetStarRating();
				bool lIsPlaceSkipActive = false;

				mBuyButtonText.transform.localPosition = mBuyBtnTxtInitPos;

				// An item is locked when it has no star unlock level and its unlock level is above
				// the player's level, or when its star unlock level is above the player's rating.
				// For example, star level 3 with rating 2 is locked at any level, while star level
				// 0, unlock level 15 and player level 10 is locked by level.
				if ((lEntityStarratingUnlockLevel == 0 && lEntityUnlockLevel > lPlayerLevel) || lEntityStarratingUnlockLevel > lPlayerStarRating)
				{
					// A star-gated item shows the star message. Otherwise the level message is
					// used. The description text gets the message only on iPad.
					if (lEntityStarratingUnlockLevel != 0 && lEntityStarratingUnlockLevel > lPlayerStarRating)
					{
						string lLocalizedString = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_STAR_LEVEL");
						
						if (mDescriptionText != null && SCUtilities.IsDeviceIPad())
						{
							mDescriptionText.SetText(CUtilities.CStringWithFormat(lLocalizedString, lEntityStarratingUnlockLevel));
						}

						if (mLockedText != null)
						{
							mLockedText.SetText(CUtilities.CStringWithFormat(lLocalizedString, lEntityStarratingUnlockLevel));
						}

						if (mStarUnlockText != null)
						{
							mStarUnlockText.SetText(CUtilities.CStringWithFormat(lLocalizedString, lEntityStarratingUnlockLevel));
						}
					}
					else if (lEntityStarratingUnlockLevel == 0)
					{
						string lLocalizedString = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_LEVEL");

						if (mDescriptionText != null && SCUtilities.IsDeviceIPad())
						{
							mDescriptionText.SetText(CUtilities.CStringWithFormat(lLocalizedString, lEntityUnlockLevel));
						}

						if (mLockedText != null)
						{
							mLockedText.SetText(CUtilities.CStringWithFormat(lLocalizedString, lEntityUnlockLevel));
						}

						if (mStarUnlockText != null)
						{
							mStarUnlockText.SetText(CUtilities.CStringWithFormat(lLocalizedString, lEntityUnlockLevel));
						}
					}
					
					// Locked items still show decor points and the stock count, hide the XP block
					// and show the currency icon.
					int lCountInStock = SCGameStateManager.Instance.GetCountInStock((int)lEntity.GetEntityID());
					
					mCountText.text = string.Empty;
					mLock.SetActive(true);

					mLockBg.SetActive(true);
					mLockedUI.SetActive(true);
					mDescriptionText.gameObject.SetActive(false);
					
					if (mLockedText != null)
					{
						mLockedText.gameObject.SetActive(true);
					}
					
					if (mDecoValText != null)
					{
						mDecoValText.gameObject.SetActive(true);
					}
					
					if (mStorageCountText != null)
					{
						mStorageCountText.gameObject.SetActive(true);
					}

					if (mDecoBg != null)
					{
						mDecoBg.SetActive(true);
					}

					if (mStorageBg != null)
					{
						mStorageBg.SetActive(true);
					}

					if (mXpBg != null)
					{
						mXpBg.SetActive(false);
					}

					if (mXpCountText != null)
					{
						mXpCountText.gameObject.SetActive(false);
					}
					
					if (mDecoValText != null)
					{
						mDecoValText.SetText(CUtilities.CStringWithFormat("%d", lEntity.GetDecorPoint()));
					}
					
					if (mStorageCountText != null)
					{
						mStorageCountText.SetText(CUtilities.CStringWithFormat("%d", lCountInStock));
					}

					mCoinIcon.gameObject.SetActive(true);
				}
				else
				{
					// An unlocked item shows its localized description and its stock and decor
					// values. Special decoratives also show the earned quantity and duration.
					int lCountInStock = SCGameStateManager.Instance.GetCountInStock((int)lEntity.GetEntityID());
							
					if (mDescriptionText != null)
					{
						mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(lEntity.GetDescription()));
					}
					
					mCountText.SetText(string.Format("{0}/{1}", 1, 1));
					mLock.SetActive(false);

					mLockBg.SetActive(false);
					mLockedUI.SetActive(false);
					mDescriptionText.gameObject.SetActive(true);
					
					if (mLockedText != null)
					{
						mLockedText.gameObject.SetActive(false);
					}
					
					if (mDecoValText != null)
					{
						mDecoValText.gameObject.SetActive(true);
					}
					
					if (mStorageCountText != null)
					{
						mStorageCountText.gameObject.SetActive(true);
					}

					if (mDecoBg != null)
					{
						mDecoBg.SetActive(true);
					}

					if (mStorageBg != null)
					{
						mStorageBg.SetActive(true);
					}
					
					if (mDecoValText != null)
					{
						mDecoValText.SetText(CUtilities.CStringWithFormat("%d", lEntity.GetDecorPoint()));
					}
					
					if (mStorageCountText != null)
					{
						mStorageCountText.SetText(CUtilities.CStringWithFormat("%d", lCountInStock));
					}
					
					if (SCGameEntityManager.Instance.IsSpecialDecorativeEntity(lEntity.GetEntityID()))
					{
						if (mXpBg != null)
						{
							mXpBg.SetActive(true);
						}
						
						if (mXpCountText != null)
						{
							mXpCountText.gameObject.SetActive(true);
							// The XP text joins the quantity earned and the short time string, for
							// example "2/" followed by the duration string.
							mXpCountText.SetText(CUtilities.CStringWithFormat("%d/%s", ((SCUtilityItem)lEntity).GetQtyOfItemEarned(), SCUtilities.GetShortStringForTime(((SCUtilityItem)lEntity).GetDuraToEarnItem())));
						}
					}
					else
					{
						if (mXpBg != null)
						{
							mXpBg.SetActive(false);
						}
						
						if (mXpCountText != null)
						{
							mXpCountText.gameObject.SetActive(false);
						}
					}

					mNameText.gameObject.SetActive(true);

					mBuyButtonText.transform.localPosition = mBuyBtnTxtInitPos;
					
					// With stock on hand the button reads "PLACE", moves to mPlaceTextHolder and
					// hides the currency icon. lIsPlaceSkipActive then skips the icon and price
					// setup below.
					if (lCountInStock > 0)
					{
						mBuyButtonText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLACE"));
						mBuyButtonText.transform.localPosition = mPlaceTextHolder.transform.localPosition;
						mBuyButtonText.alignment = TextAnchor.MiddleCenter;
						mCoinIcon.gameObject.SetActive(false);
						lIsPlaceSkipActive = true;
					}
					else
					{
						mCoinIcon.gameObject.SetActive(true);
						SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonText, "deco_scene_buy", true);
						mBuyButtonText.SetText(string.Format("{0:n0}", lEntity.GetPriceCoins()));
						mBuyButtonText.transform.localPosition = mBuyBtnTxtInitPos;
					}
				}
				
				mNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(lEntity.GetEntityName()));
				
				// Price priority is coins, then cash, then chef hats. The first one above zero
				// sets lPrice and the icon shown.
				int lPriceInCoins = lEntity.GetPriceCoins();
				int lPriceInCash = lEntity.GetPriceCash();
				int lChefHatsReqd = lEntity.GetChefHatsRequired();
				
				int lPrice = 0;
				int lSkipPriceInCash = 0;

				if (!lIsPlaceSkipActive)
				{
					mCoinIcon.transform.localPosition = mCoinIconInitPos;

					if (lPriceInCoins > 0)
					{
						lPrice = lPriceInCoins;

						List<string> lTempTexStrings = new List<string>();
						lTempTexStrings.Add("assets/images/ui_graphics/common/coin_holder.png");

						// Each loaded texture name is recorded once in mLoadedTextureNames, with
						// null textures and repeated names skipped.
						UIUtilities.FillImage(mCoinIcon.GetComponent<UnityEngine.UI.Image>(), "assets/images/ui_graphics/gameplay_scene/coin_icon.png", delegate(Texture2D texObj) { 
							
							if ((mLoadedTextureNames != null) && (texObj != null) && !mLoadedTextureNames.Contains(texObj.name))
							{
								mLoadedTextureNames.Add(texObj.name);
							}
							
						}, "gen_texture/", true);

						mBuyButtonText.SetText(string.Format("{0:n0}", lPriceInCoins));
					}
					else if (lPriceInCash > 0)
					{
						lPrice = lPriceInCash;

						List<string> lTempTexStrings = new List<string>();
						lTempTexStrings.Add("assets/images/ui_graphics/common/cash_holder.png");

						UIUtilities.FillImage(mCoinIcon.GetComponent<UnityEngine.UI.Image>(), "assets/images/ui_graphics/gameplay_scene/cash_icon.png", delegate(Texture2D texObj) { 
							
							if ((mLoadedTextureNames != null) && (texObj != null) && !mLoadedTextureNames.Contains(texObj.name))
							{
								mLoadedTextureNames.Add(texObj.name);
							}
							
						}, "gen_texture/", true);

						mBuyButtonText.SetText(string.Format("{0:n0}", lPriceInCash));
					}
					else if (lChefHatsReqd > 0)
					{
						lPrice = lChefHatsReqd;

						List<string> lTempTexStrings = new List<string>();
						lTempTexStrings.Add("assets/images/ui_graphics/common/chef_hat_holder.png");

						UIUtilities.FillImage(mCoinIcon.GetComponent<UnityEngine.UI.Image>(), "assets/images/ui_graphics/gameplay_scene/chef_hat_standard_icon.png", delegate(Texture2D texObj) { 
							
							if ((mLoadedTextureNames != null) && (texObj != null) && !mLoadedTextureNames.Contains(texObj.name))
							{
								mLoadedTextureNames.Add(texObj.name);
							}
							
						}, "gen_texture/", true);

						// The chef hat icon is moved to y 0. The next call restores
						// mCoinIconInitPos before choosing an icon.
						Vector3 lCoinIconInitPos = mCoinIconInitPos;
						lCoinIconInitPos.y = 0;
						mCoinIcon.transform.localPosition = lCoinIconInitPos;

						mBuyButtonText.SetText("" + lChefHatsReqd);
					}
				}

				// When placing from stock, the price is still worked out for the sale block, by
				// the same coins, cash, chef hats priority.
				if (lIsPlaceSkipActive)
				{
					if (lPriceInCoins > 0)
					{
						lSkipPriceInCash = lPriceInCoins;
					}
					else if (lPriceInCash > 0)
					{
						lSkipPriceInCash = lPriceInCash;
					}
					else if (lChefHatsReqd > 0)
					{
						lSkipPriceInCash = lChefHatsReqd;
					}
				}
				
				mBuyButton.SetActive(true);
				Image_Ext.SetGrayScale(mCoinIcon, false);
				
				bool isButtonTextChangeSupport = true;

				// When a wall, floor or board item cannot be bought, CanPurchase is false, the
				// sale block is not shown and control falls through to the board or normal branch.
				if (ShouldCheckToPurchase(lEntity) && !CanPurchase(lEntity))
				{
					isButtonTextChangeSupport = false;
				}
				
				// A purchasable item on sale hides the normal buy button and the decor and storage
				// backgrounds, then shows the original price, the reduced price and the
				// percentage.
				if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)lEntity.GetEntityID()) && isButtonTextChangeSupport)
				{
					mOfferSaleUI.SetActive(true);

					if (mDecoBg != null)
					{
						mDecoBg.SetActive(false);
					}

					if (mStorageBg != null)
					{
						mStorageBg.SetActive(false);
					}

					if (lIsPlaceSkipActive)
					{
						lPrice = lSkipPriceInCash;
					}

					mOfferSaleUIOriVal.SetText(string.Format("{0}", lPrice));

					int lOffPer = SCSalesManager.Instance.GetOfferPercentForDecorativeWithId((int)lEntity.GetEntityID());
					// Integer arithmetic rounds down. For example, 1000 coins at 25 percent give
					// 75 × 1000 / 100 = 750, and 99 at 30 percent give 6930 / 100 = 69.
					int lOffVal = (100 - lOffPer) * lPrice / 100;

					mOfferSaleUIOffVal.SetText(string.Format("{0}", lOffVal));

					mOfferSaleUIBuy.gameObject.GetComponent<Button>().interactable = true;

					// Coin icons appear only for items priced in coins. Cash and chef hat items
					// both get the cash icons.
					if (lPriceInCoins > 0)
					{
						mOfferSaleUICoin.SetActive(true);
						mOfferSaleUIOffCoin.SetActive(true);
						mOfferSaleUICash.SetActive(false);
						mOfferSaleUIOffCash.SetActive(false);
					}
					else
					{
						mOfferSaleUICoin.SetActive(false);
						mOfferSaleUIOffCoin.SetActive(false);
						mOfferSaleUICash.SetActive(true);
						mOfferSaleUIOffCash.SetActive(true);
					}

					ShowNormalBuyControl(false);
					ShowDiscountPanel(true);

					mTopDiscPerc.SetText(string.Format("{0}%", lOffPer));
				}
				else if (IsEntityRestaurantBoard(lEntity))
				{
					// A board item that is not on sale has its button enabled or greyed by
					// isButtonTextChangeSupport. A board with no coin price hides the coin
					// background and reads "PLACE".
					if (isButtonTextChangeSupport)
					{
						mBuyButton.gameObject.GetComponent<Button>().interactable = true;
						Image_Ext.SetGrayScale(mCoinIcon, false);
					}
					else
					{
						mBuyButton.gameObject.GetComponent<Button>().interactable = false;
						Image_Ext.SetGrayScale(mCoinIcon, true);
					}

					if (lEntity.GetPriceCoins() == 0)
					{
						mCoinsBg.SetActive(false);
			
						mBuyButtonText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLACE"));
						mBuyButtonText.transform.localPosition = mPlaceTextHolder.transform.localPosition;
						mCoinIcon.gameObject.SetActive(false);
					}
				}
				else
				{
					// Not on sale and not a board: the normal buy button, the backgrounds and no
					// discount panel.
					mOfferSaleUI.SetActive(false);

					if (mDecoBg != null)
					{
						mDecoBg.SetActive(true);
					}

					if (mStorageBg != null)
					{
						mStorageBg.SetActive(true);
					}

					ShowNormalBuyControl(true);
					ShowDiscountPanel(false);
				}

				SCUtilityItem lUtilityItem = (SCUtilityItem)lEntity;

				// A special event item always reads "PLACE" with no coin background or icon. Once
				// any object of that entity exists in the game, the buy button is hidden.
				if (lUtilityItem.IsSpecialEventItem())
				{
					mCoinsBg.SetActive(false);
					mBuyButtonText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLACE"));
					mBuyButtonText.transform.localPosition = mPlaceTextHolder.transform.localPosition;
					mCoinIcon.gameObject.SetActive(false);

					List<SCGameObject> lObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(lUtilityItem.GetEntityID());

					if (lObjList.Count > 0)
					{
						mBuyButton.SetActive(false);
						Image_Ext.SetGrayScale(mCoinIcon, true);
					}
				}
			}
			else
			{
				// An empty tab blanks the name and description, fills fixed placeholder numbers
				// and disables the buy button.
				if (mDescriptionText != null)
				{
					mDescriptionText.text = string.Empty;
				}
				
				mNameText.text = string.Empty;
				mCoinText.SetText("1");
				mBuyButtonText.SetText("1");
				mCountText.SetText("11");
				mBuyButton.gameObject.GetComponent<Button>().interactable = false;
				Image_Ext.SetGrayScale(mCoinIcon, true);
			}
		}

		public void ShowDiscountPanel(bool inState)
		{
			mTopDiscPanl.SetActive(inState);
		}

		/// <summary>
		/// Shows or hides the normal buy button and passes the same flag to the grey state of
		/// mCoinIcon.
		/// </summary>
		public void ShowNormalBuyControl(bool inState)
		{
			mBuyButton.SetActive(inState);
			Image_Ext.SetGrayScale(mCoinIcon, inState);
		}

		/// <summary>
		/// Alternates a sparkle between the two objects and passes itself as the end selector of
		/// each animation. mSparkleIndex goes 0 to 1, playing the second object, then back to 0,
		/// playing the first. The loop stops once mSaleTimeUI is missing or inactive.
		/// </summary>
		public void UpdateSparkleAnimation(System.Object inObject)
		{
			if (mSaleTimeUI != null && mSaleTimeUI.activeSelf)
			{
				mSparkleIndex++;
				mSparkleIndex %= 2;
				
				if (mSparkleIndex == 0)
				{
					AnimationManager.Instance().LoadAnimationForElement(mSparkleAnim1, "ui/sparkle_anim", null, null, false, 1, new AnimationDidEndSelector(UpdateSparkleAnimation));									
				}
				else if (mSparkleIndex == 1)
				{
					AnimationManager.Instance().LoadAnimationForElement(mSparkleAnim2, "ui/sparkle_anim", null, null, false, 1, new AnimationDidEndSelector(UpdateSparkleAnimation));				
				}
			}
		}
		
		public void Update()
		{
			if (mSaleTimeUI != null)
			{
				double lValue = 0;
				// Remaining sale seconds are the start time plus the segment's duration minus now.
				// For example, start 1000, duration 3600 and now 4000 leave 600.
				lValue = SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() + SCSaleInfoConfigManager.Instance.GetDecoDuraForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId()) - SCGameTimeManager.Instance().GetCurrentTime();

				string lValueStr = SCUtilities.GetShortStringForTime(lValue);

                // Under one second left, the panel is redrawn without sale pricing, the tags are
                // hidden and the sale UI is hidden.
                if (lValue < 1)
				{
					UpdateScene();

					HideAllOfferTags();
					mSaleTimeUI.SetActive(false);
				}
				
				// The label is written only when the formatted time changes.
				if (mSaleTimeUITimTxt.text != lValueStr)
				{
					mSaleTimeUITimTxt.SetText(lValueStr);
				}
			}
		}

		/// <summary>
		/// Sets the buy button's interactable and grey state for the selected item. A locked item
		/// is disabled only while SCUserInterfaceManager.ShouldCheck is true. Otherwise wall, floor
		/// and board items depend on CanPurchase, and other items are enabled.
		/// </summary>
		public void UpdateControls()
		{
			if (mCoverFlowItems.Count > 0)
			{
				SCGameEntity lEntity = mCoverFlowItems[mSelectedItemIndex];
				uint lPlayerLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				uint lEntityUnlockLevel = SCGameStateManager.Instance.GetGameEntityUnlockLevel(lEntity);
				int lEntityStarratingUnlockLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)lEntity.GetEntityID());
				int lPlayerStarRating = (int)SCUserDetailsManager.Instance.GetStarRating();

				Text_Ext.SetButtonTextEnable(mBuyButtonText, true);

				if (((lEntityStarratingUnlockLevel == 0 && lEntityUnlockLevel > lPlayerLevel) || lEntityStarratingUnlockLevel > lPlayerStarRating) && SCUserInterfaceManager.ShouldCheck)
				{
					mBuyButton.GetComponent<Button>().interactable = false;
					Image_Ext.SetGrayScale(mCoinIcon, true);
					
					Text_Ext.SetButtonTextEnable(mBuyButtonText, false);
				}
				else
				{
					if (ShouldCheckToPurchase(lEntity))
					{
						if (CanPurchase(lEntity))
						{
							mBuyButton.GetComponent<Button>().interactable = true;
							Image_Ext.SetGrayScale(mCoinIcon, false);
							
							SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonText, "deco_scene_buy", true);
						}
						else
						{
							mBuyButton.GetComponent<Button>().interactable = false;
							
							Image_Ext.SetGrayScale(mCoinIcon, true);
							Text_Ext.SetButtonTextEnable(mBuyButtonText, false);

							// A blocked purchase also disables the sale block's buy button.
							mOfferSaleUIBuy.GetComponent<Button>().interactable = false;
						}
					}
					else
					{
						mBuyButton.GetComponent<Button>().interactable = true;
						Image_Ext.SetGrayScale(mCoinIcon, false);
						
						SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonText, "deco_scene_buy", true);
					}
				}
			}
		}
		
		/// <summary>
		/// Re-enables the buy button and its style whenever the list is not empty, without
		/// re-checking locks.
		/// </summary>
		public void RefreshDecorativeScene()
		{
			if (mCoverFlowItems.Count > 0)
			{
				mBuyButton.GetComponent<Button>().interactable = true;
				Image_Ext.SetGrayScale(mCoinIcon, false);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonText, "deco_scene_buy");
			}
		}
		
		/// <summary>
		/// Saves the tab state first. It then removes this object's timer selectors and hides the
		/// banner before the base close.
		/// </summary>
		public override void CloseDialog()
		{
			SaveCurrentState();

			CTimeManager.Instance().RemoveAllSelectorsForObject(this);

			SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdDecor);

			base.CloseDialog();
		}
		
		/// <summary>
		/// Hands the selected entity's type and ID to the UI manager as a new game object, then
		/// closes the dialog, which also saves state. mSelectedItemIndex must be valid here.
		/// </summary>
		public void BuyButtonTapped()
		{
			SCGameEntity lEntity = mCoverFlowItems[mSelectedItemIndex];
			SCUserInterfaceManager.Instance().AddNewGameObject(lEntity.GetEntityType(), lEntity.GetEntityID(), true);
			
			CloseDialog();
		}

		/// <summary>
		/// Cover flow callback. Moving to a different, locked item closes the info tab. The index
		/// is then stored, the panel redrawn and the discount panel hidden, and the newly selected
		/// entity is marked as visited.
		/// </summary>
		public void SelectedCoverFlowElementIndex(int inIndex)
		{
			if (mSelectedItemIndex != inIndex)
			{
				SCGameEntity entity = mCoverFlowItems[inIndex];
				int unlockstarlevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)entity.GetEntityID());
				// Same lock rule as UpdateDescription, but using the entity's own GetUnlockLevel.
				if ((unlockstarlevel == 0 && entity.GetUnlockLevel() > SCUserDetailsManager.Instance.GetCurrentLevelNumber()) || unlockstarlevel > SCUserDetailsManager.Instance.GetStarRating())
				{
					if (GetInfoTabState())
					{
						SetInfoTabState(false, true);
					}
				}
			}
			
			mSelectedItemIndex = inIndex;
			
			UpdateScene();
			ShowDiscountPanel(false);

			if (mCoverFlowItems.Count > 0)
			{
				SCGameStateManager.Instance.MarkAsVisitedForUnlockedEnity(mCoverFlowItems[mSelectedItemIndex].GetEntityID());
			}
		}

		/// <summary>
		/// Touching the cover flow hides the discount panel. UpdateDescription shows it again after
		/// the flow settles on an item on sale.
		/// </summary>
		public void CoverFlowTouchesMoved()
		{
			mTopDiscPanl.SetActive(false);
		}

		public void CoverFlowTouchesEnded()
		{
			mTopDiscPanl.SetActive(false);
		}
		
		/// <summary>
		/// Redraws the panel when the cover flow reports reaching an index.
		/// </summary>
		public void ReachedToIndex(int inIndex)
		{
			UpdateScene();
		}

		/// <summary>
		/// Returns true exactly when mTop is assigned. It does not read mInfoTab.
		/// </summary>
		public bool GetInfoTabState()
		{
			bool lShowing = false;
			
			if (mTop != null)
			{
				lShowing = true;
			}
		
			return lShowing;
		}

		/// <summary>
		/// Passes inState to mInfoTab when both mTop and mInfoTab are assigned. In that case the
		/// description panel is shown whatever inState is.
		/// </summary>
		public void SetInfoTabState(bool inState, bool shouldAnimate)
		{
			if (mTop != null && mInfoTab != null)
			{
				mInfoTab.SetState(inState);
				SetDescriptionPanelState(true);
			}
		}

		/// <summary>
		/// Shows or hides the description text and panel, but only when mBottom is assigned.
		/// </summary>
		public void SetDescriptionPanelState(bool inState)
		{
			if (mBottom != null)
			{
				if (mDescriptionText != null)
				{
					mDescriptionText.gameObject.SetActive(inState);
				}
				
				if (mDescriptionPanel != null)
				{
					mDescriptionPanel.SetActive(inState);
				}
			}
		}
		
		/// <summary>
		/// Tweens mBottom's local y. With mInitialPlaceForBottomElement at 0, a rect at y -50 with
		/// height 200 gives offset 150. Direction -1 then targets -50 + 150 = 100. Any other
		/// direction targets -50 + (200 - 150) = 0.
		/// </summary>
		public void ShowSubBgAnimation(int inMoveDirection)
		{
			RectTransform lRButtomTransform = mBottom.GetComponent<RectTransform>();

			CRect lFrame = CGeometry.CRectMake(lRButtomTransform.rect.x, lRButtomTransform.rect.y, lRButtomTransform.rect.width, lRButtomTransform.rect.height);

			float lYOffSetValue = lFrame.origin.y - (mInitialPlaceForBottomElement - lFrame.size.height);
			float lPos = 0.0f;

			if (inMoveDirection == -1)
			{
				lPos = lFrame.origin.y + lYOffSetValue;
			}
			else
			{
				lPos = lFrame.origin.y + (lFrame.size.height - lYOffSetValue);
			}

			LeanTween.moveLocalY(mBottom, lPos, SCUserInterfaceManager.kUIBottomPanelMoveUpDownSpeed).setEase(LeanTweenType.linear);
		}

		/// <summary>
		/// Wall and floor subtypes 2, 3, 14, 16, 25 and 27, the first subtype of each wall and
		/// floor group in SetupOfferTags, plus the board items, need a placement check before
		/// buying. Other subtypes do not.
		/// </summary>
		public bool ShouldCheckToPurchase(SCGameEntity inEntity)
		{
			bool lShouldCheckToPurchase = false;
			
			uint lEntitySubtype = inEntity.GetEntitySubType();
			if (lEntitySubtype == 3u || 
			    lEntitySubtype == 14u || 
			    lEntitySubtype == 25u ||
			    lEntitySubtype == 2u ||
			    lEntitySubtype == 16u ||
			    lEntitySubtype == 27u || 
			    IsEntityRestaurantBoard(inEntity))
			{
				lShouldCheckToPurchase = true;
			}
			
			return lShouldCheckToPurchase;
		}
		
		/// <summary>
		/// For checked items it returns true when at least one placement region shows a base object
		/// of a different entity, so an item already showing in every region cannot be bought.
		/// Unchecked items return true. The cast requires checked items to be SCTiledGameEntity
		/// instances.
		/// </summary>
		public bool CanPurchase(SCGameEntity inEntity)
		{
			bool lCanPurchase = true;
			
			if (ShouldCheckToPurchase(inEntity))
			{
				SCTiledGameEntity lTiledEntity = (SCTiledGameEntity)inEntity;
				List<SCTileRegions> lTileRegions = lTiledEntity.GetPlacementRegions();
				lCanPurchase = false;
				
				// The loop breaks on the first region that permits purchase. lCanPurchase stays
				// false when no region does, including when there are no regions.
				for (int i = 0; i < lTileRegions.Count; i++)
				{
					SCTileRegions lTileRegion = lTileRegions[i];
					uint lSubType = inEntity.GetEntitySubType();
				
					if (lSubType == 2u)
					{
						// Restaurant walls take the first visible base object in the region and
						// compare its entity ID with this one.
						List<int> lObjectIdList = SCWallManager.Instance.GetVisibleBaseObjectListForGIDAndLayer((int)lTileRegion);

						if (lObjectIdList.Count > 0)
						{
							SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lObjectIdList[0]);

							if (lGameObject != null)
							{
								SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();

								if (lGameEntity.GetEntityID() != inEntity.GetEntityID())
								{
									lCanPurchase = true;

									break;
								}
							}
						}
					}
					else if (lSubType == 16u)
					{
						List<int> lObjectIdList = SCWallManager.Instance.GetVisibleKitchenBaseObjectListForGIDAndLayer((int)lTileRegion);
						
						if (lObjectIdList.Count > 0)
						{
							SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lObjectIdList[0]);
							
							if (lGameObject != null)
							{
								SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();
								
								if (lGameEntity.GetEntityID() != inEntity.GetEntityID())
								{
									lCanPurchase = true;
									
									break;
								}
							}
						}
					}
					else if (lSubType == 3u)
					{						
						// The floor queries use the entity's type and ID, not the region, so each
						// iteration asks the same question.
						List<int> lObjectIdList = SCFloorManager.Instance.GetVisibleBaseObjectListForGIDAndLayer(inEntity.GetEntityType(), inEntity.GetEntityID());
						
						if (lObjectIdList.Count > 0)
						{
							SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lObjectIdList[0]);
							
							if (lGameObject != null)
							{
								SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();
								
								if (lGameEntity.GetEntityID() != inEntity.GetEntityID())
								{
									lCanPurchase = true;
									
									break;
								}
							}
						}
					}
					else if (lSubType == 14u)
					{						
						List<int> lObjectIdList = SCFloorManager.Instance.GetVisibleKitchenBaseObjectListForGIDAndLayer(inEntity.GetEntityType(), inEntity.GetEntityID());
						
						if (lObjectIdList.Count > 0)
						{
							SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lObjectIdList[0]);
							
							if (lGameObject != null)
							{
								SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();
								
								if (lGameEntity.GetEntityID() != inEntity.GetEntityID())
								{
									lCanPurchase = true;
									
									break;
								}
							}
						}
					}
					else if (lSubType == 27u)
					{
						List<int> lObjectIdList = SCWallManager.Instance.GetVisibleGardenBaseObjectListForGIDAndLayer((int)lTileRegion);

						if (lObjectIdList.Count > 0)
						{
							SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lObjectIdList[0]);

							if (lGameObject != null)
							{
								SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();

								if (lGameEntity.GetEntityID() != inEntity.GetEntityID())
								{
									lCanPurchase = true;

									break;
								}
							}
						}
					}
					else if (lSubType == 25u)
					{
						List<int> lObjectIdList = SCFloorManager.Instance.GetVisibleGardenBaseObjectListForGIDAndLayer(inEntity.GetEntityType(), inEntity.GetEntityID());

						if (lObjectIdList.Count > 0)
						{
							SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lObjectIdList[0]);

							if (lGameObject != null)
							{
								SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();

								if (lGameEntity.GetEntityID() != inEntity.GetEntityID())
								{
									lCanPurchase = true;

									break;
								}
							}
						}
					}
					else if (SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(inEntity.GetEntityID()))
					{
						// This branch is reached only by a board item whose subtype matched none
						// of the checks above. If the first board object ID equals this entity's
						// ID, the result is false and the loop stops. Otherwise it is true and the
						// loop goes on.
						List<uint> lObjectIdList = SCGameEntityManager.Instance.GetRestaurantBoardGameObjectsList();

						if (lObjectIdList[0] == inEntity.GetEntityID())
						{
							lCanPurchase = false;

							break;
						}

						lCanPurchase = true;
					}
				}
			}
			
			return lCanPurchase;
		}
		
		/// <summary>
		/// Every branch sets the cover flow offset to mSelectedItemIndex and starts the slide
		/// animation.
		/// </summary>
		public void ShowCoverflowAnimation()
		{
			if (mSelectedItemIndex == 0)
			{
				if (mCoverFlowElement.GetOffset() == 0)
				{
					mCoverFlowElement.SetOffset(mSelectedItemIndex);
					mCoverFlowElement.SetSlideAnimation();
				}
				else
				{
					mCoverFlowElement.SetOffset(mSelectedItemIndex);
					mCoverFlowElement.SetSlideAnimation();
				}				
			}
			else
			{
				mCoverFlowElement.SetOffset(mSelectedItemIndex);
				mCoverFlowElement.SetSlideAnimation();					
			}
		}
		
		public void WillStartToMoveToIndex(int inIndex)
		{
		}
		
		/// <summary>
		/// Opens the info tab when both mTop and mInfoTab are assigned.
		/// </summary>
		public void OnClickInfoTab()
		{
			if (mTop != null && mInfoTab != null)
			{
				SetInfoTabState(true, true);
			}
		}
		
		/// <summary>
		/// Main tab buttons pass 0 to 3. Restaurant makes the board sub-tab button active and
		/// kitchen hides it before the tab is selected, and backyard and garden hide it inside
		/// SelectTab. Other values do nothing.
		/// </summary>
		public void OnSelectedDecorativeTab(int inTabIndex)
		{
			switch (inTabIndex)
			{
				case 0:
				{
					SCAudioManager.SC_PLAY_SFX("tap");

					mRestaurantBoardDecorButton.gameObject.SetActive(true);
					SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabRestaurant);
					
					break;
				}
				case 1:
				{
					SCAudioManager.SC_PLAY_SFX("tap");

					mRestaurantBoardDecorButton.gameObject.SetActive(false);
					SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabKitchen);
					
					break;
				}
				case 2:
				{
					SCAudioManager.SC_PLAY_SFX("tap");

					SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabBackyard);
					
					break;
				}
				case 3:
				{
					SCAudioManager.SC_PLAY_SFX("tap");

					SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabGarden);
					
					break;
				}
				default:
				{
					break;
				}
			}
		}
		
		/// <summary>
		/// Sub-tab buttons pass 0 to 4. Each case closes the info tab, turns off the old sub-tab
		/// button, stores the new sub-tab for the current tab and reselects that same tab, which
		/// keeps the choice. Backyard matches no branch, and index 4 applies only to the
		/// restaurant.
		/// </summary>
		public void OnSelectedDecorativeSubTab(int inSubTabIndex)
		{
			switch (inSubTabIndex)
			{
				case 0:
				{
					SCAudioManager.SC_PLAY_SFX("tap");

					if (GetInfoTabState())
					{
						SetInfoTabState(false, true);
					}

					RestoreDecorativeSubTabs();
					
					if ((int)mCurrentTab == 0)
					{
						mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWall;						
						SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabRestaurant);
					}
					else if (mCurrentTab == SCDecorativeTabNames.eSCDecorativeTabKitchen)
					{
						mKitchenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWall;						
						SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabKitchen);
					}
					else if (mCurrentTab == SCDecorativeTabNames.eSCDecorativeTabGarden)
					{
						mGardenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWall;
						SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabGarden);
					}
					
					break;
				}
				case 1:
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					
					if(GetInfoTabState())
					{
						SetInfoTabState(false, true);
					}
					
					RestoreDecorativeSubTabs();
					
					if ((int)mCurrentTab == 0)
					{
						mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloor;
						SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabRestaurant);
					}
					else if (mCurrentTab == SCDecorativeTabNames.eSCDecorativeTabKitchen)
					{
						mKitchenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloor;
						SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabKitchen);
					}
					else if (mCurrentTab == SCDecorativeTabNames.eSCDecorativeTabGarden)
					{
						mGardenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloor;
						SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabGarden);
					}
					
					break;
				}
				case 2:
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					
					if (GetInfoTabState())
					{
						SetInfoTabState(false, true);
					}
					
					RestoreDecorativeSubTabs();
					
					if ((int)mCurrentTab == 0)
					{
						mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWallDecor;
						SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabRestaurant);
					}
					else if (mCurrentTab == SCDecorativeTabNames.eSCDecorativeTabKitchen)
					{
						mKitchenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWallDecor;
						SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabKitchen);
					}
					else if (mCurrentTab == SCDecorativeTabNames.eSCDecorativeTabGarden)
					{
						mGardenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabWallDecor;
						SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabGarden);
					}
					
					break;
				}
				case 3:
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					
					if (GetInfoTabState())
					{
						SetInfoTabState(false, true);
					}
					
					RestoreDecorativeSubTabs();
					
					if ((int)mCurrentTab == 0) 
					{
						mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloorDecor;
						SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabRestaurant);
					}
					else if (mCurrentTab == SCDecorativeTabNames.eSCDecorativeTabKitchen)
					{
						mKitchenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloorDecor;
						SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabKitchen);
					}
					else if (mCurrentTab == SCDecorativeTabNames.eSCDecorativeTabGarden)
					{
						mGardenDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabFloorDecor;
						SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabGarden);
					}
					
					break;
				}
				case 4:
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					
					if (GetInfoTabState())
					{
						SetInfoTabState(false, true);
					}
					
					RestoreDecorativeSubTabs();
					
					if ((int)mCurrentTab == 0) 
					{
						mRestaurantDecorativeSubTab = SCDecorativeSubTabs.eSCDecorativeSubTabRestaurantBoardDecor;
						SelectTabAndSlideCoverFlow(SCDecorativeTabNames.eSCDecorativeTabRestaurant);
					}
					
					break;
				}
				default:
				{
					break;
				}
			}
		}
		
		/// <summary>
		/// Plays the tap sound and buys the selected item. The index argument has no effect on
		/// which item is bought.
		/// </summary>
		public void OnClickBuyButton(int inSubTabIndex)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			BuyButtonTapped();
		}
		
		/// <summary>
		/// True for the three fixed board entity IDs that SelectTab lists for the board sub-tab.
		/// </summary>
		public bool IsEntityRestaurantBoard(SCGameEntity entity)
		{
			return entity.GetEntityID() == 10086 || entity.GetEntityID() == 10184 || entity.GetEntityID() == 10185;
		}
		
		/// <summary>
		/// Hides the board sub-tab button. SelectTab calls this for the kitchen, backyard and
		/// garden tabs.
		/// </summary>
		public void DisableRestaurantBoardTab()
		{
			mRestaurantBoardDecorButton.gameObject.SetActive(false);
		}
	}
}

/*
 * Runs the ingredient store dialog. The player picks a store tab, and the cover flow fills with
 * that tab's ingredients that have a price, sorted by unlock level. A horizontal list shows the
 * recipes that still need ingredients from this store, and a pop-up panel lists the chosen
 * recipe's ingredients. UpdateCartInfo sets stored stock against each requested ingredient to
 * decide what counts as bought. Tapping a recipe or ingredient slides the cover flow to it, and
 * the bottom panel derives quantity and goodies cost before PurchaseIngredient charges goodies and
 * adds stock. Initialze must run before anything else, because every list is created there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Neuron;
using System;
using UnityEngine.UI;


namespace StarChef
{
    /// <summary>
    /// Registers itself as delegate of the cover flow element and of every recipe and ingredient
    /// cell it creates, so taps, drags and slide events from those views come back through methods
    /// of this class.
    /// </summary>
    public class IngredientsScene : DialogScene, CCoverFlowDelegate , SelectableViewDelegate
    {
        public GameObject mCoinHolder;
        public GameObject mCartRecipePanel;
        public GameObject mBottomBg2;

        public GameObject mInfoTabImage;
        public GameObject mCloseButton;
        public Button mCoinButton;
        public Text mStoreHeaderText;
        public Button mMinusButton;
        public Button mPlusButton;
        /// <summary>
        /// Counter widget whose count becomes the purchase quantity; CreateBottomView sets its
        /// minimum to 1 and its maximum from the game variables config, and reports each change to
        /// UpdateGoodiesCount.
        /// </summary>
        public CounterElement mBottomButtons;
        public GameObject mBottomView;
        public GameObject mTop;
        public GameObject mCountBg;
        public Text mNameText;
        public Text mBuyBtnText;
        public Text mCountBtnText;
        public Text mCoinText;
        public Text mDescriptionText;
        /// <summary>
        /// Replaced in CreateBottomView by the animation loaded into mBoosterHolder; UpdateDetails
        /// resumes or pauses it along with the booster badge.
        /// </summary>
        public AnimationElement mBoosterAnim;
        public GameObject mBoosterHolder;
        public GameObject mBoard;
        public GameObject mCanopy;

        public Text mTopNameText;
        public TabOnOffControl mDairyTab;
        public TabOnOffControl mMeatTab;
        public TabOnOffControl mSuperMarketTab;
        public OnOffControl mInfoButton;

        /// <summary>
        /// Each store tab has a badge object and a text; RefreshStoreTabs shows the badge with the
        /// count of ingredients still to buy, or hides it and writes "0".
        /// </summary>
        public GameObject mDairyCountIndi;
        public Text mDairyCountIndiNotifText;
        public GameObject mMeatCountIndi;
        public Text mMeatCountIndiNotifText;
        public GameObject mSuperMarketCountIndi;
        public Text mSuperMarketCountIndiNotifText;
        public GameObject mIngredientPanel1;
        public GameObject mCartIngredientPanel;
        public GameObject mIngredientPanel2;
        /// <summary>
        /// ReloadRecipePanel reads whether this holder is active to decide if new recipe cells
        /// should still play the pop-up animation.
        /// </summary>
        public GameObject mRecipeHolder;
        public GameObject mIngredientHolder;

        public GameObject mListViewBg;

        /// <summary>
        /// Parent of the ingredient pop-up; ResizeIngredientListElement moves this holder under the
        /// selected recipe cell.
        /// </summary>
        public GameObject mCartArrow;
        public GameObject mTapArea;

        public GameObject mWatchVideo;
        public GameObject mWatchVideoTv;
        public Text mWatchVideoFreeText;
        public GameObject mWatchVideoGoodyImg;
        public CoverFlowElement mCoverFlowElement;

        /// <summary>
        /// Prefab cloned once per cover flow entity in GetElementsForEntities.
        /// </summary>
        public GameObject mCoverFlowItemGORef;
        /// <summary>
        /// Ingredients of the current tab after SortCoverFlowItems; mSelectedItemIndex indexes into
        /// it, and cover flow positions match its order.
        /// </summary>
        private List<SCGameEntity> mCoverFlowItems;
        /// <summary>
        /// Cover flow element size: width 300 on iPad or 150 elsewhere, height taken from the cover
        /// flow frame; it stays 0 by 0 when mTop is missing.
        /// </summary>
        private CSize mElementSize;
        private int mSelectedItemIndex;
        /// <summary>
        /// Holds the tab last passed to SelectTab; every tab-dependent lookup (recipes, filters,
        /// board art, purchase checks) branches on it.
        /// </summary>
        private IngredientTabNames mPreviousTab;

        /// <summary>
        /// Quantity the buy button will purchase; UpdateDetails and UpdateQuantityControls keep it
        /// at 1 or more.
        /// </summary>
        private int mIngredientPurchaseQuantityCount;

        /// <summary>
        /// Requested recipe IDs for the current tab, in the order SCGameStateManager returns them;
        /// recipe cell i shows entry i.
        /// </summary>
        private List<int> mRequestedRecipeList;
        /// <summary>
        /// Ingredient IDs of the selected recipe, narrowed to the current tab's ingredient
        /// subtypes; ingredient cell i shows entry i.
        /// </summary>
        private List<int> mRequestedIngredientList;

        /// <summary>
        /// Index into mRequestedRecipeList of the highlighted recipe, or -1 for none; several flows
        /// set -1 first so ShowIngredientsForRecipeAtIndex does not treat the call as a second tap.
        /// </summary>
        private int mRecipeListCurrentIndex;
        /// <summary>
        /// Index into mRequestedIngredientList of the highlighted ingredient cell, or -1 for none.
        /// </summary>
        private int mIngredientListCurrentIndex;

        public ScrollRect mRecipeScrollView;
        public GameObject mRecipeScrollContentView;
        public GameObject mRecipeScrollViewCellGO;

        public GameObject mIngredientScrollViewHolderGO;
        public ScrollRect mIngredientScrollView;
        public GameObject mIngredientScrollContentView;
        public GameObject mIngredientScrollViewCellGO;

        /// <summary>
        /// Set when an ingredient cell drives the cover flow, so the next UpdateDetails takes the
        /// quantity from that recipe's remaining need; UpdateDetails clears it after one use.
        /// </summary>
        private bool mTappedIngredient;

        /// <summary>
        /// When true, newly created recipe or ingredient cells get the pop-up guide animation;
        /// ReloadRecipePanel and ReloadIngredientPanel clear them once their panel is already
        /// visible.
        /// </summary>
        private bool mShouldAnimateRecipeList;
        private bool mShouldAnimateIngredientList;
        /// <summary>
        /// HandleTabSelection ignores tab taps while this is true.
        /// </summary>
        private bool mShouldWaitForCoverFlow;
        /// <summary>
        /// Set by PurchaseIngredient after a partial buy, so ShowFirstNonPurchasedIngredient keeps
        /// the same ingredient selected instead of searching from the start.
        /// </summary>
        private bool mShouldUseIngredientCurrentIndex;
        /// <summary>
        /// Marks the first cover flow move after a tab change; ShowSelectedIngredientInCoverFlow
        /// then plays the slide-in animation if the target is index 0, and otherwise slides to the
        /// index.
        /// </summary>
        private bool mIsTabTapped;

        /// <summary>
        /// Stock counts keyed by ingredient ID, fetched from game state at the start of
        /// UpdateCartInfo; that method lowers entries as it assigns stock to recipe requests.
        /// </summary>
        private Dictionary<uint, uint> mAvailableIngredientsList;
        /// <summary>
        /// Recipe requests of the tab last passed to UpdateCartInfo; the count and purchased
        /// lookups below read this list, so they reflect whichever tab UpdateCartInfo ran for last.
        /// </summary>
        private List<SCRecipeIngredentReq> mCurrStoreReqIngredientsList;

        /// <summary>
        /// True only while tutorial 19's bottom panel is shown; UpdateQuantityControls enables the
        /// coin button only then.
        /// </summary>
        private bool isSubBgShown = false;
        public RectTransform mBGImageTrans;
        /// <summary>
        /// Resting Y of the bottom panel; the panel is parked at this value plus its own height and
        /// moved back here to show it.
        /// </summary>
        private float mInitialPlaceForBottomElement;
        private float mInitialYPlaceForCanopy;
        private float mInitialYPlaceForCloseBtn;
        private float mIngredientsScrollRectWidth;
        private float mBgImageInitialHieght;
        /// <summary>
        /// Entity whose image the bottom counter last loaded; ReachedToIndex skips reloading while
        /// it matches.
        /// </summary>
        private uint mLastSelectedEntityId;
        private bool mIsInitialized;

        /// <summary>
        /// Live recipe cells, rebuilt by CreateListView in the same order as mRequestedRecipeList,
        /// so a recipe index doubles as a cell index.
        /// </summary>
        private List<AddCartView> mRecipeScrollCellsList;
        /// <summary>
        /// Live ingredient cells, rebuilt by CreateIngredientListView in the same order as
        /// mRequestedIngredientList.
        /// </summary>
        private List<SelectIngredientView> mIngredientScrollCellsList;

        /// <summary>
        /// One-time setup of lists, recorded layout values and button listeners; the mIsInitialized
        /// guard lets SetupScene and SelectForIngredientType both call it without adding listeners
        /// twice.
        /// </summary>
        private void Initialze()
        {
            if (!mIsInitialized)
            {
                mElementSize = CGeometry.CSizeMake(0, 0);
                mSelectedItemIndex = 0;
                mDescriptionText.text = string.Empty;
                mPreviousTab = IngredientTabNames.eSCIngredientTabVegitables;
                mIngredientPurchaseQuantityCount = 0;
                mRequestedRecipeList = new List<int>();
                mRequestedIngredientList = new List<int>();
                mRecipeScrollCellsList = new List<AddCartView>();
                mIngredientScrollCellsList = new List<SelectIngredientView>();
                mCoverFlowItems = new List<SCGameEntity>();
                // Both list selections start at -1, meaning nothing highlighted.
                mRecipeListCurrentIndex = -1;
                mIngredientListCurrentIndex = -1;
                mAvailableIngredientsList = new Dictionary<uint, uint>();
                mCurrStoreReqIngredientsList = new List<SCRecipeIngredentReq>();
                mTappedIngredient = false;

                mShouldAnimateRecipeList = false;
                mShouldAnimateIngredientList = false;
                mShouldWaitForCoverFlow = false;
                mShouldUseIngredientCurrentIndex = false;
                mIsTabTapped = false;
                isSubBgShown = false;

                // Height captured before any tween changes it; ShowSubBgAnimation uses it when
                // showing the panel.
                mBgImageInitialHieght = mBGImageTrans.rect.height;

                CanCloseDialogForOutsideTap = true;
                mInitialPlaceForBottomElement = mBottomView.transform.localPosition.y;
                if(mCanopy != null)
                {
                    mInitialYPlaceForCanopy = mCanopy.transform.localPosition.y;
                }
                mInitialYPlaceForCloseBtn = mCloseButton.transform.localPosition.y;
                // Width of one ingredient cell; ResizeIngredientListElement multiplies it by the
                // ingredient count to size the pop-up.
                mIngredientsScrollRectWidth = mIngredientScrollViewCellGO.gameObject.GetComponent<RectTransform>().rect.width;

                // Count text stays hidden until UpdateDescription shows it for a selected
                // ingredient.
                mBottomButtons.m_CountText.gameObject.SetActive(false);
                Button lCloseButton = mCloseButton.GetComponent<Button>();
                // Only the close button drops its earlier listeners; the other buttons rely on the
                // init guard to avoid duplicates.
                lCloseButton.onClick.RemoveAllListeners();
                // Button tags sent to HandleButtonAction: 0 close, 1 buy via the coin button, 2
                // plus, 3 minus, 4 dairy, 5 meat, 6 supermarket, 7 watch video. The tutorial
                // handler sees each tag first.
                lCloseButton.onClick.AddListener(delegate ()
                {
                    HandleButtonAction(0);
                });

                mPlusButton.onClick.AddListener(delegate ()
                {
                    HandleButtonAction(2);
                });

                mMinusButton.onClick.AddListener(delegate ()
                {
                    HandleButtonAction(3);
                });

                mCoinButton.onClick.AddListener(delegate ()
                {
                    HandleButtonAction(1);
                });

                mDairyTab.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    HandleButtonAction(4);
                });

                mMeatTab.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    HandleButtonAction(5);
                });

                mSuperMarketTab.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    HandleButtonAction(6);
                });

                mWatchVideoTv.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    HandleButtonAction(7);
                });

                // The ingredient pop-up stays hidden until a recipe is selected.
                mCartIngredientPanel.SetActive(false);
                mIsInitialized = true;
            }
        }
        /// <summary>
        /// Hides the main UI buttons while the store is open, and on devices other than iPad the
        /// top menu too; OnDestroy restores both.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true, false);

                if (!SCUtilities.IsDeviceIPad())
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
                }
            }
        }
        /// <summary>
        /// Cancels LeanTween tweens and delayed calls bound to this object, so pending callbacks
        /// such as the five-second CheckForVideoAd poll do not run after destruction. Also drops
        /// the booster offer and cover flow callbacks and hides the store banner.
        /// </summary>
        public override void OnDestroy()
        {
            LeanTween.cancel(this.gameObject);
            SCOfferManager.Instance.RemoveBoosterPackOfferDidEndTarget(this);
            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, false);

                if (!SCUtilities.IsDeviceIPad())
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
                }
            }
            mCoverFlowElement.SetDelegate(null);
            SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdSupermarket);

            base.OnDestroy();
        }

        public override void SetupScene()
        {
            base.SetupScene();

            // On iPhone X with banner config 3 enabled and AdMob banners allowed, the dialog is
            // raised 15 units and mBackBGGO lowered 15 units.
            if (SCUtilities.IsDeviceIPhoneX())
            {
                SCAdConfig tempSCAdConfig = SCAdConfigManager.Instance.GetBannerAdConfigWithId(3);

                if (tempSCAdConfig != null && tempSCAdConfig.IsEnabled())
                {
                    if (SCAdManager.Instance.CanShowAdMobBannerAds())
                    {
                        Vector3 tempVector = this.gameObject.transform.localPosition;
                        tempVector.y = tempVector.y + 15f;
                        this.gameObject.transform.localPosition = tempVector;

                        tempVector = this.mBackBGGO.transform.localPosition;
                        tempVector.y = tempVector.y - 15f;
                        this.mBackBGGO.transform.localPosition = tempVector;
                    }
                }
            }

            // Must come before everything below, which uses the lists and recorded positions it
            // sets up.
            Initialze();
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreHeaderText, "store_header_text", false, true);

            if (mWatchVideo != null)
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mWatchVideoFreeText, "ingr_scene_vid_free");

                // Load RV ad for SuperMarket screen
                if (SCVideoAdManager.Instance.CanLoadFBRewardedVideoAd())
                {
                    SCVideoAdManager.Instance.LoadFBRewardedVideoAd(SCDefaults.kFBRewardedVideoAdStore);
                }

                // If neither video source has an ad ready, the button is hidden and
                // CheckForVideoAd polls every five seconds until one is.
                if (!SCVideoAdManager.Instance.CanShowVideoAdInStoreUI() && !SCVideoAdManager.Instance.CanShowFBRewardedVideoAd(SCDefaults.kFBRewardedVideoAdStore))
                {
                    mWatchVideo.SetActive(false);
                    LeanTween.delayedCall(this.gameObject, 5f, () =>
                    {
                        CheckForVideoAd();
                    });
                }
            }

            // The tab bar, badges and cover flow setup only run when the top section exists.
            if (mTop != null)
            {
                mDairyTab.gameObject.SetActive(true);
                mMeatTab.gameObject.SetActive(true);
                mSuperMarketTab.gameObject.SetActive(true);

                SCTextConfigManager.Instance().ApplyTextToTextComponent(mTopNameText, "ingr_scene_top_name");

                mDairyCountIndi.SetActive(false);
                // Badges are reset to "0" before the text config is applied; RefreshStoreTabs
                // later fills in real counts.
                mDairyCountIndiNotifText.SetText("0");
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mDairyCountIndiNotifText, "unlck_noitif_count", true);
                
                mMeatCountIndi.SetActive(false);
                mMeatCountIndiNotifText.SetText("0");
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mMeatCountIndiNotifText, "unlck_noitif_count", true);
                
                mSuperMarketCountIndi.SetActive(false);
                mSuperMarketCountIndiNotifText.SetText("0");
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mSuperMarketCountIndiNotifText, "unlck_noitif_count", true);

                mCoverFlowElement.Initialize();
                mCoverFlowElement.SetDelegate(this);

                CRect tempFrame = CGeometry.CRectMake(0, 0, 0, 0);
                tempFrame = mCoverFlowElement.GetFrame();

                if (SCUtilities.IsDeviceIPad())
                {
                    mElementSize = CGeometry.CSizeMake(300, tempFrame.size.height);
                }
                else
                {
                    mElementSize = CGeometry.CSizeMake(150, tempFrame.size.height);
                }

                // Starts empty; SelectTab fills it for the chosen tab.
                mCoverFlowItems = new List<SCGameEntity>();
            }

            // Builds the bottom panel and the list cells; with no tab selected yet the recipe list
            // is empty, so no cells are created here.
            CreateBottomView();
            CreateListView();

            // Parks the bottom panel one panel height above its resting Y; ShowSubBgAnimation or
            // the info tab tween brings it back.
            Vector3 lTempVector = mBottomView.transform.localPosition;
            lTempVector.y = mInitialPlaceForBottomElement + mBottomView.GetComponent<RectTransform>().rect.height;
            mBottomView.transform.localPosition = lTempVector;
            // Applies the buy layout at once, without animation.
            SetInfoTabState(false, false);

            RefreshStoreTabs();

            SCTutorialManager.Instance().GetTutorialHandler().IngredientSceneUpdateCallback(this);
            SCOfferManager.Instance.SetBoosterPackOfferDidEndTarget(this, BoosterPackOfferDidEnd);
            // The buy button stays disabled until a quantity update enables it.
            mCoinButton.interactable = false;
            // The cover flow stays hidden until ShowCoverFlowAnimation or
            // ShowSelectedIngredientInCoverFlow activates it.
            mCoverFlowElement.gameObject.SetActive(false);

            // Load and show banner ad for SuperMarket screen
            SCAdManager.Instance.LoadBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdSupermarket);
            SCAdManager.Instance.ShowBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdSupermarket);
        }

        /// <summary>
        /// Opens the store on an ingredient subtype: 1 dairy, 2 meat, 3 spice, 4 supermarket, 5
        /// prepared. Only dairy, meat and supermarket have a tab control to highlight. Any other
        /// value leaves mPreviousTab unchanged, and the rebuild then runs for that tab.
        /// </summary>
        public void SelectForIngredientType(uint inSubType)
        {
            Initialze();

            ResetAllStoreTabs();
            mIsTabTapped = true;

            // Old cover flow contents are cleared before SelectTab replaces mCoverFlowItems.
            RemoveCoverFlow();
            RemoveRecipeList();
            RemoveIngredientList();

            if (inSubType == 1u)
            {
                SelectTab(IngredientTabNames.eSCIngredientTabDairy);
                mDairyTab.SetState(true);
            }
            else if (inSubType == 2u)
            {
                SelectTab(IngredientTabNames.eSCIngredientTabMeats);
                mMeatTab.SetState(true);
            }
            else if (inSubType == 3u)
            {
                SelectTab(IngredientTabNames.eSCIngredientTabSpice);
            }
            else if (inSubType == 4u)
            {
                SelectTab(IngredientTabNames.eSCIngredientTabSuperMarket);
                mSuperMarketTab.SetState(true);
            }
            else if (inSubType == 5u)
            {
                SelectTab(IngredientTabNames.eSCIngredientTabPrepared);
            }

            LoadRecipeList();
            LoadIngredientList();
            LoadCoverFlow();

            ShowBoardAndCanopy();

            // For showing the ingredient count on each tab
            UpdateCartInfo(IngredientTabNames.eSCIngredientTabDairy);
            UpdateCartInfo(IngredientTabNames.eSCIngredientTabMeats);
            UpdateCartInfo(IngredientTabNames.eSCIngredientTabSuperMarket);

            // Note: this should come after pulling recipe list and ingredient list
            UpdateCartInfo(mPreviousTab);
            // The selection is chosen before CreateListView, so the new cells are built with the
            // right highlight and tick marks.
            UpdateRecipeAndIngredientList();
            CreateListView();

            RefreshCoverFlow();
            RefreshIngredientList();
            RefreshRecipeList();
            RefreshStoreTabs();

            RefreshDescriptionAndControls();
        }

        /// <summary>
        /// The ingredient list refresh waits 0.1 seconds through a LeanTween call bound to this
        /// object, so OnDestroy cancels it if the dialog goes away first.
        /// </summary>
        public override void DialogShowComplete(object inObject)
        {
            // Show CoverFlow
            ShowCoverFlowAnimation();

            bool lShouldShowSubAnimation = false;
            // Tutorial handler decides whether the bottom panel slides in when the dialog finishes
            // opening.
            lShouldShowSubAnimation = SCTutorialManager.Instance().GetTutorialHandler().ShouldShowSubAnimation(Convert.ToInt32(0));
            if (lShouldShowSubAnimation)
            {
                ShowSubBgAnimation(false);
            }

            LeanTween.delayedCall(this.gameObject, 0.1f, () =>
            {
                RefreshIngredientList();
            });

            base.DialogShowComplete(inObject);
        }

        /// <summary>
        /// Tween completion callback from SetInfoTabState: swaps buy or info controls to match the
        /// info toggle, then runs ShowSubBgAnimation(true), which outside tutorial 19 just snaps
        /// the panel to its resting Y.
        /// </summary>
        public void BottomPanelMoveUpAnimDidEnd(object inObject)
        {
            EnableIngredientBuyScene(!GetInfoTabState());
            EnableIngredientInfoScene(GetInfoTabState());
            ShowSubBgAnimation(true);
        }

        /// <summary>
        /// Predicate for RemoveAll: true, meaning drop the entity, only when coin price, cash
        /// price, chef hats and goodies required are all zero.
        /// </summary>
        public bool SCIngredientsSceneFilter(SCGameEntity entity1)
        {
            bool lShallRemove = false;
            if (entity1.GetPriceCoins() == 0 && entity1.GetPriceCash() == 0 && entity1.GetChefHatsRequired() == 0 && entity1.GetGoodiesRequired() == 0)
            {
                lShallRemove = true;
            }
            return lShallRemove;
        }

        /// <summary>
        /// Drops priceless entities, then orders the rest by ascending unlock level. List.Sort is
        /// not stable, so entities with equal unlock levels may not keep their fetched order.
        /// </summary>
        public void SortCoverFlowItems()
        {
            if (mCoverFlowItems.Count > 0)
            {
                mCoverFlowItems.RemoveAll(SCIngredientsSceneFilter);
                mCoverFlowItems.Sort(SCIngredientsSceneSort);
            }
        }

        private int SCIngredientsSceneSort(SCGameEntity entity1, SCGameEntity entity2)
        {
            return entity1.GetUnlockLevel().CompareTo(entity2.GetUnlockLevel());
        }
        /// <summary>
        /// Sets up the bottom purchase panel: localized labels, a paused booster animation and a
        /// counter limited to 1 up to the configured store maximum.
        /// </summary>
        public void CreateBottomView()
        {
            mBottomView.SetActive(true);
            mBottomButtons.gameObject.SetActive(true);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyBtnText, "ingr_scene_buy", true);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mCountBtnText, "ingr_scene_count", true);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mNameText, "ingr_scene_name");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "ingr_scene_desc");

            mBoosterAnim = AnimationManager.Instance().LoadBoosterMagicAnimation(mBoosterHolder);
            mBoosterAnim.PauseAnimations();

            mBoosterHolder.gameObject.SetActive(false);
            mBoosterHolder.SetActive(false);

            mBottomButtons.SetMaxCount(SCGameVariablesConfigManager.Instance().GetStoreMaxPlusMinusCount());
            mBottomButtons.SetMinCount(1);
            mBottomButtons.SetTarget(this);
            mBottomButtons.SetCountDidChangeSelector(UpdateGoodiesCount);
            mBottomButtons.SetUp();
        }

        /// <summary>
        /// Players below level 6 get a hidden list background, the canopy placed 40 units below its
        /// initial Y and the close button 10 below its own; from level 6 on, tutorial 21 is
        /// recorded as completed. Then recipe cells are rebuilt, one per requested recipe, followed
        /// by the ingredient cells.
        /// </summary>
        public void CreateListView()
        {
            // Changes for level 5
            uint currLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            if (currLevel < 6u)
            {
                mListViewBg.SetIsVisible(false);
                if(mCanopy != null)
                {
                    Vector3 lTempVec = mCanopy.transform.localPosition;
                    lTempVec.y = mInitialYPlaceForCanopy - 40.0f;
                    mCanopy.transform.localPosition = lTempVec;
                    Vector3 lCloseBtnTempVec = mCloseButton.transform.localPosition;
                    lCloseBtnTempVec.y = mInitialYPlaceForCloseBtn - 10.0f;
                    mCloseButton.transform.localPosition = lCloseBtnTempVec;
                }
                
            }
            else
            {
                SCTutorialManager.Instance().AddToCompletedTutorialsList(21u);
            }

            if (mRecipeScrollCellsList != null)
            {
                // Destroys cells from the front until none remain, so no stale cell survives a
                // rebuild.
                while (mRecipeScrollCellsList.Count > 0)
                {
                    GameObject.DestroyObject(mRecipeScrollCellsList[0].gameObject);
                    mRecipeScrollCellsList.RemoveAt(0);
                }
                mRecipeScrollCellsList.Clear();
            }

            for (int i = 0; i < mRequestedRecipeList.Count; i++)
            {
                mRecipeScrollCellsList.Add(GetRecipeAtIndex(i));
            }
            CreateIngredientListView();
        }

        /// <summary>
        /// Picks board and canopy art for the current tab; the prepared tab and any unlisted tab
        /// use the dairy art. The callbacks record each loaded texture name once in
        /// mLoadedTextureNames.
        /// </summary>
        public void ShowBoardAndCanopy()
        {

            string boardPath = null;
            string canopyPath = null;
            if (mPreviousTab == IngredientTabNames.eSCIngredientTabDairy)
            {
                boardPath = "assets/images/ui_graphics/ingredient_scene/dairy_store_board.png";
                canopyPath = "assets/images/ui_graphics/ingredient_scene/dairy_store_canopy.png";
            }
            else if (mPreviousTab == IngredientTabNames.eSCIngredientTabMeats)
            {
                boardPath = "assets/images/ui_graphics/ingredient_scene/meat_store_board.png";
                canopyPath = "assets/images/ui_graphics/ingredient_scene/meat_store_canopy.png";
            }
            else if (mPreviousTab == IngredientTabNames.eSCIngredientTabSuperMarket)
            {
                boardPath = "assets/images/ui_graphics/ingredient_scene/market_store_board.png";
                canopyPath = "assets/images/ui_graphics/ingredient_scene/super_market_store_canopy.png";
            }
            else if (mPreviousTab == IngredientTabNames.eSCIngredientTabSpice)
            {
                boardPath = "assets/images/ui_graphics/ingredient_scene/chef_store_board.png";
                canopyPath = "assets/images/ui_graphics/ingredient_scene/chef_store_canopy.png";
            }
            else if (mPreviousTab == IngredientTabNames.eSCIngredientTabPrepared)
            {
                boardPath = "assets/images/ui_graphics/ingredient_scene/dairy_store_board.png";
                canopyPath = "assets/images/ui_graphics/ingredient_scene/dairy_store_canopy.png";
            }
            else
            {
                boardPath = "assets/images/ui_graphics/ingredient_scene/dairy_store_board.png";
                canopyPath = "assets/images/ui_graphics/ingredient_scene/dairy_store_canopy.png";
            }

            if (mBoard != null)
            {
                UIUtilities.FillImage(mBoard.GetComponent<Image>(), boardPath, (Texture2D texObj) =>
                {
                    if(mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                    {
                        mLoadedTextureNames.Add(texObj.name);
                    }
                }, "gen_texture/");
            }

            if (mCanopy != null)
            {
                UIUtilities.FillImage(mCanopy.GetComponent<Image>(), canopyPath, (Texture2D texObj) =>
                {
                    if(mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                    {
                        mLoadedTextureNames.Add(texObj.name);
                    }
                }, "gen_texture/");
            }
        }


        /// <summary>
        /// Switches the cover flow's source list to a tab. mSelectedItemIndex goes back to 0 so it
        /// is in range for the new list, and an open info panel is closed with animation. Only the
        /// meat, dairy and supermarket tabs change the header text.
        /// </summary>
        public void SelectTab(IngredientTabNames inSelectedTab)
        {
            RestorePreviousTab();
            mSelectedItemIndex = 0;

            if (GetInfoTabState())
            {
                SetInfoTabState(false, true);
            }

            mPreviousTab = inSelectedTab;

            switch (inSelectedTab)
            {
                case IngredientTabNames.eSCIngredientTabFruits:
                    {
                        // Fruits tab shows vegetables followed by fruits.
                        mCoverFlowItems = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeIngredients, (int)SCIngredientSubTypes.eSCIngredientTypeVegies);
                        List<SCGameEntity> entities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeIngredients, (int)SCIngredientSubTypes.eSCIngredientTypeFruits);
                        mCoverFlowItems.AddRange(entities);
                    }
                    break;

                case IngredientTabNames.eSCIngredientTabPrepared:
                    {
                        // Prepared tab combines others, spices and grocery; supermarket below
                        // combines grocery and spices.
                        mCoverFlowItems = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeIngredients, (int)SCIngredientSubTypes.eSCIngredientTypeOthers);
                        List<SCGameEntity> entities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeIngredients, (int)SCIngredientSubTypes.eSCIngredientTypeSpices);
                        mCoverFlowItems.AddRange(entities);
                        entities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeIngredients, (int)SCIngredientSubTypes.eSCIngredientTypeGrocery);
                        mCoverFlowItems.AddRange(entities);
                    }
                    break;

                case IngredientTabNames.eSCIngredientTabMeats:
                    if (mStoreHeaderText != null)
                    {
                        mStoreHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_INGR_MEAT_HDR"));
                    }
                    mCoverFlowItems = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeIngredients, (int)SCIngredientSubTypes.eSCIngredientTypeMeats);
                    break;

                case IngredientTabNames.eSCIngredientTabDairy:
                    if (mStoreHeaderText != null)
                    {
                        mStoreHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_INGR_DAIRY_HDR"));
                    }
                    mCoverFlowItems = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeIngredients, (int)SCIngredientSubTypes.eSCIngredientTypeMilkProducts);
                    break;

                case IngredientTabNames.eSCIngredientTabSpice:
                    mCoverFlowItems = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeIngredients, (int)SCIngredientSubTypes.eSCIngredientTypeSpices);
                    break;

                case IngredientTabNames.eSCIngredientTabSuperMarket:
                    {
                        if (mStoreHeaderText != null)
                        {
                            mStoreHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_INGR_SUPERMARKET_HDR"));
                        }
                        mCoverFlowItems = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeIngredients, (int)SCIngredientSubTypes.eSCIngredientTypeGrocery);
                        var entities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeIngredients, (int)SCIngredientSubTypes.eSCIngredientTypeSpices);
                        mCoverFlowItems.AddRange(entities);
                    }
                    break;

                default:
                    break;
            }

            // Filtering runs after every tab change, so mCoverFlowItems never holds entities
            // without any price.
            SortCoverFlowItems();
        }

        /// <summary>
        /// Builds one cover flow item per entity, in list order, so a cover flow index equals an
        /// mCoverFlowItems index. Each clone is sized to mElementSize, and its image path is the
        /// ingredient image folder plus "/" plus the entity's outer image name.
        /// </summary>
        public List<CoverFlowItem> GetElementsForEntities()
        {
            List<CoverFlowItem> items = new List<CoverFlowItem>();

            for (int i = 0; i < mCoverFlowItems.Count; i++)
            {
                SCGameEntity ingredient = mCoverFlowItems[i];
                GameObject itemObject = GameObject.Instantiate(mCoverFlowItemGORef);
                RectTransform tTransform = itemObject.GetComponent<RectTransform>();
                tTransform.localPosition = Vector3.zero;
                tTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, mElementSize.width);
                tTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, mElementSize.height);
                CoverFlowItem item = itemObject.GetComponent<CoverFlowItem>();
                item.SetColor(SCDefaults.SC_CLEAR_COLOR);

                string path = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, (int)SCGameEntityImageTypes.eSCGameEntityImageOuter);
                path = path + "/" + ingredient.GetImageName((int)SCGameEntityImageTypes.eSCGameEntityImageOuter);
                UIUtilities.FillImage(item.mItemImage, path, (Texture2D texObj) =>
                {
                    if(mLoadedTextureNames != null && texObj != null)
                    {
                        mLoadedTextureNames.Add(texObj.name);
                    }
                });
                item.SetColor(SCDefaults.SC_WHITE_COLOR);
                items.Add(item);
            }

            return items;
        }

        public void RestorePreviousTab()
        {
            switch (mPreviousTab)
            {
                case IngredientTabNames.eSCIngredientTabVegitables:
                    break;
                case IngredientTabNames.eSCIngredientTabMeats:
                    break;
            }
        }

        /// <summary>
        /// Shows the selected ingredient's name and sets the default quantity. After an ingredient
        /// cell tap it is the selected recipe's remaining need; otherwise it is requested minus in
        /// stock, raised to 1 when zero or less (requested 5, stock 2 gives 3; requested 2, stock 4
        /// gives 1). Until the store bar tutorial is done, the configured tutorial count overrides
        /// it.
        /// </summary>
        public void UpdateDetails()
        {
            if (mCoverFlowItems.Count > 0)
            {
                SCGameEntity lIngredient = mCoverFlowItems[mSelectedItemIndex];

                if (mNameText != null)
                {
                    mNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(lIngredient.GetEntityName()));
                }

                if (mTopNameText != null)
                {
                    mTopNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(lIngredient.GetEntityName()));
                }

                Text lCountText = mBottomButtons.GetCountText();
                int temCVal = 0;
                if (mTappedIngredient && mRecipeListCurrentIndex >= 0)
                {
                    temCVal = GetRequestedRecipeIngredientCount(mRequestedRecipeList[mRecipeListCurrentIndex], (int)lIngredient.GetEntityID());
                    mTappedIngredient = false;
                }
                else
                {
                    temCVal = SCGameStateManager.Instance.GetRequestedIngredientCount((int)lIngredient.GetEntityID());
                    temCVal = temCVal - SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient(lIngredient.GetEntityID());
                    if (temCVal <= 0)
                    {
                        temCVal = 1;
                    }
                }

                if (!SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCTutorialNumberTypes.eSCTutorialNumberTypeStoreBarTutorial))
                {
                    temCVal = SCGameVariablesConfigManager.Instance().GetTutorialCreamBuyCnt();
                }
                // A zero from either path becomes 1, so the counter never shows 0.
                mIngredientPurchaseQuantityCount = temCVal == 0 ? 1 : temCVal;
                mBottomButtons.SetCount(mIngredientPurchaseQuantityCount);


                // Update cost text
                int lIngrdientCost = lIngredient.GetGoodiesRequired() * mIngredientPurchaseQuantityCount;
                SCUserBoosterPackInfo lCurBoosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
                if (lCurBoosterInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies))
                {
                    lIngrdientCost = lCurBoosterInfo.GetReducedValue(lIngrdientCost);
                }
                mBuyBtnText.SetText(string.Format("{0:n0}",lIngrdientCost));
                // Booster badge and its animation show only while the current booster is active
                // and of goodies type.
                mBoosterHolder.gameObject.SetActive(lCurBoosterInfo.IsActive() && lCurBoosterInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies));
                if (mBoosterHolder.activeSelf)
                {
                    mBoosterAnim.ResumeAnimations();
                }
                else
                {
                    mBoosterAnim.PauseAnimations();
                }
                mBoosterHolder.SetActive(lCurBoosterInfo.IsActive() && lCurBoosterInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies));
            }
        }

        /// <summary>
        /// Shows the selected ingredient's localized description and reveals the counter's count
        /// text the first time an ingredient is selected.
        /// </summary>
        public void UpdateDescription()
        {
            if (mCoverFlowItems.Count > 0)
            {
                SCGameEntity lIngredient = mCoverFlowItems[mSelectedItemIndex];
                if (mDescriptionText.text != lIngredient.GetDescription())
                {
                    mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(lIngredient.GetDescription()));
                }

                if (!mBottomButtons.m_CountText.gameObject.activeSelf)
                {
                    mBottomButtons.m_CountText.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Keeps the quantity at 1 or more, disables minus at 1, and redraws the count and
        /// booster-adjusted cost. The coin button is enabled here only while isSubBgShown is set.
        /// </summary>
        public void UpdateQuantityControls()
        {
            if (mCoverFlowItems.Count > 0)
            {
                SCGameEntity lIngredient = mCoverFlowItems[mSelectedItemIndex];

                if (mIngredientPurchaseQuantityCount <= 1)
                {
                    mIngredientPurchaseQuantityCount = 1;
                    mMinusButton.interactable = false;
                }
                else
                {
                    mMinusButton.interactable = true;
                }
                mCountBtnText.SetText(mIngredientPurchaseQuantityCount.ToString());

                int lIngrdientCost = lIngredient.GetGoodiesRequired() * mIngredientPurchaseQuantityCount;
                SCUserBoosterPackInfo lCurBoosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
                if (lCurBoosterInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies))
                {
                    lIngrdientCost = lCurBoosterInfo.GetReducedValue(lIngrdientCost);
                }
                mBuyBtnText.SetText(string.Format("{0:n0}", lIngrdientCost));
                if (isSubBgShown)
                {
                    mCoinButton.interactable = true;
                }
            }
        }


        /// <summary>
        /// Called by the counter with itself whenever its count changes; a null argument casts to
        /// null and does nothing. Copies the count into the quantity and redraws the
        /// booster-adjusted cost.
        /// </summary>
        public void UpdateGoodiesCount(object inObject)
        {
            CounterElement lCounterElem = (CounterElement)inObject;
            // Checks the index against the list so a count change while the list is empty or being
            // replaced cannot index out of range.
            if (lCounterElem != null && 0 <= mSelectedItemIndex && mSelectedItemIndex < mCoverFlowItems.Count && mCoverFlowItems.Count > 0)
            {
                mIngredientPurchaseQuantityCount = lCounterElem.GetCount();
                SCGameEntity lIngredient = mCoverFlowItems[mSelectedItemIndex];
                int lIngrdientCost = lIngredient.GetGoodiesRequired() * mIngredientPurchaseQuantityCount;

                // Update pricing component according to booster
                SCUserBoosterPackInfo lCurBoosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
                if (lCurBoosterInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies))
                {
                    lIngrdientCost = lCurBoosterInfo.GetReducedValue(lIngrdientCost);
                }

                // Update text
                if (mBottomView != null)
                {
                    mBuyBtnText.SetText(string.Format("{0:n0}",lIngrdientCost));
                    mCoinButton.interactable = true;
                }
            }
        }
        /// <summary>
        /// Decides how much of the stored stock covers each requested ingredient of the tab's
        /// recipes and records the result on the request objects. Only ingredients whose subtype
        /// belongs to the tab are considered, so the spice and prepared tabs change no requests
        /// here. For other tab values the previous request list is kept.
        /// </summary>
        public void UpdateCartInfo(IngredientTabNames inTab)
        {
            mAvailableIngredientsList = SCGameStateManager.Instance.GetAvailableIngredients();
            if (inTab == IngredientTabNames.eSCIngredientTabDairy)
            {
                mCurrStoreReqIngredientsList = SCGameStateManager.Instance.GetRequestedDairyRecipes();
            }
            else if (inTab == IngredientTabNames.eSCIngredientTabMeats)
            {
                mCurrStoreReqIngredientsList = SCGameStateManager.Instance.GetRequestedMeatRecipes();
            }
            else if (inTab == IngredientTabNames.eSCIngredientTabSuperMarket)
            {
                mCurrStoreReqIngredientsList = SCGameStateManager.Instance.GetRequestedSuperMarketRecipes();
            }
            else if (inTab == IngredientTabNames.eSCIngredientTabSpice)
            {
                mCurrStoreReqIngredientsList = SCGameStateManager.Instance.GetRequestedDairyRecipes();
            }
            else if (inTab == IngredientTabNames.eSCIngredientTabPrepared)
            {
                mCurrStoreReqIngredientsList = SCGameStateManager.Instance.GetRequestedSuperMarketRecipes();
            }

            // First pass reserves stock already claimed: purchased requests must still be fully
            // covered or are marked not purchased, both in game state and locally; partial claims
            // are kept when stock still covers them.
            foreach (SCRecipeIngredentReq scRecipe in mCurrStoreReqIngredientsList)
            {
                SCRecipeIngredentReq tempScRecipe = scRecipe;
                foreach (SCIngredientRequestInfo lItrIngrediantReqInfo in tempScRecipe.mIngredientReqs)
                {
                    bool lIsNeedToDo = CheckIsIngredientBelongsToStore(lItrIngrediantReqInfo.mIngredientID, inTab);

                    // procced if current ingredient belongs to same tab
                    if (lIsNeedToDo)
                    {
                        int lIngrediantCount = (int)(mAvailableIngredientsList.ContainsKey(lItrIngrediantReqInfo.mIngredientID) ? mAvailableIngredientsList[lItrIngrediantReqInfo.mIngredientID] : 0);

                        // Check whether previously purchased ingredient items are still available now or not
                        if (lItrIngrediantReqInfo.mIsPurchased)
                        {
                            if (lIngrediantCount < lItrIngrediantReqInfo.mIngredientRequestCount)
                            {
                                SCGameStateManager.Instance.SetIngredientWithRecipeNotPurchased(tempScRecipe.mRecipeID, lItrIngrediantReqInfo.mIngredientID);
                                // The loop variable's fields can be changed, so
                                // SCIngredientRequestInfo is a reference type and these edits
                                // change the objects held in the request list.
                                lItrIngrediantReqInfo.mIsPurchased = false;
                            }
                            else
                            {
                                // Safe to subtract: this branch runs only when stock is at least
                                // the request count.
                                mAvailableIngredientsList[lItrIngrediantReqInfo.mIngredientID] = (uint)lIngrediantCount - lItrIngrediantReqInfo.mIngredientRequestCount;
                            }
                        }
                        else if (lItrIngrediantReqInfo.mIngredientPurchaseCount > 0
                            && lItrIngrediantReqInfo.mIngredientPurchaseCount <= lIngrediantCount)
                        {
                            mAvailableIngredientsList[lItrIngrediantReqInfo.mIngredientID] = (uint)lIngrediantCount - lItrIngrediantReqInfo.mIngredientPurchaseCount;
                        }
                    }
                }
            }
            // Second pass hands the leftover stock to unpurchased requests in list order. Request
            // 5 with 0 claimed and stock 3: all 3 are taken and the claim becomes 3. Request 2
            // with stock 5: stock drops to 3, the claim becomes 2 and the request is marked
            // purchased.
            foreach (SCRecipeIngredentReq scRecipe in mCurrStoreReqIngredientsList)
            {
                SCRecipeIngredentReq tempScRecipe = scRecipe;
                foreach (SCIngredientRequestInfo lItrIngrediantReqInfo in tempScRecipe.mIngredientReqs)
                {
                    bool lIsNeedToDo = CheckIsIngredientBelongsToStore(lItrIngrediantReqInfo.mIngredientID, inTab);

                    // procced if current ingredient belongs to same tab. Procced to update ingrediataion purchase count
                    if (lIsNeedToDo && (!lItrIngrediantReqInfo.mIsPurchased))
                    {
                        int lIngrediantCount = (int)(mAvailableIngredientsList.ContainsKey(lItrIngrediantReqInfo.mIngredientID) ? mAvailableIngredientsList[lItrIngrediantReqInfo.mIngredientID] : 0);
                        // Available ingrediations are less then the ingrediant required. Procced to use all available stuff and wait to buy remaining count
                        if (lIngrediantCount < (lItrIngrediantReqInfo.mIngredientRequestCount - lItrIngrediantReqInfo.mIngredientPurchaseCount))
                        {
                            if (lItrIngrediantReqInfo.mIngredientPurchaseCount == 0)
                            {
                                mAvailableIngredientsList[lItrIngrediantReqInfo.mIngredientID] = 0;
                                lItrIngrediantReqInfo.mIngredientPurchaseCount = (uint)lIngrediantCount;
                            }
                            else
                            {
                                mAvailableIngredientsList[lItrIngrediantReqInfo.mIngredientID] = 0;
                                lItrIngrediantReqInfo.mIngredientPurchaseCount += (uint)lIngrediantCount;
                            }
                        }
                        else
                        {
                            // All available items are enough to purchase the remaining required items from recipe
                            mAvailableIngredientsList[lItrIngrediantReqInfo.mIngredientID] = (uint)(lIngrediantCount - (lItrIngrediantReqInfo.mIngredientRequestCount - lItrIngrediantReqInfo.mIngredientPurchaseCount));
                            lItrIngrediantReqInfo.mIngredientPurchaseCount = lItrIngrediantReqInfo.mIngredientRequestCount;
                            lItrIngrediantReqInfo.mIsPurchased = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tells whether an ingredient's subtype is sold by a tab: dairy sells milk products, meats
        /// sells meats, supermarket sells spices and grocery. Any other tab returns false.
        /// </summary>
        private bool CheckIsIngredientBelongsToStore(uint inIngredientId, IngredientTabNames inTab)
        {
            bool lIsAdditionalIngredient = false;

            SCGameEntity lTempBGameEntity = SCGameEntityManager.Instance.GetGameEntity(inIngredientId);

            uint lEntitySubType = lTempBGameEntity.GetEntitySubType();

            if (inTab == IngredientTabNames.eSCIngredientTabDairy)
            {
                lIsAdditionalIngredient = lEntitySubType == (uint)SCIngredientSubTypes.eSCIngredientTypeMilkProducts;
            }
            else if (inTab == IngredientTabNames.eSCIngredientTabMeats)
            {
                lIsAdditionalIngredient = lEntitySubType == (uint)SCIngredientSubTypes.eSCIngredientTypeMeats;
            }
            else if (inTab == IngredientTabNames.eSCIngredientTabSuperMarket)
            {
                lIsAdditionalIngredient = lEntitySubType == (uint)SCIngredientSubTypes.eSCIngredientTypeSpices
                    || lEntitySubType == (uint)SCIngredientSubTypes.eSCIngredientTypeGrocery;
            }

            return lIsAdditionalIngredient;
        }

        /// <summary>
        /// Returns false when the tutorial handler claims the close tap (tag 0), which blocks
        /// closing by outside tap during a tutorial step.
        /// </summary>
        public override bool CanCloseDialog()
        {
            bool ret = false;
            ret = true;
            ret = SCTutorialManager.Instance().GetTutorialHandler().IngredientSceneButtonTappedCallback(0);
            return !ret;
        }

        /// <summary>
        /// Uses the same tutorial gate as CanCloseDialog; stops the cover flow animation and hides
        /// the banner before the base close.
        /// </summary>
        public override void CloseDialog()
        {
            bool lShallProceed = false;
            lShallProceed = SCTutorialManager.Instance().GetTutorialHandler().IngredientSceneButtonTappedCallback(0);
            if (!lShallProceed)
            {
                mCoverFlowElement.EndAnimation();

                SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdSupermarket);

                base.CloseDialog();
            }
        }

        /// <summary>
        /// A booster ending changes the price, so details are recomputed.
        /// </summary>
        public void BoosterPackOfferDidEnd()
        {
            UpdateDetails();
        }
        /// <summary>
        /// Storage is checked first: stock 18, maximum 20 and quantity 3 give 21, so the
        /// storage-full dialog opens. Otherwise the booster-adjusted cost is compared with goodies.
        /// A shortfall opens the out-of-currency dialog, whose success callback InstantBuyTapped
        /// runs both checks again.
        /// </summary>
        public void BuyButtonTapped(bool isInstant = false)
        {
            int availableFridge = SCGameStateManager.Instance.GetAvailableRefrigeratorIngredientsCount();
            int maxFridge = SCGameStateManager.Instance.GetMaxRefrigeratorIngredientsCount();

            int totalNumber = availableFridge + mIngredientPurchaseQuantityCount;
            if (totalNumber <= maxFridge)
            {
                // Only the upper bound of the index is checked here; PurchaseIngredient reads the
                // same index.
                if (mSelectedItemIndex < mCoverFlowItems.Count)
                {
                    SCGameEntity lIngredient = mCoverFlowItems[mSelectedItemIndex];
                    int lCostForIngredient = lIngredient.GetGoodiesRequired() * mIngredientPurchaseQuantityCount;
                    int lCurGoodiesCount = SCUserDetailsManager.Instance.GetGoodiesCount();
                    SCUserBoosterPackInfo lCurBoosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
                    if (lCurBoosterInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies))
                    {
                        lCostForIngredient = lCurBoosterInfo.GetReducedValue(lCostForIngredient);
                    }

                    if (lCurGoodiesCount >= lCostForIngredient)
                    {
                        PurchaseIngredient(isInstant);
                    }
                    else
                    {
                        SCEventManager.Instance.SetBypassGlobalVariables(lIngredient.GetEntityName(), (int)SCDefaults.SCMyPantryBypassUsage.BypassForBuyIngredients);
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyGoodies, (uint)lCostForIngredient, InstantBuyTapped, null);
                    }

                }
            }
            else
            {
                if (SCUtilities.IsDeviceIPhoneX())
                {
                    SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdSupermarket);

                }
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageFullDialog(2);
            }
        }

        /// <summary>
        /// Repeats the whole buy path with isInstant set, so storage and goodies are checked again
        /// after the currency dialog.
        /// </summary>
        public void InstantBuyTapped(object inObject)
        {
            BuyButtonTapped(true);
        }
        /// <summary>
        /// No upper bound here; a value below 1 after decrementing is raised back to 1 by
        /// UpdateQuantityControls.
        /// </summary>
        public void IncrementItemQuantity()
        {
            mIngredientPurchaseQuantityCount += 1;
            UpdateQuantityControls();
        }
        public void DecrementItemQuantity()
        {
            mIngredientPurchaseQuantityCount -= 1;
            UpdateQuantityControls();
        }
        /// <summary>
        /// Cover flow callback with the centred index into mCoverFlowItems; the quantity and cost
        /// then follow the new ingredient.
        /// </summary>
        public void SelectedCoverFlowElementIndex(int inIndex)
        {
            mSelectedItemIndex = inIndex;

            RefreshDescriptionAndControls();

            if (!SCUtilities.IsDeviceIPad())
            {
                UpdateDescription();
            }
        }

        /// <summary>
        /// Dragging or releasing the cover flow clears the recipe selection and hides the pop-up,
        /// so a highlighted recipe never sits beside an ingredient picked by hand.
        /// </summary>
        public void CoverFlowTouchesMoved()
        {
            mRecipeListCurrentIndex = -1;
            HideIngredientPanel();
            RefreshRecipeList();
        }

        public void CoverFlowTouchesEnded()
        {
            mRecipeListCurrentIndex = -1;
            HideIngredientPanel();
            RefreshRecipeList();
        }

        /// <summary>
        /// Gives each button tag to the tutorial handler first; a true result means the tutorial
        /// took the tap and nothing else happens. Tab taps are also ignored while the cover flow is
        /// animating.
        /// </summary>
        public void HandleButtonAction(int inButtonTag)
        {
            bool lShallProceed = SCTutorialManager.Instance().GetTutorialHandler().IngredientSceneButtonTappedCallback((uint)inButtonTag);

            bool lIsAnimatingCoverFlow = false;
            if (mTop != null && mCoverFlowElement != null && mCoverFlowElement.GetIsCoverFlowAnimating())
            {
                lIsAnimatingCoverFlow = true;
            }
            if (!lShallProceed)
            {
                switch (inButtonTag)
                {
                    case 0:
                        SCAudioManager.SC_PLAY_SFX("tap");
                        CloseDialog();
                        break;
                    case 1:
                        SCAudioManager.SC_PLAY_SFX("tap");

                        BuyButtonTapped();

                        break;
                    case 2:
                        SCAudioManager.SC_PLAY_SFX("tap");
                        break;
                    case 3:
                        SCAudioManager.SC_PLAY_SFX("tap");
                        break;
                    case 4:
                        if (!lIsAnimatingCoverFlow)
                        {
                            SCAudioManager.SC_PLAY_SFX("tap");
                            HandleTabSelection(IngredientTabNames.eSCIngredientTabDairy);
                        }
                        break;
                    case 5:
                        if (!lIsAnimatingCoverFlow)
                        {
                            SCAudioManager.SC_PLAY_SFX("tap");
                            HandleTabSelection(IngredientTabNames.eSCIngredientTabMeats);
                        }
                        break;
                    case 6:
                        if (!lIsAnimatingCoverFlow)
                        {
                            SCAudioManager.SC_PLAY_SFX("tap");
                            HandleTabSelection(IngredientTabNames.eSCIngredientTabSuperMarket);
                        }
                        break;
                    case 7:
                        // Facebook rewarded video is tried first, then the other store video ad;
                        // the button is hidden in either case until CheckForVideoAd shows it
                        // again.
                        SCUserDetailsManager.Instance.SetVideoAdPlacement((int)eVideoAdPlacement.eVideoAdPlacementStore);
                        if (SCVideoAdManager.Instance.CanShowFBRewardedVideoAd(SCDefaults.kFBRewardedVideoAdStore))
                        {
                            SCVideoAdManager.Instance.ShowFBRewardedVideo(SCDefaults.kFBRewardedVideoAdStore);
                        }
                        else if (SCVideoAdManager.Instance.CanShowVideoAdInStoreUI())
                        {
                            SCVideoAdManager.Instance.ShowSuperSonicVideoAdInStoreUI();
                        }
                        mWatchVideo.SetActive(false);
                        break;
                    default:

                        break;
                }

            }

        }

        // Update UI
        public void SetListDelegate()
        {
        }


        public void ResetAllStoreTabs()
        {
            mDairyTab.SetState(false);
            mMeatTab.SetState(false);
            mSuperMarketTab.SetState(false);
        }

        /// <summary>
        /// Reports false when the top section or the info button is missing, so callers fall back
        /// to the buy layout.
        /// </summary>
        private bool GetInfoTabState()
        {
            bool lTempState = false;
            if (mTop != null)
            {
                lTempState = mInfoButton != null && mInfoButton.GetState();
            }
            return lTempState;
        }

        /// <summary>
        /// Sets the info toggle and sends an info-tapped event for the current ingredient. With
        /// animation, the panel tweens out and BottomPanelMoveUpAnimDidEnd swaps the contents;
        /// without it the swap happens at once.
        /// </summary>
        public void SetInfoTabState(bool inState, bool shouldAnimate)
        {
            if (mTop != null && mInfoButton != null)
            {
                mInfoButton.SetState(inState);
                if (mCoverFlowItems.Count > 0)
                {
                    SCGameEntity tentity = mCoverFlowItems[mSelectedItemIndex];
                    if (tentity != null)
                    {
                        SCEventManager.Instance.SendIngrediantInfoButtonTappedEvent(tentity.GetEntityName());
                    }
                }
                if (shouldAnimate)
                {
                    float tweenTime = SCDefaults.SC_BOTTOM_PANEL_ANIM_DURATION;
                    LeanTween.moveLocalY(mBottomView, mInitialPlaceForBottomElement + mBottomView.GetComponent<RectTransform>().rect.height, tweenTime).setEase(LeanTweenType.easeInCubic)
                        .setOnComplete(() =>
                        {
                            BottomPanelMoveUpAnimDidEnd(null);
                        });
                }
                else
                {
                    EnableIngredientBuyScene(!mInfoButton.GetState());
                    EnableIngredientInfoScene(mInfoButton.GetState());
                }
            }
        }

        /// <summary>
        /// Shows or hides every control of the buy layout together; EnableIngredientInfoScene shows
        /// the other layout.
        /// </summary>
        public void EnableIngredientBuyScene(bool inState)
        {
            if (mMinusButton != null)
            {
                mMinusButton.gameObject.SetActive(inState);
            }

            if (mPlusButton != null)
            {
                mPlusButton.gameObject.SetActive(inState);
            }

            if (mBuyBtnText != null)
            {
                mBuyBtnText.gameObject.SetActive(inState);
            }

            if (mCountBtnText != null)
            {
                mCountBtnText.gameObject.SetActive(inState);
            }

            if (mCountBg != null)
            {
                mCountBg.SetActive(inState);
            }

            if (mCoinButton != null)
            {
                mCoinButton.gameObject.SetActive(inState);
            }

            float lTemp = inState ? 1.0f : 0.0f;
        }

        public void EnableIngredientInfoScene(bool inState)
        {
            UpdateDescription();

            if (mBottomBg2 != null)
            {
                mBottomBg2.SetActive(inState);
            }
        }

        /// <summary>
        /// Selects the first ingredient of the current recipe that is not yet purchased, counting
        /// only from the front: with [A bought, B open, C bought] it picks index 1. It falls back
        /// to 0 when all are bought or no recipe is selected.
        /// </summary>
        public void SelectFirstIngredient()
        {
            int lFirstItemIndex = 0;

            mShouldWaitForCoverFlow = false;
            foreach (int lItemIndex in mRequestedIngredientList)
            {
                if (mRecipeListCurrentIndex != -1 && GetIsPurchasedRequestedRecipeIngredient(mRequestedRecipeList[mRecipeListCurrentIndex], lItemIndex))
                {
                    lFirstItemIndex++;
                }
                else
                {
                    break;
                }
            }
            if (lFirstItemIndex >= mRequestedIngredientList.Count)
            {
                lFirstItemIndex = 0;
            }
            CPoint lItemIndex1 = CGeometry.CPointMake(0, lFirstItemIndex);
            mIngredientListCurrentIndex = lFirstItemIndex;
            ShowSelectedIngredientInCoverFlow(lItemIndex1);
        }

        // Animations
        public void ShowSubBgAnimation(bool shouldHide = false)
        {
            if (SCTutorialManager.Instance().GetCurrentTutorialNumber() == 19u)
            {
                if (shouldHide)
                {
                    mCoinButton.interactable = false;
                    isSubBgShown = false;
                }
                else
                {
                    mCoinButton.interactable = true;
                    isSubBgShown = true;
                }

                RectTransform bottomViewRectTrans = mBottomView.GetComponent<RectTransform>();
                CRect tempCRect = CGeometry.CRectMake(bottomViewRectTrans.rect.x, bottomViewRectTrans.rect.y, bottomViewRectTrans.rect.width, bottomViewRectTrans.rect.height);
                float tempFloat = tempCRect.origin.y - (mInitialPlaceForBottomElement - tempCRect.size.height);
                float yVal, imageHeight;
                if (shouldHide)
                {
                    imageHeight = (mBGImageTrans.sizeDelta.y - this.mBottomView.GetComponent<RectTransform>().rect.height);
                    yVal = (tempCRect.origin.y - tempFloat);
                }
                else
                {
                    imageHeight = mBgImageInitialHieght;
                    yVal = tempCRect.origin.y + (tempCRect.size.height - tempFloat);
                }

                Vector3 imageBGsize = mBGImageTrans.sizeDelta;

                LeanTween.moveLocalY(mBottomView, mInitialPlaceForBottomElement, SCUserInterfaceManager.kUIBottomPanelMoveUpDownSpeed).setEase(LeanTweenType.linear)
                    .setOnComplete(() =>
                    {
                        RefreshDescriptionAndControls();
                        ReachedToIndex(0);
                        UpdateDescription();
                    });
            }
            else
            {
                Vector3 lTempVector = mBottomView.transform.localPosition;
                lTempVector.y = mInitialPlaceForBottomElement;
                mBottomView.transform.localPosition = lTempVector;
            }
        }

        /// <summary>
        /// Loads the requested recipe IDs for the current tab; prepared shares the supermarket
        /// list. Tabs without a branch keep the previous list.
        /// </summary>
        public void SetUpRequestedRecipeList()
        {
            if (mPreviousTab == IngredientTabNames.eSCIngredientTabDairy)
            {
                mRequestedRecipeList = SCGameStateManager.Instance.GetRequestedDairyRecipesIDList();
            }
            else if (mPreviousTab == IngredientTabNames.eSCIngredientTabMeats)
            {
                mRequestedRecipeList = SCGameStateManager.Instance.GetRequestedMeatRecipesIDList();
            }
            else if (mPreviousTab == IngredientTabNames.eSCIngredientTabSuperMarket)
            {
                mRequestedRecipeList = SCGameStateManager.Instance.GetRequestedSuperMarketRecipesIDList();
            }
            else if (mPreviousTab == IngredientTabNames.eSCIngredientTabSpice)
            {
                mRequestedRecipeList = SCGameStateManager.Instance.GetRequestedSpiceRecipesIDList();
            }
            else if (mPreviousTab == IngredientTabNames.eSCIngredientTabPrepared)
            {
                mRequestedRecipeList = SCGameStateManager.Instance.GetRequestedSuperMarketRecipesIDList();
            }
        }

        /// <summary>
        /// Keeps only the recipe ingredients sold by the current tab, using the same subtype rules
        /// as GetRequestedIngredientList, and writes them into mRequestedIngredientList.
        /// </summary>
        public void FillRequestedIngredientList(List<int> ingredientList)
        {
            mRequestedIngredientList.Clear();

            foreach (int lIngredientId in ingredientList)
            {
                SCGameEntity lIngredient = SCGameEntityManager.Instance.GetGameEntity((uint)lIngredientId);
                SCGameEntityTypes lIngredientType = lIngredient.GetEntityType();
                uint lIngredientSubtype = lIngredient.GetEntitySubType();

                if (mPreviousTab == IngredientTabNames.eSCIngredientTabDairy)
                {
                    if (lIngredientType == SCGameEntityTypes.eSCGameEntityTypeIngredients &&
                        lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeMilkProducts)
                    {
                        mRequestedIngredientList.Add(lIngredientId);
                    }

                }
                else if (mPreviousTab == IngredientTabNames.eSCIngredientTabMeats)
                {
                    if (lIngredientType == SCGameEntityTypes.eSCGameEntityTypeIngredients &&
                        lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeMeats)
                    {
                        mRequestedIngredientList.Add(lIngredientId);
                    }

                }
                else if (mPreviousTab == IngredientTabNames.eSCIngredientTabSuperMarket)
                {
                    if (lIngredientType == SCGameEntityTypes.eSCGameEntityTypeIngredients &&
                        (lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeGrocery || lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeSpices))
                    {
                        mRequestedIngredientList.Add(lIngredientId);
                    }

                }
                else if (mPreviousTab == IngredientTabNames.eSCIngredientTabSpice)
                {
                    if (lIngredientType == SCGameEntityTypes.eSCGameEntityTypeIngredients &&
                        lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeSpices)
                    {
                        mRequestedIngredientList.Add(lIngredientId);
                    }
                }
                else if (mPreviousTab == IngredientTabNames.eSCIngredientTabPrepared)
                {
                    if (lIngredientType == SCGameEntityTypes.eSCGameEntityTypeIngredients &&
                        (lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeGrocery || lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeSpices))
                    {
                        mRequestedIngredientList.Add(lIngredientId);
                    }
                }
            }
        }

        /// <summary>
        /// Creates one recipe cell under the scroll content. itemData holds the index that
        /// SelectedObject receives back on tap. The tick means every ingredient this tab sells for
        /// the recipe is purchased, only the first cell has a left border, and during a tutorial
        /// the first cell's glow pulses endlessly.
        /// </summary>
        private AddCartView GetRecipeAtIndex(int inItemIndex)
        {
            GameObject lTemAddCartView = GameObject.Instantiate(mRecipeScrollViewCellGO);
            lTemAddCartView.transform.SetParent(mRecipeScrollContentView.transform);
            lTemAddCartView.transform.localPosition = Vector3.zero;
            lTemAddCartView.transform.localScale = Vector3.one;
            AddCartView lControl = lTemAddCartView.GetComponent<AddCartView>();
            lControl.SetDelegate(this);
            lControl.itemData = inItemIndex;

            // Show or Hide my cart check mark based on ingrediant purchased status
            if (!GetHasPurchasedAllIngredientsForRecipe(mRequestedRecipeList[inItemIndex]))
            {
                lControl.m_TickMark.SetActive(false);
            }
            else
            {
                lControl.m_TickMark.SetActive(true);
            }

            // Toggle background 
            if (inItemIndex == mRecipeListCurrentIndex)
            {
                lControl.m_ItemOnSelectionBG.SetActive(true);
            }
            else
            {
                lControl.m_ItemOnSelectionBG.SetActive(false);
            }

            // Toggle border
            lControl.m_rightBorderMark.SetActive(true);

            if (inItemIndex == 0)
            {
                lControl.m_leftBorderMark.SetActive(true);
            }
            else
            {
                lControl.m_leftBorderMark.SetActive(false);
            }

            // Set recipe image
            if (mRequestedRecipeList.Count > 0 && inItemIndex < mRequestedRecipeList.Count)
            {
                int recipeId = mRequestedRecipeList[inItemIndex];

                SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)recipeId);

                if (recipeEntity != null)
                {
                    SCGameObjectManager.Instance.FillRecipeForElement(lControl.m_ItemImage, recipeId, SCCookStates.eSCCookStateComplete, true, (Texture2D texObj) =>
                    {
                        if(mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                        {
                            mLoadedTextureNames.Add(texObj.name);
                        }
                    });
                }
            }

            lControl.m_ItemOnSelectionGlow.SetActive(false);

            lControl.m_NeedMoreMark.SetActive(false);

            if (mShouldAnimateRecipeList)
            {
                AnimationManager.Instance().LoadGuideAnimationForElement(lControl.m_ItemImage.gameObject, "guide/pop_up_anim");
            }

            if (inItemIndex == 0 && SCTutorialManager.Instance().GetIsTutorialActive())
            {
                lControl.m_ItemOnSelectionGlow.SetActive(true);
                LeanTween.alpha(lControl.m_ItemOnSelectionGlow.GetComponent<RectTransform>(), 0.5f, 0.5f).setRepeat(-1).setLoopPingPong();
            }
            return lControl;
        }

        /// <summary>
        /// The index is x plus y; callers pass 0 and the index. Tapping the recipe that is already
        /// selected, an out-of-range index, or (-1,-1) (which sums to -2) clears the selection and
        /// hides the pop-up, so a second tap toggles the recipe off.
        /// </summary>
        public void ShowIngredientsForRecipeAtIndex(CPoint inIndexValue)
        {
            int itemIndex = (int)(inIndexValue.x + inIndexValue.y);
            int numberOfItems = mRequestedRecipeList.Count;

            if (mRecipeListCurrentIndex != itemIndex && numberOfItems > 0 && itemIndex < numberOfItems && itemIndex >= 0)
            {
                mRecipeListCurrentIndex = itemIndex;
                int temMRecipeVal = mRequestedRecipeList[itemIndex];

                List<int> tempRequestedIngredientList = new List<int>();
                tempRequestedIngredientList = SCGameStateManager.Instance.GetRequestedIngredientListForRecipe(temMRecipeVal);
                FillRequestedIngredientList(tempRequestedIngredientList);

                // The pop-up is filled before the cells are rebuilt and scrolled, so the new cells
                // read the new ingredient list.
                ReloadRecipePanel();

                CreateIngredientListView();

                UpdateIngredianetListScorllView();

                // Animate ingredient list view
                mCartIngredientPanel.SetActive(true);
                mShouldAnimateIngredientList = true;
            }
            else
            {
                mRecipeListCurrentIndex = -1;

                mCartIngredientPanel.SetActive(false);
            }
        }

        /// <summary>
        /// Scrolls the recipe list over 0.3 seconds so the selected cell is in view, using index
        /// divided by count minus 1 (index 2 of 5 cells gives 0.5), then positions the pop-up. With
        /// no selection it only repositions.
        /// </summary>
        private void UpdateIngredianetListScorllView()
        {
            int scIndex = (mRecipeListCurrentIndex >= 0) ? mRecipeListCurrentIndex : 0;

            if (mRecipeScrollCellsList != null && mRecipeScrollCellsList.Count > 0 && mRecipeListCurrentIndex >= 0 && mRecipeListCurrentIndex < mRecipeScrollCellsList.Count)
            {
                float fromNorPos = mRecipeScrollView.horizontalNormalizedPosition;
                float toNorPos = (mRecipeScrollCellsList.Count > 1) ? scIndex / (mRecipeScrollCellsList.Count - 1f) : 0f;

                LeanTween.value(this.gameObject, fromNorPos, toNorPos, 0.3f).setEaseOutCubic().
                    setOnUpdate((float progress) =>
                    {
                        mRecipeScrollView.horizontalNormalizedPosition = progress;
                    }).setOnComplete(() =>
                    {
                        CCoroutineCreator.Instance().MakeCoroutine(ResizeIngredientListElement());
                    });
            }
            else
            {
                CCoroutineCreator.Instance().MakeCoroutine(ResizeIngredientListElement());
            }
        }

        /// <summary>
        /// Receives a boxed CPoint from a delayed call, opens that recipe, then 0.4 seconds later
        /// selects its first unbought ingredient.
        /// </summary>
        public void ShowIngredientsForRecipeSelector(object inObject)
        {

            CPoint itemIndex = (CPoint)inObject;

            ShowIngredientsForRecipeAtIndex(itemIndex);

            LeanTween.delayedCall(this.gameObject, 0.4f, () =>
            {
                ShowFirstNonPurchasedIngredient();
            });
        }

        public void HideIngredientPanel()
        {
            if (mCartIngredientPanel != null)
            {
                mCartIngredientPanel.SetActive(false);
            }
        }

        /// <summary>
        /// Creates one ingredient cell; every cell but the last gets a separator. If no recipe is
        /// selected, this sets the first recipe as current. The need text is the recipe's remaining
        /// count, replaced by a tick once purchased.
        /// </summary>
        private SelectIngredientView GetIngredientAtIndex(int inItemIndex)
        {
            GameObject tempSelIngView = GameObject.Instantiate(mIngredientScrollViewCellGO);
            tempSelIngView.transform.SetParent(mIngredientScrollContentView.transform);
            tempSelIngView.transform.localPosition = Vector3.zero;
            tempSelIngView.transform.localScale = Vector3.one;

            SelectIngredientView lControl = tempSelIngView.GetComponent<SelectIngredientView>();
            lControl.SetDelegate(this);
            lControl.itemData = inItemIndex;

            if (lControl.m_saperator != null)
            {
                lControl.m_saperator.SetActive(false);
                if(mRequestedIngredientList.Count > 0 && inItemIndex != mRequestedIngredientList.Count - 1)
                {
                    lControl.m_saperator.SetActive(true);
                }
            }
            SCTextConfigManager.Instance().ApplyTextToTextComponent(lControl.m_coinNeedCountText, "ingr_scene_need_count", true);

            int lIngrdientNedCount = 0;

            if (mRecipeListCurrentIndex < 0)
            {
                mRecipeListCurrentIndex = 0;
            }

            if (mRecipeListCurrentIndex < mRequestedRecipeList.Count && inItemIndex < mRequestedIngredientList.Count)
            {
                lIngrdientNedCount = GetRequestedRecipeIngredientCount(mRequestedRecipeList[mRecipeListCurrentIndex], mRequestedIngredientList[inItemIndex]);
            }

            lControl.m_coinNeedCountText.SetText(string.Format("{0:n0}", lIngrdientNedCount));

            // Toggle background 
            if (mIngredientListCurrentIndex == inItemIndex)
            {
                lControl.m_ingredientBG.SetActive(true);
            }
            else
            {
                lControl.m_ingredientBG.SetActive(false);
            }

            // Toggle tickmark
            if (GetIsPurchasedRequestedRecipeIngredient(mRequestedRecipeList[mRecipeListCurrentIndex], mRequestedIngredientList[inItemIndex]))
            {
                lControl.m_coinNeedCountText.gameObject.SetActive(false);
                lControl.m_ingredientTick.SetActive(true);
            }
            else
            {
                lControl.m_coinNeedCountText.gameObject.SetActive(true);
                lControl.m_ingredientTick.SetActive(false);
            }


            // Set ingredient image
            SCGameEntity ingredientEntity = SCGameEntityManager.Instance.GetGameEntity((uint)mRequestedIngredientList[inItemIndex]);
            string path = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, (int)SCGameEntityImageTypes.eSCGameEntityImageOuter);
            path = path + "/" + ingredientEntity.GetImageName((int)SCGameEntityImageTypes.eSCGameEntityImageOuter);
            UIUtilities.FillImage(lControl.m_ingredientItemImage, path, (Texture2D texObj) =>
            {
                if(mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                {
                    mLoadedTextureNames.Add(texObj.name);
                }
            });

            if (mShouldAnimateIngredientList)
            {
                AnimationManager.Instance().LoadGuideAnimationForElement(lControl.m_ingredientItemImage.gameObject, "guide/pop_up_anim");
            }

            lControl.m_ingredientListGlow.SetActive(false);
            // During a tutorial the first ingredient cell glows and blinks to guide the tap.
            if (inItemIndex == 0 && SCTutorialManager.Instance().GetIsTutorialActive())
            {
                lControl.m_ingredientListGlow.SetActive(true);
                LeanTween.alpha(lControl.m_ingredientListGlow.GetComponent<RectTransform>(), 0.5f, 0.5f).setRepeat(-1).setLoopPingPong();
                AnimationManager.Instance().LoadGuideAnimationForElement(lControl.m_ingredientListGlow, "guide/button_blink_anim", true);
            }
            return lControl;
        }

        /// <summary>
        /// Finds the ingredient's position in mCoverFlowItems by entity ID and slides the cover
        /// flow there, or plays the slide-in right after a tab tap when it is first. If the index
        /// did not change, details are refreshed here, since the selection itself did not move.
        /// </summary>
        public void ShowSelectedIngredientInCoverFlow(CPoint inIndexValue)
        {
            int itemIndex = (int)(inIndexValue.x + inIndexValue.y);
            bool wasItemReloaded = false;
            mTappedIngredient = true;
            if (itemIndex >= 0 && mRequestedIngredientList.Count > 0 && itemIndex < mRequestedIngredientList.Count)
            {
                mIngredientListCurrentIndex = itemIndex;

                int entityId = mRequestedIngredientList[itemIndex];
                int coverflowIndex = 0;
                foreach (SCGameEntity entity in mCoverFlowItems)
                {
                    if (entity.GetEntityID() == (uint)entityId)
                    {
                        mCoverFlowElement.gameObject.SetActive(true);
                        if (mIsTabTapped && coverflowIndex == 0)
                        {
                            mIsTabTapped = false;
                            mCoverFlowElement.SetSlideAnimation();
                        }
                        else
                        {
                            mIsTabTapped = false;
                            // Slide speed passed to the cover flow element.
                            int tempSpeed = 4;
                            mCoverFlowElement.CoverFlowSlideToIndex(coverflowIndex, tempSpeed);
                        }
                        break;
                    }
                    coverflowIndex++;
                }
                if (mSelectedItemIndex == coverflowIndex)
                {
                    wasItemReloaded = true;
                }

                mSelectedItemIndex = coverflowIndex;

                ReloadIngredientPanel();
                RefreshIngredientList();
            }
            if (wasItemReloaded)
            {
                RefreshDescriptionAndControls();
            }
        }

        public void ResizeRecipeListElement()
        {
        }

        /// <summary>
        /// Waits two end-of-frame points so the rebuilt cells have positions to read. Then it moves
        /// the ingredient holder to the selected recipe cell, lowers it by the cell height divided
        /// by 1.5, and sets the width to cell width times ingredient count (120 times 3 gives 360).
        /// </summary>
        public System.Collections.IEnumerator ResizeIngredientListElement()
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            
            int currentRecipeListIndex = (mRecipeListCurrentIndex >= 0) ? mRecipeListCurrentIndex : 0;

            if (mRecipeScrollCellsList != null && mRecipeScrollCellsList.Count > 0 && currentRecipeListIndex >= 0 && currentRecipeListIndex < mRecipeScrollCellsList.Count)
            {
                AddCartView tempAddCartView = mRecipeScrollCellsList[currentRecipeListIndex];

                if (tempAddCartView != null)
                {
                    Vector3 tt = tempAddCartView.transform.position;
                    mIngredientScrollViewHolderGO.transform.position = tt;
                    Vector3 finalPosition = mIngredientScrollViewHolderGO.transform.localPosition;
                    if (SCUtilities.IsDeviceIPad())
                    {
                        finalPosition.y -= tempAddCartView.gameObject.GetComponent<RectTransform>().rect.height / 1.5f;
                    }
                    else
                    {
                        finalPosition.y -= tempAddCartView.gameObject.GetComponent<RectTransform>().rect.height / 1.5f;
                    }
                    mIngredientScrollViewHolderGO.transform.localPosition = finalPosition;

                    RectTransform tempRect = mIngredientScrollView.gameObject.GetComponent<RectTransform>();
                    float finalPadding = mIngredientsScrollRectWidth * mRequestedIngredientList.Count;

                    tempRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, finalPadding);
               
                    // to forcefully refresh changes due to local position changes
                    mIngredientHolder.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, finalPadding);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Remaining need of one ingredient in one recipe: request count minus purchase count (4
        /// requested, 1 claimed gives 3), added up over every matching recipe entry. It reads
        /// mCurrStoreReqIngredientsList, so it depends on the last UpdateCartInfo call.
        /// </summary>
        public int GetRequestedRecipeIngredientCount(int inRecipeID, int inIngriId)
        {
            int lRetVal = 0;
            foreach (SCRecipeIngredentReq scRecipe in mCurrStoreReqIngredientsList)
            {
                SCRecipeIngredentReq tempScRecipe = scRecipe;
                if ((int)tempScRecipe.mRecipeID == inRecipeID)
                {
                    foreach (SCIngredientRequestInfo lItrIngrediantReqInfo in tempScRecipe.mIngredientReqs)
                    {
                        if ((int)lItrIngrediantReqInfo.mIngredientID == inIngriId)
                        {
                            lRetVal += (int)(lItrIngrediantReqInfo.mIngredientRequestCount - lItrIngrediantReqInfo.mIngredientPurchaseCount);
                            break;
                        }
                    }
                }
            }
            return lRetVal;
        }

        /// <summary>
        /// Returns a new list with the ingredients sold by the current tab, in input order, without
        /// touching mRequestedIngredientList.
        /// </summary>
        public List<int> GetRequestedIngredientList(List<int> ingredientList)
        {
            List<int> retList = new List<int>(ingredientList.Count);
            retList.Clear();
            for (int i = 0; i < ingredientList.Count; i++)
            {
                SCGameEntity lIngredient = SCGameEntityManager.Instance.GetGameEntity((uint)ingredientList[i]);
                SCGameEntityTypes lIngredientType = lIngredient.GetEntityType();
                uint lIngredientSubtype = lIngredient.GetEntitySubType();

                if (mPreviousTab == IngredientTabNames.eSCIngredientTabDairy)
                {
                    if (lIngredientType == SCGameEntityTypes.eSCGameEntityTypeIngredients &&
                        lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeMilkProducts)
                    {
                        retList.Add(ingredientList[i]);
                    }
                }
                else if (mPreviousTab == IngredientTabNames.eSCIngredientTabMeats)
                {
                    if (lIngredientType == SCGameEntityTypes.eSCGameEntityTypeIngredients &&
                        lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeMeats)
                    {
                        retList.Add(ingredientList[i]);
                    }
                }
                else if (mPreviousTab == IngredientTabNames.eSCIngredientTabSuperMarket)
                {
                    if (lIngredientType == SCGameEntityTypes.eSCGameEntityTypeIngredients &&
                        (lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeGrocery || lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeSpices)) 
                    {
                        retList.Add(ingredientList[i]);
                    }
                }
                else if (mPreviousTab == IngredientTabNames.eSCIngredientTabSpice)
                {
                    if (lIngredientType == SCGameEntityTypes.eSCGameEntityTypeIngredients &&
                        lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeSpices)
                    {
                        retList.Add(ingredientList[i]);
                    }
                }
                else if (mPreviousTab == IngredientTabNames.eSCIngredientTabPrepared)
                {
                    if (lIngredientType == SCGameEntityTypes.eSCGameEntityTypeIngredients &&
                        (lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeGrocery || lIngredientSubtype == (uint)SCIngredientSubTypes.eSCIngredientTypeSpices)) 
                    {
                        retList.Add(ingredientList[i]);
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// True when no ingredient of the recipe sold by this tab is unpurchased, including when
        /// the recipe has none from this tab.
        /// </summary>
        private bool GetHasPurchasedAllIngredientsForRecipe(int inRecipeID)
        {
            bool lRetVal = true;
            List<int> tempIngrediantList = SCGameStateManager.Instance.GetRequestedIngredientListForRecipe(inRecipeID);
            List<int> fList = GetRequestedIngredientList(tempIngrediantList);
            for (int i = 0; i < fList.Count; i++)
            {
                if (!GetIsPurchasedRequestedRecipeIngredient(inRecipeID, fList[i]))
                {
                    lRetVal = false;
                    break;
                }
            }
            return lRetVal;
        }


        /// <summary>
        /// Starts at true, so an ingredient or recipe absent from the request list counts as
        /// purchased; false only when a matching entry exists and is not yet purchased.
        /// </summary>
        private bool GetIsPurchasedRequestedRecipeIngredient(int inRecipeID, int inIngriId)
        {
            bool lRetVal = true;

            for (int i = 0; i < mCurrStoreReqIngredientsList.Count; i++)
            {
                SCRecipeIngredentReq scRecipe = mCurrStoreReqIngredientsList[i];
                if (scRecipe.mRecipeID == inRecipeID)
                {
                    foreach (SCIngredientRequestInfo lItrIngrediantReqInfo in scRecipe.mIngredientReqs)
                    {
                        if (lItrIngrediantReqInfo.mIngredientID == inIngriId && !lItrIngrediantReqInfo.mIsPurchased)
                        {
                            lRetVal = lItrIngrediantReqInfo.mIsPurchased;
                            break;
                        }
                    }
                    if (!lRetVal)
                    {
                        break;
                    }
                }
            }
            return lRetVal;
        }

        /// <summary>
        /// Once the pop-up is visible, rebuilt ingredient cells stop playing the pop-up animation.
        /// </summary>
        public void ReloadIngredientPanel()
        {
            if(mCartIngredientPanel != null)
            {
                if (mCartIngredientPanel.activeSelf)
                {
                    mShouldAnimateIngredientList = false;
                }
            }
        }

        public void ReloadRecipePanel()
        {
            if (mRecipeHolder != null)
            {
                if (mRecipeHolder.activeSelf)
                {
                    mShouldAnimateRecipeList = false;
                }
            }
        }

        /// <summary>
        /// With requested recipes, selects the first recipe still needing ingredients; without
        /// them, hides the pop-up and clears both requested lists.
        /// </summary>
        public void UpdateRecipeAndIngredientList()
        {
            if (mRequestedRecipeList.Count > 0)
            {
                SetListDelegate();
                ShowFirstNonPurchasedRecipeInRecipeList(true);
            }
            else
            {
                HideIngredientPanel();
                mRequestedRecipeList.Clear();
                mRequestedIngredientList.Clear();
            }
        }

        /// <summary>
        /// Polls every five seconds until either video source can show an ad, then shows the
        /// button. The loop stops with OnDestroy's LeanTween cancel or when mWatchVideo is missing.
        /// </summary>
        public void CheckForVideoAd()
        {
            if(mWatchVideo != null)
            {
                if (SCVideoAdManager.Instance.CanShowVideoAdInStoreUI() || SCVideoAdManager.Instance.CanShowFBRewardedVideoAd(SCDefaults.kFBRewardedVideoAdStore))
                {
                    mWatchVideo.SetActive(true);
                }
                else
                {
                    LeanTween.delayedCall(this.gameObject, 5f, () =>
                    {
                        CheckForVideoAd();
                    });
                }
            }
        }

        /// <summary>
        /// Updates tick and highlight on the existing cells without rebuilding them. It expects at
        /// least as many cells as requested recipes, which CreateListView ensures.
        /// </summary>
        public void RefreshRecipeList()
        {
            int n = mRequestedRecipeList.Count;

            if (n > 0)
            {
                for (int i = 0; i < n; i++)
                {
                    AddCartView item = mRecipeScrollCellsList[i];

                    if (item != null)
                    {
                        // Show or Hide my cart check mark based on ingrediant purchased status
                        if (!GetHasPurchasedAllIngredientsForRecipe(mRequestedRecipeList[i]))
                        {
                            item.m_TickMark.SetActive(false);
                        }
                        else
                        {
                            item.m_TickMark.SetActive(true);
                        }

                        // Toggle background
                        if (i == mRecipeListCurrentIndex)
                        {
                            item.m_ItemOnSelectionBG.SetActive(true);
                        }
                        else
                        {
                            item.m_ItemOnSelectionBG.SetActive(false);
                        }
                    }

                }
            }
        }
        public void RemoveRecipeList()
        {
        }
        public void LoadRecipeList()
        {
            SetUpRequestedRecipeList();
        }

        // Ingredient List
        public void RefreshIngredientList()
        {
            UpdateIngredianetListScorllView();

            int n = mRequestedIngredientList.Count;

            if (n > 0)
            {
                for (int i = 0; i < n; i++)
                {
                    SelectIngredientView item = mIngredientScrollCellsList[i];
                    if (mIngredientListCurrentIndex == i)
                    {
                        item.m_ingredientListGlow.SetActive(true);
                        item.m_ingredientBG.SetActive(true);
                    }
                    else
                    {
                        item.m_ingredientListGlow.SetActive(false);
                        item.m_ingredientBG.SetActive(false);
                    }
                }
            }
        }

        public void ShowIngredientListView(bool inState)
        {
        }

        public void RemoveIngredientList()
        {
        }
        public void LoadIngredientList()
        {
        }

        // Store Tabs
        public void RefreshStoreTabs()
        {
            uint indiNum = 0;
            indiNum = SCGameStateManager.Instance.GetAllDairyIngredientsToPurchaseCount();
            if (indiNum > 0)
            {
                mDairyCountIndi.SetActive(true);
                mDairyCountIndiNotifText.SetText(indiNum.ToString());
            }
            else
            {
                mDairyCountIndi.SetActive(false);
                mDairyCountIndiNotifText.SetText("0");
            }
            indiNum = SCGameStateManager.Instance.GetAllMeatIngredientsToPurchaseCount();
            if (indiNum > 0)
            {
                mMeatCountIndi.SetActive(true);
                mMeatCountIndiNotifText.SetText(indiNum.ToString());
            }
            else
            {
                mMeatCountIndi.SetActive(false);
                mMeatCountIndiNotifText.SetText("0");
            }
            indiNum = SCGameStateManager.Instance.GetAllSuperMarketIngredientsToPurchaseCount();
            if (indiNum > 0)
            {
                mSuperMarketCountIndi.SetActive(true);
                mSuperMarketCountIndiNotifText.SetText(indiNum.ToString());
            }
            else
            {
                mSuperMarketCountIndi.SetActive(false);
                mSuperMarketCountIndiNotifText.SetText("0");
            }
        }
        /// <summary>
        /// Switches tabs from a tab tap; only dairy, meat and supermarket map to a control, so
        /// other values do nothing. Unlike SelectForIngredientType, it resets the recipe selection
        /// and runs UpdateCartInfo only for the new tab before rebuilding lists and the cover flow.
        /// </summary>
        public void HandleTabSelection(IngredientTabNames inSelectedTab)
        {
            ResetAllStoreTabs();

            TabOnOffControl lTabControl = null;

            if (inSelectedTab == IngredientTabNames.eSCIngredientTabDairy)
            {
                lTabControl = mDairyTab;
            }
            else if (inSelectedTab == IngredientTabNames.eSCIngredientTabMeats)
            {
                lTabControl = mMeatTab;
            }
            else if (inSelectedTab == IngredientTabNames.eSCIngredientTabSuperMarket)
            {
                lTabControl = mSuperMarketTab;
            }

            if (!mShouldWaitForCoverFlow && lTabControl != null && !lTabControl.GetState())
            {
                mIsTabTapped = true;
                mRecipeListCurrentIndex = -1;
                ResetAllStoreTabs();
                lTabControl.SetState(true);

                RemoveCoverFlow();
                RemoveRecipeList();
                RemoveIngredientList();

                SelectTab(inSelectedTab);
                LoadRecipeList();
                LoadIngredientList();
                LoadCoverFlow();

                ShowBoardAndCanopy();

                UpdateCartInfo(mPreviousTab);

                HideIngredientPanel();
                UpdateRecipeAndIngredientList();
                CreateListView();
                UpdateIngredianetListScorllView();

                RefreshCoverFlow();
                RefreshIngredientList();
                RefreshRecipeList();
                RefreshStoreTabs();
                RefreshDescriptionAndControls();
                ShowCoverFlowAnimation();
            }
        }
        // Cover Flow Element
        public void RefreshCoverFlow()
        {
        }
        public void RemoveCoverFlow()
        {
            mCoverFlowElement.ResetCoverFlow();
        }
        /// <summary>
        /// Configures cover flow geometry (iPad: gap 220, vertical offset -40; otherwise gap 120,
        /// offset -20; one neighbour visible per side; scale 1.9), forces a garbage collection,
        /// then replaces the elements. CoverFlowInfo is a local struct assigned field by field, so
        /// a new field must be set in both branches.
        /// </summary>
        public void LoadCoverFlow()
        {
            CoverFlowInfo lCoverFlowInfo;

            if (SCUtilities.IsDeviceIPad())
            {
                lCoverFlowInfo.numberOfElements = mCoverFlowItems.Count;
                lCoverFlowInfo.gapBetweenElement = 220;
                lCoverFlowInfo.visibleCountOfElementInOneEnd = 1;

                lCoverFlowInfo.elementSize = mElementSize;
                lCoverFlowInfo.elementScaleValue = 1.9f;
                lCoverFlowInfo.elementYDisplacementValue = -40;
            }
            else
            {
                lCoverFlowInfo.numberOfElements = mCoverFlowItems.Count;
                lCoverFlowInfo.gapBetweenElement = 120;
                lCoverFlowInfo.visibleCountOfElementInOneEnd = 1;

                lCoverFlowInfo.elementSize = mElementSize;
                lCoverFlowInfo.elementScaleValue = 1.9f;
                lCoverFlowInfo.elementYDisplacementValue = -20;

            }

            System.GC.Collect();
            List<CoverFlowItem> elementsForEntities = GetElementsForEntities();
            mCoverFlowElement.ResetCoverFlow();
            mCoverFlowElement.InitializeAndCreateCoverFlowElements(lCoverFlowInfo, elementsForEntities);
        }
        /// <summary>
        /// Outside a tutorial, slides the cover flow in only when the tab has no requested recipes
        /// or nothing left to buy; otherwise ShowSelectedIngredientInCoverFlow shows it when a
        /// recipe ingredient is selected. During a tutorial it is only shown, and not during
        /// tutorial 19.
        /// </summary>
        public void ShowCoverFlowAnimation()
        {
            if(!SCTutorialManager.Instance().GetIsTutorialActive())
            {
                bool lShouldAnimate = false;
                if (mRequestedRecipeList.Count == 0)
                {
                    lShouldAnimate = true;
                }
                else
                {
                    uint totalRequestedIngredients = 0;
                    switch (mPreviousTab)
                    {
                        case IngredientTabNames.eSCIngredientTabDairy:
                            {
                                totalRequestedIngredients = SCGameStateManager.Instance.GetAllDairyIngredientsToPurchaseCount();
                                if (totalRequestedIngredients == 0)
                                {
                                    lShouldAnimate = true;
                                }
                            }
                            break;
                        case IngredientTabNames.eSCIngredientTabMeats:
                            {
                                totalRequestedIngredients = SCGameStateManager.Instance.GetAllMeatIngredientsToPurchaseCount();
                                if (totalRequestedIngredients == 0)
                                {
                                    lShouldAnimate = true;
                                }
                            }
                            break;
                        case IngredientTabNames.eSCIngredientTabSuperMarket:
                            {
                                totalRequestedIngredients = SCGameStateManager.Instance.GetAllSuperMarketIngredientsToPurchaseCount();
                                if (totalRequestedIngredients == 0)
                                {
                                    lShouldAnimate = true;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }

                if (lShouldAnimate)
                {
                    mCoverFlowElement.gameObject.SetActive(true);
                    mCoverFlowElement.SetSlideAnimation();
                }
            }
            else
            {
                // In case a tutorial is running for a screen other than the ingredient screen, don't start with the sliding animation, as it breaks stuff.
                if (SCTutorialManager.Instance().GetCurrentTutorialNumber() != 19u)
                {
                    mCoverFlowElement.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Recomputes name, quantity, cost and description for the current cover flow selection.
        /// </summary>
        public void RefreshDescriptionAndControls()
        {
            UpdateDetails();
            UpdateDescription();
            UpdateGoodiesCount(null);
        }

        /// <summary>
        /// Buys the selected ingredient. When the cover flow is still moving and recipes exist, the
        /// quantity becomes the recipe's remaining need, or 1. A buy smaller than the need keeps
        /// that ingredient selected next (need 5, buy 3). Stock is added, booster-adjusted goodies
        /// charged, the purchase recorded against the recipe, then cart state rebuilt and the
        /// quantity reset to 1.
        /// </summary>
        public void PurchaseIngredient(bool isInstant)
        {
            SCGameEntity lIngredient = mCoverFlowItems[mSelectedItemIndex];

            int lIngrediantCount = 0;

            if (mRecipeListCurrentIndex >= 0)
            {
                lIngrediantCount = GetRequestedRecipeIngredientCount(mRequestedRecipeList[mRecipeListCurrentIndex], (int)lIngredient.GetEntityID());
            }

            if(mCoverFlowElement.GetIsCoverFlowAnimating() && lIngredient != null && mRequestedRecipeList.Count > 0)
            {
                mIngredientPurchaseQuantityCount = (lIngrediantCount > 0) ? lIngrediantCount : 1;
            }

            if (lIngrediantCount > mIngredientPurchaseQuantityCount)
            {
                mShouldUseIngredientCurrentIndex = true;
            }
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(lIngredient, Vector3.zero, mIngredientPurchaseQuantityCount, false, null);

            int lCostForIngredient = lIngredient.GetGoodiesRequired() * mIngredientPurchaseQuantityCount;

            // Update pricing component according to booster
            SCUserBoosterPackInfo lCurBoosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
            if (lCurBoosterInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies))
            {
                lCostForIngredient = lCurBoosterInfo.GetReducedValue(lCostForIngredient);
            }
            SCGameStateManager.Instance.AddAvailableIngredient(lIngredient.GetEntityID(), mIngredientPurchaseQuantityCount);

            string tempName = lIngredient.GetEntityName();
            SCEventManager.Instance.SendVirtualItemPurchaseEvent(tempName, SCEventNames.VIRTUAL_CURRENCY_GOODIES, lCostForIngredient, mIngredientPurchaseQuantityCount);
            SCEventManager.Instance.SendGoodieSinksByLevel((int)SCEventGoodieSinksByLevel.eSCEventGoodieSinksByLevelAttributeSinkIngredients, lCostForIngredient);
            SCEventManager.Instance.SendSimplePurchaseEvent(13, tempName, -1);

            SCUserDetailsManager.Instance.UseGoodies(lCostForIngredient, true);
            SCEventManager.Instance.SendGoodieSinksByLevel((int)SCEventGoodieSinksByLevel.eSCEventGoodieSinksByLevelAttributeSinkIngredients, lCostForIngredient);

            if (mRecipeListCurrentIndex >= 0)
            {
                SCGameStateManager.Instance.SetIngredientWithRecipePurchased(mRequestedRecipeList[mRecipeListCurrentIndex], (int)lIngredient.GetEntityID(), (uint)mIngredientPurchaseQuantityCount);
            }

            // Cart state is recomputed after the stock change, so the next recipe and ingredient
            // choice sees the new purchase.
            UpdateCartInfo(mPreviousTab);
            ReloadIngredientPanel();
            RefreshStoreTabs();

            ShowFirstNonPurchasedRecipeInRecipeList();
            RefreshRecipeList();
            mIngredientPurchaseQuantityCount = 1;
            mBottomButtons.SetCount(mIngredientPurchaseQuantityCount);
            UpdateGoodiesCount(null);

            SCUserInterfaceManager.Instance().GetGameScene().UpdateStorages();
        }

        /// <summary>
        /// Repeats the cost check after the currency dialog and buys only if goodies now cover the
        /// booster-adjusted cost.
        /// </summary>
        public void OutOfCurrencyDialogSuccessful()
        {
            SCGameEntity lIngredient = mCoverFlowItems[mSelectedItemIndex];
            int lCostForIngredient = lIngredient.GetGoodiesRequired() * mIngredientPurchaseQuantityCount;
            int lCurGoodiesCount = SCUserDetailsManager.Instance.GetGoodiesCount();
            SCUserBoosterPackInfo lCurBoosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
            if (lCurBoosterInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies))
            {
                lCostForIngredient = lCurBoosterInfo.GetReducedValue(lCostForIngredient);
            }
            if (lCurGoodiesCount >= lCostForIngredient)
            {
                PurchaseIngredient(true);
            }
        }

        public void OutOfCurrencyDialogFailed()
        {
        }

        /// <summary>
        /// Moves the selection to a recipe that still needs ingredients. The current recipe is kept
        /// if unfinished; otherwise the search runs forward from it, then from the start (with
        /// [done, done, open] and current 1, index 2 is chosen). If every recipe is finished, the
        /// selection is cleared.
        /// </summary>
        public void ShowFirstNonPurchasedRecipeInRecipeList(bool inShouldAnimateCoverFlow = false)
        {
            int n = mRequestedRecipeList.Count;
            bool lShouldContinue = true;

            if (mRecipeListCurrentIndex != -1 && !IsAllIngredientsPurchasedForRecipe(mRequestedRecipeList[mRecipeListCurrentIndex]))
            {
                CPoint itemIndex = CGeometry.CPointMake(0, mRecipeListCurrentIndex);
                // Reset to -1 first, otherwise ShowIngredientsForRecipeAtIndex would see the same
                // index and toggle the recipe off.
                mRecipeListCurrentIndex = -1;
                lShouldContinue = false;
                ShowIngredientsForRecipeAtIndex(itemIndex);
                LeanTween.delayedCall(this.gameObject, 0.4f, () =>
                {
                    ShowFirstNonPurchasedIngredient();
                });
            }
            else
            {
                bool lIsItemAlreadyTriggered = false;
                if (mRecipeListCurrentIndex != -1)
                {
                    for (int i = mRecipeListCurrentIndex; i < n; i++)
                    {
                        if (!IsAllIngredientsPurchasedForRecipe(mRequestedRecipeList[i]))
                        {
                            CPoint itemIndex = CGeometry.CPointMake(0, i);
                            mRecipeListCurrentIndex = -1;
                            lShouldContinue = false;
                            lIsItemAlreadyTriggered = true;
                            bool lItemWasHidden = ShowRecipeInListIfHidden(i);
                            // Only when ShowRecipeInListIfHidden reports true does opening wait
                            // 0.7 seconds; otherwise the recipe opens now and its ingredient is
                            // picked 0.4 seconds later.
                            if (lItemWasHidden)
                            {
                                CPoint lIndexPointValue = new CPoint(0, 0);
                                lIndexPointValue = itemIndex;
                                LeanTween.delayedCall(this.gameObject, 0.7f, () =>
                                {
                                    ShowIngredientsForRecipeSelector(lIndexPointValue);
                                });
                            }
                            else
                            {
                                ShowIngredientsForRecipeAtIndex(itemIndex);
                                LeanTween.delayedCall(this.gameObject, 0.4f, () =>
                                {
                                    ShowFirstNonPurchasedIngredient();
                                });
                            }
                            break;
                        }
                    }
                }
                if (!lIsItemAlreadyTriggered)
                {
                    for (int i = 0; i < n; i++)
                    {
                        if (!IsAllIngredientsPurchasedForRecipe(mRequestedRecipeList[i]))
                        {
                            CPoint itemIndex = CGeometry.CPointMake(0, i);
                            mRecipeListCurrentIndex = -1;
                            lShouldContinue = false;
                            bool lItemWasHidden = ShowRecipeInListIfHidden(i);
                            if (lItemWasHidden)
                            {
                                CPoint lIndexPointValue = new CPoint(0, 0);
                                lIndexPointValue = itemIndex;
                                LeanTween.delayedCall(this.gameObject, 0.7f, () =>
                                {
                                    ShowIngredientsForRecipeSelector(lIndexPointValue);
                                });
                            }
                            else
                            {
                                ShowIngredientsForRecipeAtIndex(itemIndex);
                                LeanTween.delayedCall(this.gameObject, 0.4f, () =>
                                {
                                    ShowFirstNonPurchasedIngredient();
                                });
                            }
                            break;
                        }
                    }
                }
                if (n > 0 && lShouldContinue)
                {
                    ReloadRecipePanel();
                    mRecipeListCurrentIndex = -1;
                    ShowIngredientsForRecipeAtIndex(CGeometry.CPointMake(-1, -1));
                }
            }
        }

        /// <summary>
        /// Same front-to-back search as SelectFirstIngredient, except that after a partial purchase
        /// it keeps the current ingredient index once.
        /// </summary>
        public void ShowFirstNonPurchasedIngredient()
        {
            int lFirstItemIndex = 0;
            mShouldWaitForCoverFlow = false;
            if (mShouldUseIngredientCurrentIndex)
            {
                lFirstItemIndex = mIngredientListCurrentIndex;
                mShouldUseIngredientCurrentIndex = false;
            }
            else
            {
                foreach (int lItemIndex in mRequestedIngredientList)
                {
                    if (mRecipeListCurrentIndex != -1 && GetIsPurchasedRequestedRecipeIngredient(mRequestedRecipeList[mRecipeListCurrentIndex], lItemIndex))
                    {
                        lFirstItemIndex++;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            if (lFirstItemIndex >= mRequestedIngredientList.Count)
            {
                lFirstItemIndex = 0;
            }
            CPoint lItemIndex1 = CGeometry.CPointMake(0, lFirstItemIndex);
            mIngredientListCurrentIndex = lFirstItemIndex;
            ShowSelectedIngredientInCoverFlow(lItemIndex1);
        }

        public bool ShowRecipeInListIfHidden(int inIndex)
        {
            bool lItemWasHidden = false;
            return lItemWasHidden;
        }

        /// <summary>
        /// Asks game state whether a recipe's ingredients for the current store are all bought;
        /// spice, prepared and other tabs always get false.
        /// </summary>
        public bool IsAllIngredientsPurchasedForRecipe(int inRecipeId)
        {
            bool lIsPurchasedComplete = false;
            if (mPreviousTab == IngredientTabNames.eSCIngredientTabDairy)
            {
                lIsPurchasedComplete = SCGameStateManager.Instance.GetIsAllDairyIngredientsPurchasedForRecipe(inRecipeId);
            }
            else if (mPreviousTab == IngredientTabNames.eSCIngredientTabMeats)
            {
                lIsPurchasedComplete = SCGameStateManager.Instance.GetIsAllMeatIngredientsPurchasedForRecipe(inRecipeId);
            }
            else if (mPreviousTab == IngredientTabNames.eSCIngredientTabSuperMarket)
            {
                lIsPurchasedComplete = SCGameStateManager.Instance.GetIsAllSuperMarketIngredientsPurchasedForRecipe(inRecipeId);
            }
            return lIsPurchasedComplete;
        }

        /// <summary>
        /// Rebuilds the ingredient cells from mRequestedIngredientList, destroying the old ones
        /// first.
        /// </summary>
        public void CreateIngredientListView()
        {
            if (mIngredientScrollCellsList != null)
            {
                while (mIngredientScrollCellsList.Count > 0)
                {
                    GameObject.DestroyObject(mIngredientScrollCellsList[0].gameObject);
                    mIngredientScrollCellsList.RemoveAt(0);
                }
                mIngredientScrollCellsList.Clear();
            }

            for (int i = 0; i < mRequestedIngredientList.Count; i++)
            {
                mIngredientScrollCellsList.Add(GetIngredientAtIndex(i));
            }
        }

        /// <summary>
        /// Hides the pop-up once the recipe list scrolls faster than 1 unit per second
        /// horizontally, because the pop-up is placed at a recipe cell only when
        /// ResizeIngredientListElement runs.
        /// </summary>
        public void Update()
        {
            if (mCartIngredientPanel.activeSelf)
            {
                if (Math.Abs(mRecipeScrollView.velocity.x) > 1f)
                {
                    mCartIngredientPanel.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Toggles the info layout with animation unless the tutorial handler claims the info tab
        /// tag.
        /// </summary>
        public void OnClickInfoTab()
        {
            bool lShallProceed = SCTutorialManager.Instance().GetTutorialHandler().IngredientSceneButtonTappedCallback((uint)IngredientsSceneTags.eSCIngredientsSceneInfoTab);
            if (!lShallProceed)
            {
                SCAudioManager.SC_PLAY_SFX("tap");
                if (mInfoButton != null)
                {
                    SetInfoTabState(!mInfoButton.GetState(), true);
                }
            }
        }

        // Tutorial
        public void UpdateIngredientSceneForTutorialStart(uint inTutorialNum)
        {
            if (inTutorialNum == (uint)SCTutorialNumberTypes.eSCTutorialNumberTypeStoreBarTutorial)
            {
                mCoverFlowElement.gameObject.SetActive(true);
                mCoverFlowElement.SetActiveState(false);
                mBottomButtons.mCanIncreDecreCount = false;
                mPlusButton.interactable = false;
                mMinusButton.interactable = false;
            }
        }

        public void UpdateIngredientSceneForTutorialEnd(uint inTutorialNum)
        {
            if (inTutorialNum == (uint)SCTutorialNumberTypes.eSCTutorialNumberTypeStoreBarTutorial)
            {
                mCoverFlowElement.SetActiveState(true);
                mBottomButtons.mCanIncreDecreCount = true;
                mPlusButton.interactable = true;
                mMinusButton.interactable = true;
            }
        }

		public void WillStartToMoveToIndex(int inIndex)
		{

		}

		/// <summary>
		/// Cover flow callback; ignores inIndex and reads mSelectedItemIndex. Reloads the counter's
		/// image only when the selected entity changed, resetting its colour to white first.
		/// </summary>
		public void ReachedToIndex(int inIndex)
		{
            if (mBottomButtons.m_ElementImage != null)
            {
                SCGameEntity lIngredient = mCoverFlowItems[mSelectedItemIndex];

                if (mLastSelectedEntityId != lIngredient.GetEntityID())
                {
                    string lImagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, (int)SCGameEntityImageTypes.eSCGameEntityImageOuter);
                    lImagePath = lImagePath + "/" + lIngredient.GetImageName((int)SCGameEntityImageTypes.eSCGameEntityImageOuter);

                    if (mBottomButtons.m_ElementImage.color != Color.white)
                    {
                        mBottomButtons.m_ElementImage.color = Color.white;
                    }

                    UIUtilities.FillImage(mBottomButtons.m_ElementImage, lImagePath, (Texture2D texObj) =>
                    {
                        if(mLoadedTextureNames != null && texObj != null)
                        {
                            mLoadedTextureNames.Add(texObj.name);
                        }
                    });
                    mLastSelectedEntityId = lIngredient.GetEntityID();
                }
            }
		}

        /// <summary>
        /// Tap callback from recipe and ingredient cells, with the cell's itemData index as
        /// selectedObj; taps are ignored while the cover flow animates. A recipe tap toggles that
        /// recipe and selects its first unbought ingredient 0.4 seconds later; an ingredient tap
        /// slides the cover flow to it.
        /// </summary>
        public void SelectedObject(object sendingObj, object selectedObj)
        {
            bool lIsAnimatingCoverFlow = false;
            if(mCoverFlowElement != null && mCoverFlowElement.GetIsCoverFlowAnimating())
            {
                lIsAnimatingCoverFlow = true;
            }

            if(sendingObj is AddCartView)
            {
                int tempViewInt = Convert.ToInt32(selectedObj);

                if (!lIsAnimatingCoverFlow)
                {
                    SCAudioManager.SC_PLAY_SFX("tap");
                    ShowIngredientsForRecipeAtIndex(CGeometry.CPointMake(0f, tempViewInt));
                    RefreshRecipeList();
                    LeanTween.delayedCall(this.gameObject, 0.4f, () =>
                    {
                        SelectFirstIngredient();
                    });
                }
            }
            else if (sendingObj is SelectIngredientView)
            {
                int tempIngredientInt = Convert.ToInt32(selectedObj);

                if (!lIsAnimatingCoverFlow)
                {
                    SCAudioManager.SC_PLAY_SFX("tap");
                    ShowSelectedIngredientInCoverFlow(CGeometry.CPointMake(0f, tempIngredientInt));
                }
            }
        }

        public void Notify(object sendingObj, object obj)
        {
        }
    }
}

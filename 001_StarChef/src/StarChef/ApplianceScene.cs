/*
 * Runs the appliance store dialog. It builds a cover-flow carousel from the appliance entity list
 * and keeps one selected index. For whichever appliance is selected, it refreshes the name,
 * description, owned/max count, price, discount and buy controls. SetupScene must run first: it
 * restores the last selected index, filters and sorts the list, creates one carousel item per
 * entry, and wires the buy and close buttons. DialogShowComplete then reveals the carousel and may
 * jump to an offered, newly unlocked or requested appliance, while carousel callbacks change the
 * selection, Update counts down the appliance sale, and CloseDialog saves the selection for the
 * next opening.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;

using Neuron;

namespace StarChef
{
public class ApplianceScene : DialogScene, CCoverFlowDelegate
{   
    public GameObject mSceneContainer;
    public GameObject mSceneTop;
    public GameObject mSceneBottom;
  
    public GameObject mCloseButton;
    public GameObject mBuyButton;
    public GameObject mBoughtButton;
    public GameObject mLock;
    public Text mNameText;
    public Text mDescriptionText;
    public Text mUnlockText;
    public GameObject mCoinHold;
    public Text mCoinText;
    public Text mCountText;
    public Text mBuyButtonText;
    public Text mStoreHeaderText;
    public GameObject mSceneTapArea;
    
	public GameObject mSceneTopDiscPanl;
	public Text mSceneTopDiscPercText;
	public Text mSceneTopDiscOffText;

    public GameObject mSaleTimeUI;
    public GameObject mSaleTimeUIBg;
    public Text mSaleTimeUITitTxt;
    public Text mSaleTimeUIRimTxt;
    public Text mSaleTimeUITimTxt;
    public GameObject mSaleTimeSparkle1;
    public GameObject mSaleTimeSparkle2;
       
    public GameObject mOfferSaleUI;
    public GameObject mOfferSaleUIBuy;
    public GameObject mOfferSaleUICash;
    public GameObject mOfferSaleUICoin;
	public Text mOfferSaleUIOriValText;
    public GameObject mOfferSaleUIStrike;
    public Text mOfferSaleUIOffValText;
    public GameObject mOfferSaleUIOffCash;
    public GameObject mOfferSaleUIOffCoin;

    public CoverFlowElement mCoverFlowElement; 
    public GameObject mCoverFlowItemGORef;
	public Image mCoinIcon;
	public Text mMaxText;
	public Text mBoughtBtnText;
	public GameObject mMaxLimitGO;
       
    /// <summary>
    /// Appliances shown in the carousel, with free items removed and the rest sorted by unlock
    /// level; each index matches the carousel item created for it in GetElementsForEntities.
    /// </summary>
    private List<SCGameEntity> mCoverFlowItems;
    private CSize mElementSize;
    /// <summary>
    /// Index into mCoverFlowItems of the appliance whose details are shown; it is kept across
    /// openings through SaveCurrentState and LoadPreviousState.
    /// </summary>
    private int mSelectedItemIndex;
	/// <summary>
	/// First index of a newly unlocked appliance, or -1 until GetElementsForEntities finds one.
	/// </summary>
	private int mNewItemIndex;
    /// <summary>
    /// Alternates between 0 and 1 to choose which of the two sparkle objects plays next.
    /// </summary>
    private int mSparkleIndex;
    /// <summary>
    /// First index with an active offer, set by SelectOfferIndex; it keeps its previous value, 0 at
    /// first, when no appliance has an offer.
    /// </summary>
    private int mOfferItemIndex;
    /// <summary>
    /// Index requested through SetApplianceEntityId for the carousel to pan to once the dialog is
    /// shown.
    /// </summary>
    private int mPanToItemIndex;
    
    private float mInitialPlaceForBottomElement;
    private float mInitialPlaceForTopElement;
    
    /// <summary>
    /// Keeps Initalize from resetting the fields when SetupScene runs again on the same instance.
    /// </summary>
    bool mIsInitaized = false; 
    
    public ApplianceScene()
    {
    }
    /// <summary>
    /// The body runs once per instance; mNewItemIndex starts at -1 so that GetElementsForEntities
    /// records only the first new appliance it meets.
    /// </summary>
    private void Initalize()
    {
        if (!mIsInitaized)
        {
            mElementSize = CGeometry.CSizeMake(0,0);
            mSelectedItemIndex = 0;
			mNewItemIndex = -1;
            mSparkleIndex = 0;
            mPanToItemIndex = 0;
            CanCloseDialogForOutsideTap = true;

            mInitialPlaceForBottomElement = mSceneBottom.transform.localPosition.y;

            mIsInitaized = true;
        }
    }

    /// <summary>
    /// Hides the main HUD buttons while the store is open, and also the top menu except on iPad;
    /// OnDestroy reverses both calls with the same device test.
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

    public override void OnDestroy()
    {
        if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
        {
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, false);
            if (!SCUtilities.IsDeviceIPad())
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
            }
        }

        // Clears the delegate set in SetupScene, so the carousel no longer refers back to this
        // scene.
        mCoverFlowElement.SetDelegate(null);

				SCAdManager.Instance.HideBannerAd (SCBannerAdConfigId.eSCBannerAdConfigIdAppliance);

        base.OnDestroy();
    }

	~ApplianceScene()
	{
	}
	
    override public void SetupScene()
    {
        base.SetupScene();

        // On iPhone X, when the appliance banner ad is enabled and AdMob banners can show, the
        // dialog is raised 15 units and mBackBGGO is lowered by the same amount.
        if(SCUtilities.IsDeviceIPhoneX())
        {
            SCAdConfig mBannerAdConfig = SCAdConfigManager.Instance.GetBannerAdConfigWithId((int)SCBannerAdConfigId.eSCBannerAdConfigIdAppliance);

            if (mBannerAdConfig != null && mBannerAdConfig.IsEnabled() && SCAdManager.Instance.CanShowAdMobBannerAds())
            {
                Vector3 lScene = this.gameObject.transform.localPosition;
                lScene.y += 15.0f;
                this.gameObject.transform.localPosition = lScene;

                lScene = mBackBGGO.transform.localPosition;
                lScene.y -= 15.0f;
                mBackBGGO.transform.localPosition = lScene;
            }
        }

        // Initalize has to come before LoadPreviousState; in the other order the first setup would
        // overwrite the restored selection with 0.
        Initalize();
        LoadPreviousState();

        Button lBuyButton        = mBuyButton.GetComponent<Button>();
        // Old listeners are removed before adding, so running SetupScene again does not make a
        // single tap call BuyButtonTapped twice.
        lBuyButton.onClick.RemoveAllListeners();
        lBuyButton.onClick.AddListener( () => { BuyButtonTapped(); });

        Button lCloseButton     = mCloseButton.GetComponent<Button>(); 
        lCloseButton.onClick.RemoveAllListeners();
        lCloseButton.onClick.AddListener(() => { CloseDialog(); });

        // The offer panel has its own buy button, and it goes through the same purchase path as
        // the normal one.
        Button lBuyOfferButton = mOfferSaleUIBuy.GetComponent<Button>();
        lBuyOfferButton.onClick.RemoveAllListeners();
        lBuyOfferButton.onClick.AddListener(() => { BuyButtonTapped(); });

        // The header is styled first, then its text is replaced with the localized store title.
        SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreHeaderText,"store_header_text", false, false, false);
        if (mStoreHeaderText != null)
        {
            mStoreHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_APPLIANCE_HDR"));
        }

        //Check and initialize Sweet deal for Appliance
        if (mSaleTimeUI != null)
        {
            // Sparkles start only when some appliance has an offer; otherwise the sale countdown
            // panel is hidden.
            if(SCSalesManager.Instance.HasAnyOffersForAppliances())
            {
                UpdateSparkleAnimation(null);
            }
            else
            {
                mSaleTimeUI.SetActive(false);
            }
            
            // iPhone and iPad use separate text configurations for the sale title and the timer.
            if(!SCUtilities.IsDeviceIPad())
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mSaleTimeUITitTxt,"app_scene_sal_ui_tit_iphn", false, false, false);
            }
            else
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mSaleTimeUITitTxt,"app_scene_sal_ui_tit", false, false, false);
            }
            
            if(!SCUtilities.IsDeviceIPad())
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mSaleTimeUITimTxt,"app_scene_sal_ui_tim_iphn", false, false, false);
            }
            else
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mSaleTimeUITimTxt,"app_scene_sal_ui_tim", false, false, false);
            }

            if (mSaleTimeUIRimTxt != null)
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mSaleTimeUIRimTxt,"app_scene_sal_ui_rim", false, false, false);
            }
        }

        if (mSceneTop != null)
        {   
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mNameText,"app_scene_name", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mCountText,"app_scene_count", true, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mSceneTopDiscPercText,"app_scene_per", true, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mSceneTopDiscOffText,"app_scene_off", true, false, false);
			
            mLock.SetActive(false);
            
            // The list must be filled here before the carousel is configured, because its count
            // sets numberOfElements and both GetElementsForEntities and SelectOfferIndex walk it.
            mCoverFlowItems = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1);
            SortCoverFlowItems();

			//Initialize the Cover flow element
			mCoverFlowElement.Initialize();
			mCoverFlowElement.SetDelegate(this);
            
			// Each device gets its own element width (300 on iPad, 210 otherwise), gap, one
			// visible neighbour at each end, scale factor and vertical displacement; the iPhone
			// path takes Math.Abs of the frame height so a negative height still gives a positive
			// element size.
			CRect r = mCoverFlowElement.GetFrame();
            CoverFlowInfo info;

            if(SCUtilities.IsDeviceIPad())
            {
                mElementSize = CGeometry.CSizeMake(300, r.size.height);
                
                info.numberOfElements = mCoverFlowItems.Count;
                info.gapBetweenElement = 225;
                info.visibleCountOfElementInOneEnd = 1;
                info.elementSize = mElementSize;
                info.elementScaleValue = 2.2f;
                info.elementYDisplacementValue = -50;
            }
            else
            {
                mElementSize = CGeometry.CSizeMake(210, Math.Abs(r.size.height));
                
                info.numberOfElements = mCoverFlowItems.Count;
                info.gapBetweenElement = 125;
                info.visibleCountOfElementInOneEnd = 1;
                info.elementSize = mElementSize;
                info.elementScaleValue = 1.9f;
                info.elementYDisplacementValue = -40;
            }

            // Image-load delays inside GetElementsForEntities depend on the mSelectedItemIndex
            // restored by LoadPreviousState above.
            List<CoverFlowItem> coverFlowElements = GetElementsForEntities();

            SelectOfferIndex();

            // The carousel stays inactive until DialogShowComplete turns it on after the show
            // transition.
            mCoverFlowElement.gameObject.SetActive(false);
			mCoverFlowElement.InitializeAndCreateCoverFlowElements(info, coverFlowElements);
        }

        if (mSceneBottom != null)
        {   
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mCoinText,"app_scene_coins", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonText,"app_scene_buy", false, false, false);
        	SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText,"app_scene_desc", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mUnlockText, "app_scene_desc", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mOfferSaleUIOriValText,"app_scene_ori_coin", true, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mOfferSaleUIOffValText,"app_scene_off_coin", true, false, false);
			
			mOfferSaleUICash.SetActive(false);
			mOfferSaleUIOffCash.SetActive(false);
        }
		
        mBoughtBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("APPLIANCE_BOUGHT"));
		
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mCoinText,"tbl_scene_max", false, false, false);
        mMaxText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("MAX:"));

        // Fills in details and buttons for the restored selection before the dialog finishes
        // showing.
        UpdateScene();
        
        //initiate the ad request
        SCAdManager.Instance.LoadBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdAppliance);
        //Show the ad
        SCAdManager.Instance.ShowBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdAppliance);
    }

    /// <summary>
    /// Chooses which appliance to centre once the dialog is shown: an offered appliance first, then
    /// the first new one, then the one passed to SetApplianceEntityId. Each candidate must be in
    /// range and above 0, so a candidate at index 0, or -1 for no new item, leaves the restored
    /// selection in place; for example, offer index 0 and new index 4 select 4.
    /// </summary>
    override public void DialogShowComplete(object inObject)
    {
        base.DialogShowComplete(inObject);
        
        mCoverFlowElement.gameObject.SetActive(true);
        if(mCoverFlowItems.Count > mOfferItemIndex && mOfferItemIndex > 0)
        {
            mSelectedItemIndex = mOfferItemIndex;
            UpdateScene();
        }
		else if(mCoverFlowItems.Count > mNewItemIndex && mNewItemIndex > 0)
		{
			mSelectedItemIndex = mNewItemIndex;
			UpdateScene();
		}
        else if (mCoverFlowItems.Count > mPanToItemIndex && mPanToItemIndex > 0)
        {
            mSelectedItemIndex = mPanToItemIndex;
            UpdateScene();
        }
        
        // Scrolls the carousel to mSelectedItemIndex whether or not the checks above changed it.
        ShowCoverflowAnimation();
		ShowSubBgAnimation(1);

        if(!SCUtilities.IsDeviceIPad())
        {
            SCGameObjectManager.Instance.GetTileMapScene().CanRender(false, true);
        }  
    }

    /// <summary>
    /// Predicate for RemoveAll. It returns true, meaning the appliance is removed, only when the
    /// appliance costs no coins or cash and needs no chef hats and no goodies.
    /// </summary>
    public bool SCAppliancesSceneFilter (SCGameEntity entity1)
    {
        bool filter = false;

        if (entity1.GetPriceCoins()==0 && entity1.GetPriceCash()==0 && entity1.GetChefHatsRequired()==0 && entity1.GetGoodiesRequired()==0)
                filter = true;

        return filter;
    }

    /// <summary>
    /// Removes free appliances, then orders the rest by ascending unlock level. List.Sort is not
    /// stable, so appliances that share an unlock level may appear in any order. An empty list is
    /// left untouched, but mCoverFlowItems must already be set.
    /// </summary>
    public void SortCoverFlowItems()
    {
        if (mCoverFlowItems.Count > 0)
        {
            mCoverFlowItems.RemoveAll (SCAppliancesSceneFilter);
            mCoverFlowItems.Sort(SCAppliancesSceneSort);
        }

    }

    private int SCAppliancesSceneSort(SCGameEntity entity1, SCGameEntity entity2)
    {
        return entity1.GetUnlockLevel().CompareTo(entity2.GetUnlockLevel());
    }

	/// <summary>
	/// Runs every frame and computes the remaining sale seconds as offer start plus the segment's
	/// appliance sale duration minus the current time; for example, start 1000, duration 3600 and
	/// now 4000 give 600. Below 1 the scene is refreshed and the countdown panel hidden, and the
	/// timer text is reassigned only when the formatted string differs.
	/// </summary>
	public void Update()
	{
        if(mSaleTimeUI != null)
        {
            double lTime = 0;
            lTime = SCUserDetailsManager.Instance.GetApplianceOfferStartTime()
            + SCSaleInfoConfigManager.Instance.GetApplDuraForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId())
            - SCGameTimeManager.Instance().GetCurrentTime();
            
            string lRemTime = SCUtilities.GetShortStringForTime(lTime);
            if(lTime < 1)
            {
                UpdateScene();
                mSaleTimeUI.SetActive(false);
            }
            if (!mSaleTimeUITimTxt.text.Equals(lRemTime))
            {
                mSaleTimeUITimTxt.SetText(lRemTime);
            }
        }
	}

    /// <summary>
    /// Plays the sparkle on one of the two sparkle objects, alternating with each call, and passes
    /// itself as the callback given to LoadAnimationForElement. The chain stops once mSaleTimeUI is
    /// missing or inactive, and inObject is ignored.
    /// </summary>
    public void UpdateSparkleAnimation(object inObject)
    {  
        if(mSaleTimeUI != null && mSaleTimeUI.activeSelf)
        {
            mSparkleIndex = (mSparkleIndex + 1) % 2;
            GameObject mSparkleGO = (mSparkleIndex == 0)? mSaleTimeSparkle1 : mSaleTimeSparkle2;

            if (mSparkleGO != null)
            {
                AnimationManager.Instance().LoadAnimationForElement(mSparkleGO
                                                                    , "ui/sparkle_anim"
                                                                    , string.Empty
                                                                    , "assets/images/ui_graphics/level_up"
                                                                    , false
                                                                    , 1
                                                                    , UpdateSparkleAnimation);
            }
        }
        
    }
    
    /// <summary>
    /// Stores mSelectedItemIndex in the UI manager's state dictionary for this type, keyed by the
    /// field's member name. The dictionary is created and registered on the first save, and the
    /// entry is overwritten on later saves.
    /// </summary>
    public void SaveCurrentState()
    {
        Dictionary<string, object> savedState = SCUserInterfaceManager.Instance().GetSaveState(typeof(ApplianceScene).ToString ());

        if (savedState == null)
        {
            savedState = new Dictionary<string, object>();
            SCUserInterfaceManager.Instance().SaveState(typeof(ApplianceScene).ToString(), savedState);
        }
        
		string keyString = CUtilities.GetMemberName (() => mSelectedItemIndex);
		if (savedState.ContainsKey (keyString))
			savedState [keyString] = mSelectedItemIndex;
		else
			savedState.Add (keyString, mSelectedItemIndex);
    }

    /// <summary>
    /// Restores the index written by SaveCurrentState; when no dictionary has been saved yet, the
    /// current value is kept.
    /// </summary>
    public void LoadPreviousState()
    {
        Dictionary<string, object> savedState = SCUserInterfaceManager.Instance().GetSaveState(typeof(ApplianceScene).ToString ());
        
        if (savedState != null)
            mSelectedItemIndex = Convert.ToInt32(savedState[CUtilities.GetMemberName(() => mSelectedItemIndex)]);
    }

    /// <summary>
    /// Records the first appliance, in sorted order, that has an active offer; if none has one,
    /// mOfferItemIndex keeps its value.
    /// </summary>
    public void SelectOfferIndex()
    {
        for(int index = 0; index < mCoverFlowItems.Count; index++)
        {
            SCGameEntity entity = mCoverFlowItems[index] as SCGameEntity;
            
            if (SCSalesManager.Instance.HasAnyOffersForApplianceWithId((int)entity.GetEntityID()))
            {
                mOfferItemIndex = index;
                break;
            }
        }                  
    }

    /// <summary>
    /// Points DialogShowComplete at the appliance with the given entity id. This works only after
    /// SetupScene has built mCoverFlowItems; an id of 0 or less, or an id not in the list, leaves
    /// mPanToItemIndex unchanged.
    /// </summary>
    public void SetApplianceEntityId(int inApplianceEntityId)
    {
        if (inApplianceEntityId > 0)
        {
            for(int index = 0; index < mCoverFlowItems.Count; index++)
            {
                SCGameEntity entity = mCoverFlowItems[index] as SCGameEntity;
                
                if (entity.GetEntityID() == inApplianceEntityId)
                {
                    mPanToItemIndex = index;
                    break;
                }
            }                  
        }
    }
    
    /// <summary>
    /// Creates one carousel item per appliance from the template, in list order, and schedules its
    /// image load, with items near the selection loading first. It also records the first newly
    /// unlocked appliance and puts a NEW label on every new one.
    /// </summary>
    public List<CoverFlowItem> GetElementsForEntities()
    {
        List<CoverFlowItem> coverFlowElements = new List<CoverFlowItem>();
		
        for (int index = 0; index < mCoverFlowItems.Count; index++)
        {
            SCGameEntity entity = mCoverFlowItems[index] as SCGameEntity;

            GameObject go = GameObject.Instantiate(mCoverFlowItemGORef) as GameObject;

            CoverFlowItem coverItem = go.GetComponent<CoverFlowItem>();
                
            coverItem.SetFrame(CGeometry.CRectMake(0, 0, mElementSize.width, mElementSize.height));
            coverItem.SetColor(SCDefaults.SC_CLEAR_COLOR);

            // Distance used for staggering: the plain index when the selection is 0, otherwise the
            // distance from the selection; selection 5 and index 9 give 4, while selection 0 and
            // index 2 give 2.
            int itemDist = index;

            if (mSelectedItemIndex > 0)
            {
                itemDist = Math.Abs(index - mSelectedItemIndex);
            }

            float timeOffset = SC_ITEM_LOAD_OFFSET_DELAY * itemDist;

            // Items within two places of the selection load at once. From distance 3 on, the delay
            // is SC_ITEM_LOAD_OFFSET_DELAY times the distance plus SC_ITEM_LOAD_START_DELAY and
            // SC_ITEM_LOAD_OFFSET_DELAY_SKIP, so distance 4 waits four offset delays plus those
            // two.
            if (itemDist < 3)
            {
                timeOffset = 0.0f;
            }
            else
            {
                timeOffset += SC_ITEM_LOAD_START_DELAY + SC_ITEM_LOAD_OFFSET_DELAY_SKIP;
            }

            // The delayed call captures entity and coverItem, which are declared inside the loop
            // body, so each call loads its own appliance's image.
            LeanTween.delayedCall(timeOffset, () =>
                {
                    LoadEntityImageToElement(entity,
                        coverItem.mItemImage, false, string.Empty);
                });

            if (SCGameStateManager.Instance.IsNewUnlockedItem(entity.GetEntityID()))
            {
                if (mNewItemIndex < 0)
                {
                    mNewItemIndex = index;
                }

                // The label's origin is half the element's width less 0.7 (0.4 on iPad) of the tag
                // width, and half its height less half the tag height; for example, width 210 and
                // tag width 40 give x = 105 - 28 = 77 off iPad.
                CSize tempNewTagSize = SCUtilities.GetUIScaledSize (SCDefaults.SC_NEW_ICON_SIZE);

                float xMulti = 0.7f;
                float yMulti = 0.5f;

                if (SCUtilities.IsDeviceIPad())
                {
                    xMulti = 0.4f;
                }

                UIUtilities.AddLocalizedText(
                    "NEW",
                    go.transform,
                    CGeometry.CRectMake (
                        mElementSize.width * 0.5f - tempNewTagSize.width * xMulti, mElementSize.height * 0.5f - tempNewTagSize.height * yMulti,
                        tempNewTagSize.width, tempNewTagSize.height
                    )
                );
            }
                
            coverFlowElements.Add(go.GetComponent<CoverFlowItem>());
        }
                
        return coverFlowElements;
    }
    
    /// <summary>
    /// The description step runs before the controls step, so UpdateControls has the last word on
    /// whether mBuyButton is shown.
    /// </summary>
    public void UpdateScene()
    {
        UpdateDescription();
        UpdateControls();
    }
 
    /// <summary>
    /// Updates the name, the description or unlock hint, the owned/max count, the price and the
    /// discount panel for the selected appliance. An appliance whose unlock level is above the
    /// player's shows the lock and 0 as the owned count. mSelectedItemIndex must be within
    /// mCoverFlowItems.
    /// </summary>
    public void UpdateDescription()
    {
        if (mCoverFlowItems.Count > 0)
        {
            SCGameEntity entity = mCoverFlowItems[mSelectedItemIndex];
            SCGameEntityTypes type = entity.GetEntityType();
            uint currentLevel = 0;

            currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

            uint unlockLevel = (uint)entity.GetUnlockLevel();

            uint subType = entity.GetEntitySubType();

            int maxEntTher = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(type, (int) subType, (int) currentLevel);
            
            int countOfItem = 0;
            if (unlockLevel > currentLevel)
            {
                string description = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_LEVEL");
                mUnlockText.SetText(CUtilities.CStringWithFormat(description, unlockLevel));


                mLock.SetActive(true);
                mDescriptionText.gameObject.SetActive(false);

            }
            else
            {
                mDescriptionText.gameObject.SetActive(true);
                mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(entity.GetDescription()));

                currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                countOfItem = SCGameObjectManager.Instance.GetObjectCountOfEntity(entity);
                
                mLock.SetActive(false);
            }

            mCountText.SetText(CUtilities.CStringWithFormat("%d/%d", countOfItem, maxEntTher));
            mNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(entity.GetEntityName()));

            // "{0:n0}" formats with group separators and no decimals, so 12500 becomes 12,500
            // under an English culture.
            mBuyButtonText.SetText(string.Format("{0:n0}",entity.GetPriceCoins()));

			if(SCSalesManager.Instance.HasAnyOffersForApplianceWithId((int)entity.GetEntityID()))
			{
				mOfferSaleUI.SetActive(true);

                // While an offer is shown, the max-limit marker is hidden and the offer panel
                // shows the original and the reduced price.
                mMaxLimitGO.SetActive(false);
				mOfferSaleUIOriValText.SetText(string.Format("{0:n0}",entity.GetPriceCoins()));
				int offerPercent = SCSalesManager.Instance.GetOfferPercentForApplianceWithId((int)entity.GetEntityID());
				
				// The discounted price uses integer arithmetic and truncates: price 1255 at 25%
				// gives 75 × 1255 / 100 = 941.
				int newAmount =  ((100 - offerPercent) * entity.GetPriceCoins()) / 100;
				mOfferSaleUIOffValText.SetText(string.Format("{0:n0}",newAmount));

				ShowNormalBuyControl(false);
			
                mSceneTopDiscPanl.SetActive(true);
	            mSceneTopDiscPercText.gameObject.SetActive(true);
			    mSceneTopDiscOffText.gameObject.SetActive(true);
			    mSceneTopDiscPercText.SetText(string.Format("{0}%",offerPercent));
			}
			else
			{
				mOfferSaleUI.SetActive(false);

                mMaxLimitGO.SetActive(true);
				ShowNormalBuyControl(true);

                mSceneTopDiscPanl.SetActive(false);
                mSceneTopDiscPercText.gameObject.SetActive(false);
			    mSceneTopDiscOffText.gameObject.SetActive(false);
			}
        }
    }

	/// <summary>
	/// Shows or hides the normal buy button and coin price. Setting the material to null restores
	/// the coin icon from grayscale. The coin text is also hidden once the owned count reaches the
	/// limit while ShouldCheck is set, and an out-of-range index leaves everything unchanged.
	/// </summary>
	public void ShowNormalBuyControl(bool inState)
	{
	    if(0 <= mSelectedItemIndex && mSelectedItemIndex < mCoverFlowItems.Count)
	    {
	        SCGameEntity entity = mCoverFlowItems[mSelectedItemIndex];
	        uint currentLevel = 0;
	
	        currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			SCGameEntityTypes type = entity.GetEntityType();
	        uint subType = entity.GetEntitySubType();
	
	        int maxEntTher = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(type, (int) subType, (int) currentLevel);
	        
	        int countOfItem = 0;
	        countOfItem = SCGameObjectManager.Instance.GetObjectCountOfEntity(entity);
	        
	        bool reachMax = (countOfItem >= maxEntTher && SCUserInterfaceManager.ShouldCheck);
	
	        mBuyButton.SetActive(inState);
	        
	        if(inState)
				(mCoinIcon as Graphic).material = null;
	        else
	        	mCoinIcon.SetGrayScale(true);
	
	        mCoinText.gameObject.SetActive(inState && !reachMax);
	    }
	}
	
    /// <summary>
    /// Picks one of three button states, checked in order. At the owned limit, Bought replaces Buy.
    /// When the appliance is locked by level, Buy shows but is disabled and greyed. Otherwise Buy
    /// is enabled, and it is hidden only for an offered appliance, whose panel has its own buy
    /// button. When ShouldCheck is false, the first two states are skipped.
    /// </summary>
    public void UpdateControls()
    {
        if (mCoverFlowItems.Count > 0)
        {
            SCGameEntity entity = mCoverFlowItems[mSelectedItemIndex];
            uint currentLevel = 0;

            currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            
            SCGameEntityTypes type = entity.GetEntityType();
            uint subType = entity.GetEntitySubType();

            int maxEntTher = 0; 
            maxEntTher = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(type, (int) subType, (int) currentLevel);
            
            int countOfItem = 0;
            countOfItem = SCGameObjectManager.Instance.GetObjectCountOfEntity(entity);

            if (countOfItem >= maxEntTher && SCUserInterfaceManager.ShouldCheck)
            {
                mBoughtButton.SetActive(true);
                mBuyButton.SetActive(false);
            }
            else if (entity.GetUnlockLevel() > currentLevel && SCUserInterfaceManager.ShouldCheck)
            {
                mBuyButton.SetActive(true);
                mBoughtButton.SetActive(false);

                Button buyButton = mBuyButton.GetComponent<Button>();
                buyButton.interactable = false;
                mCoinIcon.SetGrayScale(true);
                
                mBuyButtonText.SetText (string.Format("{0:n0}",entity.GetPriceCoins()));
                Text_Ext.SetButtonTextEnable(mBuyButtonText, false);
            }
            else
            {
                mBuyButton.SetActive(!SCSalesManager.Instance.HasAnyOffersForApplianceWithId((int)entity.GetEntityID()));
                mBoughtButton.SetActive(false);

                Button buyButton = mBuyButton.GetComponent<Button>();
                buyButton.interactable = true;
                (mCoinIcon as Graphic).material = null;
                
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonText,"app_scene_buy", true, false, false);
                mBuyButtonText.SetText (string.Format("{0:n0}",entity.GetPriceCoins()));
                Text_Ext.SetButtonTextEnable(mBuyButtonText, true);
            }
        }
    }

    /// <summary>
    /// Resets only the buy button's interactability, coin icon, text colour and price, using the
    /// same lock test as UpdateControls; the visibility of the buttons is left as it is.
    /// </summary>
    public void RefreshApplianceScene()
    {
        if(mCoverFlowItems.Count > 0)
        {
            SCGameEntity entity = mCoverFlowItems[mSelectedItemIndex];
            uint currentLevel = 0;

            currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

            if (entity.GetUnlockLevel() > currentLevel && SCUserInterfaceManager.ShouldCheck)
            {
                Button buyButton = mBuyButton.GetComponent<Button>();
                buyButton.interactable = false;

                mCoinIcon.SetGrayScale(true);

                mBuyButtonText.color = UIUtilities.ConvertToUnityFontColor (SCDefaults.SC_UI_LIGHT_WHITE_TEXT_FONT_COLOR);
            }
            else
            {
                Button buyButton = mBuyButton.GetComponent<Button>();
                buyButton.interactable = true;

                (mCoinIcon as Graphic).material = null;

                SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonText,"app_scene_buy", true, false, false);
                mBuyButtonText.color = UIUtilities.ConvertToUnityFontColor (SCDefaults.SC_UI_BROWN_TEXT_FONT_COLOR);
            }

            mBuyButtonText.SetText(string.Format("{0:n0}", entity.GetPriceCoins()));
		}
	}
    
    /// <summary>
    /// Saves the selection first so that the next opening restores it, and removes the timer
    /// selectors registered for this object before the base dialog closes.
    /// </summary>
    public override void CloseDialog()
    {
        SaveCurrentState();

        ShowSubBgAnimation(-1);
        
        CTimeManager.Instance().RemoveAllSelectorsForObject(this);

		SCAdManager.Instance.HideBannerAd (SCBannerAdConfigId.eSCBannerAdConfigIdAppliance);
        base.CloseDialog();
    }
    
	/// <summary>
	/// Asks the UI manager to add a new object with the selected appliance's type and id, then
	/// closes the store.
	/// </summary>
	public void BuyButtonTapped()
	{
		SCAudioManager.SC_PLAY_SFX ("tap");

		SCGameEntity entity = mCoverFlowItems[mSelectedItemIndex];

        SCUserInterfaceManager.Instance().AddNewGameObject(entity.GetEntityType(), 
                                                        entity.GetEntityID(), 
                                                        true);

        CloseDialog();
	}
    
    /// <summary>
    /// Carousel callback for a newly centred item: it refreshes the details and marks the appliance
    /// as visited with the game state manager. UpdateScene runs before the count check, but its two
    /// steps each guard against an empty list.
    /// </summary>
    public void SelectedCoverFlowElementIndex(int inIndex)
    {
		mSelectedItemIndex = inIndex;
        UpdateScene();
		if (mCoverFlowItems.Count > 0)
		    SCGameStateManager.Instance.MarkAsVisitedForUnlockedEnity(mCoverFlowItems[mSelectedItemIndex].GetEntityID());
    }
    
    
    /// <summary>
    /// The discount panel is hidden while the carousel is dragged and when the drag ends;
    /// UpdateDescription shows it again for an offered appliance once a selection is reported.
    /// </summary>
    public void CoverFlowTouchesMoved()
    {
		mSceneTopDiscPanl.SetActive(false);
		mSceneTopDiscPercText.gameObject.SetActive(false);
		mSceneTopDiscOffText.gameObject.SetActive(false);
    }

    public void CoverFlowTouchesEnded()
    {
		mSceneTopDiscPanl.SetActive(false);
		mSceneTopDiscPercText.gameObject.SetActive(false);
		mSceneTopDiscOffText.gameObject.SetActive(false);
    }
    
    public void ShowSubBgAnimation(int inMoveDirection)
    {
    } 
    
    /// <summary>
    /// Every branch sets the carousel offset to the selected index and starts the slide animation.
    /// </summary>
    public void ShowCoverflowAnimation()
    {
		if (mSelectedItemIndex == 0) 
		{
			if (mCoverFlowElement.GetOffset () == 0) 
			{
				mCoverFlowElement.SetOffset (mSelectedItemIndex);
				mCoverFlowElement.SetSlideAnimation ();
			}
			else
			{
				mCoverFlowElement.SetOffset (mSelectedItemIndex);
				mCoverFlowElement.SetSlideAnimation ();
			}
		}
		else 
		{
			mCoverFlowElement.SetOffset (mSelectedItemIndex);
			mCoverFlowElement.SetSlideAnimation ();
		}
    }
    
    public void WillStartToMoveToIndex(int inIndex)
    {
        
    }
    
    public void ReachedToIndex(int inIndex)
    {
		     
    }
}

}

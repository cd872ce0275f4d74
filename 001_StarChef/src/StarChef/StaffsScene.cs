/*
 * Runs a dialog that shows staff in a cover-flow carousel on two tabs: chefs (the purchase tab)
 * and waiters/boosters. The player can hire the selected entry or buy speedy service for it.
 * SetupScene creates an empty item list and calls LoadPreviousState, which chooses a tab and index
 * and hands off to SelectTab. SelectTab refills mCoverFlowItems, sorts it by
 * GetUnlockLevelForStaff, builds one carousel item per entity and calls UpdateScene, which redraws
 * text through UpdateDescription and buttons through UpdateControls. mSelectedItemIndex is the
 * shared cursor into mCoverFlowItems; the carousel moves it through SelectedCoverFlowElementIndex,
 * and BuyButtonTapped spends currency for that entry before closing.
 */
namespace StarChef
{
	using System;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using UnityEngine;
	using UnityEngine.UI;
	using Neuron;
	
	/// <summary>
	/// Acts as the carousel's delegate, receiving selection and touch callbacks from
	/// mCoverFlowElement. The public GameObject and Text fields are scene references, and most of
	/// them are dereferenced without null checks. Only mTop, mBottom, mBoostValueText,
	/// mApplianceImage, mApplianceBoost, mLockedText, mStoreHeaderText and mInfoTab are tested for
	/// null before use in some places.
	/// </summary>
	public class StaffsScene : DialogScene, CCoverFlowDelegate
	{
		public GameObject mContainer;
		public GameObject mCoinHolder;
		public GameObject mApplianceBoost;
		public GameObject mApplianceImage;
		public GameObject mCloseButton;
		public UnityEngine.UI.Button mBuyButton;
		public Text mStoreHeaderText;
		public GameObject mLockBg;
		public GameObject mLock;
		public GameObject mTop;
		public GameObject mBottom;
		public TabOnOffControl mTabCheffsButton;
		public TabOnOffControl mTabStaffButton;
		public Text mNameText;
		public Text mDescriptionText;
		public Text mRequiredText;
		public Text mCoinText;
		public Text mEnergyText;
		public Text mBuyButtonText;
		public GameObject mDescriptionPanel;
		public OnOffControl mInfoTab;
		public Text mLockedText;
		public GameObject mTapArea;
		public GameObject mTabCheffsNewIcon;
		public Text mTabCheffsNewIconNotifText;
		public GameObject mTabStaffNewIcon;
		public Text mTabStaffNewIconNotifText;
		public GameObject mChefHatIcon;
		public GameObject mServingsCountIcon;
		public GameObject mServeIndicatorIcon;
		public Button mMinusButton;
		public Button mPlusButton;
		public Text mSpeedyCountText;
		public Text mSpeedUpHatText;
		public GameObject mShoesIcon;
		public CoverFlowElement mCoverFlowElement;
		public GameObject mCoverFlowItemGORef;
		public GameObject mWaiterSkatesGORef;
		public GameObject mStaffListGORef;
		public GameObject mCoinIcon;
		public UnityEngine.UI.Button mSpeedUpButton;
		public GameObject mBoostInfoHolder;
		public Text mBoostValueText;
		public Text mBoostSpeedUpText;
		public GameObject mServeringCounter;
		public GameObject mRemainingServing;
		public Text mRemainingServingText;
		public Image mSpeedyChefHatIcon;
		public Text mHiredText;
		/// <summary>
		/// Entities shown on the current tab, in carousel order. Index i here matches the i-th
		/// CoverFlowItem built by GetElementsForEntities, so mSelectedItemIndex addresses both.
		/// </summary>
		protected List<SCGameEntity> mCoverFlowItems;
		/// <summary>
		/// Width and height of one carousel cell. It is zero until SetupScene reads the carousel
		/// frame, so SelectTab must not build items before that point.
		/// </summary>
		protected CSize mElementSize;
		/// <summary>
		/// Cursor into mCoverFlowItems for the entry being shown. Nearly every update and purchase
		/// method reads mCoverFlowItems[mSelectedItemIndex] directly. That is why SelectTab resets
		/// this index to 0 when it would fall outside a shorter list.
		/// </summary>
		protected int mSelectedItemIndex;
		/// <summary>
		/// Set by SetSelectedTab. When it is true, LoadPreviousState opens the requested tab
		/// instead of a newly unlocked item or saved state.
		/// </summary>
		protected bool mHasTabToSelect;
		protected SCStaffsTabNames mCurrentSelectedTab;
		protected float mInitialPlaceForBottomElement;
		/// <summary>
		/// Number of speedy-service servings currently chosen with the plus and minus buttons. It
		/// is capped at 100 and floored at the entity's capacity factor.
		/// </summary>
		protected int mCurrentSelectedServingsCount;
		/// <summary>
		/// Chef hats that the current serving count costs. BuyButtonTapped compares it with the
		/// player's hats and spends it.
		/// </summary>
		protected int mChefHatCount;
		/// <summary>
		/// Entity the next SelectTab should jump to. A value of 0 means none, and
		/// CheckForSelectedEntity clears it after one use.
		/// </summary>
		protected uint mSelectedEntityID;
		public GameObject mPILIcon;

		/// <summary>
		/// Awake reads mBottom's local position, so mBottom must be assigned in the scene.
		/// </summary>
		public override void Awake()
		{
            base.Awake ();
			
			mElementSize = CGeometry.CSizeMake(0.0f, 0.0f);	
			mSelectedItemIndex = 0;
			mCurrentSelectedTab = SCStaffsTabNames.eSCStaffsTabPurchase;	
			// Stores the bottom panel's starting local y when the dialog wakes.
			mInitialPlaceForBottomElement = mBottom.transform.localPosition.y;
			// Cleared here, so SetSelectedTab only takes effect when it is called after Awake and
			// before SetupScene runs LoadPreviousState.
			mHasTabToSelect = false;
			
			this.CanCloseDialogForOutsideTap = true;
			// Hides the main UI buttons while the dialog is open. On devices other than iPad the
			// top menu is hidden too. OnDestroy undoes both with the same checks.
			if (SCUserInterfaceManager.Instance ().GetUserInterfaceScene () != null) {
				SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().SetUIButtonsVisibility (false, true, false);
				if (!SCUtilities.IsDeviceIPad ()) {
					SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().SetUITopMenuVisibility (false, true);
				}
			}
		}
		
		/// <summary>
		/// Restores the UI buttons and top menu that Awake hid, and hides the staff banner ad.
		/// </summary>
		public override void OnDestroy()
		{
			if (SCUserInterfaceManager.Instance ().GetUserInterfaceScene () != null) {
				SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().SetUIButtonsVisibility (true, true, false);
				if (!SCUtilities.IsDeviceIPad ()) {
					SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().SetUITopMenuVisibility (true, true);
				}
			}
			// Detaches this scene from the carousel so later callbacks do not reach a destroyed
			// object.
			mCoverFlowElement.SetDelegate (null);
			SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdStaffs);
			base.OnDestroy ();
		}

		#region Setup Scene
		/// <summary>
		/// Localizes static labels, hides the lock and notification badges, and sizes carousel
		/// cells per device. It then loads the previous state, which builds the first tab's items.
		/// Finally it hides the carousel until DialogShowComplete and loads and shows the staff
		/// banner ad.
		/// </summary>
		public override void SetupScene()
		{
			base.SetupScene();
			
			// On iPhone X, when banner config 9 is enabled and AdMob banners can be shown, shifts
			// this object up by 15 local units and mBackBGGO down by 15.
			if (SCUtilities.IsDeviceIPhoneX ()) {
				SCAdConfig bannerAdConfig = SCAdConfigManager.Instance.GetBannerAdConfigWithId(9);
				if (bannerAdConfig != null &&  bannerAdConfig.IsEnabled () && SCAdManager.Instance.CanShowAdMobBannerAds()) {
					Vector3 frame = gameObject.transform.localPosition;
					frame.y += 15f;
					gameObject.transform.localPosition = frame;
					frame = mBackBGGO.transform.localPosition;
					frame.y -= 15f;
					mBackBGGO.transform.localPosition = frame;
				}
			}
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreHeaderText, "store_header_text");
			
			if (mTop != null)
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mNameText, "staff_scene_name");
				// Cleared so no stale name shows before UpdateDescription fills in the selected
				// entity.
				mNameText.text = string.Empty;
				
				if (mBoostValueText != null)
				{
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mBoostValueText, "staff_scene_anergy");
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mBoostSpeedUpText, "staff_scene_anergy");
					
					mBoostSpeedUpText.SetText (CLocalizationManager.Instance().GetLocalizedStringForKey("SC_COOKING_SPEEDUP", string.Empty));
					mBoostValueText.SetText("0");
				}
				
				mLock.SetActive(false);	
				
				if (mApplianceImage != null)
					mApplianceImage.SetActive(false);
				
				if (mApplianceBoost != null)
					mApplianceBoost.SetActive(true);	
				
				mTabCheffsNewIcon.SetActive(false);
				mTabCheffsNewIconNotifText.SetText("0");
				mTabStaffNewIcon.SetActive(false);
				mTabStaffNewIconNotifText.SetText("0");
				
				// The carousel must be initialized and given this delegate before its frame is
				// read and before SelectTab creates elements in it.
				mCoverFlowElement.Initialize();
				mCoverFlowElement.SetDelegate(this);
				CRect frame = mCoverFlowElement.GetFrame();
				
				// Cells are 300 units wide on iPad and 210 elsewhere; the height always follows
				// the carousel frame.
				if (SCUtilities.IsDeviceIPad ()) {
					mElementSize = CGeometry.CSizeMake(300.0f, frame.size.height);
				}
				else{
					mElementSize = CGeometry.CSizeMake(210.0f, frame.size.height);
				}
			}
			
			if (mBottom != null)
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mRequiredText, "staff_scene_req");	
				mRequiredText.gameObject.SetActive(false);	
				
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonText, "staff_scene_hire");		
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "staff_scene_desc");	
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mLockedText, "staff_scene_lckd");	
				mLockedText.gameObject.SetActive(false);
				
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mSpeedUpHatText, "staff_scene_speed_up_hat");		
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mSpeedyCountText, "staff_scene_speedy_cnt");	
				mHiredText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SC_WAITER_HIRED",string.Empty));
			}

			// Create the items for the coverflow element	
			mCoverFlowItems = new List<SCGameEntity>();

			// Reset here; UpdateControls later sets both to the selected skates entity's capacity
			// factor and chef hat cost.
			mCurrentSelectedServingsCount = 0;
			mChefHatCount = 0;
			
			// Load previous state
			LoadPreviousState();
			
			// Kept hidden during the dialog's show animation; DialogShowComplete reactivates it
			// and starts the slide.
			this.mCoverFlowElement.gameObject.SetActive (false);

			SetInfoTabState(false, false);
			SCAdManager.Instance.LoadBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdStaffs);
			SCAdManager.Instance.ShowBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdStaffs);
		}
		#endregion		
		
		/// <summary>
		/// Runs after the dialog's show animation. It reveals the carousel, slides it to
		/// mSelectedItemIndex and, on devices other than iPad, calls CanRender(false, true) on the
		/// tile map scene.
		/// </summary>
		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(inObject);
			this.mCoverFlowElement.gameObject.SetActive (true);
			ShowSubBgAnimation (1);
			ShowCoverflowAnimation();
			
			if (!SCUtilities.IsDeviceIPad ()) {
				SCGameObjectManager.Instance.GetTileMapScene().CanRender(false, true);
			}
		}
		
		/// <summary>
		/// Has an empty body, so calls to it change nothing.
		/// </summary>
		public void ShowBottomPanelWithAnimation()
		{
		}
		
		/// <summary>
		/// GetInfoTabState always returns false, so this only shows the description text when
		/// isFromTutorial is true.
		/// </summary>
		public void BottomPanelMoveUpAnimDidEnd(object inObject, bool isFromTutorial = false)	
		{				
			SetDescriptionPanelState(GetInfoTabState(), isFromTutorial);
			ShowSubBgAnimation(1);
		}
		#region Flip coin animation
		
		/// <summary>
		/// Computes the level that sorts and gates a staff entity. The entity's own unlock level is
		/// the starting point. If the first associated item id is 1021, that level is offset by the
		/// garden restaurant level minus one, or set to 99 when that value is 0 or less. Fixed ids
		/// then override the result, and currency entities return 1. Example: base 5 with garden
		/// level 3 gives 2 + 5 = 7, while garden level 1 gives 99.
		/// </summary>
		public int GetUnlockLevelForStaff(SCGameEntity inStaffEntity)
		{
			int level = 1;
			
			if (inStaffEntity != null)
			{
				level = inStaffEntity.GetUnlockLevel();
				if(inStaffEntity.GetAssociatedItems ().Count > 0 &&
					inStaffEntity.GetAssociatedItems ()[0].mItemID == 1021)
				{
					// The offset is the constructed garden level minus one, so garden level 1
					// still counts as not built.
					int garden = 0;
					garden = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
					if(garden > 0){
						level = garden + level;
					}
					else{
						level = 99;
					}
				}
			}
			// These id and type checks run after the block above, so they replace any level
			// computed there.
			if(inStaffEntity.GetEntityID () == 6020)
			{
				level = 4;
			}
			else if(inStaffEntity.GetEntityID () == 6015)
			{
				level = 2;
			}
			else if(inStaffEntity.GetEntityID () == 6025)
			{
				level = 3;
			}
			else if(inStaffEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeCurrency)
			{
				level = 1;
			}
			return level;	
		}
		
		/// <summary>
		/// Always returns false.
		/// </summary>
		private bool GetInfoTabState()
		{
			bool returnVal = false;
			
			return returnVal;
		}
		
		/// <summary>
		/// Has an empty body, so info-tab toggles reaching it change nothing.
		/// </summary>
		public void SetInfoTabState(bool inState, bool shouldAnimate)
		{
		}
		
		/// <summary>
		/// Only activates the description text, and only for tutorial calls; inState is not read.
		/// </summary>
		public void SetDescriptionPanelState(bool inState, bool isFromTutorial = false)
		{					
			if (mBottom != null && isFromTutorial)
			{
				mDescriptionText.gameObject.SetActive (true);
			}	
			
		}
		#endregion

		/// <summary>
		/// Adds the selected entity's multiplier to the serving count, capped at 100, and
		/// recomputes the chef hat cost. At or below the capacity factor the cost resets to the
		/// base hats required. Above it, the level limit for the new count is added. Example with
		/// multiplier 10 and capacity 20: going from 20 to 30 adds
		/// GetLevelLimitFor(GetNextLimitLevelForLevel(30)) hats. UpdateServings then refreshes the
		/// labels and button states.
		/// </summary>
		public void IncreaseServings()
		{
			if (mCoverFlowItems.Count > 0) {
				SCGameEntity waiter = mCoverFlowItems [mSelectedItemIndex];
				if (waiter != null) {
					mCurrentSelectedServingsCount += waiter.GetMultiplier ();
					// The cap is applied before the hat cost is computed, so the cost step is
					// taken for the capped count.
					if (mCurrentSelectedServingsCount > 100) {
						mCurrentSelectedServingsCount = 100;
					}

					if (mCurrentSelectedServingsCount <= waiter.GetCapacityFactor ()) {
						mChefHatCount = waiter.GetChefHatsRequired ();
					} else {
						int count = waiter.GetLevelLimitFor (waiter.GetNextLimitLevelForLevel (mCurrentSelectedServingsCount));
						mChefHatCount += count;
					}
				}
			}
			UpdateServings ();
		}
		
		/// <summary>
		/// Reverses IncreaseServings in the opposite order. The hat step for the current count is
		/// removed first, then the count drops by the multiplier. Example with multiplier 10 and
		/// capacity 20: at 30, the limit for 30 is subtracted and the count becomes 20. At the
		/// capacity factor, the cost resets to the base hats and the count stays put.
		/// </summary>
		public void DecreaseServings()
		{
			if (mCoverFlowItems.Count > 0) {
				SCGameEntity waiter = mCoverFlowItems [mSelectedItemIndex];
				if (waiter != null) {
					if (mCurrentSelectedServingsCount <= waiter.GetCapacityFactor ()) {
						mChefHatCount = waiter.GetChefHatsRequired ();
					} else {
						int count = waiter.GetLevelLimitFor (waiter.GetNextLimitLevelForLevel (mCurrentSelectedServingsCount));
						mChefHatCount -= count;
					}
					mCurrentSelectedServingsCount -= waiter.GetMultiplier (); 
					// Floors the count at the capacity factor, the smallest purchasable batch.
					if (mCurrentSelectedServingsCount < waiter.GetCapacityFactor ()) {
						mCurrentSelectedServingsCount = waiter.GetCapacityFactor ();
					}
				}
			}
			UpdateServings ();
		}

		/// <summary>
		/// Refreshes the plus/minus states and labels from the current count and hat cost. Plus
		/// stays enabled below 100, and minus stays enabled above the capacity factor. Example: a
		/// count of 100 disables plus, and a count equal to the capacity factor disables minus.
		/// </summary>
		public void UpdateServings(){
			if (mCoverFlowItems.Count > 0) {
				SCGameEntity waiter = mCoverFlowItems [mSelectedItemIndex];
				if (waiter != null) {
					bool isUpEnabled = mCurrentSelectedServingsCount < 100;
					bool isDownEnabled = mCurrentSelectedServingsCount > waiter.GetCapacityFactor ();

					mPlusButton.interactable = isUpEnabled;
					mMinusButton.interactable = isDownEnabled;

					mSpeedUpHatText.SetText (string.Format ("{0}", mChefHatCount));
					mSpeedyCountText.SetText ("x" + string.Format ("{0}", mCurrentSelectedServingsCount));
				}
			}
		}
		
		
		#region Select and Sort Coverflow items
		/// <summary>
		/// Orders the current tab by GetUnlockLevelForStaff, lowest first. List.Sort is not stable,
		/// so entries with equal levels have no guaranteed relative order.
		/// </summary>
		public void SortCoverFlowItems()
		{
			if (mCoverFlowItems.Count > 0)
			{
				mCoverFlowItems.Sort(SCStaffsSceneSort);
			}	
			
		}
		
		/// <summary>
		/// Comparison delegate for List.Sort. CheckForNewItemIndex uses it too, so the chef indices
		/// it computes line up with SelectTab's sorted order.
		/// </summary>
		private int SCStaffsSceneSort(SCGameEntity entity1 , SCGameEntity entity2 )
		{
			return (GetUnlockLevelForStaff(entity1).CompareTo(GetUnlockLevelForStaff(entity2)));
		}
		#endregion
		
		#region Scene State Save & Restore routines
		/// <summary>
		/// Stores the selected index and tab (as an int) in the per-type save dictionary, keyed by
		/// the member names that CUtilities.GetMemberName produces. LoadPreviousState reads them
		/// back with the same calls. The dictionary is created and registered on first use.
		/// </summary>
		public void SaveCurrentState()
		{
			Dictionary<string, object> lKeyValues =  SCUserInterfaceManager.Instance().GetSaveState(typeof(StaffsScene).ToString());		
			if (lKeyValues == null)
			{
				lKeyValues = new Dictionary<string, object>();
				SCUserInterfaceManager.Instance().SaveState(typeof(StaffsScene).ToString(), lKeyValues);
			}	
			
			AddToDictionary(lKeyValues, CUtilities.GetMemberName(() => mSelectedItemIndex), mSelectedItemIndex);
			AddToDictionary(lKeyValues, CUtilities.GetMemberName(() => mCurrentSelectedTab), (int) mCurrentSelectedTab);			
		}
		
		/// <summary>
		/// Inserts the key or overwrites it, so repeated saves replace older values instead of
		/// throwing on a duplicate key.
		/// </summary>
		private void AddToDictionary(Dictionary<String, object> dictionary, string key, System.Object value)
		{
			if (dictionary.ContainsKey(key))
				dictionary[key] = value;
			else
				dictionary.Add(key, value);
		}
		
		/// <summary>
		/// Chooses the opening tab in this order: first an explicit SetSelectedTab request, then a
		/// newly unlocked chef or waiter (CheckForNewItemIndex also sets the index), then the saved
		/// tab and index, and finally the purchase tab at index 0. Every path ends in SelectTab.
		/// </summary>
		public void LoadPreviousState()
		{
			if (mHasTabToSelect)
			{
				SelectTab(mCurrentSelectedTab);
			}
			else
			{
				bool isNotify = CheckForNewItemIndex ();
				if (isNotify) {
					SelectTab (mCurrentSelectedTab);
				} else {
					System.Object lState = SCUserInterfaceManager.Instance ().GetSaveState (typeof(StaffsScene).ToString ());		
					if (lState != null) {
						// The tab was saved as an int and is cast back here. The index goes
						// through Convert.ToInt32 because the dictionary holds it as object.
						mCurrentSelectedTab = (SCStaffsTabNames)((Dictionary<String, System.Object>)lState) [CUtilities.GetMemberName (() => mCurrentSelectedTab)];
						mSelectedItemIndex = Convert.ToInt32 (((Dictionary<String, System.Object>)lState) [CUtilities.GetMemberName (() => mSelectedItemIndex)]);
						SelectTab (mCurrentSelectedTab);				
					} else {
						mSelectedItemIndex = 0;
						SelectTab (SCStaffsTabNames.eSCStaffsTabPurchase);
					}
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Must be called before SetupScene for the request to be honored. The index is not
		/// changed, so the tab opens at whatever mSelectedItemIndex holds.
		/// </summary>
		public void SetSelectedTab(SCStaffsTabNames inTab)
		{
			mCurrentSelectedTab = inTab;
			mHasTabToSelect = true;
		}
		
		/// <summary>
		/// Sets the entity id that the next SelectTab should select.
		/// </summary>
		public void SelectedEntityID(uint inSelectedEntityID)
		{
			mSelectedEntityID = inSelectedEntityID;
		}

		/// <summary>
		/// Moves the cursor to the first item whose entity id matches mSelectedEntityID. If none
		/// matches, the index is left unchanged. The id is cleared in both cases, so a request
		/// applies to one tab build only.
		/// </summary>
		private void CheckForSelectedEntity(){
			if (mSelectedEntityID > 0) {
				int itemToSelectIndex = -1;
				for (int i = 0; i < mCoverFlowItems.Count; i++) {
					if (mCoverFlowItems [i].GetEntityID () == mSelectedEntityID) {
						itemToSelectIndex = i;
						break;
					}
				}

				if (itemToSelectIndex != -1) {
					mSelectedItemIndex = itemToSelectIndex;
				}
			}

			mSelectedEntityID = 0;
		}

		/// <summary>
		/// Rebuilds the carousel for a tab. It turns off the old tab's button, loads that tab's
		/// entities, sorts them, creates carousel elements and sets the buy button's enabled look.
		/// It then applies any requested entity, clamps the index, redraws, refreshes both tabs'
		/// new-item badges and slides to the selection.
		/// </summary>
		public void SelectTab(SCStaffsTabNames inSelectedTab)
		{
			mCoverFlowItems.Clear ();
			// Runs before mCurrentSelectedTab is overwritten, so it turns off the previous tab's
			// button rather than the new one.
			RestorePreviousTab ();

			mCurrentSelectedTab = inSelectedTab;
			switch (inSelectedTab)
			{			
			case SCStaffsTabNames.eSCStaffsTabPurchase:	
				if (mStoreHeaderText != null)
				{
					mStoreHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_STAFF_CHEFS_HDR", string.Empty));
				}
				mTabCheffsButton.SetState(true);
				// Chef entities are actors of subtypes 3 and 4, joined into one list before
				// sorting.
				mCoverFlowItems = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, 3);
				List<SCGameEntity> dessertCheffs = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, 4);
				mCoverFlowItems.AddRange(dessertCheffs);
				break;
				
			case SCStaffsTabNames.eSCStaffsTabBoosters:
				if (mStoreHeaderText != null)
				{
					mStoreHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_STAFF_WAITERS_HDR", string.Empty));
				}
				mTabStaffButton.SetState(true);
				// Entity 15006 is listed only once the user's level reaches its unlock level.
				// Entities 6025, 6020 and 6015 are always added.
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(15006);
				if(gameEntity != null && gameEntity.GetUnlockLevel() <= SCUserDetailsManager.Instance.GetCurrentUserLevelNumber())
				{
					mCoverFlowItems.Add(gameEntity);	
				}
				SCGameEntity gameEntity1 = SCGameEntityManager.Instance.GetGameEntity(6025);
				mCoverFlowItems.Add(gameEntity1);
				SCGameEntity gameEntity2 = SCGameEntityManager.Instance.GetGameEntity(6020);
				mCoverFlowItems.Add(gameEntity2);
				SCGameEntity gameEntity3 = SCGameEntityManager.Instance.GetGameEntity(6015);
				mCoverFlowItems.Add(gameEntity3);
				break;
			
			}
			
			SortCoverFlowItems();
			
			CoverFlowInfo info;
			// Layout differs per device: iPad uses a 225 gap, scale 1.9 and y offset -45, while
			// other devices use 130, 2.2 and -20. Both show one neighbor on each side.
			if (SCUtilities.IsDeviceIPad ()) {
				info.numberOfElements = mCoverFlowItems.Count;
				info.gapBetweenElement = 225;
				info.visibleCountOfElementInOneEnd = 1;
				info.elementSize = mElementSize;
				info.elementScaleValue = 1.9f;
				info.elementYDisplacementValue = -45;
			} else {
				info.numberOfElements = mCoverFlowItems.Count;
				info.gapBetweenElement = 130;
				info.visibleCountOfElementInOneEnd = 1;
				info.elementSize = mElementSize;
				info.elementScaleValue = 2.2f;
				info.elementYDisplacementValue = -20;
			}
			
			List<CoverFlowItem> coverFlowElements = GetElementsForEntities();
			
			mCoverFlowElement.InitializeAndCreateCoverFlowElements(info, coverFlowElements);
			
			// An empty tab leaves the buy button disabled with grey text and a greyscale coin.
			// UpdateControls may change these again for the selected item.
			mBuyButton.interactable = mCoverFlowItems.Count > 0;
			if (!mBuyButton.IsInteractable())
			{
				mBuyButtonText.SetButtonTextEnable(false);
				mCoinIcon.GetComponent<UnityEngine.UI.Image>().SetGrayScale(true);
			}
			else
			{
				mBuyButtonText.SetButtonTextEnable(true);
                mCoinIcon.GetComponent<Image>().material = null;
			}
			
			CheckForSelectedEntity ();

			// Clamps after CheckForSelectedEntity, so an index left over from a longer list (or
			// from saved state) falls back to the first item before UpdateScene indexes the list.
			if (mSelectedItemIndex >= mCoverFlowItems.Count) {
				mSelectedItemIndex = 0;
			}

			UpdateScene(null);
			mTabCheffsNewIcon.SetActive(false);

			// The chef tab badge counts unlocked actor entities of subtypes 3 and 4. The staff tab
			// badge below counts actors of subtypes 5 and 6 plus currency entities of subtype 5. A
			// badge stays hidden when its count is 0.
			int unlockedCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeActor, 3);
			unlockedCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeActor, 4);
			
			if (unlockedCount > 0)
			{
				mTabCheffsNewIcon.SetActive(true);
				mTabCheffsNewIconNotifText.SetText(CUtilities.CStringWithFormat("%d", unlockedCount));
			}
			
			mTabStaffNewIcon.SetActive(false);
			unlockedCount = SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeActor, 5u);
			unlockedCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeActor, 6u);
			unlockedCount += SCGameStateManager.Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeCurrency, 5u);
			
			if (unlockedCount > 0)
			{
				mTabStaffNewIcon.SetActive(true);
				mTabStaffNewIconNotifText.SetText(string.Format("{0}", unlockedCount));
			}
			
			ShowCoverflowAnimation();

		}

		/// <summary>
		/// Looks for the first newly unlocked entity, checking chefs in sorted order first and then
		/// the waiter list in insertion order. It sets mSelectedItemIndex and mCurrentSelectedTab
		/// to that entity and returns true. When nothing is new, it returns false and leaves both
		/// fields untouched.
		/// </summary>
		public bool CheckForNewItemIndex(){
			bool isNew = false;
			List<SCGameEntity> cheffsElements = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, 3);
			List<SCGameEntity> dessertCheffElements = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor, 4);
			cheffsElements.AddRange(dessertCheffElements);
			if (cheffsElements.Count > 0) {
				cheffsElements.Sort (SCStaffsSceneSort);
			}
			for (int i = 0; i < cheffsElements.Count; i++) {
				SCGameEntity entity = cheffsElements [i];
				if (SCGameStateManager.Instance.IsNewUnlockedItem (entity.GetEntityID ())) {
					mSelectedItemIndex = i;
					mCurrentSelectedTab = SCStaffsTabNames.eSCStaffsTabPurchase;
					isNew = true;
					break;
				}
			}

			if (!isNew) {
				// Builds the waiter list with the same membership rules that SelectTab uses for
				// the boosters tab.
				List<SCGameEntity> waiterElements = new List<SCGameEntity> ();
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity (15006);
				if (gameEntity != null && gameEntity.GetUnlockLevel () <= SCUserDetailsManager.Instance.GetCurrentUserLevelNumber ()) {
					waiterElements.Add (gameEntity);	
				}
				SCGameEntity gameEntity1 = SCGameEntityManager.Instance.GetGameEntity (6025);
				waiterElements.Add (gameEntity1);
				SCGameEntity gameEntity2 = SCGameEntityManager.Instance.GetGameEntity (6020);
				waiterElements.Add (gameEntity2);
				SCGameEntity gameEntity3 = SCGameEntityManager.Instance.GetGameEntity (6015);
				waiterElements.Add (gameEntity3);

				for (int i = 0; i < waiterElements.Count; i++) {
					SCGameEntity entity = waiterElements [i];
					if (SCGameStateManager.Instance.IsNewUnlockedItem (entity.GetEntityID ())) {
						mSelectedItemIndex = i;
						mCurrentSelectedTab = SCStaffsTabNames.eSCStaffsTabBoosters;
						isNew = true;
						break;
					}
				}
			}
			return isNew;
		}
		
		#region create elements for entities
		/// <summary>
		/// Creates one carousel item per entity in mCoverFlowItems, in the same order. It depends
		/// on mCurrentSelectedTab already being set to the tab being built. Any other tab value
		/// returns an empty list.
		/// </summary>
		public List<CoverFlowItem> GetElementsForEntities()
		{
			List<CoverFlowItem> returnVal = new List<CoverFlowItem>();
			
			if (mCurrentSelectedTab == SCStaffsTabNames.eSCStaffsTabPurchase)
			{
				for (int i = 0; i < mCoverFlowItems.Count; i++)
				{
					SCGameEntity waiter = mCoverFlowItems[i];
					GameObject lCoverFlowElementContainer = (GameObject)Instantiate(mCoverFlowItemGORef);	
					CoverFlowItem coverItem = lCoverFlowElementContainer.GetComponent<CoverFlowItem>();
					coverItem.SetFrame(CGeometry.CRectMake(0.0f, 0.0f, mElementSize.width, mElementSize.height));
					coverItem.SetColor(SCDefaults.SC_CLEAR_COLOR);
					
					//if entity has applince display two boxex
					{
						// Each chef cell carries a staff list element that shows the chef image
						// and, when the entity has an associated item, that item's appliance
						// image. On iPad the element is raised by its own rect height.
						GameObject lWaiterSkate = (GameObject)Instantiate(mStaffListGORef);	
						lWaiterSkate.transform.SetParent(lCoverFlowElementContainer.transform);
						lWaiterSkate.transform.localPosition = Vector3.zero;
						lWaiterSkate.transform.localScale = Vector3.one;		
						if (SCUtilities.IsDeviceIPad ()) {
							Vector3 tempPosition = Vector3.zero;
							tempPosition.y = lWaiterSkate.GetComponent<RectTransform> ().rect.height;
							lWaiterSkate.transform.localPosition = tempPosition;
						}

						StaffListElement wsElem = lWaiterSkate.GetComponent<StaffListElement>();
						if(waiter.GetAssociatedItems().Count > 0)
						{
							uint itemid = (uint)waiter.GetAssociatedItems()[0].mItemID;
							SCGameEntity applianceEntity = SCGameEntityManager.Instance.GetGameEntity(itemid);

							// Starts clear; the appliance sprite is filled in later by a delayed
							// call.
							wsElem.mAppliance.color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_CLEAR_COLOR);
							// Staggers appliance image loads by distance from the selected cell,
							// so images near the selection load first. Example: with index 2
							// selected, item 5 waits SC_ITEM_LOAD_START_DELAY / 2 + 3 *
							// SC_ITEM_LOAD_OFFSET_DELAY.
							int loadIndex = i;
							if (mSelectedItemIndex > 0) {
								loadIndex = Math.Abs(i - mSelectedItemIndex);
							}
							// applianceEntity and wsElem are declared inside the loop, so each
							// delayed call loads its own cell's image.
							LeanTween.delayedCall(SC_ITEM_LOAD_START_DELAY / 2f + (SC_ITEM_LOAD_OFFSET_DELAY * loadIndex), () => {
								LoadEntityImageToElement(applianceEntity, wsElem.mAppliance, false, string.Empty);
							});
						}
						else
						{							
							wsElem.mAppliance.gameObject.SetActive(false);
						}
						LoadEntityImageToElement(waiter, wsElem.mChef, false, string.Empty);
					}
					

					// Newly unlocked entities get a NEW label placed near the cell's upper right.
					// Its x offset uses 0.75 of the icon width on phones and 0.5 on iPad.
					if (SCGameStateManager.Instance.IsNewUnlockedItem(waiter.GetEntityID()))
					{
						CSize newSize = SCUtilities.GetUIScaledSize(SCDefaults.SC_NEW_ICON_SIZE);
						float newWidthFactor = 0.75f;
						float newHeightFactor = 0.5f;
						if (SCUtilities.IsDeviceIPad ()) {
							newWidthFactor = 0.5f;
						}
						UIUtilities.AddLocalizedText("NEW", lCoverFlowElementContainer.transform, CGeometry.CRectMake(mElementSize.width * 0.5f - newSize.width * newWidthFactor, mElementSize.height * 0.5f - newSize.height * newHeightFactor, newSize.width, newSize.height), 0.0f);
					}
					
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mBoostValueText, "staff_scene_anergy");
					// Set on every pass, so the label ends up with the last entity's multiplier
					// until UpdateDescription writes the selected entity's value.
					mBoostValueText.SetText(CUtilities.CStringWithFormat("%d%%", waiter.GetMultiplier()));

					returnVal.Add(coverItem);
				}
			}
			else if (mCurrentSelectedTab == SCStaffsTabNames.eSCStaffsTabBoosters)
			{
				for (int i = 0; i < mCoverFlowItems.Count; i++)
				{
					SCGameEntity waiter = mCoverFlowItems[i];
					
					GameObject lCoverFlowItemContainer = (GameObject)Instantiate(mCoverFlowItemGORef);
					RectTransform lContainerRectTransform = lCoverFlowItemContainer.GetComponent<RectTransform>();

					lContainerRectTransform.localPosition = UnityEngine.Vector3.zero;
					lContainerRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, mElementSize.width);
					lContainerRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, mElementSize.height);
					CoverFlowItem coverItem = lCoverFlowItemContainer.GetComponent<CoverFlowItem>();

					
					coverItem.SetColor(SCDefaults.SC_CLEAR_COLOR);
					
					WaiterSkatesElement waiterSkatesElement = null;
					// Currency entities of subtype 5 get the skates prefab instead of the plain
					// item image. Its second and third variants appear only when game objects of
					// entity 6015 or 6025 exist in the world.
					if (waiter.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeCurrency && waiter.GetEntitySubType() == 5)
					{
						coverItem.mItemImage.gameObject.SetActive(false);
						
						GameObject waiterSkate = (GameObject)Instantiate(mWaiterSkatesGORef);
						waiterSkate.transform.SetParent(lCoverFlowItemContainer.transform);
						waiterSkate.transform.localPosition = Vector3.zero;
						waiterSkate.transform.localScale = Vector3.one;		
						waiterSkatesElement = waiterSkate.GetComponent<WaiterSkatesElement>();

						List<SCGameObject> wList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(6015);
						List<SCGameObject> wList1 = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(6025);

						waiterSkatesElement.mSkatingBoot.SetActive(true);
						waiterSkatesElement.mWaiterSkatesTwo.SetActive(wList.Count > 0);
						waiterSkatesElement.mWaiterSkatesThree.SetActive(wList1.Count > 0);
					}
					else
					{						
						LoadEntityImageToElement(waiter, coverItem.mItemImage, false, string.Empty);
					}
					
					if (SCGameStateManager.Instance.IsNewUnlockedItem(waiter.GetEntityID()))
					{
						// The NEW label offsets differ per device and between skates and other
						// waiters. A negative height factor moves the label below the cell's
						// middle instead of above it.
						CSize newSize = SCUtilities.GetUIScaledSize(SCDefaults.SC_NEW_ICON_SIZE);
						float newWidthFactor = 0.75f;
						float newHeightFactor = 0.5f;
						if (SCUtilities.IsDeviceIPad ()) {
							newWidthFactor = 0.5f;
							if (waiter.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeCurrency && waiter.GetEntitySubType () == 5) {
								newHeightFactor = -0.3f;
							} else {
								newWidthFactor = 1.0f;
							}
						} else {
							if (waiter.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeCurrency && waiter.GetEntitySubType () == 5) {
								newWidthFactor = 0.75f;
								newHeightFactor = 0.3f;
							}else{
								newWidthFactor = 1.3f;
							}
						}
						UIUtilities.AddLocalizedText("NEW", lCoverFlowItemContainer.transform, CGeometry.CRectMake(mElementSize.width * 0.5f - newSize.width * newWidthFactor, mElementSize.height * 0.5f - newSize.height * newHeightFactor, newSize.width, newSize.height), 0.0f);
					}
					returnVal.Add(coverItem);
				}
			}
			
			return returnVal;
		}
		
		/// <summary>
		/// Turns off the tab button that matches mCurrentSelectedTab, so it must run before that
		/// field changes.
		/// </summary>
		public void RestorePreviousTab()
		{
			switch (mCurrentSelectedTab)
			{
			case SCStaffsTabNames.eSCStaffsTabPurchase:
				this.mTabCheffsButton.SetState(false);
				break;
			case SCStaffsTabNames.eSCStaffsTabBoosters:
				this.mTabStaffButton.SetState(false);
				break;
			
			}
		}
		
		#endregion

		#region Update scene
		/// <summary>
		/// Redraws texts first, then buttons. UpdateControls resets the speedy-service serving
		/// count and hat cost, so any redraw discards a plus/minus choice.
		/// </summary>
		public void UpdateScene(System.Object inVal)
		{
			UpdateDescription();
			UpdateControls();
		}
		
		/// <summary>
		/// Fills the name, description, lock and required texts for the selected entity. On the
		/// purchase tab an entity is either garden-locked, level-locked or unlocked, and each case
		/// has its own hire text. On the boosters tab, ids 6025, 6015 and 6020 each have their own
		/// unlock condition. Nothing happens when the tab is empty.
		/// </summary>
		public void UpdateDescription()
		{
			mBoostInfoHolder.SetActive(false);
			if (mCoverFlowItems.Count > 0)
			{
				SCGameEntity gameEntity = mCoverFlowItems[mSelectedItemIndex];
				uint userLevel = 0U;
				
				userLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				uint unlockLevel = (uint)GetUnlockLevelForStaff(gameEntity);
				// Decorative entities of subtype 1 are counted from this list to gate waiters 6025
				// and 6015.
				List<SCGameObject> tableGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1);
				
				bool hasWaiter = false;
				
				mServeIndicatorIcon.SetActive(false);
				mServingsCountIcon.SetActive(false);
				mChefHatIcon.SetActive(false);
				mCoinIcon.SetActive(true);
				
				// Staff is Cook
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mRequiredText, "staff_scene_req");	
				if (mCurrentSelectedTab == SCStaffsTabNames.eSCStaffsTabPurchase)
				{
					int gardenLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
					// Garden lock takes precedence over the level lock: item 1021 chefs show the
					// garden message while the garden level minus one is 0 or less.
					if(gardenLevel <= 0 && gameEntity.GetAssociatedItems ().Count > 0 &&
					   gameEntity.GetAssociatedItems ()[0].mItemID == 1021)
					{
						mDescriptionText.gameObject.SetActive(true);
						mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("AVAILABLE_ON_HIRE_GARDEN_REST",string.Empty));
						if (mLockedText != null)
							mLockedText.gameObject.SetActive(false);
						
						mLock.SetActive(true);
						
						if (mApplianceBoost != null)
							mApplianceBoost.SetActive(false);	
						////Required Text
						mRequiredText.gameObject.SetActive(false);
					}
					else if (unlockLevel > userLevel)
					{			
						string availableForHire = CLocalizationManager.Instance().GetLocalizedStringForKey("AVAILABLE_ON_HIRE_AT_LEVEL", string.Empty);
						
						mDescriptionText.gameObject.SetActive(false);
						
						if (mLockedText != null)
						{
							mLockedText.SetText(CUtilities.CStringWithFormat(availableForHire, unlockLevel));
							mLockedText.gameObject.SetActive(true);
						}
						
						mLock.SetActive(true);
						
						if (mApplianceBoost != null)
							mApplianceBoost.SetActive(false);  
						
						//Required Text
						mRequiredText.gameObject.SetActive(false);
						
						// Display required text
						SCCookingStationObject occupiedStation = GetAssociatedStation();
						// A locked chef whose station exists without a chef still shows progress:
						// either the recipes left to cook or the boost to cook time when none are
						// left.
						if (occupiedStation != null && occupiedStation.GetAssociatedChef() == null)
						{
							uint recipesToPrepare = NumberOfRecipesRequiredToCook();
							
							if (recipesToPrepare > 0)
							{
								string currentLanguage = CLocalizationManager.Instance().GetSelectedLanguage();
								
								string cookingMsg = CLocalizationManager.Instance().GetLocalizedStringForKey("COOK_MORE", string.Empty);
								string selectedItem = CLocalizationManager.Instance().GetLocalizedStringForKey(occupiedStation.GetGameEntityRef().GetEntityName() + "_1", string.Empty);
								// Chinese, Korean and Japanese strings take the item name before
								// the count, so the arguments are swapped for those languages.
								if (!currentLanguage.Contains("zh") && !currentLanguage.Contains("ko") && !currentLanguage.Contains("ja"))
								{
									cookingMsg = CUtilities.CStringWithFormat(cookingMsg, recipesToPrepare, selectedItem);
								}
								else
								{
									cookingMsg = CUtilities.CStringWithFormat(cookingMsg, selectedItem, recipesToPrepare);
								}
								
								mRequiredText.SetText(cookingMsg);
								mRequiredText.gameObject.SetActive(true);
							}
							else
							{
								string cookingTime = CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_COOK_TIME", string.Empty);
								cookingTime = CUtilities.CStringWithFormat(cookingTime, CLocalizationManager.Instance().GetLocalizedStringForKey(occupiedStation.GetGameEntityRef().GetEntityName(), string.Empty), gameEntity.GetMultiplier());
								mRequiredText.SetText(cookingTime);
								mRequiredText.gameObject.SetActive(true);
							}				
							
						}
						
					}
					else
					{
						mDescriptionText.gameObject.SetActive(true);
						mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetDescription(),string.Empty));
						
						mBoostInfoHolder.SetActive(true);
						if (mBoostValueText != null)
							mBoostValueText.SetText(CUtilities.CStringWithFormat("%d%%", gameEntity.GetMultiplier()));
						
						if (mLockedText != null)
							mLockedText.gameObject.SetActive(false);		
						
						mLock.SetActive(false);	
						
						if (mApplianceBoost != null)
							mApplianceBoost.SetActive(true);
						
						
						//Required Text
						string currentLanguage = CLocalizationManager.Instance().GetSelectedLanguage();
						SCCookingStationObject occupiedStation = GetAssociatedStation();
						
						// With no station placed for the chef's associated item, the hire text
						// uses the full recipe count from that item's mCount. This path requires
						// the entity to be an SCCharacterEntity with at least one associated item.
						if (GetAssociatedStation() == null)  // Hire
						{
							
							SCCharacterEntity staffEntity = (SCCharacterEntity)mCoverFlowItems[mSelectedItemIndex];
							int itemid = staffEntity.GetAssociatedItems()[0].mItemID;
							
							SCGameEntity gameEntityForItem = SCGameEntityManager.Instance.GetGameEntity((uint)itemid);
							uint recipesRequredToUnlock = (uint)staffEntity.GetAssociatedItems()[0].mCount;
							
							string cookingMsg = CLocalizationManager.Instance().GetLocalizedStringForKey("COOK_MORE", string.Empty);
							string selectedItem = CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntityForItem.GetEntityName() + "_1", string.Empty);
							if (!currentLanguage.Contains("zh") && !currentLanguage.Contains("ko") && !currentLanguage.Contains("ja"))
							{
								cookingMsg = CUtilities.CStringWithFormat(cookingMsg, recipesRequredToUnlock, selectedItem);
							}
							else
							{
								cookingMsg = CUtilities.CStringWithFormat(cookingMsg, selectedItem, recipesRequredToUnlock);
							}
							
							mRequiredText.SetText(cookingMsg);
							mRequiredText.gameObject.SetActive(true);
						}
						else if (occupiedStation.GetAssociatedChef() == null)
						{
							uint recipesToPrepare = NumberOfRecipesRequiredToCook();
							
							if (recipesToPrepare > 0)
							{
								
								string cookingMsg = CLocalizationManager.Instance().GetLocalizedStringForKey("COOK_MORE", string.Empty);
								string selectedItem = CLocalizationManager.Instance().GetLocalizedStringForKey(occupiedStation.GetGameEntityRef().GetEntityName() + "_1", string.Empty);
								if (!currentLanguage.Contains("zh") && !currentLanguage.Contains("ko") && !currentLanguage.Contains("ja"))
								{
									cookingMsg = CUtilities.CStringWithFormat(cookingMsg, recipesToPrepare, selectedItem);
								}
								else
								{
									cookingMsg = CUtilities.CStringWithFormat(cookingMsg, selectedItem, recipesToPrepare);
								}
								
								mRequiredText.SetText(cookingMsg);
								mRequiredText.gameObject.SetActive(true);
							}
							else
							{
								string cookingTime = CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_COOK_TIME", string.Empty);
								cookingTime = CUtilities.CStringWithFormat(cookingTime, CLocalizationManager.Instance().GetLocalizedStringForKey(occupiedStation.GetGameEntityRef().GetEntityName(), string.Empty), gameEntity.GetMultiplier());
								mRequiredText.SetText(cookingTime);
								mRequiredText.gameObject.SetActive(true);
							}				
						}
						else
						{
							// A station that already has a chef means this chef is hired, so the
							// text switches to the hired style.
							SCTextConfigManager.Instance().ApplyTextToTextComponent(mRequiredText, "staff_scene_req_hired");	
							mRequiredText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("COOK_HIRED",string.Empty));
							mRequiredText.gameObject.SetActive(true);
							hasWaiter = true;						
						}
					}
					
					mServeIndicatorIcon.SetActive(false);
					mServingsCountIcon.SetActive(false);
					mChefHatIcon.SetActive(false);
					mCoinIcon.SetActive(true);
					
					mBuyButtonText.SetText(string.Format("{0:n0}", gameEntity.GetPriceCoins()));
				}
				else if (mCurrentSelectedTab == SCStaffsTabNames.eSCStaffsTabBoosters)
				{
					if (gameEntity.GetEntityID() == 6025)
					{
						//for 3rd waiter
						mBoostInfoHolder.SetActive(false);
						mLock.SetActive(true);
						
						if (mApplianceBoost != null)
							mApplianceBoost.SetActive(false);		
						
						//Required Text
						mRequiredText.gameObject.SetActive(false);
						mDescriptionText.gameObject.SetActive(false);	
						mLockedText.gameObject.SetActive(false);
						// Entity 6025 unlocks once the decorative subtype 1 count reaches the
						// configured threshold. Below the threshold it shows the threshold in the
						// locked text. At or above it, it shows the boost description and either
						// the hired text or the boost text.
						if (tableGameObjects.Count < SCGameVariablesConfigManager.Instance().GetTableCntToUnlktirdWaiter())
						{
							int unlockAfterh = SCGameVariablesConfigManager.Instance().GetTableCntToUnlktirdWaiter();
							string availableAfter = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_ON_TABLE", string.Empty);
							
							mDescriptionText.gameObject.SetActive(false);
							
							if (mLockedText != null)
							{
								mLockedText.SetText(CUtilities.CStringWithFormat(availableAfter, unlockAfterh));
								mLockedText.gameObject.SetActive(true);
							}
						}
						else
						{					
							mLock.SetActive(false);
							if (mLockedText != null)
								mLockedText.gameObject.SetActive(false);
							
							if(SCUserDetailsManager.Instance.GetHasHiredThirdWaiter())
							{
								hasWaiter = true;
							}
							
							//Description Text
							mDescriptionText.gameObject.SetActive(true);
							mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_WAITER_TIME", string.Empty));
							//Required Text
							mRequiredText.gameObject.SetActive(true);
							
							if(SCUserDetailsManager.Instance.GetHasHiredThirdWaiter() )
							{
								SCTextConfigManager.Instance().ApplyTextToTextComponent(mRequiredText, "staff_scene_req_hired");	
								mRequiredText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("WAITER_HIRED",string.Empty));
							}
							else
							{
								mRequiredText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_WAITER_TIME", string.Empty));
							}
							////Buy
							mBuyButtonText.SetText(string.Format("{0:n0}", gameEntity.GetPriceCoins()));
						}
						
					}
					else if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor && 
					         gameEntity.GetEntitySubType() == 5) // Waiter Speedy
					{
						mLock.SetActive(false);	
						mBoostInfoHolder.SetActive(false);
						if (mApplianceBoost != null)
							mApplianceBoost.SetActive(false);		
						
						if (mInfoTab != null)
						{
							mInfoTab.gameObject.SetActive(false);
							this.SetInfoTabState(false, false);
						}
						
						if (mLockedText != null)
							mLockedText.gameObject.SetActive(false);	
						
						mRequiredText.gameObject.SetActive(false);
						
						if(gameEntity.GetEntityID () == 6015)
						{
							// Waiter 6015 unlocks at 4 such objects; otherwise it shows the hired
							// text and its description.
							if (tableGameObjects.Count < 4)
							{
								int unlockAfter = 4;
								string availableAfter = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_ON_TABLE_4", string.Empty);
								
								mDescriptionText.gameObject.SetActive(false);
								
								if (mLockedText != null)
								{
									mLockedText.SetText(CUtilities.CStringWithFormat(availableAfter, unlockAfter));
									mLockedText.gameObject.SetActive(true);
									mLock.SetActive(true);
								}
							}
							else
							{		
								mLockedText.gameObject.SetActive(false);
								//Description Text
								mDescriptionText.gameObject.SetActive(true);
								mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetDescription(),string.Empty));	
								//Required Text
								SCTextConfigManager.Instance().ApplyTextToTextComponent(mRequiredText, "staff_scene_req_hired");	
								mRequiredText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("WAITER_HIRED",string.Empty));
								mRequiredText.gameObject.SetActive(true);
							}
						}
						else if(gameEntity.GetEntityID () == 6020)
						{
							// Waiter 6020 unlocks with the garden. It uses the same garden level
							// minus one test as GetUnlockLevelForStaff.
							int gardenLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
							if(gardenLevel <= 0)
							{
								mDescriptionText.gameObject.SetActive(false);
								if (mLockedText != null)
								{
									mLockedText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_ON_GARDEN",string.Empty));
									mLockedText.gameObject.SetActive(true);
									mLock.SetActive(true);
								}
							}
							else {
								//Description Text
								mDescriptionText.gameObject.SetActive(true);
								mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetDescription(),string.Empty));	
								//Required Text
								SCTextConfigManager.Instance().ApplyTextToTextComponent(mRequiredText, "staff_scene_req_hired");	
								mRequiredText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("WAITER_HIRED",string.Empty));
								mRequiredText.gameObject.SetActive(true);
							}
						}
					}
					else if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeCurrency && 
					         gameEntity.GetEntitySubType() == 5) // Waiter Skates
					{
						mLock.SetActive(false);	
						if (mApplianceBoost != null)
							mApplianceBoost.SetActive(false);		
						
						if (mInfoTab != null)
						{
							mInfoTab.gameObject.SetActive(false);
							this.SetInfoTabState(false, false);
						}				
						
						if (mLockedText != null)
							mLockedText.gameObject.SetActive(false);	
						
						////Description Text
						mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetDescription(),string.Empty));
						mDescriptionText.gameObject.SetActive(true);	
						int spedPoints = (int)SCUserDetailsManager.Instance.GetSpeedyServiceCount();
						//Required Text
						if(spedPoints > 0)
						{
							mRequiredText.gameObject.SetActive(false);
						}
						else
						{
							mRequiredText.gameObject.SetActive(false);
							if (mLockedText != null)
							{
								mLockedText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetDescription(),string.Empty));
								mLockedText.gameObject.SetActive(false);
							}
						}
						
						// For skates the cost is in chef hats, so the coin icon is swapped for the
						// serving and hat icons.
						mServeIndicatorIcon.SetActive(true);
						mServingsCountIcon.SetActive(true);
						mChefHatIcon.SetActive(true);
						mCoinIcon.SetActive(false);
						
					}
					
					//Required Text
					mRequiredText.gameObject.SetActive(false);
				}
				
				mNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetEntityName(),string.Empty));
			}
		}
		
		/// <summary>
		/// Sets buttons for the selected entity. It first hides the serving controls and hired
		/// label, shows the buy button, and resets the description font material. Each case then
		/// enables only what applies. The speed-up button's position is captured first so the
		/// free-benefit case can move it while keeping its x and z.
		/// </summary>
		public void UpdateControls()
		{
			mPlusButton.gameObject.SetActive(false);
			mMinusButton.gameObject.SetActive(false);
			mSpeedUpHatText.gameObject.SetActive(false);
			mSpeedyCountText.gameObject.SetActive(false);
			mBuyButton.gameObject.SetActive(true);
			mHiredText.gameObject.SetActive(false);
			
			mBuyButtonText.gameObject.SetActive(true);
			mPILIcon.SetActive (false);
			
			mDescriptionText.SetTextMaterial(SCDefaults.SC_UI_DESC_01_FONT_MATERIAL);
			
			Vector3 originalSpeedUpPos = mSpeedUpButton.GetComponent<RectTransform> ().localPosition;
			
			if (mCurrentSelectedTab == SCStaffsTabNames.eSCStaffsTabPurchase)
			{
				// Setup the UI Buttons
				if (mCoverFlowItems.Count > 0)
				{
					SCGameEntity waiter = mCoverFlowItems[mSelectedItemIndex];
					mBuyButtonText.gameObject.SetActive(true);
					
					int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					
					// A chef can be hired only when it is level-unlocked and its station exists,
					// can cook and has no chef. An occupied or unavailable station shows the hired
					// label, and a missing station disables the button.
					if (GetUnlockLevelForStaff(waiter) <= currentLevel)
					{
						SCCookingStationObject selectedStation = GetAssociatedStation();
						if (selectedStation != null)
						{
							if ((selectedStation.IsAvailableForCooking() && selectedStation.GetAssociatedChef() == null))
							{
								
								mBuyButton.interactable = true;
								mCoinIcon.GetComponent<UnityEngine.UI.Image>().material = null;
								
								SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonText, "staff_scene_hire",  true);
								mBuyButtonText.SetText(string.Format("{0:n0}", waiter.GetPriceCoins()));
								mBuyButtonText.SetButtonTextEnable(true);
							}
							else
							{	
								mBuyButton.interactable = false;
								mCoinIcon.GetComponent<UnityEngine.UI.Image>().SetGrayScale(true);
								mCoinIcon.SetActive(false);
								mHiredText.gameObject.SetActive(true);
								mChefHatIcon.gameObject.SetActive(false);
								mHiredText.SetButtonTextEnable(false);
								mBuyButtonText.gameObject.SetActive(false);
							}
						}
						else
						{
							mBuyButton.interactable = false;
							mCoinIcon.GetComponent<UnityEngine.UI.Image>().SetGrayScale(true);
							mBuyButtonText.SetButtonTextEnable(false);
						}
						
					}
					else
					{
						mBuyButton.interactable = false;
						mCoinIcon.GetComponent<UnityEngine.UI.Image>().SetGrayScale(true);
						mBuyButtonText.SetButtonTextEnable(false);
					}
				}
			}
			else if (mCurrentSelectedTab == SCStaffsTabNames.eSCStaffsTabBoosters)
			{
				SCGameEntity waiter = mCoverFlowItems[mSelectedItemIndex];
				mBuyButtonText.gameObject.SetActive(true);
				
				if (waiter.GetEntityID() == 6025)
				{
					//for 3rd waiter
					List<SCGameObject> tableGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1);
					
					// Third-waiter purchase is offered once the decorative object count meets the
					// threshold and the waiter is not yet hired.
					if (tableGameObjects.Count >= SCGameVariablesConfigManager.Instance().GetTableCntToUnlktirdWaiter() && !SCUserDetailsManager.Instance.GetHasHiredThirdWaiter())
					{
						////Buy
						SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonText, "staff_scene_hire", true);
						mBuyButtonText.SetText(string.Format("{0:n0}", waiter.GetPriceCoins()));
						
						if (SCUserDetailsManager.Instance.GetHasHiredThirdWaiter())
						{
							mBuyButton.interactable = false;
							mCoinIcon.GetComponent<UnityEngine.UI.Image>().SetGrayScale(true);
							mCoinIcon.SetActive(false);
							mHiredText.gameObject.SetActive(true);
							mChefHatIcon.gameObject.SetActive(false);
							mHiredText.SetButtonTextEnable(false);
							mBuyButtonText.gameObject.SetActive(false);
						}
						else
						{
							mBuyButton.interactable = true;
							mCoinIcon.GetComponent<UnityEngine.UI.Image>().material = null;
							mBuyButtonText.SetButtonTextEnable(true);
						}
					}
					else
					{
						mBuyButton.interactable = false;
						mCoinIcon.GetComponent<UnityEngine.UI.Image>().SetGrayScale(true);
						mBuyButtonText.SetButtonTextEnable(false);
					}
				}
				else if(waiter.GetEntityID () == 6020 || waiter.GetEntityID () == 6015)
				{
					mBuyButton.interactable = false;
					mBuyButtonText.gameObject.SetActive(false);
					
					mCoinIcon.SetActive(false);
					mHiredText.gameObject.SetActive(true);
					mChefHatIcon.gameObject.SetActive(false);
					mHiredText.SetButtonTextEnable(false);
				}
				else if(waiter.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeCurrency && 
				        waiter.GetEntitySubType () == 5)
				{
					// Each redraw restarts the purchase at the smallest batch, the capacity
					// factor, at its base hat cost.
					mCurrentSelectedServingsCount = waiter.GetCapacityFactor ();
					mChefHatCount = waiter.GetChefHatsRequired ();
					mBuyButton.interactable = true;
					mSpeedUpButton.interactable = true;
					
					mBuyButtonText.SetButtonTextEnable(true);
					mBuyButtonText.gameObject.SetActive(false);
					mPlusButton.gameObject.SetActive (true);
					mMinusButton.gameObject.SetActive (true);
					mSpeedUpHatText.gameObject.SetActive(true);
					mSpeedyCountText.gameObject.SetActive(true);
					mBuyButton.gameObject.SetActive(false);
					
					
					int spedUpPoints = (int)SCUserDetailsManager.Instance.GetSpeedyServiceCount();
					// Three states follow. When the free-skating benefit is active, a disabled
					// speed-up button shows 10 hats and the benefit text. When speedy points
					// remain, every control is disabled and the remaining count is shown.
					// Otherwise the serving counter is shown and UpdateServings enables
					// plus/minus.
					bool isPILon = SCTelraRaManager.Instance ().IsActive () && SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eFreeSkatingWaiters) > 0;
					if (isPILon) {
						SCTelraRaManager.Instance ().ApplyPILBenefitTextMaterialTo (mDescriptionText, TelraRaBenifitType.eFreeSkatingWaiters, SCDefaults.SC_UI_DESC_01_FONT_MATERIAL);
						mServeringCounter.SetActive (false);
						mRemainingServing.SetActive (false);
						mBuyButton.gameObject.SetActive (false);
						mSpeedUpButton.gameObject.SetActive(true);
						mSpeedUpButton.interactable = false;
						mSpeedyChefHatIcon.GetComponent<UnityEngine.UI.Image>().SetGrayScale(true);
						mSpeedUpHatText.SetButtonTextEnable(false);
						mSpeedUpHatText.SetText ("10");
						float y = SCUtilities.IsDeviceIPad () ? -38f : 3f;
						mSpeedUpButton.GetComponent<RectTransform> ().localPosition = new Vector3 (originalSpeedUpPos.x, y, originalSpeedUpPos.z);
						mDescriptionText.SetText (CLocalizationManager.Instance().GetLocalizedStringForKey("PIL_SKATE_WAITER",string.Empty));
					} else if(spedUpPoints > 0){
						mServeringCounter.SetActive (false);
						mRemainingServing.SetActive (true);
						mBuyButton.interactable = false;
						mSpeedUpButton.interactable = false;
						mCoinIcon.GetComponent<UnityEngine.UI.Image>().SetGrayScale(true);
						mSpeedyChefHatIcon.GetComponent<UnityEngine.UI.Image>().SetGrayScale(true);
						mPlusButton.interactable = false;
						mMinusButton.interactable = false;
						mSpeedUpHatText.SetButtonTextEnable (false);
						mSpeedyCountText.SetButtonTextEnable (false);
						mSpeedUpHatText.SetText(SCUserDetailsManager.Instance.GetSpeedyServiceCount().ToString ());
						mSpeedyCountText.SetText("x" + CUtilities.CStringWithFormat("%d", spedUpPoints));
						mBuyButtonText.SetButtonTextEnable(false);
						
						mRemainingServingText.SetText (spedUpPoints + "/" +SCUserDetailsManager.Instance.GetSpeedyServiceCount());
						string s = CLocalizationManager.Instance().GetLocalizedStringForKey("SPEEDY_SERVICE_AVAL_FOR",string.Empty);
						s = CUtilities.CStringWithFormat(s, spedUpPoints);
						mDescriptionText.SetText(s);
					}else {
						mServeringCounter.SetActive (true);
						mRemainingServing.SetActive (false);
						mCoinIcon.GetComponent<UnityEngine.UI.Image>().material = null;
						mSpeedyChefHatIcon.GetComponent<UnityEngine.UI.Image>().material = null;
						UpdateServings ();
					}
				}
			}
		}
		#endregion
		
		#region Dialog callbacks
		public void CloseDialogDelegate(System.Object inObj)
		{
			CloseDialog();
		}


		/// <summary>
		/// Returns false when the tutorial handler consumes close button 5186, which keeps an
		/// outside tap from closing the dialog during that tutorial step.
		/// </summary>
		public override bool CanCloseDialog ()
		{
			bool retVal = false;
			retVal = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(5186); // close button
			return !retVal;
		}

		/// <summary>
		/// Plays the tap sound and lets the tutorial handler consume the close. If it does not,
		/// this saves the tab and index, cancels timers scheduled on this object, hides the banner
		/// and closes through the base class.
		/// </summary>
		public override void CloseDialog()
		{	
			SCAudioManager.SC_PLAY_SFX("tap");
			
			// Tutorial check for close button
			bool isHandled = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(5186);
			
			if (!isHandled)
			{	
				SaveCurrentState();
				CTimeManager.Instance().RemoveAllSelectorsForObject(this);
				ShowSubBgAnimation(-1);
				SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdStaffs);
				base.CloseDialog();
			}
		}
			
		/// <summary>
		/// Callback form used by the out-of-currency dialog, so a retry after the player buys
		/// currency re-enters the purchase flow.
		/// </summary>
		public void BuyButtonTapped(System.Object inObj)
		{
			BuyButtonTapped (false);
		}

		/// <summary>
		/// Purchases the selected entity along one of three paths. The third waiter (6025) costs
		/// coins. Skates (currency subtype 5) cost mChefHatCount chef hats for
		/// mCurrentSelectedServingsCount servings. Chefs cost coins once their recipes are done, or
		/// a pro-rated cash instant price first. Each successful purchase closes the dialog, and
		/// inBypass is not read.
		/// </summary>
		public void BuyButtonTapped(bool inBypass = false)
		{
			SCGameEntity gameEntity = mCoverFlowItems[mSelectedItemIndex];
				
			if (gameEntity.GetEntityID() == 6025) // 3rd waiter
			{					
				if (SCUserDetailsManager.Instance.GetCoinsCount() >= gameEntity.GetPriceCoins())
				{
					string objectName = gameEntity.GetEntityName();
					
					// Analytics
					SCEventManager.Instance.SendVirtualItemPurchaseEvent(objectName, SCEventNames.VIRTUAL_CURRENCY_COINS, gameEntity.GetPriceCoins(), 1);
					SCEventManager.Instance.SendSimplePurchaseEvent(2, objectName, -1);
					
					// The hired flag is set before spending and spawning, so CheckAndSpownWaiters
					// sees the waiter as hired.
					SCUserDetailsManager.Instance.SetHasHiredThirdWaiter(true);
					SCUserDetailsManager.Instance.SpendCoins(gameEntity.GetPriceCoins());
					
					SCGameObjectManager.Instance.CheckAndSpownWaiters();
					
				CloseDialog();
				}
				else
				{
					SCEventManager.Instance.SetBypassGlobalVariables(gameEntity.GetEntityName(), 3);
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyCoins, (uint)gameEntity.GetPriceCoins(), BuyButtonTapped, null);
				}		
			}
			else if(gameEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeCurrency && 
			        gameEntity.GetEntitySubType () == 5)
			{
				if (SCUserDetailsManager.Instance.GetChefHats(1) >= mChefHatCount)
				{
					string objectName = gameEntity.GetEntityName();
					
					// Analytics
					SCEventManager.Instance.SendSimplePurchaseEvent(2, objectName, -1);
					SCEventManager.Instance.SendWaiterRealtedEvents(2, mCurrentSelectedServingsCount);
					SCEventManager.Instance.SendChefHatSinkEvent(3, 0, 1, mCurrentSelectedServingsCount, string.Empty);
					
					// Servings are added and waiters updated before the hats are spent and the
					// dialog closed.
					SCUserDetailsManager.Instance.AddToSpeedyService (mCurrentSelectedServingsCount);
					SCWaiterManager.Instance.UpdateWaitersForSkating ();
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowSpeedyServiceActiveDialog(mCurrentSelectedServingsCount);
					SCUserDetailsManager.Instance.SpendChefHats(1, mChefHatCount);
					CloseDialog();
				}
				else
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyChefHats);
				}
			}
			else 
			{	
				// Coins buy a chef only when no recipes remain. This path requires the selected
				// entity to be an SCCharacterEntity with an associated item and a placed station,
				// as NumberOfRecipesRequiredToCook reads both.
				if (NumberOfRecipesRequiredToCook() == 0)
				{
					if (SCUserDetailsManager.Instance.GetCoinsCount() >=  gameEntity.GetPriceCoins())
					{
						string objectName = gameEntity.GetEntityName();
						
						// Analytics
						SCEventManager.Instance.SendVirtualItemPurchaseEvent(objectName, SCEventNames.VIRTUAL_CURRENCY_COINS, gameEntity.GetPriceCoins(), 1);
						SCEventManager.Instance.SendSimplePurchaseEvent(2, objectName, -1);
						
						SCUserInterfaceManager.Instance().AddNewGameObject(gameEntity.GetEntityType (), gameEntity.GetEntityID(), false);	
						SCUserDetailsManager.Instance.SpendCoins(gameEntity.GetPriceCoins ());
						SCEventManager.Instance.SendCoinSinksByLevelEvent(4, gameEntity.GetPriceCoins());
						CloseDialog();
					}
					else
					{
						SCEventManager.Instance.SetBypassGlobalVariables(gameEntity.GetEntityName(), 3);
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyCoins, (uint)gameEntity.GetPriceCoins(), BuyButtonTapped, null);
					}
				}
				else // cook instant
				{
					int priceCash = gameEntity.GetPriceCash();
					SCCookingStationObject occupiedStation = GetAssociatedStation();
					SCCharacterEntity staffEntity = (SCCharacterEntity)mCoverFlowItems[mSelectedItemIndex];
					int recipesToCook = staffEntity.GetAssociatedItems()[0].mCount;
					
					// The instant price scales with the fraction of recipes still to cook, rounded
					// up. Example: cash price 25, 10 recipes, 3 cooked gives 25 * 0.7 = 17.5,
					// charged as 18.
					float factor = 1 - (occupiedStation.GetNumberOfRecipesCooked() / (float)recipesToCook);
					priceCash = (int) Math.Ceiling((priceCash * factor));
					SCEventManager.Instance.SetBypassGlobalVariables(staffEntity.GetEntityName(), 3);
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInstantDialog(SCInstantType.eSCInstantHire, (uint)priceCash, new List<InstantPurchaseInfo>(), DoInstantHire, CloseDialogDelegate, null);	
				}
			}
		}
		
		/// <summary>
		/// Confirm callback of the instant dialog. It marks the station as having cooked all
		/// required recipes, so NumberOfRecipesRequiredToCook returns 0. The repeated
		/// BuyButtonTapped call then takes the coin purchase path.
		/// </summary>
		public void DoInstantHire(System.Object inObj)
		{			
			SCCookingStationObject occupiedStation = GetAssociatedStation();
			SCCharacterEntity staffEntity = (SCCharacterEntity)mCoverFlowItems[mSelectedItemIndex];
			int recipesToCook = staffEntity.GetAssociatedItems()[0].mCount;
			
			if (occupiedStation != null)
			{	
				occupiedStation.SetNumberOfRecipesCooked(recipesToCook);
			}
			
			UpdateDescription();
			BuyButtonTapped(true);
		}
		#endregion
		
		#region Delegates -- Coverflow Element
		/// <summary>
		/// Carousel delegate called when the centered cell changes. The range check only guards the
		/// info-tab step, which never runs because GetInfoTabState returns false. The index is
		/// assigned whatever it is, the scene redraws, and the entity is marked visited for
		/// new-item tracking.
		/// </summary>
		public void SelectedCoverFlowElementIndex(int inIndex)
		{
			if (mSelectedItemIndex != inIndex)
			{
				if (0 <= inIndex && inIndex < mCoverFlowItems.Count)
				{
					SCGameEntity gameEntity = mCoverFlowItems[inIndex];
					if (GetUnlockLevelForStaff(gameEntity) > SCUserDetailsManager.Instance.GetCurrentLevelNumber() && GetInfoTabState())
					{
						SetInfoTabState(false, true);
					}
				}
			}
			
			mSelectedItemIndex = inIndex;		
			UpdateScene(null);
			if (mCoverFlowItems.Count > 0) {
				SCGameStateManager.Instance.MarkAsVisitedForUnlockedEnity (mCoverFlowItems [mSelectedItemIndex].GetEntityID ());
			}
		}
		
		/// <summary>
		/// Finds the world station for the selected staff's first associated item. It queries
		/// objects of that item's entity type and subtype, then picks the first whose entity id
		/// matches. Returns null when the staff has no associated item or no such station is
		/// placed.
		/// </summary>
		public SCCookingStationObject GetAssociatedStation()
		{
			SCCookingStationObject returnObject = null;
			SCCharacterEntity staffEntity = (SCCharacterEntity) mCoverFlowItems[mSelectedItemIndex];
			
			if (staffEntity.GetAssociatedItems().Count > 0)
			{
				int itemid = staffEntity.GetAssociatedItems()[0].mItemID;
				
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)itemid);
				List<SCGameObject> stationsGORefs = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(gameEntity.GetEntityType(), gameEntity.GetEntitySubType(), false);
				
				for (int i = 0; i < stationsGORefs.Count; i++)
				{
					SCCookingStationObject gameObject = (SCCookingStationObject) stationsGORefs[i];
					if (gameObject.GetGameEntityRef().GetEntityID() == itemid)
					{
						returnObject = gameObject;
						break;
					}
				}
			}
			
			return returnObject;
		}
		
		/// <summary>
		/// Returns the recipes still to cook on the associated station before the chef can be
		/// hired, and never goes below 0. Example: 10 required with 4 cooked gives 6, while 12
		/// cooked gives 0. Expects a placed station and at least one associated item.
		/// </summary>
		public uint NumberOfRecipesRequiredToCook()
		{
			uint returnVal = 0;
			SCCookingStationObject occupiedStation = GetAssociatedStation();
			SCCharacterEntity staffEntity = (SCCharacterEntity)mCoverFlowItems[mSelectedItemIndex];
			int recipesToCook = staffEntity.GetAssociatedItems()[0].mCount;
			
			if (recipesToCook - occupiedStation.GetNumberOfRecipesCooked() > 0)
			{
				returnVal = (uint)recipesToCook - occupiedStation.GetNumberOfRecipesCooked();
			}
			
			return returnVal;
		}
		#endregion
		#region Animate Layers
		/// <summary>
		/// Has an empty body, so the open and close calls that pass a direction change nothing.
		/// </summary>
		public void ShowSubBgAnimation(int inMoveDirection)
		{
		}
	
		/// <summary>
		/// Every branch makes the same two calls: it sets the carousel offset to the selected index
		/// and starts the slide.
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
		#endregion

		/// <summary>
		/// Coverflows the touches moved.
		/// </summary>
		public void CoverFlowTouchesMoved()
		{
		}
		
		/// <summary>
		/// Coverflows the touches ended.
		/// </summary>
		public void CoverFlowTouchesEnded()
		{
		}
		
		public void WillStartToMoveToIndex(int inIndex)
		{
		}
		
		/// <summary>
		/// Reacheds to index.
		/// </summary>
		/// <param name="inIndex">In index.</param>
		public void ReachedToIndex(int inIndex)
		{
		}
		#region MENU BUTTON CALLBACK
		/// <summary>
		/// Tab 0 opens chefs and tab 1 opens boosters, both starting at the first item. Other
		/// values are ignored.
		/// </summary>
		public void OnSelectTab(int inTabIndex)
		{
			switch (inTabIndex)
			{
			case 0: // Chefs
				SCAudioManager.SC_PLAY_SFX("tap");
				mSelectedItemIndex = 0;
				SelectTab(SCStaffsTabNames.eSCStaffsTabPurchase);
				break;
			
			case 1: // Boosters
				SCAudioManager.SC_PLAY_SFX("tap");
				mSelectedItemIndex = 0;
				SelectTab(SCStaffsTabNames.eSCStaffsTabBoosters);
				break;
			}
		}
		
		public void OnClickBuyButton()
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			BuyButtonTapped(false);
		}
		
		/// <summary>
		/// Because GetInfoTabState returns false, this always requests the open state, and the
		/// empty SetInfoTabState ignores it.
		/// </summary>
		public void OnClickInfoButton()
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			SetInfoTabState(!GetInfoTabState(), true);
		}
		
		public void OnClickPlusButton()
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			IncreaseServings();
		}

		public void OnClickMinusButton()
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			DecreaseServings();
		}		
		
		/// <summary>
		/// Raises the click close button event.
		/// </summary>
		public void OnClickCloseButton()
		{
			// Unlike CloseDialog, this path calls base.CloseDialog directly, so it does not save
			// the tab and index, cancel timers or hide the banner. The banner is still hidden
			// later by OnDestroy.
			SCAudioManager.SC_PLAY_SFX("tap");
			// Tutorial check for close button
			bool isHandled = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(5186);
			
			if (!isHandled)
			{	
				base.CloseDialog();
			}
		}
		#endregion
	}	
}

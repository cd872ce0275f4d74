/*
 * Runs the detail dialog for one special object on the game map in two variants, chosen by the
 * entity sub type: a band practice stage with CD fill views and a parking stage with parking fill
 * views. LoadObjectDetailsFor stores the object id, builds one list view per purchasable slot
 * through GetSlotCount and GetElementItemAtIndex, and paints everything through
 * UpdateUIValuesForCurrentState. That method rebuilds every control from the object's slot level,
 * stage level and collected value. Collect and add-supply actions change the object and then call
 * it again, animation end callbacks chain further animations and repaint, and Update repaints when
 * the progress bar falls out of step. Close, collect-button and add-supply paths first offer the
 * tap to the tutorial handler and go on only when it declines.
 */
namespace StarChef
{
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections.Generic;
    using System;
    using UnityEngine.EventSystems;

    /// <summary>
    /// Dialog scene for one special object. Every fill view it creates gets this instance through
    /// SetDelegate, and SelectedObject handles a selection reported with a list index. The object
    /// itself is never held; each method looks it up again by mSelectedSpecialObjectID.
    /// </summary>
    public class SpecialObjectUIScene : DialogScene, SelectableViewDelegate
    {
        public GameObject m_XPIcon;
        public Image m_ProgressBar;
        /// <summary>
        /// Arrow and add-supply group that is moved over the next slot to unlock and hidden once
        /// every slot is unlocked. Its null check gates the add-supply texts and icons in
        /// SetupScene, LoadObjectDetailsFor, UpdateAddSupplyUI and the repaint.
        /// </summary>
        public GameObject m_SupplyPointer;
        public GameObject m_Panel;
        /// <summary>
        /// Reactivated by BuyButtonTapped and CloseButtonTapped when the out-of-currency dialog
        /// hands control back.
        /// </summary>
        public GameObject m_List;
        public Button m_CloseBtn;
        public Button m_CollectBtn;
        public Text m_CollectBtnText;
        public Text m_HeaderText;
        /// <summary>
        /// Shows "collected/max" for the current slot level, and is the target of the attribute pop
        /// after a slot completes.
        /// </summary>
        public Text m_SuppyFillCountText;
        public GameObject m_CoinIcon;
        
        /// <summary>
        /// Hidden in SetupScene, then shown by PopAnimDidEnd to host a particle burst.
        /// </summary>
        public GameObject m_XPCoinBg;
        public GameObject m_CashIcon;
        public GameObject m_ArrowAnimPlace;
        /// <summary>
        /// Currency icon beside the add-supply cost; it is turned on for band practice and parking
        /// stages, while m_GrapsIcon is turned on for the tutor cabinet.
        /// </summary>
        public GameObject m_CoinIcon1;
        public GameObject m_GrapsIcon;
        
        /// <summary>
        /// Only one of m_AddSupplyBtn and m_AddSupplyBtnFlip is shown at a time, chosen by
        /// mIsAddFillElementFlipped; both run AddSupply, and the have/need texts of both layouts
        /// are always written together.
        /// </summary>
        public Button m_AddSupplyBtn;
        public Text m_NeedText;
        public Text m_HaveText;
        public GameObject m_BarreIcon;
        /// <summary>
        /// Disabled in Awake, so the content view cannot be scrolled by the user.
        /// </summary>
        public ScrollRect m_ItemScrollRect;
        /// <summary>
        /// Parent for every fill view instantiated by GetElementItemAtIndex.
        /// </summary>
        public GameObject m_ItemScrollRectContentView;
        /// <summary>
        /// Prefab cloned for each parking slot.
        /// </summary>
        public GameObject m_ParkingFillViewGO;
        /// <summary>
        /// Prefab cloned for each band practice slot.
        /// </summary>
        public GameObject m_CDFillViewGO;
        public GameObject m_WineFillViewGO;
        public Button m_AddSupplyBtnFlip;
        public Text m_NeedTextFlip;
        public Text m_HaveTextFlip;

        /// <summary>
        /// Set after a collect that actually gave values; CloseDialog reads it to decide whether to
        /// show the interstitial ad for a band practice stage.
        /// </summary>
        private bool mHasCollectedRewards = false;
        /// <summary>
        /// Id of the object shown, set by LoadObjectDetailsFor; everything else resolves the object
        /// from it through SCGameObjectManager.
        /// </summary>
        private uint mSelectedSpecialObjectID;
        /// <summary>
        /// Starts false in Awake and is set true once by UpdateAddSupplyUI; no shown code sets it
        /// back, so after three purchased slots the flipped button and texts stay in use.
        /// </summary>
        private bool mIsAddFillElementFlipped;
        /// <summary>
        /// Spacing added to a fill view's width when the supply pointer position is computed: -15
        /// on iPad and -8 elsewhere, so views overlap slightly.
        /// </summary>
        private float mLsitViewPadding;
        /// <summary>
        /// Parking views; entry i belongs to slot i plus the count of default slot infos, because
        /// default slots get no view.
        /// </summary>
        private List<ParkingFillView> mParkingViewList;
        /// <summary>
        /// CD views; entry i belongs to slot i, with no offset.
        /// </summary>
        private List<CDFillView> mCDFillViewList;

        public override void Awake ()
        {
            base.Awake();
            // Lets a tap outside the panel close the dialog through the base class.
            CanCloseDialogForOutsideTap = true;

            mIsAddFillElementFlipped = false;
            mParkingViewList = new List<ParkingFillView> ();
            mCDFillViewList = new List<CDFillView> ();
            // Chosen once per instance; the pointer math in UpdateUIValuesForCurrentState reuses
            // it on every repaint.
            mLsitViewPadding = SCUtilities.IsDeviceIPad () ? -15.0f : -8.0f;
			// Listeners are cleared before each AddListener below so that handlers set on the
			// prefab are not run as well.
			m_ItemScrollRect.enabled = false;

            (m_CloseBtn.onClick).RemoveAllListeners();
            (m_CloseBtn.onClick).AddListener(() => {
                // Goes through CloseThisDialog, which plays the tap sound; the tutorial check
                // happens later inside CloseDialog.
                CloseThisDialog(null);
            });

            (m_CollectBtn.onClick).RemoveAllListeners();
            (m_CollectBtn.onClick).AddListener(() => {
                // Uses OnCLickCollectBtn, so the tutorial handler can take the collect tap before
                // CollectButtonTapped runs.
                OnCLickCollectBtn();
            });

            
            
            (m_AddSupplyBtn.onClick).RemoveAllListeners();
            (m_AddSupplyBtn.onClick).AddListener(() => {
                // Both add-supply buttons call AddSupply directly, so no tap sound plays and
                // m_List is not touched; AddSupply still asks the tutorial handler first.
                AddSupply(null);
            });
            
            
            (m_AddSupplyBtnFlip.onClick).RemoveAllListeners();
            (m_AddSupplyBtnFlip.onClick).AddListener(() => {
                AddSupply(null);
            });
        }

		public override void OnDestroy()
		{
			// Runs at teardown, whatever way the dialog was closed, so terrain UI and the top menu
			// are restored even when CloseDialog was skipped.
			SCSpecialObject lStage = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId(mSelectedSpecialObjectID);
			if(lStage != null)
			{
				// Hands the object's terrain UI back with true once this dialog goes away.
				lStage.UpdateTheTerrainUI(true);
			}
			if(!SCUtilities.IsDeviceIPad())
			{
				// Undoes the SetUITopMenuActive(false) from SetupScene; iPad never hid the menu,
				// so it is left alone there.
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuActive(true);
			}
			base.OnDestroy();
		}
        
        
        /// <summary>
        /// Puts the dialog into a neutral state: texts localized, reward icons hidden and progress
        /// at a placeholder, before object-specific values are applied by LoadObjectDetailsFor and
        /// the repaint.
        /// </summary>
        public override void SetupScene ()
        {
            base.SetupScene ();
            if(!SCUtilities.IsDeviceIPad())
            {
                // The top menu is hidden on non-iPad devices only, matching OnDestroy which shows
                // it again under the same test.
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuActive (false);
            }

            m_ProgressBar.gameObject.SetActive (true);
            // Placeholder fill that the next UpdateUIValuesForCurrentState overwrites with
            // collected/max.
            m_ProgressBar.fillAmount = 0.1f;
            if (m_HeaderText != null) {
                m_HeaderText.text = string.Empty;
                // Header is cleared and styled here; LoadObjectDetailsFor later puts in the
                // localized entity name.
                SCTextConfigManager.Instance ().ApplyTextToTextComponent (m_HeaderText, "spcl_dlg_head", false, true, false);
            }
			(m_CollectBtnText).SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("BTN_COLLECT", string.Empty));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CollectBtnText, "spcl_dlg_clt_btn", false, false, false);
            // Text is cleared here and only styled; the repaint writes the count.
            m_SuppyFillCountText.text = string.Empty;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_SuppyFillCountText, "spcl_dlg_prg", false, false, false);
            // All reward icons start hidden; LoadObjectDetailsFor turns on the icon that fits the
            // sub type.
            m_CoinIcon.SetActive (false);
            m_CashIcon.SetActive (false);
            m_XPCoinBg.SetActive (false);
            m_XPIcon.SetActive (false);
            m_BarreIcon.SetActive (false);

            // Same setup as the flip branch of UpdateAddSupplyUI: arrow shown, both currency icons
            // off, main add button on, and "have" and "/need" labels localized for both layouts
            // until real numbers replace them.
            if (m_SupplyPointer != null) {
                m_ArrowAnimPlace.SetActive(true);
                m_CoinIcon1.SetActive(false);
                m_GrapsIcon.SetActive(false);
                m_AddSupplyBtn.gameObject.SetActive(true);
                (m_HaveText).SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HAVE", string.Empty));
                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HaveText, "spcl_dlg_aply_have", true, false, false);
                (m_HaveTextFlip).SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HAVE", string.Empty));
                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HaveTextFlip, "spcl_dlg_aply_have", true, false, false);
                (m_NeedText).SetText("/" + CLocalizationManager.Instance().GetLocalizedStringForKey("NEED", string.Empty));
                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_NeedText, "spcl_dlg_aply_need", true, false, false);
                (m_NeedTextFlip).SetText("/" + CLocalizationManager.Instance().GetLocalizedStringForKey("NEED", string.Empty));
                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_NeedTextFlip, "spcl_dlg_aply_need", true, false, false);
            }
        }
        
        
        /// <summary>
        /// Entry point for showing an object; it must run before any method that reads
        /// mSelectedSpecialObjectID. It builds the list views for the sub type, paints the initial
        /// state without animation, notifies the tutorial and preloads an ad for band practice
        /// stages.
        /// </summary>
        public void LoadObjectDetailsFor(uint inStageObjectID)
        {
            mSelectedSpecialObjectID = inStageObjectID;
            SCSpecialObject lSpecialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId(inStageObjectID);
            SCGameEntity lSpecialObjectEntity = (SCGameEntity)lSpecialObject.GetGameEntityRef ();

            if (m_HeaderText != null) {
                // The entity name is used as a localization key for the header.
                m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(lSpecialObjectEntity.GetEntityName(), string.Empty));
            }

            if (m_SupplyPointer != null) {
                // Picks the currency icon for the add-supply cost. The tutor cabinet gets the
                // grapes icon here, but only band practice and parking stages get fill views
                // below.
                if (lSpecialObjectEntity.GetEntitySubType() == (uint)SCSchemaManager.SC_SUB_TYPE.BAND_PRACTICE_STAGE) {
                    m_CoinIcon1.SetActive (true);
                } else if (lSpecialObjectEntity.GetEntitySubType() == (uint)SCSchemaManager.SC_SUB_TYPE.TUTOR_CABINET) {
                    m_GrapsIcon.SetActive (true);
                } else if (lSpecialObjectEntity.GetEntitySubType() == (uint)SCSchemaManager.SC_SUB_TYPE.PARKING_STAGE) {
                    m_CoinIcon1.SetActive (true);
                }
            }

            // Views from any earlier load are handed to UIUtilities.RemoveListObjects before new
            // ones are built, so a second call does not add a second row of views.
            UIUtilities.RemoveListObjects<CDFillView> (mCDFillViewList);
            UIUtilities.RemoveListObjects<ParkingFillView> (mParkingViewList);

            if (lSpecialObjectEntity.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.BAND_PRACTICE_STAGE) {
                // Band practice shows the XP icon and hides the barrel icon.
                m_XPIcon.SetActive (true);
                m_BarreIcon.SetActive (false);
                // GetSlotCount is the full slot count for band practice, so view i matches slot i
                // directly.
                for (int i = 0; i < GetSlotCount (); i++) {
                    mCDFillViewList.Add ((CDFillView)GetElementItemAtIndex (i));
                }
            } else if (lSpecialObjectEntity.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.PARKING_STAGE) {
                // For parking GetSlotCount leaves out default slots; with 6 slot infos of which 2
                // are default, 4 views are built and view 0 stands for slot 2.
                for (int i = 0; i < GetSlotCount (); i++) {
                    mParkingViewList.Add ((ParkingFillView)GetElementItemAtIndex (i));
                }
                m_CashIcon.SetActive (true);
            }
            // Initial load without animation: completed CD slots get their ticks turned on at once
            // and alphas are set directly rather than tweened.
            UpdateUIValuesForCurrentState (true, false);

            // The tutorial is told after the UI is painted, so it sees the final layout.
            SCTutorialManager.Instance().GetTutorialHandler ().SpecialObjectUICallback (this);

			if (lSpecialObjectEntity.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.BAND_PRACTICE_STAGE) {
				// Loaded at open so that CloseDialog can show it if a collect happened in between.
				SCAdManager.Instance.LoadInterstiaialAd (SCInterstitialAdConfigId.eSCInterstitialAdConfigIdSingerStage);
			}
        }
        
        
        public override void DialogShowComplete(object inObject)
        {
            // Once the show animation ends, the state is painted again as an initial load, without
            // tweens.
            base.DialogShowComplete(inObject);
            UpdateAfetrAnim();
        }

        /// <summary>
        /// Collects when the object exists and holds a value count above zero; in every case it
        /// then repaints with animation. Parking cash is counted toward the maintenance limit
        /// before the values are collected.
        /// </summary>
        public void CollectButtonTapped ()
        {
            SCSpecialObject lSpecialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId(mSelectedSpecialObjectID);
            if (lSpecialObject != null && lSpecialObject.GetCollectedValueCount() > 0) {
                SCGameEntity lSpecialObjectEntity = (SCGameEntity)lSpecialObject.GetGameEntityRef ();
                if (lSpecialObjectEntity.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.BAND_PRACTICE_STAGE) {
                    // The tutorial is told about a band practice collect before the values move.
                    SCTutorialManager.Instance().GetTutorialHandler().SingerStageCollectTapped();
                }

                Neuron.CRect endFrame = Neuron.CGeometry.CRectZero;
				Vector3 lPosition = Vector3.zero;

				// Parking pays out cash, so the cash icon is the target; every other sub type uses
				// the coin icon's position.
				if (lSpecialObjectEntity.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.PARKING_STAGE) {
                    lPosition = m_CashIcon.transform.position;
					SCUserParkingLotInfo lUserParkingLotInfo = SCUserDetailsManager.Instance.GetParkingLotInfo ();
					// The collected count is read before CollectValues runs and added to the
					// user's parking lot total.
					lUserParkingLotInfo.IncrementCashCollected(lSpecialObject.GetCollectedValueCount());
                    // When the total goes over the configured limit and maintenance is enabled,
                    // the total restarts at 0 and the parking lot state is set to 1. For example,
                    // with a limit of 1000, a total of 950 and a collect of 100, the total becomes
                    // 1050, so it is reset.
                    if( lUserParkingLotInfo.GetCashCollected() > SCGameVariablesConfigManager.Instance().GetParkingLotCashMaintenanceLimit() && SCGameVariablesConfigManager.Instance().ShouldEnableParkingLotMaintenance() )
                    {
                        lUserParkingLotInfo.SetCashCollected(0);
                        SCParkingLotManager.Instance.SetParkingLotState(1);
                    }
                } else {
					lPosition = m_CoinIcon.transform.position;
                }
				// Passes the world position of the icon that fits the reward type, then marks that
				// this visit collected something.
				lSpecialObject.CollectValues(lPosition, 0);
                mHasCollectedRewards = true;
            }
            // Repaints with animation even when nothing was collected, so the button state matches
            // the object.
            UpdateUIValuesForCurrentState(false, true);
        }
        
        
        /// <summary>
        /// Button handler: tap sound, then CloseDialog, which makes the tutorial check.
        /// </summary>
        public void CloseThisDialog(object inObj)
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            CloseDialog ();
        }

        /// <summary>
        /// Closes unless the tutorial handler takes the tap. Before closing it may trigger a
        /// level-up for band practice, closes an open out-of-currency dialog, and shows the
        /// interstitial ad when a band practice stage was collected from.
        /// </summary>
        public override void CloseDialog ()
        {
            // When the tutorial handler returns true, nothing else runs and the dialog stays open.
            bool lTutorialCanHandle = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(5687);
            if (!lTutorialCanHandle) {
                SCSpecialObject lStage = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId (mSelectedSpecialObjectID);
                if (lStage != null) {
                    SCUtilityItem lStageEntity = (SCUtilityItem)lStage.GetGameEntityRef ();
                    if (lStageEntity.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.BAND_PRACTICE_STAGE) {
                        //Check For LevelUp In case XP Is Already Enough.
                        uint lLevelNum = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
                        // Looks up the entry for the current level number and uses its goal XP as
                        // the bar for leveling up.
                        SCGameLevel lNextLevelData = SCGameLevelConfigManager.Instance ().GetDetailsOfLevel (lLevelNum);
                        int lCurrentXP = SCUserDetailsManager.Instance.GetXpCount ();
                        uint lRequiredXP = lNextLevelData.GetGoalXP ();
                        // lCurrentXP is int and lRequiredXP is uint; C# compares them as long, so
                        // a negative XP count stays below any goal and does not wrap.
                        if (lCurrentXP >= lRequiredXP) {
                            SCUserDetailsManager.Instance.CheckForLevelUp ();
                        }
                    }
                }

                // Dialog 28001 is looked up as an OutOfCurrencyDialog and closed together with
                // this one when its GameObject is active.
                OutOfCurrencyDialog lOutOfCurrencyDlg = (OutOfCurrencyDialog)SceneHandler.Instance().GetDialogScene(28001);
                // object.ReferenceEquals checks for a real C# null and skips Unity's overloaded
                // equality, so a destroyed but still referenced dialog passes this test.
                if (!object.ReferenceEquals(lOutOfCurrencyDlg, null))
                {
                    if (lOutOfCurrencyDlg.gameObject.activeSelf)
                    {
                        lOutOfCurrencyDlg.CloseDialog();
                    }
                }

				// The ad is shown only for band practice stages and only after a collect in this
				// dialog, pairing with the load in LoadObjectDetailsFor.
				if(mHasCollectedRewards)
				{
					SCSpecialObject lStageObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId(mSelectedSpecialObjectID);
					if(lStageObject != null)
					{
						SCGameEntity lStageEntity = (SCGameEntity)lStageObject.GetGameEntityRef();
						if (lStageEntity.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.BAND_PRACTICE_STAGE) 
						{
							SCAdManager.Instance.ShowInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdSingerStage);
						}
					}
				}
                // The base close runs last, after level-up, the other dialog and the ad have been
                // handled.
                base.CloseDialog ();
            }
        }
        
        /// <summary>
        /// Maps a button tag to an action with a tap sound; tags other than CLOSE and COLLECT are
        /// ignored. COLLECT goes straight to CollectButtonTapped without the tutorial check in
        /// OnCLickCollectBtn.
        /// </summary>
        public void HandleButtonAction (int inButtonTag)
        {
            switch(inButtonTag)
            {
            case (int)SCSchemaManager.SC_BUTTON_TYPE.CLOSE:
            {
                SCAudioManager.SC_PLAY_SFX("tap");
                CloseDialog();
                break;
            }
            case (int)SCSchemaManager.SC_BUTTON_TYPE.COLLECT:
            {
                SCAudioManager.SC_PLAY_SFX("tap");
                CollectButtonTapped ();
                break;
            }
            default:
                break;
            }
        }
        
        
        /// <summary>
        /// Unlocks one step of the next slot by spending coins, for parking and band practice
        /// stages only. The slot level is the number of unlocked slots, so it is also the index of
        /// the next slot info. With enough coins it plays a burst, starts the ribbon when the step
        /// fills the slot, logs events, upgrades the object and spends the coins; otherwise it
        /// opens the out-of-currency dialog. The element argument is not read here.
        /// </summary>
        public void AddSupply (object element)
        {
            // The tutorial handler may take the tap; AddSupply then does nothing at all.
            bool lTutorialCanHandle = SCTutorialManager.Instance ().GetTutorialHandler ().UserInterfaceSceneButtonTappedCallback ((uint)SCSchemaManager.SC_BUTTON_TYPE.ADD_SUPPLY);
            if (!lTutorialCanHandle) {
                SCSpecialObject lSpecialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId (mSelectedSpecialObjectID);
                if (lSpecialObject != null) {
                    SCUtilityItem lUtilityItem = (SCUtilityItem)lSpecialObject.GetGameEntityRef ();
                    List<SCSlotInfo> lSlotInfos = lUtilityItem.GetSlotInfos ();
                    int lNextSlot = lSpecialObject.GetCurrentSlotLevel ();
                    int lCurrentStage = lSpecialObject.GetCurrentStageLevel ();
                    string lEntityName = lUtilityItem.GetEntityName ();
                    bool lDidUpgradeSlot = false;
                    // An empty slot list or a slot level at or past the list's end means every
                    // slot is unlocked, so nothing is bought.
                    if (lSlotInfos.Count != 0 && lNextSlot < lSlotInfos.Count) {
                        switch (lUtilityItem.GetEntitySubType ()) {
                            case (uint)SCSchemaManager.SC_SUB_TYPE.PARKING_STAGE: {
                                // The cost is mUnlockCash of the next slot, compared with the coin
                                // count.
                                if (SCUserDetailsManager.Instance.GetCoinsCount () >= lSlotInfos [lNextSlot].mUnlockCash) {
                                    SCAudioManager.SC_PLAY_SFX ("sfx_coins_gain");
                                    // Parking views start after the default slots: at slot level 3
                                    // with 2 default slots the view at index 1 is used.
                                    var lListItem = mParkingViewList[lNextSlot-lUtilityItem.GetDefaultSlotInfos().Count];
                                    if (lListItem != null) {
                                        if (lListItem.m_ParticleBurstAnim != null) {
                                            lListItem.m_ParticleBurstAnim.SetActive (true);
                                            // The burst plays on iPad with 0 and elsewhere with 1
                                            // as the same argument used for every animation in
                                            // this class, and ParticleBurstDidEnd hides it and
                                            // repaints.
                                            AnimationManager.Instance ().LoadAnimationForElement (lListItem.m_ParticleBurstAnim,
                                                                                                  "ui/particle_burst_anim",
                                                                                                  null,
														null, false, SCUtilities.IsDeviceIPad() ? 0 : 1,
                                                                                                  ParticleBurstDidEnd);
                                        }
                                        // Stage level is read before UpgradeStage, so level 3
                                        // means this step takes the parking slot to 4 and
                                        // completes it. Tick and ribbon go transparent, then the
                                        // ribbon fades in over 0.3 seconds and
                                        // RibbonBlastFadeInAnimDidEnd runs the completion
                                        // animation.
                                        if (lSpecialObject.GetCurrentStageLevel () + 1 == 4) {
                                            (lListItem.m_CompleteTick.GetComponent<Image>()).color = UIConstants.kWhiteColorWithAlpha0; 
                                            (lListItem.m_RibbonBlastAnim.GetComponent<Image>()).color = UIConstants.kWhiteColorWithAlpha0; 
                                            LeanTween.alpha (lListItem.m_RibbonBlastAnim.GetComponent<RectTransform>(), 1.0f, 0.3f).setOnComplete (() => {
                                                RibbonBlastFadeInAnimDidEnd(lListItem);
                                            });
                                        }
                                    }
                                    // Analytics are sent and the stage is upgraded before the
                                    // coins are spent; the coin check above has already made sure
                                    // the balance covers the cost.
                                    SCEventManager.Instance.SendVirtualItemPurchaseEvent(lEntityName, SCEventNames.VIRTUAL_CURRENCY_COINS, (int)lSlotInfos[lNextSlot].mUnlockCash, 1);
                                    SCEventManager.Instance.SendSimplePurchaseEvent(14, lEntityName, -1);
                                    lSpecialObject.UpgradeStage ();
                                    lDidUpgradeSlot = true;
                                    SCUserDetailsManager.Instance.SpendCoins ((int)lSlotInfos [lNextSlot].mUnlockCash);
                                    SCEventManager.Instance.SendCoinSinksByLevelEvent(7, (int)lSlotInfos [lNextSlot].mUnlockCash);
                                } else {
                                    // Before the out-of-currency dialog opens, bypass variables
                                    // are set for this object; its buy callback retries AddSupply
                                    // and its close callback shows the list again.
                                    SCEventManager.Instance.SetBypassGlobalVariables ("Parking Lot", 6);
                                    SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowOutOfCurrencyDialog (SCCurrencyType.eSCCurrencyCoins, lSlotInfos [lNextSlot].mUnlockCash, BuyButtonTapped, CloseButtonTapped);
                                }
                                break;
                            }
                            case (uint)SCSchemaManager.SC_SUB_TYPE.BAND_PRACTICE_STAGE: {
                                if (SCUserDetailsManager.Instance.GetCoinsCount () >= lSlotInfos [lNextSlot].mUnlockCash) {
                                    SCAudioManager.SC_PLAY_SFX ("sfx_coins_gain");
                                    // CD views have no offset, so the next slot's view is at index
                                    // lNextSlot.
                                    var lListItem = mCDFillViewList[lNextSlot];
                                    if (lListItem != null) {
                                        GameObject lBurstAnim = null;
                                        // The burst spot matches the stage being filled, 0 to 3;
                                        // any other stage plays no burst.
                                        if (lCurrentStage == 0) {
                                            lBurstAnim = lListItem.m_BurstAnimPlace1;
                                        } else if (lCurrentStage == 1) {
                                            lBurstAnim = lListItem.m_BurstAnimPlace2;
                                        } else if (lCurrentStage == 2) {
                                            lBurstAnim = lListItem.m_BurstAnimPlace3;
                                        } else if (lCurrentStage == 3) {
                                            lBurstAnim = lListItem.m_BurstAnimPlace4;
                                        }
                                        if(lBurstAnim != null)
                                        {
                                            lBurstAnim.SetActive (true);
                                            AnimationManager.Instance ().LoadAnimationForElement (lBurstAnim,
                                                                                                  "ui/particle_burst_anim",
                                                                                                  null,
                                                                                                  null, false,  SCUtilities.IsDeviceIPad() ? 0 : 1, 
                                                                                                  ParticleBurstDidEnd);
                                        }
                                        // A slot is full once its stage reaches mInitialCapacity.
                                        // With a capacity of 4 and a stage of 3, this step fills
                                        // it, so the ribbon starts.
                                        if (lNextSlot < lUtilityItem.GetSlotInfos().Count && lCurrentStage == lUtilityItem.GetSlotInfos()[lNextSlot].mInitialCapacity - 1) {
                                            (lListItem.m_RibbonBlastAnim.GetComponent<Image>()).color = UIConstants.kWhiteColorWithAlpha0; 
                                            LeanTween.alpha (lListItem.m_RibbonBlastAnim.GetComponent<RectTransform>(), 1.0f, 0.3f).setOnComplete (() => {
                                                RibbonBlastFadeInAnimDidEnd(lListItem);
                                            });
                                        }
                                    }
                                    SCEventManager.Instance.SendVirtualItemPurchaseEvent(lEntityName, SCEventNames.VIRTUAL_CURRENCY_COINS, (int)lSlotInfos[lNextSlot].mUnlockCash, 1);
                                    SCEventManager.Instance.SendSimplePurchaseEvent(14, lEntityName, -1);
                                    lSpecialObject.UpgradeStage();
                                    lDidUpgradeSlot = true;
                                    SCUserDetailsManager.Instance.SpendCoins ((int)lSlotInfos [lNextSlot].mUnlockCash);
                                    SCEventManager.Instance.SendCoinSinksByLevelEvent(6, (int)lSlotInfos [lNextSlot].mUnlockCash);
                                } else {
                                    // Same path as for parking, with the band practice bypass
                                    // variables.
                                    SCEventManager.Instance.SetBypassGlobalVariables ("Singer Stage", 6);
                                    SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowOutOfCurrencyDialog (SCCurrencyType.eSCCurrencyCoins, lSlotInfos [lNextSlot].mUnlockCash, BuyButtonTapped, CloseButtonTapped);
                                }
                                break;
                            }
                        }
                    }

                    // Only a successful purchase repaints, with animation, for the new stage.
                    if (lDidUpgradeSlot) {
                        UpdateUIValuesForCurrentState(false, true);

                        // Uses the stage from before the upgrade, as the ribbon test does. When
                        // this step filled the slot the object collects at once through
                        // CollectButtonTapped, which pays only if the collected count is above
                        // zero.
                        if (lNextSlot < lUtilityItem.GetSlotInfos().Count && lCurrentStage == lUtilityItem.GetSlotInfos()[lNextSlot].mInitialCapacity - 1) {
                            CollectButtonTapped();
                        }
                    }
                }
            }
        }
        
        
        /// <summary>
        /// Tweens the alpha of an element's RectTransform with easeInSine; the optional callbacks
        /// receive the element itself when the tween starts and ends. A null element starts no
        /// tween and calls neither callback.
        /// </summary>
        public void Fade (GameObject inElement, float inDuration, float inAlpha ,AnimEventHandler inWillStartSel, AnimEventHandler inDidEndSel)
        {
            if(inElement != null)
            {
                // FadeOutAnimDidEnd relies on this end callback getting the GameObject, since it
                // casts its argument back to one.
                LeanTween.alpha(inElement.GetComponent<RectTransform>(), inAlpha, inDuration)
                .setEase(LeanTweenType.easeInSine)
                .setOnStart(() => {
                    if(inWillStartSel != null)
                    {
                        inWillStartSel(inElement);
                    }
                })
                .setOnComplete(() => {
                    if(inDidEndSel != null)
                    {
                        inDidEndSel(inElement);
                    }
                });
            }
        }
        
        
        public void AnimateCompleteTick (GameObject inElement)
        {
            if(inElement != null)
            {
                // The tick starts at 1.8 times its size and bounces down to normal over 0.85
                // seconds; CompleteTickAnimDidEnd then goes on with the chain.
                inElement.transform.localScale = new Vector3(1.8f, 1.8f, 1.0f);
                LeanTween.scale(inElement, Vector3.one, 0.85f)
                .setEase(LeanTweenType.easeOutBounce)
                .setOnComplete(() =>{
                    CompleteTickAnimDidEnd(inElement);
                });
            }
        }
        
        
        /// <summary>
        /// End callback for particle bursts: the argument is cast to AnimationElement, its
        /// GameObject is hidden rather than destroyed, and the dialog repaints with animation.
        /// </summary>
        public void ParticleBurstDidEnd(object inObj)
        {
            AnimationElement lAnimationElement = (AnimationElement)inObj;
            if(lAnimationElement.gameObject != null)
            {
                lAnimationElement.gameObject.SetActive(false);
            }
            UpdateUIValuesForCurrentState(false, true);
        }
        
        
        /// <summary>
        /// Runs after the ribbon fade-in that AddSupply starts on a completed slot. It accepts
        /// either view type, plays the ribbon blast animation, makes the parking completion
        /// animation opaque and shows the tick with its bounce. The chain goes on through
        /// AnimateCompleteTick, CompleteTickAnimDidEnd and PopAnimDidEnd.
        /// </summary>
        public void RibbonBlastFadeInAnimDidEnd(object inListItem)
        {
            if(inListItem != null)
            {
                GameObject lRibbonAnim = null;
                GameObject lCompleteTick = null;
                GameObject lCompleteAnim = null;
                if (inListItem is ParkingFillView) {
                    ParkingFillView lParkingFillView = (ParkingFillView)inListItem;
                    lRibbonAnim = lParkingFillView.m_RibbonBlastAnim;
                    lCompleteTick = lParkingFillView.m_CompleteTick;
                    // Only parking views carry a completion animation; for CD views lCompleteAnim
                    // stays null.
                    lCompleteAnim = lParkingFillView.m_CompleteAnim;
                }
                else if (inListItem is CDFillView) {
                    CDFillView lCDFillView = (CDFillView)inListItem;
                    lRibbonAnim = lCDFillView.m_RibbonBlastAnim;
                    lCompleteTick = lCDFillView.m_CompleteTick;
                }
                // Leftover children from an earlier ribbon animation are removed first so the new
                // one is not stacked on them.
                lRibbonAnim.RemoveAllChilds();
                lRibbonAnim.SetActive(true);
                AnimationManager.Instance().LoadAnimationForElement(lRibbonAnim, "ui/ribbon_blast_anim", string.Empty, 
                                                                    string.Empty, false,  
                                                                    SCUtilities.IsDeviceIPad() ? 0 : 1, RibbonBlastAnimDidEnd);
                SCSpecialObject lSpecialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId(mSelectedSpecialObjectID);
                SCUtilityItem lUtilityItem = (SCUtilityItem)lSpecialObject.GetGameEntityRef ();
                // The parking completion animation is made fully opaque here, matching the
                // transparent start set in AddSupply.
                if (lUtilityItem.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.PARKING_STAGE) {
                    GameObject lCompleteAnim1 = lCompleteAnim;
                    lCompleteAnim1.SetAlpha(1.0f);
                }
                if (lCompleteTick != null) {
                    lCompleteTick.SetActive(true);
                    lCompleteTick.SetAlpha(1.0f);
                    // The tick is made active and opaque before it scales, because AddSupply may
                    // have left it transparent.
                    AnimateCompleteTick (lCompleteTick);
                }
            }
        }
        
        
        /// <summary>
        /// End callback that destroys the GameObject of the AnimationElement it receives; a null
        /// argument is ignored. PopAnimDidEnd also uses it for its burst.
        /// </summary>
        public void RibbonBlastAnimDidEnd(object inObj)
        {
            if(inObj != null)
            {
                GameObject lAnim = ((AnimationElement)inObj).gameObject;
                if(lAnim != null)
                {
                    GameObject.Destroy(lAnim);
                }
            }
            
        }
        
        
        /// <summary>
        /// Final step of the completion chain: repaint with animation, fade the supply pointer and
        /// its children to the stage coefficient over 0.6 seconds, then pop the fill count text,
        /// which leads on to PopAnimDidEnd.
        /// </summary>
        public void CompleteTickAnimDidEnd (object inObj)
        {
            if (m_SupplyPointer != null) {
                SCSpecialObject lSpecialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId (mSelectedSpecialObjectID);
                SCUtilityItem lUtilityItem = (SCUtilityItem)lSpecialObject.GetGameEntityRef ();
                UpdateUIValuesForCurrentState (false, true);
				// The coefficient grows from 0.8 to 1.0 as the stage goes from 0 to 4: stage 2
				// gives 0.8 + 0.2 * 0.5 = 0.9. The 4.0f divisor keeps this a float division.
				float lCoefficient = 0.8f + 0.2f * (lSpecialObject.GetCurrentStageLevel () / 4.0f);  
				LeanTween.alpha (m_SupplyPointer.GetComponent<RectTransform> (), lCoefficient, 0.6f).setRecursive (true).setEase (LeanTweenType.easeInQuad);
                AnimationManager.Instance ().LoadGuideAnimationForElement (m_SuppyFillCountText.gameObject, "guide/attribute_pop",
                                                                         false,
                                                                         PopAnimDidEnd);
            }
        }
        
        
        /// <summary>
        /// Fade's end callback for benefit texts: the GameObject is deactivated once its alpha
        /// reaches 0. A null argument is ignored.
        /// </summary>
        public void FadeOutAnimDidEnd(object inObj)
        {
            if(inObj != null)
            {
                GameObject lElement = (GameObject)inObj;
                lElement.SetActive(false);
            }
        }
        
        
        /// <summary>
        /// The direct cast throws InvalidCastException for anything that is not a
        /// Neuron.CRenderElement; a null argument casts to null and is skipped.
        /// </summary>
        public void MusicNoteAnimDidEnd(object inObj)
        {
            Neuron.CRenderElement lCElement = (Neuron.CRenderElement)inObj;
            if(lCElement != null)
            {
                lCElement.SetActive(false);
            }
        }
        
        
        /// <summary>
        /// Buy callback of the out-of-currency dialog: the list is shown again and AddSupply runs
        /// again. AddSupply checks the coins again and can open the dialog again if they are still
        /// short.
        /// </summary>
        public void BuyButtonTapped (object inObj)
        {
            m_List.SetActive (true);
            AddSupply (null);
        }
        
        
        /// <summary>
        /// Close callback of the out-of-currency dialog; only the list is shown again.
        /// </summary>
        public void CloseButtonTapped ()
        {
            if (m_List != null) {
                m_List.SetActive (true);
            }
        }
        
        
        /// <summary>
        /// Moves the add-supply group into its flipped layout once three purchasable slots are
        /// unlocked, and does this once per dialog instance. It runs at the start of every
        /// UpdateUIValuesForCurrentState.
        /// </summary>
        public void UpdateAddSupplyUI ()
        {
            SCSpecialObject lSpecialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId(mSelectedSpecialObjectID);
            if (lSpecialObject != null) {
                int lSlotsUnlocked = lSpecialObject.GetCurrentSlotLevel ();
                SCUtilityItem lUtilityItem = (SCUtilityItem)lSpecialObject.GetGameEntityRef ();
                if (lUtilityItem.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.PARKING_STAGE) {
                    // Default parking slots do not count: with 2 default slots and slot level 5,
                    // lSlotsUnlocked is 3 and the flip happens.
                    lSlotsUnlocked -= lUtilityItem.GetDefaultSlotInfos().Count;
                }

                // The test is for exactly 3, so the flip happens when a repaint runs while 3 slots
                // are unlocked; an object first shown with 4 or more keeps the main layout.
                if (m_SupplyPointer != null && lSlotsUnlocked == 3 && !mIsAddFillElementFlipped) {
                    mIsAddFillElementFlipped = true;
                    m_ArrowAnimPlace.SetActive(true);
                    m_CoinIcon1.SetActive(false);
                    m_GrapsIcon.SetActive(false);
                    m_AddSupplyBtn.gameObject.SetActive(true);
                    (m_HaveText).SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HAVE", string.Empty));
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HaveText, "spcl_dlg_aply_have", true, false, false);
                    (m_HaveTextFlip).SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HAVE", string.Empty));
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HaveTextFlip, "spcl_dlg_aply_have", true, false, false);
                    (m_NeedText).SetText("/" + CLocalizationManager.Instance().GetLocalizedStringForKey("NEED", string.Empty));
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(m_NeedText, "spcl_dlg_aply_need", true, false, false);
                    (m_NeedTextFlip).SetText("/" + CLocalizationManager.Instance().GetLocalizedStringForKey("NEED", string.Empty));
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(m_NeedTextFlip, "spcl_dlg_aply_need", true, false, false);


                    if (lUtilityItem.GetEntitySubType() == (uint)SCSchemaManager.SC_SUB_TYPE.BAND_PRACTICE_STAGE) {
                        m_CoinIcon1.SetActive (true);
                    } else if (lUtilityItem.GetEntitySubType() == (uint)SCSchemaManager.SC_SUB_TYPE.TUTOR_CABINET) {
                        m_GrapsIcon.SetActive (true);
                    } else if (lUtilityItem.GetEntitySubType() == (uint)SCSchemaManager.SC_SUB_TYPE.PARKING_STAGE) {
                        m_CoinIcon1.SetActive (true);
                    }
                }
            }
        }
        
        
        /// <summary>
        /// Repaints the whole dialog from the object's current state. inIsInitialLoad turns on
        /// completion ticks of finished CD slots directly, instead of waiting for the tick
        /// animation. inCanAnimate picks tweened fades over setting alpha at once. Band practice
        /// and parking each get their own branch; other sub types only update the collect button.
        /// </summary>
        public void UpdateUIValuesForCurrentState (bool inIsInitialLoad, bool inCanAnimate)
        {
            m_SupplyPointer.SetActive (true);
            // Done first so the flip flag is current when the button choice below reads it.
            UpdateAddSupplyUI ();

            SCSpecialObject lSpecialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId (mSelectedSpecialObjectID);
            SCUserInterfaceScene lUIScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            if (lSpecialObject != null) {
                SCUtilityItem lUtilityItem = (SCUtilityItem)lSpecialObject.GetGameEntityRef ();

                List<SCSlotInfo> lSlotInfos = lUtilityItem.GetSlotInfos ();
				// The same stage coefficient as CompleteTickAnimDidEnd, from 0.8 at stage 0 to 1.0
				// at stage 4, used as the alpha of the next slot's parts.
				float lCoefficient = 0.8f + 0.2f * (lSpecialObject.GetCurrentStageLevel () / 4.0f);  
                // Progress is collected divided by the maximum for the current slot level; the
                // float cast avoids integer division, so 30 of 120 gives 0.25. A maximum of 0
                // gives Infinity, or NaN when nothing is collected either.
                float lProgress = lSpecialObject.GetCollectedValueCount () / (float)lSpecialObject.GetMaxCollectedValueCount (lSpecialObject.GetCurrentSlotLevel ());
                
                Color lColor = Color.white;
                // With something to collect, the button is interactable with opaque white text;
                // otherwise it is disabled with half-transparent text and a different material.
                if (lSpecialObject.GetCollectedValueCount () > 0) {
                    m_CollectBtnText.SetTextMaterial("Materials/Button_FontMat");
                    (m_CollectBtnText).color = lColor;
                    m_CollectBtn.interactable = true;
                } else {
                    m_CollectBtnText.SetTextMaterial("Materials/Recipe_name_FontMat");
                    lColor.a = 0.5f;
                    (m_CollectBtnText).color = lColor;
                    m_CollectBtn.interactable = false;
                }

                // Marks the object as full: at or over its maximum for the current slot level.
                bool lIsFilledCompletely = lSpecialObject.GetCollectedValueCount () >= lSpecialObject.GetMaxCollectedValueCount (lSpecialObject.GetCurrentSlotLevel ());
                if (lUtilityItem.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.BAND_PRACTICE_STAGE) {

                    // "n0" groups thousands without decimals under the current culture, so 12345
                    // shows as "12,345" in en-US.
                    m_SuppyFillCountText.SetText (string.Format("{0:n0}/{1:n0}", lSpecialObject.GetCollectedValueCount (), lSpecialObject.GetMaxCollectedValueCount (lSpecialObject.GetCurrentSlotLevel ())));
                    SCEntityLevelInfo lVocalCoachInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId(6013);
                    // The count turns green while the entity level stored for id 6013 is above
                    // zero.
                    if (lVocalCoachInfo.GetEntityLevel() > 0)
                    {
                        m_SuppyFillCountText.SetTextMaterial("Materials/UI_Green_FontMat2");
                    }
                    else
                    {
                        m_SuppyFillCountText.SetTextMaterial("Materials/Recipe_name_FontMat");
                    }
                    // Every unlocked slot is shown as complete: all four CD images and both box
                    // sides on, disabled box off.
                    for (int i = 0; i < lSpecialObject.GetCurrentSlotLevel (); i++) {
                        var lCDFillView = mCDFillViewList [i];
                        if (lCDFillView != null) {
                            lCDFillView.m_CDImage1.SetActive (true);
                            lCDFillView.m_CDImage2.SetActive (true);
                            lCDFillView.m_CDImage3.SetActive (true);
                            lCDFillView.m_CDImage4.SetActive (true);
                            // Outside the initial load the tick is left to the completion
                            // animation chain, which turns it on itself.
                            if (!lCDFillView.m_CompleteTick.activeSelf && inIsInitialLoad) {
                                lCDFillView.m_CompleteTick.SetActive (true);
                            }
                            lCDFillView.m_CDBoxDisabled.SetActive (false);
                            lCDFillView.m_CDBoxSide1.SetActive (true);
                            lCDFillView.m_CDBoxSide2.SetActive (true);
                            // A note animation starts looping only if it is not already running
                            // and the object is not full; one that is already active is left as it
                            // is.
                            if (!lCDFillView.m_MusicNoteAnim.activeSelf) {
                                if (lIsFilledCompletely) {
                                    lCDFillView.m_MusicNoteAnim.SetActive (false);
                                } else {
                                    lCDFillView.m_MusicNoteAnim.SetActive (true);
                                    AnimationManager.Instance ().LoadAnimationForElement (lCDFillView.m_MusicNoteAnim,
                                                                                         "ui/music_note_anim",
                                                                                         null,
                                                    null, true,  SCUtilities.IsDeviceIPad() ? 0 : 1, 
                                                                                         null);
                                }
                            }
                            // Completed slots lose their benefit text; with animation it fades out
                            // over 0.42 seconds and FadeOutAnimDidEnd deactivates it.
                            if (lCDFillView.m_BenefitText.gameObject.activeSelf) {
                                if (inCanAnimate) {
                                    Fade (lCDFillView.m_BenefitText.gameObject, 0.42f, 0.0f, null, FadeOutAnimDidEnd);
                                } else {
                                    lCDFillView.m_BenefitText.gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                    CDFillView lNextCDFillView = null;
                    // The next slot has a view only while the slot level is below the number of
                    // views; when all slots are unlocked this part is skipped.
                    if (lSpecialObject.GetCurrentSlotLevel () < mCDFillViewList.Count) {
                        lNextCDFillView = mCDFillViewList [lSpecialObject.GetCurrentSlotLevel ()];
                    }
                    if (lNextCDFillView != null) {
                        lNextCDFillView.m_CDBoxSide1.SetActive (true);
                        lNextCDFillView.m_CDBoxSide2.SetActive (true);
                        if (inCanAnimate) {
                            // Box sides of the next slot get the stage coefficient as alpha,
                            // tweened over 0.32 seconds or set at once.
                            Fade (lNextCDFillView.m_CDBoxSide1, 0.32f, lCoefficient, null, null);
                            Fade (lNextCDFillView.m_CDBoxSide2, 0.32f, lCoefficient, null, null);
                        } else {
                            UIUtilities.SetAlpha (lNextCDFillView.m_CDBoxSide1.GetComponent<Image> (), lCoefficient);
                            UIUtilities.SetAlpha (lNextCDFillView.m_CDBoxSide2.GetComponent<Image> (), lCoefficient);
                        }
                        // One CD image per stage already bought in the next slot: stage 2 shows
                        // images 1 and 2. Stages above 4 add no more images.
                        for (int i = 0; i < lSpecialObject.GetCurrentStageLevel (); i++) {
                            GameObject lCDImage = null;

                                if(i == 0) {
                                    lCDImage = lNextCDFillView.m_CDImage1;
                                }else if(i == 1) {
                                    lCDImage = lNextCDFillView.m_CDImage2;
                                }else if(i == 2) {
                                    lCDImage = lNextCDFillView.m_CDImage3;
                                }else if(i == 3) {
                                    lCDImage = lNextCDFillView.m_CDImage4;
                                }

                            if(lCDImage != null)
                            {
                                lCDImage.SetActive (true);
                                if (inCanAnimate) {
                                    Fade (lCDImage, 0.32f, lCoefficient, null, null);
                                } else {
                                    UIUtilities.SetAlpha (lCDImage.GetComponent<Image> (), lCoefficient);
                                }
                            }
                        }
                        lNextCDFillView.m_CDBoxDisabled.SetActive (false);
                        // Benefit text of the next slot is turned on once; with animation it
                        // starts transparent and fades in over 0.7 seconds.
                        if (!lNextCDFillView.m_BenefitText.gameObject.activeSelf) {
                            lNextCDFillView.m_BenefitText.gameObject.SetActive (true);
                            if (inCanAnimate) {
                                UIUtilities.SetAlpha(lNextCDFillView.m_BenefitText, 0.0f);
                                LeanTween.alpha(lNextCDFillView.m_BenefitText.gameObject.GetComponent<RectTransform>(), 1.0f, 0.7f);
                            }
                        }
                    }
                    if (m_SupplyPointer != null) {
                        // While a slot is left to unlock, the pointer moves over it; otherwise it
                        // is hidden.
                        if (lSpecialObject.GetCurrentSlotLevel () < lSlotInfos.Count) {
                            int lSlotIndex = lSpecialObject.GetCurrentSlotLevel ();
                            var lCDFillView = mCDFillViewList [lSlotIndex];
                            Vector3 lPos = m_SupplyPointer.transform.localPosition;
                            if (SCUtilities.IsDeviceIPad ()) {
                                // x = (width + padding) * (index - 1) - offset. With a width of
                                // 100 on iPad, padding -15 and offset 50, index 2 gives 85 - 50 =
                                // 35.
                                lPos.x = (lCDFillView.gameObject.GetComponent<RectTransform>().rect.width + mLsitViewPadding) * lSlotIndex - (lCDFillView.gameObject.GetComponent<RectTransform>().rect.width + mLsitViewPadding) - 50.0f;
                            } else {
                                // Non-iPad uses padding -8 and offset 32: width 100 and index 2
                                // give 92 - 32 = 60.
                                lPos.x = (lCDFillView.gameObject.GetComponent<RectTransform>().rect.width + mLsitViewPadding) * lSlotIndex - (lCDFillView.gameObject.GetComponent<RectTransform>().rect.width + mLsitViewPadding) - 32.0f;
                            }
                            m_SupplyPointer.transform.localPosition = lPos;

                            // The flip flag from UpdateAddSupplyUI decides which of the two add
                            // buttons is visible.
                            m_AddSupplyBtnFlip.gameObject.SetActive(mIsAddFillElementFlipped);
                            m_AddSupplyBtn.gameObject.SetActive(!mIsAddFillElementFlipped);
                        } else {
                            m_SupplyPointer.SetActive (false);
                        }
                        int lAvailableCoins = SCUserDetailsManager.Instance.GetCoinsCount ();
                        if (lSpecialObject.GetCurrentSlotLevel () < lSlotInfos.Count) {
                            SCSlotInfo lSlotInfo = lSlotInfos [lSpecialObject.GetCurrentSlotLevel ()];
                            // Both layouts get the same numbers: coins owned as "have" and the
                            // next slot's cost as "/need".
                            m_HaveText.SetText(string.Format("{0:n0}", lAvailableCoins));
                            m_NeedText.SetText(string.Format("/{0:n0}", lSlotInfo.mUnlockCash));
                            m_HaveTextFlip.SetText(string.Format("{0:n0}", lAvailableCoins));
                            m_NeedTextFlip.SetText(string.Format("/{0:n0}", lSlotInfo.mUnlockCash));
                            
                            
                            // Coins below the cost turn "have" red. A text with a material gets
                            // the red font material; one without gets the red color instead.
                            if (lSlotInfo.mUnlockCash > lAvailableCoins) {
                                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HaveText, "wine_ctr_ui_sply_have_red", true, false, false);
                                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HaveTextFlip, "wine_ctr_ui_sply_have_red", true, false, false);


                                if (m_HaveText.material != null) {
                                    m_HaveText.SetTextMaterial("Materials/UI_Red_FontMat");
                                }
                                else {
                                    m_HaveText.SetColor(SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
                                }

                                if (m_HaveTextFlip.material != null) {
                                    m_HaveTextFlip.SetTextMaterial("Materials/UI_Red_FontMat");
                                }
                                else {
                                    m_HaveTextFlip.SetColor(SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
                                }
                            } else {
                                // Enough coins gives the normal description style, chosen by
                                // material or color as in the red case.
                                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HaveText, "wine_ctr_ui_sply_have", true, false, false);
                                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HaveTextFlip, "wine_ctr_ui_sply_have", true, false, false);


                                if (m_HaveText.material != null) {
                                    m_HaveText.SetTextMaterial("Materials/Description_01_FontMat");
                                }
                                else {
                                    m_HaveText.SetColor(SCDefaults.SC_UI_DESCRIPTION_01_FONT_COLOR);
                                }

                                if (m_HaveTextFlip.material != null) {
                                    m_HaveTextFlip.SetTextMaterial("Materials/Description_01_FontMat");
                                }
                                else {
                                    m_HaveTextFlip.SetColor(SCDefaults.SC_UI_DESCRIPTION_01_FONT_COLOR);
                                }
                            }
                        } else {
                            // With every slot unlocked, the cost reads "/0".
                            m_HaveText.SetText(string.Format("{0:n0}", lAvailableCoins));
                            m_NeedText.SetText(string.Format("/{0:n0}", 0));
                            m_HaveTextFlip.SetText(string.Format("{0:n0}", lAvailableCoins));
                            m_NeedTextFlip.SetText(string.Format("/{0:n0}", 0));
                        }
                    }
                    // The bar shows collected over max, the same value that Update compares on
                    // each frame.
                    m_ProgressBar.fillAmount = lProgress;
                } else if (lUtilityItem.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.PARKING_STAGE) {
                    DebugLog.Log ("collected value: " + lSpecialObject.GetCollectedValueCount ());
                    m_SuppyFillCountText.SetText(string.Format("{0:n0}/{1:n0}", lSpecialObject.GetCollectedValueCount (), lSpecialObject.GetMaxCollectedValueCount (lSpecialObject.GetCurrentSlotLevel ())));
                    // Loops over purchased parking slots only: slot level minus default slots, so
                    // views for unlocked slots show as complete.
                    for (int i = 0; i < lSpecialObject.GetCurrentSlotLevel () - lUtilityItem.GetDefaultSlotInfos().Count; i++) {
                        var lParkingFillView = mParkingViewList [i];
                        if (lParkingFillView != null) {
                            if (!lParkingFillView.m_CompleteTick.activeSelf) {
                                lParkingFillView.m_CompleteTick.SetActive (true);
                            }
                            // The looping completion animation starts if it is not running, then
                            // is turned off again when the object is full, so a full parking lot
                            // shows none.
                            if (!lParkingFillView.m_CompleteAnim.activeSelf) {
                                lParkingFillView.m_CompleteAnim.SetActive (true);
                                AnimationManager.Instance ().LoadAnimationForElement (lParkingFillView.m_CompleteAnim, 
                                                                                     "ui/parking_complete_anim",
                                                                                     null,
                                                null, 
                                                true,  
                                                      SCUtilities.IsDeviceIPad() ? 0 : 1,
                                                null);
                            }
                            if (lSpecialObject.GetCollectedValueCount () >= lSpecialObject.GetMaxCollectedValueCount (lSpecialObject.GetCurrentSlotLevel ())) {
                                lParkingFillView.m_CompleteAnim.SetActive (false);
                            }
                            if (!lParkingFillView.m_ParkingLoader.gameObject.activeSelf) {
                                lParkingFillView.m_ParkingLoader.gameObject.SetActive (true);
                            }
                            // Unlocked slots show a full loader.
                            lParkingFillView.m_ParkingLoader.fillAmount = 1.0f;
                            if (!lParkingFillView.m_ParkingLoaderBG.activeSelf) {
                                lParkingFillView.m_ParkingLoaderBG.SetActive (true);
                            }
                            // Finished slots show the final parking image. The loaded texture name
                            // is put into mLoadedTextureNames once, with the Contains check
                            // keeping names unique.
                            UIUtilities.FillImage (lParkingFillView.m_ParkingSlot.GetComponent<Image> (), "assets/images/ui_graphics/collection_scene/parking_e.png", texObj => {
                                if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains (texObj.name)) {
                                    mLoadedTextureNames.Add (texObj.name);
                                }
                            }, "gen_texture/", true);
                            lParkingFillView.m_ParkingSlot.SetActive (true);
                            lParkingFillView.m_ParkingSlotDisabled.SetActive (false);
                            lParkingFillView.m_BenefitText.gameObject.SetActive (false);
                        }
                    }
                    ParkingFillView lNextParkingFillView = null;
                    // List index of the next parking slot, offset by the default slots as in the
                    // loop above.
                    var lParkingSlot = lSpecialObject.GetCurrentSlotLevel () - lUtilityItem.GetDefaultSlotInfos().Count;
                    if (lParkingSlot < mParkingViewList.Count) {
                        lNextParkingFillView = mParkingViewList [lParkingSlot];
                    }
                    if (lNextParkingFillView != null) {
                        SCSlotInfo lNextSlotInfo = lSlotInfos [lSpecialObject.GetCurrentSlotLevel ()];
                        // Loader fill of the next slot is stage over capacity: stage 2 of a
                        // capacity of 4 gives 0.5.
                        float lFill = lSpecialObject.GetCurrentStageLevel ()/ (float)lNextSlotInfo.mInitialCapacity;
                        if (!lNextParkingFillView.m_ParkingLoader.gameObject.activeSelf) {
                            lNextParkingFillView.m_ParkingLoader.gameObject.SetActive (true);
                        }
                        lNextParkingFillView.m_ParkingLoader.fillAmount = lFill;
                        if (!lNextParkingFillView.m_ParkingLoaderBG.activeSelf) {
                            lNextParkingFillView.m_ParkingLoaderBG.SetActive (true);
                        }
                        string lScreenshotKeyforStage = null;
                        // One picture per stage, 0 to 4; any other stage sets no image and keeps
                        // the current one.
                        switch (lSpecialObject.GetCurrentStageLevel()) {
                            case 0: {
                                lScreenshotKeyforStage = "assets/images/ui_graphics/collection_scene/parking_a.png";
                                break;
                            }
                            case 1: {
                                lScreenshotKeyforStage = "assets/images/ui_graphics/collection_scene/parking_b.png";
                                break;
                            }
                            case 2: {
                                lScreenshotKeyforStage = "assets/images/ui_graphics/collection_scene/parking_c.png";
                                break;
                            }
                            case 3: {
                                lScreenshotKeyforStage = "assets/images/ui_graphics/collection_scene/parking_d.png";
                                break;
                            }
                            case 4: {
                                lScreenshotKeyforStage = "assets/images/ui_graphics/collection_scene/parking_e.png";
                                break;
                            }
                            default: {
                                break;
                            }
                        }
                        if(!string.IsNullOrEmpty(lScreenshotKeyforStage)) {
                            UIUtilities.FillImage (lNextParkingFillView.m_ParkingSlot.GetComponent<Image> (), lScreenshotKeyforStage, texObj => {
                                if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains (texObj.name)) {
                                    mLoadedTextureNames.Add (texObj.name);
                                }
                            }, 
                            "gen_texture/", true);
                        }
                        lNextParkingFillView.m_ParkingSlot.SetActive (true);
                        // The slot image drops to 0.9 alpha and then tweens back to 1 over 0.2
                        // seconds on every repaint.
                        UIUtilities.SetAlpha(lNextParkingFillView.m_ParkingSlot.GetComponent<Image>(), 0.9f);
                        LeanTween.alpha (lNextParkingFillView.m_ParkingSlot.GetComponent<RectTransform>(), 1.0f, 0.2f).setEase(LeanTweenType.easeInCubic);
                        lNextParkingFillView.m_ParkingSlotDisabled.SetActive (false);

                        // Next-slot benefit text is turned on at once, without the fade used for
                        // CD views.
                        lNextParkingFillView.m_BenefitText.gameObject.SetActive (true);

                    }
                    if (m_SupplyPointer != null) {
                        if (lSpecialObject.GetCurrentSlotLevel () < lSlotInfos.Count) {
                            // Pointer index counts from the first purchasable slot; iPad uses
                            // offset 35 and others 21 in the same formula as for CD views.
                            int lSlotIndex = lSpecialObject.GetCurrentSlotLevel () - lUtilityItem.GetDefaultSlotInfos().Count;
                            var lParkingFillView = mParkingViewList [lSlotIndex];
                            Vector3 lPos = m_SupplyPointer.transform.localPosition;
                            if (SCUtilities.IsDeviceIPad ()) {
                                lPos.x = (lParkingFillView.gameObject.GetComponent<RectTransform>().rect.width + mLsitViewPadding) * lSlotIndex - (lParkingFillView.gameObject.GetComponent<RectTransform>().rect.width + mLsitViewPadding) - 35.0f;
                            } else {
                                lPos.x = (lParkingFillView.gameObject.GetComponent<RectTransform>().rect.width + mLsitViewPadding) * lSlotIndex - (lParkingFillView.gameObject.GetComponent<RectTransform>().rect.width + mLsitViewPadding) - 21.0f;
                            }
                            m_SupplyPointer.transform.localPosition = lPos;

                            m_AddSupplyBtnFlip.gameObject.SetActive(mIsAddFillElementFlipped);
                            m_AddSupplyBtn.gameObject.SetActive(!mIsAddFillElementFlipped);
                        } else {
                            m_SupplyPointer.SetActive (false);
                        }
                        // Have/need texts and colors follow the same rules as in the band practice
                        // branch.
                        int lAvailableCoins = SCUserDetailsManager.Instance.GetCoinsCount();
                        if (lSpecialObject.GetCurrentSlotLevel () < lSlotInfos.Count) {
                            SCSlotInfo lSlotInfo = lSlotInfos [lSpecialObject.GetCurrentSlotLevel ()];
                            m_HaveText.SetText(string.Format("{0:n0}", lAvailableCoins));
                            m_NeedText.SetText(string.Format("/{0:n0}", lSlotInfo.mUnlockCash));
                            m_HaveTextFlip.SetText(string.Format("{0:n0}", lAvailableCoins));
                            m_NeedTextFlip.SetText(string.Format("/{0:n0}", lSlotInfo.mUnlockCash));
                            if (lSlotInfo.mUnlockCash > lAvailableCoins) {
                                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HaveText, "wine_ctr_ui_sply_have_red", true, false, false);
                                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HaveTextFlip, "wine_ctr_ui_sply_have_red", true, false, false);


                                if (m_HaveText.material != null) {
                                    m_HaveText.SetTextMaterial("Materials/UI_Red_FontMat");
                                }
                                else {
                                    m_HaveText.SetColor(SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
                                }

                                if (m_HaveTextFlip.material != null) {
                                    m_HaveTextFlip.SetTextMaterial("Materials/UI_Red_FontMat");
                                }
                                else {
                                    m_HaveTextFlip.SetColor(SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
                                }
                            } else {
                                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HaveText, "wine_ctr_ui_sply_have", true, false, false);
                                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HaveTextFlip, "wine_ctr_ui_sply_have", true, false, false);


                                if (m_HaveText.material != null) {
                                    m_HaveText.SetTextMaterial("Materials/Description_01_FontMat");
                                }
                                else {
                                    m_HaveText.SetColor(SCDefaults.SC_UI_DESCRIPTION_01_FONT_COLOR);
                                }

                                if (m_HaveTextFlip.material != null) {
                                    m_HaveTextFlip.SetTextMaterial("Materials/Description_01_FontMat");
                                }
                                else {
                                    m_HaveTextFlip.SetColor(SCDefaults.SC_UI_DESCRIPTION_01_FONT_COLOR);
                                }
                            }
                        } else {
                            m_HaveText.SetText(string.Format("{0:n0}", lAvailableCoins));
                            m_NeedText.SetText(string.Format("/{0:n0}", 0));
                            m_HaveTextFlip.SetText(string.Format("{0:n0}", lAvailableCoins));
                            m_NeedTextFlip.SetText(string.Format("/{0:n0}", 0));
                        }
                    }
                    // Parking also shows collected over max on the bar.
                    var lFill2 = lProgress;
                    m_ProgressBar.fillAmount = lFill2;
                }
            }
        }

        /// <summary>
        /// End callback of the attribute pop: shows m_XPCoinBg and plays a burst on it, which
        /// RibbonBlastAnimDidEnd destroys when it ends.
        /// </summary>
        public void PopAnimDidEnd (object inObj)
        {
            m_XPCoinBg.SetActive (true);
            AnimationManager.Instance ().LoadAnimationForElement (m_XPCoinBg, "ui/particle_burst_anim",
                                                                  null, 
                                                                 null, 
                                                                 false, 
                                                                 SCUtilities.IsDeviceIPad() ? 0 : 1,
                                                                 RibbonBlastAnimDidEnd);
        }
        
        
        /// <summary>
        /// Repaints as an initial load without animation; DialogShowComplete calls it.
        /// </summary>
        public void UpdateAfetrAnim()
        {
            UpdateUIValuesForCurrentState (true, false);
        }
        
        
        /// <summary>
        /// Polls the object on each frame and repaints when the progress bar falls out of step; for
        /// every sub type except parking the XP icon also pops.
        /// </summary>
        public void Update()
        {
            SCSpecialObject lSpecialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId(mSelectedSpecialObjectID);
            if (lSpecialObject != null) {
                SCGameEntity lSpecialObjectEntity = (SCGameEntity)lSpecialObject.GetGameEntityRef ();
                // Whole percent of collected over max, truncated: 95 of 100 gives 95.
                int lProgress = (int)(lSpecialObject.GetCollectedValueCount () * 100.0f/ lSpecialObject.GetMaxCollectedValueCount (lSpecialObject.GetCurrentSlotLevel ()));
                // Both sides are whole numbers: the bar's integer part and the percent divided by
                // 100. Both are 0 below full and 1 at full, so a repaint fires when the object
                // becomes full before the bar does, or the bar is full and a collect empties the
                // object. After the repaint both sides agree again.
                if ((int)(m_ProgressBar.fillAmount) != (lProgress / 100)) {
                    UpdateUIValuesForCurrentState (false, true);
                    if (lSpecialObjectEntity.GetEntitySubType () != (uint)SCSchemaManager.SC_SUB_TYPE.PARKING_STAGE) {
                        AnimationManager.Instance ().LoadGuideAnimationForElement (m_XPIcon, 
                                                                                  "guide/attribute_pop", false, 
                                                                                  PopAnimDidEnd);
                    }
                }
            }
        }
        
        
        /// <summary>
        /// Sets the element's info to a boxed true through SetInfo and then runs the normal
        /// AddSupply path with that element.
        /// </summary>
        public void DoInstantSupply (object inObj)
        {
           
            bool lIsHard = true;

            ((Neuron.CRenderElement)inObj).SetInfo((object)lIsHard);

            AddSupply (inObj);
        }

        /// <summary>
        /// Works out a cash price for the items that are short. For each associated item the
        /// shortfall is the next slot's mUnlockCash minus the available count of that ingredient.
        /// Positive shortfalls add goodies (goodies per item times shortfall), and each item adds
        /// the cash for half its harvest time, or half its build time when no object of that entity
        /// exists, times the shortfall. The summed goodies are turned into cash and added at the
        /// end.
        /// </summary>
        private int GetBypassCashCount()
        {
        	SCSpecialObject lSpecialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId(mSelectedSpecialObjectID);
            SCUtilityItem lUtilityItem = (SCUtilityItem)lSpecialObject.GetGameEntityRef ();
            
            List<SCAssociatedItemInfo> lAssociatedItems = lUtilityItem.GetAssociatedItems ();
            int goodieCount = 0;
            int LCashValue = 0;
            foreach (SCAssociatedItemInfo lAssociatedItem in lAssociatedItems) {
                SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)lAssociatedItem.mItemID);
                int lCurrentSlotIndex = lSpecialObject.GetCurrentSlotLevel ();
                List<SCSlotInfo> lSlotInfos = lUtilityItem.GetSlotInfos ();
                int lCurrentItemCount = (int)SCGameStateManager.Instance.GetAvailableIngredients () [(uint)lAssociatedItem.mItemID];
                int lRequiredItemCount = (int)lSlotInfos [lCurrentSlotIndex].mUnlockCash;
                // Needing 10 with 7 in hand gives a shortfall of 3; with 2 goodies per item, 6
                // goodies are added.
                int lDifferenceCount = lRequiredItemCount - lCurrentItemCount;
                if (lDifferenceCount > 0) {
                    goodieCount += itemEntity.GetGoodiesRequired () * lDifferenceCount;
                }

                int lNewCashValues = 0;
                SCGameEntity itemEntity1 = SCGameEntityManager.Instance.GetGameEntity ((uint)lAssociatedItem.mItemID);
                List<SCGameObject> Objects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId ((uint)lAssociatedItem.mItemID);
                // Harvest time is used when the player owns at least one object of this item's
                // entity; otherwise build time is used.
                if (Objects.Count > 0)
                {
                    lNewCashValues = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(itemEntity1.GetHarvestTime() / 2 * lDifferenceCount), SCTimeLinearType.eSCPurposeGeneral);
                }
                else
                {
                    lNewCashValues = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(itemEntity1.GetBuildTime() / 2 * lDifferenceCount), SCTimeLinearType.eSCPurposeGeneral);
                }

                LCashValue += lNewCashValues;
            }

            // Goodies are priced once, in total, after the loop.
            LCashValue += (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies((uint)goodieCount);

            return LCashValue;
        }

    
        // Collection View
        public int GetSlotCount ()
        {
            // Number of fill views to build: every slot for band practice, but parking leaves out
            // default slots, so 6 slot infos with 2 default give 4.
            SCSpecialObject lSpecialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId(mSelectedSpecialObjectID);
            int lSlotCount = 0;
            SCUtilityItem lUtilityItem = (SCUtilityItem)lSpecialObject.GetGameEntityRef ();
            lSlotCount = lUtilityItem.GetSlotInfos ().Count;
            if (lUtilityItem.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.PARKING_STAGE) {
                lSlotCount -= lUtilityItem.GetDefaultSlotInfos().Count;
            }
            return lSlotCount;
        }
        
        /// <summary>
        /// Builds one fill view for list index inIndex under the content view and returns it, or
        /// returns null when the object is missing or is neither a band practice nor a parking
        /// stage. Every part starts hidden so the repaint decides what shows.
        /// </summary>
        public object GetElementItemAtIndex (int inIndex)
        {
            SCSpecialObject lSpecialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId(mSelectedSpecialObjectID);
            object lListItem = null;
            if (lSpecialObject != null) {
                SCUtilityItem lUtilityItem = (SCUtilityItem)lSpecialObject.GetGameEntityRef ();
                GameObject lListObject = null;
                if (lUtilityItem.GetEntitySubType() == (uint)SCSchemaManager.SC_SUB_TYPE.BAND_PRACTICE_STAGE) {
                    lListObject = (GameObject)GameObject.Instantiate(m_CDFillViewGO);
                    // SetParent keeps the world position by default, so local position and scale
                    // are reset after it.
                    lListObject.transform.SetParent(m_ItemScrollRectContentView.transform);
                    lListObject.transform.localPosition = Vector3.zero;
                    lListObject.transform.localScale = Vector3.one;
                    var lCDFillView = lListObject.GetComponent<CDFillView> ();
                    lCDFillView.SetDelegate (this);
                    // itemData holds the list index; for parking this is the slot index minus the
                    // default slot count.
                    lCDFillView.itemData = inIndex;
                    lCDFillView.m_CDImage1.SetActive (false);
                    lCDFillView.m_CDImage2.SetActive (false);
                    lCDFillView.m_CDImage3.SetActive (false);
                    lCDFillView.m_CDImage4.SetActive (false);
                    lCDFillView.m_CompleteTick.SetActive (false);
                    lCDFillView.m_MusicNoteAnim.SetActive (false);
                    lCDFillView.m_BurstAnimPlace1.SetActive (false);
                    lCDFillView.m_BurstAnimPlace2.SetActive (false);
                    lCDFillView.m_BurstAnimPlace3.SetActive (false);
                    lCDFillView.m_BurstAnimPlace4.SetActive (false);
                    lCDFillView.m_CDBoxSide1.SetActive (false);
                    lCDFillView.m_CDBoxSide2.SetActive (false);
                    lCDFillView.m_RibbonBlastAnim.SetActive (false);
                    string benefitText = CLocalizationManager.Instance().GetLocalizedStringForKey("BENEFIT_STAGE", string.Empty);
                    // The benefit is the maximum the object would hold with this slot unlocked:
                    // view 0 reports GetMaxCollectedValueCount(1).
                    lCDFillView.m_BenefitText.SetText(Neuron.CUtilities.CStringWithFormat(benefitText, new object[]{lSpecialObject.GetMaxCollectedValueCount(inIndex + 1)}));
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(lCDFillView.m_BenefitText, "spcl_dlg_bnft", false, false, false);
                    lCDFillView.m_BenefitText.gameObject.SetActive(false);
                    lListItem = lCDFillView;
                } else if (lUtilityItem.GetEntitySubType() == (uint)SCSchemaManager.SC_SUB_TYPE.PARKING_STAGE) {
                   lListObject = (GameObject)GameObject.Instantiate(m_ParkingFillViewGO);
                   lListObject.transform.SetParent(m_ItemScrollRectContentView.transform);
                   lListObject.transform.localPosition = Vector3.zero;
                   lListObject.transform.localScale = Vector3.one;
                   var lParkingFillView = lListObject.GetComponent<ParkingFillView> ();
					lParkingFillView.SetDelegate (this);
                   lParkingFillView.itemData = inIndex;
                   lParkingFillView.m_CompleteTick.SetActive (false);
                   lParkingFillView.m_ParkingLoader.gameObject.SetActive (false);
                   lParkingFillView.m_ParkingLoaderBG.SetActive (false);
                   lParkingFillView.m_ParkingSlot.SetActive (false);
                   // A parking view starts with only the disabled slot visible; the repaint turns
                   // on the slot image and loader once it is unlocked or next.
                   lParkingFillView.m_ParkingSlotDisabled.SetActive (true);
                   lParkingFillView.m_CompleteAnim.SetActive (false);
                   lParkingFillView.m_CompleteAnim.SetActive (false);
                   string benefitText = CLocalizationManager.Instance().GetLocalizedStringForKey("BENEFIT_CASH", string.Empty);
                   // Parking offsets by the default slots: with 2 default slots, view 0 reports
                   // GetMaxCollectedValueCount(3).
                   lParkingFillView.m_BenefitText.SetText(Neuron.CUtilities.CStringWithFormat(benefitText, new object[]{lSpecialObject.GetMaxCollectedValueCount(inIndex + lUtilityItem.GetDefaultSlotInfos().Count + 1)}));
                   SCTextConfigManager.Instance().ApplyTextToTextComponent(lParkingFillView.m_BenefitText, "spcl_dlg_bnft", false, false, false);
                   lParkingFillView.m_BenefitText.gameObject.SetActive(false);
                   lListItem = lParkingFillView;
                }
            }
            return lListItem;
        }
        
        
        /// <summary>
        /// Size of one list element, read from the scene schema for the sub type; zero when the
        /// object is missing or of another sub type.
        /// </summary>
        public Neuron.CSize ListElementItemSize (Neuron.CListElement inListElement)
        {
           
            Neuron.CSize lSize = Neuron.CGeometry.CSizeZero;
            
            SCSpecialObject lSpecialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId(mSelectedSpecialObjectID);
            if (lSpecialObject != null) {
                SCUtilityItem lUtilityItem = (SCUtilityItem)lSpecialObject.GetGameEntityRef ();
                if (lUtilityItem.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.BAND_PRACTICE_STAGE) {
                    lSize = SCSchemaManager.Instance.GetSizeForSceneSchema ("main_ui/cd_fill");
                } else if (lUtilityItem.GetEntitySubType () == (uint)SCSchemaManager.SC_SUB_TYPE.PARKING_STAGE) {
                    lSize = SCSchemaManager.Instance.GetSizeForSceneSchema ("main_ui/parking_fill");
                }
            }
            
            return lSize;
        }

        /// <summary>
        /// Close with a tap sound, unless the tutorial handler takes the CLOSE tap; CloseDialog
        /// then asks the tutorial again with its own tag.
        /// </summary>
        public void OnCLickCloseBtn ()
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            bool lTutorialCanHandle = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((uint)SCSchemaManager.SC_BUTTON_TYPE.CLOSE);
            if (!lTutorialCanHandle) {
                CloseDialog ();
            }
        }

        /// <summary>
        /// Wired to the collect button in Awake; the tutorial handler can take the COLLECT tap
        /// before CollectButtonTapped runs.
        /// </summary>
        public void OnCLickCollectBtn ()
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            bool lTutorialCanHandle = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((uint)SCSchemaManager.SC_BUTTON_TYPE.COLLECT);
            if (!lTutorialCanHandle) {
                CollectButtonTapped ();
            }
        }

        /// <summary>
        /// Goes through BuyButtonTapped, which shows the list again and then calls AddSupply;
        /// AddSupply repeats the ADD_SUPPLY tutorial check.
        /// </summary>
        public void OnCLickAddSupply ()
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            bool lTutorialCanHandle = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((uint)SCSchemaManager.SC_BUTTON_TYPE.ADD_SUPPLY);
            if (!lTutorialCanHandle) {
                BuyButtonTapped (null);
            }
        }

        /// <summary>
        /// A selected fill view buys a step only when it is the next slot to unlock. Band practice
        /// compares the index with the slot level; parking subtracts the default slots first, so
        /// with 2 default slots at level 3 only index 1 buys. Convert.ToInt32 turns a null
        /// selection into 0.
        /// </summary>
        public void SelectedObject(object sendingObj, object selectedObj)
        {
            Debug.Log("SelectedObject");
            SCSpecialObject lSpecialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId(mSelectedSpecialObjectID);
            SCUtilityItem lUtilityItem = lSpecialObject != null ? (SCUtilityItem)lSpecialObject.GetGameEntityRef () : null;
            if (lSpecialObject != null) {
                int lCurrentStage = lSpecialObject.GetCurrentSlotLevel ();
                if (lUtilityItem.GetEntitySubType() == (uint)SCSchemaManager.SC_SUB_TYPE.BAND_PRACTICE_STAGE) {
                    int lSelectedStage = System.Convert.ToInt32(selectedObj);
                    if (lSelectedStage == lCurrentStage) {
                        AddSupply (null);
                    }
                } else if (lUtilityItem.GetEntitySubType() == (uint)SCSchemaManager.SC_SUB_TYPE.PARKING_STAGE) {
                    int lSelectedStage = System.Convert.ToInt32(selectedObj);
                    if (lSelectedStage == lCurrentStage - lUtilityItem.GetDefaultSlotInfos().Count) {
                        AddSupply (null);
                    }
                }
            }
        }

        /// <summary>
        /// Notifications from fill views are accepted and ignored.
        /// </summary>
        public void Notify(object sendingObj, object obj)
        {
        }
    }
}

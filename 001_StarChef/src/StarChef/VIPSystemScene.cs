/*
 * Runs the VIP dialog, which has two tabs. VIP Center is a scrolling list with one cell per VIP
 * level, plus sliding benefit and info panels. VIP Time shows whether VIP time is active and lists
 * the benefits. SetupScene is the entry point and its order matters: it caches the user's level
 * config, then runs Initialize for layout values and texts, then wires the controls, fills the
 * benefit texts, rebuilds the list and picks the starting tab. While the list rebuilds, it calls
 * back into ListItemAtIndex, which creates each cell and styles it with SetNormalView or
 * SetNewVIPlevelView. Every button tap goes through HandleButtonAction, which asks the tutorial
 * first. The slide animations share mVIPCenterState, mInfoType and mLevel, and Update counts down
 * the remaining VIP time each frame.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Neuron;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;



namespace StarChef
{
	/// <summary>
	/// Acts as the list's ListDelegate, which supplies item count and cells. It also hands itself
	/// to each cell through SetDelegate, so a tapped cell is handled in SelectedObject.
	/// </summary>
	public class VIPSystemScene : DialogScene, ListDelegate, SelectableViewDelegate 
	{
		/// <summary>
		/// Root objects of the two tab views. Only one is active at a time; the Show/Hide methods
		/// toggle them.
		/// </summary>
		public GameObject mViewVIPCenter;
		public GameObject mViewVIPTime;
		
		/// <summary>
		/// Tab toggles; their change listeners are added in SetupTab. The icons mark the selected
		/// tab with alpha 1 and the other with 0.5.
		/// </summary>
		public Toggle mTabVIPCenter;
		public Toggle mTabVIPTime;
	    public Image mTabVIPCenterIcon;
	    public Image mTabVIPTimeIcon;


	    /// <summary>
	    /// Per-cell layout constants chosen by device in Initialize and read in SetupItemView. Each
	    /// cell's bar grows by index × mDifferenceHeight, and its info block sits at
	    /// mInitialInfoHeight + index × mDifferenceHeight / 2.
	    /// </summary>
	    private float mInitialInfoHeight;
	    private float mDifferenceHeight;

        

        public Button mGoToStoreControl;
		public Button mCloseControl;
	    
	    
	    public ScrollRect mScrollRect;
	    public Text mHeader;

		//VIP Time
		public GameObject mVIPTimeUnlocked;
		public Text mVIPTime_LevelTxt;
		public Text mVIPTime_DurationTxt;
		public Text mVIPTime_RemainingTxt;
		public Text mVIPTime_CurrentBenefitsTxt;
		public Text mVIPTime_Benefit1Txt;
		public Text mVIPTime_Benefit2Txt;
		public Text mVIPTime_Benefit3Txt;
		public Text mVIPTime_Benefit4Txt;
		public Text mVIPTime_Benefit5Txt;
		public Text mVIPTime_Benefit6Txt;
		public Text mVIPTime_Benefit7Txt;

		// Not Active Texts
		public Image mVIPTimeLocked_Badge;
		public Text mVIPTimeLocked_TimeRemaingTxt;
		public Text mVIPTimeLocked_NotActiveTxt;
		public Text mActivateNowTxt;
		
		public GameObject mVIPTimeLocked;
		public Image mVIPTime_LevelImage;

		//VIP Info
		public Button mVIPInfoTransitionButton;
		/// <summary>
		/// Info panel that ShowVIPInfoUI slides down over the list and MoveBadgesUpAnimation or
		/// MoveVIPInfosAnimation slide back up.
		/// </summary>
		public GameObject mVIPTnfoUI;
		public Text mVIPInfoHeaderTxt;
		public Text mVIPInfoDescriptionTxt;
		public Text mVIPInfoSecondaryDescription;
		/// <summary>
		/// Records which panel is currently slid down: the benefits panel after a cell tap, or the
		/// info panel. The tag-5 button passes it to MoveBadgesUpAnimation so the matching panel is
		/// raised.
		/// </summary>
		VIPInfoType mInfoType;
		public Transform mVIPInfoBtnTransform;
		
		/// <summary>
		/// Integer value of VIPSystemTabType. It is set from SetupScene's argument and from
		/// OnTabValueChanged, and SetupTab reads it to pick which toggle starts on.
		/// </summary>
		private int mTabId = 0;
		/// <summary>
		/// Previous frame's VIP-time state as seen by Update. It lets Update switch to the locked
		/// view once, on the frame the active time runs out.
		/// </summary>
		private bool mIsVIPTimeActive=false;

		//VIP Center
		public GameObject mScrollRectContentView;
		public GameObject mScrollRectItemPrefab;
		public GameObject mVIPBenefitUIHolder;
		public Button mBenefitTransitionButton;
		public Image mVIPBenefitBadge;
		public GameObject mVIPBenefitUI;

		/// <summary>
		/// Cached at the end of SetupScene for the iPhone 4 scaling in Update. mDeltaTime
		/// accumulates frame time, and mFlag stops the scaling once it passes one second.
		/// </summary>
		private RectTransform mSceneObject;
		private RectTransform mBackGroundObject;
		private bool mFlag;
		private float mDeltaTime;

		/// <summary>
		/// Cells in the order GetItemAtIndex created them. Code that indexes it with mLevel treats
		/// a cell's position as its level index (level − 1).
		/// </summary>
		private List<VIPSystemItemScrollViewCell> mVIPItemsCellList;
		/// <summary>
		/// Last cell styled by SetNormalView. CloseDialog only cancels the per-cell tweens when
		/// this is set, which happens only on a normal (not level-up) opening.
		/// </summary>
		private VIPSystemItemScrollViewCell mCurrentCell;
		private bool mIsNewVIPLevel;
		/// <summary>
		/// Index of the newly reached level's cell, set by SetNewVIPlevelView to level − 1. The
		/// level-up animation and VIPBadgeAnimDone use it to find that cell.
		/// </summary>
		private int mLevel;
		private SCVIPLevelConfig mCurrentLevelConfig;
		/// <summary>
		/// eBenefitState while a benefit or info panel covers the list; eBadgesState while the list
		/// is shown. ShowVIPCenterView reads it to restore the matching layout.
		/// </summary>
		private VIPCenterState mVIPCenterState;

		public Transform mArrowOriginalHolder;
		public Transform mArrowTransitionHolder;
		public Transform mBenefitUIOriginalHolder;
		public GameObject mVIPBenefitGlow;
		public Text mVIPInfoNonPayersText;
		public Text mAlertMessageText;
		public GameObject mVIPInfoGlow;


		/// <summary>
		/// Resets the tab choice and the VIP-time memory before SetupScene sets them for real.
		/// </summary>
		public override void Awake()
		{
			base.Awake();

		    mTabId = 0;
		    mIsVIPTimeActive = false;
		}

	    /// <summary>
	    /// Must run before the list builds any cell, because SetupItemView reads mInitialInfoHeight
	    /// and mDifferenceHeight. SetupScene calls it just before Reload.
	    /// </summary>
	    private void Initialize()
	    {
	        //Initialize necessary values
	        mVIPItemsCellList = new List<VIPSystemItemScrollViewCell>();

	        // iPad cells start higher and step more per level than on other devices. At index 2
	        // the iPad info y is 33 + 12.5 × 2 = 58; elsewhere it is −70 + 6 × 2 = −58.
	        if(SCUtilities.IsDeviceIPad())
	        {
	            mInitialInfoHeight = 33f;
	            mDifferenceHeight = 25f;
	        }
	        else
	        {
                mInitialInfoHeight = -70f;
                mDifferenceHeight = 12f;
	        }

            // Lets Update apply the iPhone 4 scale again, until one second of frames has passed.
            mFlag = false;

	        mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_CENTER"));

            mVIPInfoHeaderTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_INFO_HEADER"));
            mVIPInfoDescriptionTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_INFO_DESCRIPTION"));
            mVIPInfoSecondaryDescription.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_INFO_DESCRIPTION_SECONDARY"));

	        mActivateNowTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ACTIVATE_NOW"));
	        mVIPInfoNonPayersText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NON_PAYER_VIP_INFO"));

	        mVIPTimeLocked_TimeRemaingTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NOT_ACTIVE_TXT"));
	        mAlertMessageText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_ALERT_MSG"));
            mVIPTime_RemainingTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_TIME_REMAINING"));
        }

		/// <summary>
		/// isNewVIPLevel decides whether every cell uses the level-up animation view or the plain
		/// progress view. inCurrTabType picks the starting tab.
		/// </summary>
		public void SetupScene(bool isNewVIPLevel, VIPSystemTabType inCurrTabType)
		{
			base.SetupScene ();

			// Config for the user's current VIP level; it may be null. SetupVIPTime and Update
			// check it before reading benefits.
			mCurrentLevelConfig = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());

			SCVIPManager.Instance.SetIsLeveledUp(false);

			// During these two tutorial steps both tabs are disabled. Raising the VIP Time tab's
			// colorMultiplier to 5 brightens its tint, so the disabled tab is not drawn dimmed.
			if (SCTutorialManager.Instance().mCurrentTutorialStep == 9702u
                || SCTutorialManager.Instance().mCurrentTutorialStep == 9701u)
			{
				mTabVIPTime.interactable = false;
				ColorBlock cb = mTabVIPTime.colors;
				cb.colorMultiplier = 5f;
				mTabVIPTime.colors = cb;

				mTabVIPCenter.interactable = false;
			}

            // On iPhone X the dialog moves up 10 and the background down 10, which separates them
            // by 20 units in total.
            if (SCUtilities.IsDeviceIPhoneX())
            {
                Vector3 pos = gameObject.transform.localPosition;
                pos.y += 10f;
                gameObject.transform.localPosition = pos;
                pos = mBackBGGO.transform.localPosition;
                pos.y -= 10f;
                mBackBGGO.transform.localPosition = pos;
            }

            // All list, tab and control wiring depends on the scroll rect. The tab view choice
            // below still runs without it.
            if (mScrollRect != null)
			{
			    // Auto-loading is switched off and Reload is called explicitly further down. This
			    // way cells are built only after Initialize has set the layout values and
			    // mIsNewVIPLevel is known.
			    mScrollRect.GetComponent<ListHandler>().ListDelegate = this;
			    mScrollRect.GetComponent<ListHandler>().autoload = false;

				// Stored before SetupTab, which reads mTabId to decide which toggle starts on.
				mTabId = (int)inCurrTabType;
				
				mIsNewVIPLevel = isNewVIPLevel;

                
                Initialize();
				SetupTab();
				SetupNonPayersText();
				SetupVIPTime();
				SetupCloseControl();
				SetupBenefitTransitionControl();
				SetupVIPInfoTransitionControl();

                //Always put BenefitTexts last on initialization as it references several Control initializations
			    SetBenefitTexts(1);
				// Rebuilding the list makes it request cells through ListItemAtIndex. That fills
				// mVIPItemsCellList and styles each cell for the current or new level.
				mScrollRect.GetComponent<ListHandler>().Reload();
				// Scrolls so the user's level cell is visible on a normal opening; a level-up
				// opening pans inside its own animation.
				PanListContents();
			}
			
			// Shows one view, hides the other and dims the inactive tab's icon to half alpha.
			if (inCurrTabType == VIPSystemTabType.eVIPSystemTabVIPCenter)
			{
				ShowVIPCenterView();
				HideVIPTimeView();
			    mTabVIPTimeIcon.gameObject.SetAlpha(0.5f);
			    mTabVIPCenterIcon.gameObject.SetAlpha(1f);
			}
			else
			{
				ShowVIPTimeView();
				HideVIPCenterView();
			    mTabVIPCenterIcon.gameObject.SetAlpha(0.5f);
			    mTabVIPTimeIcon.gameObject.SetAlpha(1f);
            }
			

            mSceneObject = gameObject.GetComponent<RectTransform>();
            mBackGroundObject = mBackBGGO.GetComponent<RectTransform>();

		    // After 3 seconds (3000 × 0.001), the alert text fades to alpha 0 over 1 second. The
		    // delayed call is tied to this gameObject, so LeanTween.cancel(gameObject) in
		    // CloseDialog also stops it.
		    LeanTween.delayedCall(gameObject, 3000f*0.001f, () =>
		    {
		        LeanTween.alpha(mAlertMessageText.gameObject.GetComponent<RectTransform>(), 0f, 1f);
		    });
		}

		/// <summary>
		/// Removing old listeners first keeps each toggle with exactly one handler. Both handlers
		/// ignore the bool; OnTabValueChanged reads the toggle's isOn itself to choose enter or
		/// exit.
		/// </summary>
		private void SetupTab()
		{
			if (mTabVIPCenter != null)
			{
				mTabVIPCenter.onValueChanged.RemoveAllListeners();
				mTabVIPCenter.onValueChanged.AddListener((bool value) => 
				{
					HandleButtonAction((int)DialogButtonType.eVIPCenterType);
				});
			}
			
			if (mTabVIPTime != null)
			{
				mTabVIPTime.onValueChanged.RemoveAllListeners();
				mTabVIPTime.onValueChanged.AddListener((bool value) => 
				{
					HandleButtonAction((int)DialogButtonType.eVIPTimeType);
				});
			}

		    // Setting isOn after the listeners are attached raises onValueChanged whenever the
		    // value actually changes, so the tab handlers run through HandleButtonAction here too.
		    if (mTabId == (int) VIPSystemTabType.eVIPSystemTabVIPCenter)
			{
				mTabVIPCenter.isOn = true;
				mTabVIPTime.isOn = false;
			}
		    else if (mTabId == (int) VIPSystemTabType.eVIPSystemTabVIPTime)
			{
				mTabVIPTime.isOn = true;
				mTabVIPCenter.isOn = false;
			}
		}

	    /// <summary>
	    /// The non-payer hint is shown only to users who have never made an in-app purchase.
	    /// </summary>
	    public void SetupNonPayersText()
	    {
	        bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();

	        if (hasMadeInApp)
	        {
	            mVIPInfoNonPayersText.gameObject.SetActive(false);
	        }
            else
	        {
	            mVIPInfoNonPayersText.gameObject.SetActive(true);
            }
	    }

		/// <summary>
		/// The level number is written but hidden. The duration text gets the unlimited string only
		/// for levels with unlimited VIP time; otherwise Update writes the countdown every frame.
		/// </summary>
		public void SetupVIPTime()
		{
			mGoToStoreControl.onClick.AddListener(OnClickGoToStore);

			mVIPTime_LevelTxt.SetText(SCUserDetailsManager.Instance.GetVIPLevel().ToString());
			mVIPTime_LevelTxt.gameObject.SetActive(false);
			
			if (mCurrentLevelConfig != null)
			{				
				if (mCurrentLevelConfig.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable())
				{
					mVIPTime_DurationTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_GOODIES_UNLIMITED"));
				}
			}

			// Starts the VIP Time panel in the unlocked or locked layout, matching the manager's
			// current state.
			bool isVIPTimeActive = SCVIPManager.Instance.IsVIPTimeActive();
			
			if (isVIPTimeActive)
			{
				VIPTimeUnlockedState();
			}
			else
			{
				VIPTimeLockedState();
			}
		}
		
		public void SetupCloseControl()
		{
			mCloseControl.onClick.AddListener(() => 
			{
				HandleButtonAction((int)DialogButtonType.eCloseButton);
			});
		}

        #region VIP_CENTER
        /// <summary>
        /// Tag 5 makes HandleButtonAction slide the open panel back up with MoveBadgesUpAnimation.
        /// The badge is only set when a config exists for the user's level.
        /// </summary>
        public void SetupBenefitTransitionControl()
        {
            mBenefitTransitionButton.onClick.AddListener(() =>
            {
                HandleButtonAction(5);
            });

            if (mVIPBenefitBadge != null && SCVIPManager.Instance.GetVIPLevelConfigForLevel(SCUserDetailsManager.Instance.GetVIPLevel()) != null)
            {
                mVIPBenefitBadge.SetGraphics("assets/images/ui_graphics/vip_system/" + SCVIPManager.Instance.GetVIPLevelConfigForLevel(SCUserDetailsManager.Instance.GetVIPLevel()).GetImageName());
            }
        }
        #endregion

        /// <summary>
        /// Tag 4 makes HandleButtonAction slide the info panel down with ShowVIPInfoUI.
        /// </summary>
        public void SetupVIPInfoTransitionControl()
		{
			mVIPInfoTransitionButton.onClick.AddListener(() =>
			{
				HandleButtonAction(4);
			});
		}

		/// <summary>
		/// Cancels the tweens started by the slide and level-up animations before the dialog
		/// closes, so their callbacks stop touching these objects. The per-cell block needs
		/// mCurrentCell, so it runs only after a normal opening.
		/// </summary>
		public override void CloseDialog()
		{
		    LeanTween.cancel(mScrollRect.gameObject);
		    if (mCurrentCell != null)
		    {
                LeanTween.cancel(mCurrentCell.mProgressBar.gameObject);
                LeanTween.cancel(mCurrentCell.mPointsText.gameObject);
                LeanTween.cancel(mCurrentCell.mVIPBadgeIcon.gameObject);
                LeanTween.cancel(mCurrentCell.mLevelAchievedImage.gameObject);
                LeanTween.cancel(mCurrentCell.mVIPCrown.gameObject);

                LeanTween.cancel(mVIPItemsCellList[mLevel].mPointsText.gameObject);
                LeanTween.cancel(mVIPItemsCellList[mLevel].mProgressBar.gameObject);
                LeanTween.cancel(mVIPItemsCellList[mLevel].mVIPBadgeIcon.gameObject);
                LeanTween.cancel(mVIPItemsCellList[mLevel].mVIPCrown.gameObject);
                LeanTween.cancel(mVIPItemsCellList[mLevel].mLevelAchievedImage.gameObject);
                LeanTween.cancel(mVIPItemsCellList[mLevel].mVIPBadgeAnim.gameObject);

                LeanTween.cancel(mVIPBenefitGlow);

                LeanTween.cancel(mVIPInfoTransitionButton.gameObject);
                LeanTween.cancel(mBenefitTransitionButton.gameObject);
                LeanTween.cancel(mVIPBenefitUI);
                LeanTween.cancel(mScrollRect.gameObject);
                LeanTween.cancel(mVIPInfoGlow.gameObject);
            }


            LeanTween.cancel(gameObject);

            // When the VIP tutorial was running, the main interface scene gets a reminder check
            // after 5 seconds and a crown bounce. The tutorial flag is then cleared before the
            // base close.
            if (SCVIPManager.Instance.WasTutorialActive())
            {
                UserInterfaceScene currentScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
                if (currentScene != null)
                {
                    CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(currentScene.CheckAndShowGPGSorFacebookReminderDialogAfterInAppPurchase), currentScene, 5f);
                    currentScene.ShowVIPCrownBounceAnimation();
                }
            }


            SCVIPManager.Instance.SetTutorialActive(false);
            base.CloseDialog();
		}

		/// <summary>
		/// Each toggle change calls this with that toggle's own tab. If the toggle is now on, the
		/// tab's view is entered; if it is off, it is left. Switching tabs therefore shows one view
		/// and hides the other.
		/// </summary>
		void OnTabValueChanged(VIPSystemTabType inTabId)
		{
			Toggle inTabToggle = null; 
			
			if (inTabId == VIPSystemTabType.eVIPSystemTabVIPCenter)
			{
				inTabToggle = mTabVIPCenter;
			}
			else if (inTabId == VIPSystemTabType.eVIPSystemTabVIPTime)
			{
				inTabToggle = mTabVIPTime;
			}
				
			mTabId = (int)inTabId;
			
			if (inTabToggle.isOn == true)
			{
				OnEnterTab(inTabId);
			}
			else
			{
				OnExitTab(inTabId);
			}
		}
		
		/// <summary>
		/// Entering VIP Time tells the tutorial handler before the view is shown, so a tutorial
		/// step can follow the tab change.
		/// </summary>
		void OnEnterTab(VIPSystemTabType inTabId)
		{
			if (inTabId == VIPSystemTabType.eVIPSystemTabVIPCenter)
			{
				ShowVIPCenterView();
			}
			else if (inTabId == VIPSystemTabType.eVIPSystemTabVIPTime)
			{
                //Tutorial trigger Callback here taking it off from the toggle
			    SCTutorialManager.Instance().GetTutorialHandler().VIPLoungeCallBack();
                ShowVIPTimeView();
			}
		}
		
		void OnExitTab(VIPSystemTabType inTabId)
		{
			if (inTabId == VIPSystemTabType.eVIPSystemTabVIPCenter)
			{
				HideVIPCenterView();
			}
			else if (inTabId == VIPSystemTabType.eVIPSystemTabVIPTime)
			{
				HideVIPTimeView();
			}
		}

	    /// <summary>
	    /// Slides the list down to y −810 and the info panel down to a device-dependent y. The glow
	    /// then fades in over 0.5 s while the arrow returns to its original holder. The VIP Time
	    /// tab stays disabled until the arrow arrives. mInfoType becomes eVIPSystemInfo, so the
	    /// next tag-5 tap raises the info panel.
	    /// </summary>
	    private void ShowVIPInfoUI()
	    {
	        MoveInfoTransitionButtonUp();
	        mVIPInfoGlow.gameObject.SetActive(true);
	        mTabVIPTime.interactable = false;

	        mInfoType = VIPInfoType.eVIPSystemInfo;

	        // ColorBlock is a struct, so the edited copy only takes effect when it is assigned
	        // back to the tab below.
	        ColorBlock cb = mTabVIPTime.colors;
	        cb.colorMultiplier = 5f;
            // The glow is made transparent before it is activated, so the fade-in below starts
            // from invisible instead of flashing at full alpha.
            GameObject_Ext.SetAlpha(mVIPBenefitGlow, 0);
	        mVIPBenefitGlow.SetActive(true);
	        mTabVIPTime.colors = cb;

            mVIPCenterState = VIPCenterState.eBenefitState;

            mBenefitTransitionButton.gameObject.SetActive(true);
	        mVIPTnfoUI.gameObject.SetActive(true);

            LeanTween.moveLocalY(mScrollRect.gameObject, -810f, 1f).setEase(LeanTweenType.easeInOutSine);

	        float destinationY;

	        if (SCUtilities.IsDeviceIPad())
	        {
	            destinationY = -197f;
	        }
	        else
	        {
	            destinationY = -112f;

	        }
	        LeanTween.moveLocalY(mVIPTnfoUI.gameObject, destinationY, 1f)
	            .setEase(LeanTweenType.easeInOutSine)
	            .setOnComplete(() =>
	            {
                    LeanTween.value(0f, 1f, 500f * 0.001f)
                        .setEase(LeanTweenType.linear)
                        .setOnUpdate((float val) =>
                        {

                            if (mVIPBenefitGlow != null)
                            {
                                GameObject_Ext.SetAlpha(mVIPBenefitGlow, val);
                            }
                        })
                        .setOnComplete(() =>
                        {
                        });
                    LeanTween.move(mBenefitTransitionButton.gameObject, mArrowOriginalHolder, 1f)
                        .setEase(LeanTweenType.easeInOutSine)
                        .setOnComplete(() =>
                        {
                            if (mVIPBenefitGlow != null)
                            {
                                mVIPBenefitUI.transform.SetSiblingIndex(0);
                                mVIPBenefitGlow.transform.SetSiblingIndex(0);
                                if (mTabVIPTime != null)
                                {
                                    mTabVIPTime.interactable = true;
                                }
                            }
                        });
                });
        }

	    /// <summary>
	    /// Target is 10 world units above the button's home transform. LeanTween.move here takes a
	    /// Transform, so an empty GameObject is created to carry that position. The button ignores
	    /// taps during the 1-second move.
	    /// </summary>
	    public void MoveInfoTransitionButtonUp()
	    {
	        var tmpPos = mVIPInfoBtnTransform.gameObject.transform.position;
	        tmpPos.y += 10f;
            var tempPositionRT = new GameObject().transform;  
            tempPositionRT.position = tmpPos;  

	        mVIPInfoTransitionButton.interactable = false;
	        LeanTween.move(mVIPInfoTransitionButton.gameObject, tempPositionRT, 1f)
	            .setEase(LeanTweenType.easeInOutSine)
	            .setOnComplete(() =>
	            {
	                if (mVIPBenefitGlow != null)
	                {
	                    mVIPBenefitUI.transform.SetSiblingIndex(0);
	                    mVIPBenefitGlow.transform.SetSiblingIndex(0);
	                    mVIPInfoTransitionButton.interactable = true;
	                }

	            });
	    }
        
	    /// <summary>
	    /// Returns the info button to its home transform and keeps it non-interactable until the
	    /// move completes.
	    /// </summary>
	    public void MoveInfoTransitionButtonDown()
	    {
	        var tmpPos = mVIPInfoTransitionButton.gameObject.transform.position;
	        tmpPos.y += 10f;

            mVIPInfoTransitionButton.interactable = false;
	        LeanTween.move(mVIPInfoTransitionButton.gameObject, mVIPInfoBtnTransform, 1f)
	            .setEase(LeanTweenType.easeInOutSine)
	            .setOnComplete(() =>
	            {
	                if (mVIPBenefitGlow != null)
	                {
	                    mVIPBenefitUI.transform.SetSiblingIndex(0);
	                    mVIPBenefitGlow.transform.SetSiblingIndex(0);
	                    mVIPInfoTransitionButton.interactable = true;
	                }

	            });
	    }

		/// <summary>
		/// The benefit UI, arrow and glow are shared with VIP Time, so they are re-parented under
		/// the center view's first child. Glow at sibling index 0 draws behind the rest. In badges
		/// state the benefit UI snaps to its holder and the arrow hides; in benefit state the arrow
		/// and glow stay visible.
		/// </summary>
		void ShowVIPCenterView()
		{
            mVIPBenefitUI.SetActive(true);

			mBenefitTransitionButton.transform.SetParent(mViewVIPCenter.transform.GetChild(0).transform);
			mVIPBenefitUI.transform.SetParent(mViewVIPCenter.transform.GetChild(0).transform);
			mVIPBenefitGlow.transform.SetParent(mViewVIPCenter.transform.GetChild(0).transform);
            mVIPBenefitGlow.transform.SetSiblingIndex(0);
            mVIPBenefitGlow.SetActive(false);

			mVIPBenefitBadge.gameObject.SetActive(true);

			if (mVIPCenterState != VIPCenterState.eBenefitState)
			{
				Vector3 v3Pos = new Vector3(mVIPBenefitUIHolder.transform.position.x, mVIPBenefitUIHolder.transform.position.y, 0f);
				mVIPBenefitUI.transform.position = v3Pos;
				mBenefitTransitionButton.gameObject.SetActive(false);
			}
			else
			{
				mBenefitTransitionButton.gameObject.SetActive(true);
				mVIPBenefitGlow.SetActive(true);
			}

			// Keeps the local x and y and sets z to 0.
			Vector3 tmpPos = new Vector3(mVIPBenefitUI.GetComponent<RectTransform>().localPosition.x, mVIPBenefitUI.GetComponent<RectTransform>().localPosition.y, 0f);
			mVIPBenefitUI.GetComponent<RectTransform>().localPosition = tmpPos;

            mViewVIPCenter.SetActive(true);
			mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_CENTER"));

			PanListContents();
		}

		public void HideVIPCenterView()
		{
			mViewVIPCenter.SetActive(false);
		}

		/// <summary>
		/// Moves the shared benefit UI and glow into the VIP Time view and resets the center layout
		/// to badges state. The UI then snaps instantly (duration 0) to its original holder. The
		/// benefits heading is written in several steps, and the later writes win.
		/// </summary>
		public void ShowVIPTimeView()
		{
			if (SCVIPManager.Instance.IsVIPTimeActive())
			{
				mVIPBenefitUI.SetActive(true);
				VIPTimeUnlockedState();
			}
			else
			{
				mVIPBenefitUI.SetActive(false);
				VIPTimeLockedState();
			}

		    mVIPInfoGlow.gameObject.SetActive(false);
			mBenefitTransitionButton.gameObject.SetActive(false);
			mVIPBenefitBadge.gameObject.SetActive(false);
			mVIPBenefitUI.transform.SetParent(mViewVIPTime.transform);
			mVIPBenefitGlow.transform.SetParent(mViewVIPTime.transform);
            mVIPBenefitGlow.transform.SetSiblingIndex(0);

            ResetVIPCenterPosition();

			mViewVIPTime.SetActive(true);
            mVIPBenefitGlow.SetActive(true);

			if (mVIPBenefitUI != null)
			{
				LeanTween.move(mVIPBenefitUI, mBenefitUIOriginalHolder, 0f);
			}
			
			mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_TIME"));

			//Workaround for Level 0
			if (SCUserDetailsManager.Instance.GetVIPLevel() == 0)
			{
				mVIPTime_CurrentBenefitsTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FRST_LVL_BENEFIT"));
			}


			if (SCVIPManager.Instance.IsVIPTimeActive())
			{
				mVIPTime_CurrentBenefitsTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CURRENT_BENEFITS_TXT"));
			}
			else
			{
                if (SCVIPManager.Instance.GetVIPLevelConfigForLevel(SCUserDetailsManager.Instance.GetVIPLevel()) != null)
                {
                    mVIPTime_CurrentBenefitsTxt.SetText(
                        CLocalizationManager.Instance().GetLocalizedStringForKey(SCVIPManager.Instance.GetVIPLevelConfigForLevel(SCUserDetailsManager.Instance.GetVIPLevel()).GetName()) + " " +
                        CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_LVLBNEFT_TXT"));
                }
			}

		    mVIPBenefitGlow.transform.SetSiblingIndex(0);
		    // Glow goes first in the sibling order and the benefit UI near the end, so the benefit
		    // UI draws over the glow.
		    mVIPBenefitUI.transform.SetSiblingIndex(mViewVIPTime.transform.parent.childCount-1);
        }

		void HideVIPTimeView()
		{
			mViewVIPTime.SetActive(false);
		}

		void OnClickGoToStore()
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
		}

		/// <summary>
		/// Cells are numbered from 0, so tapping index 2 shows level 3's benefits. The benefits
		/// panel then slides down, and mInfoType records it for the tag-5 slide back.
		/// </summary>
		void OnClickVIPLevelControl(int inLevelType)
		{
			SetBenefitTexts(inLevelType+1);
			MoveInfoTransitionButtonUp();
			MoveBadgesDownAnimation();
		    mInfoType = VIPInfoType.eVIPBenefits;
		}

		/// <summary>
		/// Reverses whichever panel slide is open: the panel chosen by infoType moves to the
		/// holder's y + 300, and the list returns to a device-dependent y. After that the arrow
		/// moves to its transition holder. The arrow and the VIP Time tab are re-enabled only when
		/// the arrow's move completes.
		/// </summary>
		void MoveBadgesUpAnimation(VIPInfoType infoType)
		{
			mTabVIPTime.interactable = false;
			ColorBlock cb = mTabVIPTime.colors;
			cb.colorMultiplier = 5f;
			mTabVIPTime.colors = cb;

            mVIPCenterState = VIPCenterState.eBadgesState;
			mBenefitTransitionButton.gameObject.SetActive(false);
            mVIPBenefitGlow.SetActive(false);
            MoveInfoTransitionButtonDown();

			// With no default case, any other info type leaves both panels where they are, while
			// the list and arrow still move.
			switch (infoType)
			{
				case VIPInfoType.eVIPBenefits:
				{
					LeanTween.moveLocalY(mVIPBenefitUI, mVIPBenefitUIHolder.transform.position.y + 300f, 1f)
					.setEase(LeanTweenType.easeInOutSine)
					.setOnComplete(() =>
					{});
				}
				break;
				case VIPInfoType.eVIPSystemInfo:
				{
					LeanTween.moveLocalY(mVIPTnfoUI, mVIPBenefitUIHolder.transform.position.y + 300f, 1f)
					.setEase(LeanTweenType.easeInOutSine)
					.setOnComplete(() =>
					{});
				}
				break;
			}

			float destinationY;

			if(SCUtilities.IsDeviceIPad())
			{
				destinationY = -230f;
			}
			else
			{
				destinationY = -122f;
			}

			mBenefitTransitionButton.interactable = false;
			LeanTween.moveLocalY(mScrollRect.gameObject, destinationY, 1f)
			.setEase(LeanTweenType.easeInOutSine)
			.setOnComplete(()=>
			{
				if (mBenefitTransitionButton != null)
				{
					LeanTween.move(mBenefitTransitionButton.gameObject, mArrowTransitionHolder, 1f)
					.setEase(LeanTweenType.easeInOutSine)
					.setOnComplete(()=> 
					{
						if (mBenefitTransitionButton != null)
						{
							mBenefitTransitionButton.interactable = true;
							mTabVIPTime.interactable = true;
						}
					});
				}
			});
		}
		
		/// <summary>
		/// Raises the info panel to the holder's y + 300 and re-enables the VIP Time tab when the
		/// move completes. ResetVIPCenterPosition uses it when leaving VIP Center.
		/// </summary>
		void MoveVIPInfosAnimation()
		{
			LeanTween.moveLocalY(mVIPTnfoUI.gameObject, mVIPBenefitUIHolder.transform.position.y + 300f, 1f)
			.setEase(LeanTweenType.easeInOutSine)
			.setOnComplete(()=> 
			{
				if (mTabVIPTime != null)
				{
					mTabVIPTime.interactable = true;
				}
			});
		}

		/// <summary>
		/// Same sequence as ShowVIPInfoUI but moves the benefits panel, to y −92 on phones instead
		/// of −112. Here the tab and arrow are re-enabled when the glow fade ends, while the
		/// arrow's move runs alongside it.
		/// </summary>
		void MoveBadgesDownAnimation()
		{
		    mVIPInfoGlow.gameObject.SetActive(false);
            mTabVIPTime.interactable = false;
			ColorBlock cb = mTabVIPTime.colors;
			cb.colorMultiplier = 5f;

            GameObject_Ext.SetAlpha(mVIPBenefitGlow, 0);
			mVIPBenefitGlow.SetActive(true);
			mTabVIPTime.colors = cb;

		    mVIPCenterState = VIPCenterState.eBenefitState;
			mBenefitTransitionButton.gameObject.SetActive(true);
			mBenefitTransitionButton.interactable = false;

		    LeanTween.moveLocalY(mScrollRect.gameObject, -810f, 1f).setEase(LeanTweenType.easeInOutSine);

			float destinationY;
			
			if (SCUtilities.IsDeviceIPad())
			{
				destinationY = -197f;
			}
			else
			{
				destinationY = -92f;
			}

		    LeanTween.moveLocalY(mVIPBenefitUI, destinationY, 1f)
			    .setEase(LeanTweenType.easeInOutSine)
			    .setOnComplete(() =>
			    {
			        LeanTween.value(0f, 1f, 500f * 0.001f)
			            .setEase(LeanTweenType.linear)
			            .setOnUpdate((float val) =>
			            {

			                if (mVIPBenefitGlow != null)
			                {
			                    GameObject_Ext.SetAlpha(mVIPBenefitGlow, val);
			                }
			            })
			            .setOnComplete(() =>
			            {
			                if (mTabVIPTime != null)
			                {
			                    mTabVIPTime.interactable = true;
			                }

			                if (mBenefitTransitionButton != null)
			                {
			                    mBenefitTransitionButton.interactable = true;
			                }
			            });

			        if (mBenefitTransitionButton != null)
			        {
			            LeanTween.move(mBenefitTransitionButton.gameObject, mArrowOriginalHolder, 1f)
			                .setEase(LeanTweenType.easeInOutSine)
			                .setOnComplete(() =>
			                {
			                    if (mVIPBenefitGlow != null)
			                    {
			                        mVIPBenefitUI.gameObject.transform.SetSiblingIndex(0);
			                        mVIPBenefitGlow.transform.SetSiblingIndex(0);
			                    }
			                });
			        }
			    });
		}

		/// <summary>
		/// Counts down only for timed VIP. For example, start 1000, duration 3600 and now 2000
		/// leave 2600 seconds to format. The text is replaced only when the formatted string
		/// changes. Unlimited VIP time skips the countdown and never triggers the expiry branch.
		/// </summary>
		void Update()
		{
		    //VIP Time Handling
			if (SCVIPManager.Instance.IsVIPTimeActive() && mCurrentLevelConfig != null && !mCurrentLevelConfig.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable())
			{
				double diff = SCUserDetailsManager.Instance.GetVIPStartTime()+SCUserDetailsManager.Instance.GetVIPDuration()-SCGameTimeManager.Instance().GetCurrentTime();
				string shortStr = SCUtilities.GetShortStringForTime(diff, true);
				if (mVIPTime_DurationTxt.text != shortStr)
				{
					mVIPTime_DurationTxt.SetText(shortStr);
				}

			    mIsVIPTimeActive = true;
            }
            else if (!SCVIPManager.Instance.IsVIPTimeActive() && mIsVIPTimeActive)
		    {
                VIPTimeLockedState();
                mIsVIPTimeActive = false;
            }

		    mDeltaTime += Time.deltaTime;

		    // On iPhone 4 the scene is scaled to 0.8 and the background to 1.25. This is reapplied
		    // every frame until more than one second of frame time has accumulated, then mFlag
		    // stops it.
		    if (SCUtilities.IsDeviceIPhone4() && mFlag == false)
		    {
                
                Vector3 scenePos1 = mSceneObject.localScale;
		        scenePos1.x = 0.8f;
		        scenePos1.y = 0.8f;

		        mSceneObject.localScale = scenePos1;

                Vector3 bgPos = mBackGroundObject.localScale;
		        bgPos.x = 1.25f;
		        bgPos.y = 1.25f;

		        mBackGroundObject.localScale = bgPos;
		        
		        if (mDeltaTime > 1f )
		        {
		            mFlag = true;
                }
		    }
        }

		/// <summary>
		/// The level text comes from the manager's current config, and the badge and benefits from
		/// the user's stored level. The heading set by SetBenefitTexts is then replaced with the
		/// current-benefits text.
		/// </summary>
		void VIPTimeUnlockedState()
		{
			mVIPTimeUnlocked.gameObject.SetActive(true);
			mVIPBenefitUI.SetActive(true);
			mVIPTimeLocked.gameObject.SetActive(false);

			DeactivateBenefitTexts();

			if (SCVIPManager.Instance.GetCurrentVIPLevelConfig() != null)
			{
				mVIPTime_LevelTxt.SetText(SCVIPManager.Instance.GetCurrentVIPLevelConfig().GetLevel().ToString());
			}

			if (SCVIPManager.Instance.GetVIPLevelConfigForLevel(SCUserDetailsManager.Instance.GetVIPLevel()) != null)
			{
				mVIPTime_LevelImage.SetGraphics("assets/images/ui_graphics/vip_system/" + SCVIPManager.Instance.GetVIPLevelConfigForLevel(SCUserDetailsManager.Instance.GetVIPLevel()).GetImageName());
			}

			SetBenefitTexts(SCUserDetailsManager.Instance.GetVIPLevel());

			mVIPTime_CurrentBenefitsTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CURRENT_BENEFITS_TXT"));

			mVIPBenefitUI.SetActive(true);
		}

		/// <summary>
		/// A level-0 user sees the level 1 badge. Every other level shows its own badge.
		/// </summary>
		void VIPTimeLockedState()
		{
			mVIPTimeUnlocked.gameObject.SetActive(false);

			if (mVIPTimeLocked_Badge != null && SCUserDetailsManager.Instance.GetVIPLevel() == 0)
			{
				mVIPTimeLocked_Badge.SetGraphics("assets/images/ui_graphics/vip_system/" + SCVIPManager.Instance.GetVIPLevelConfigForLevel(1).GetImageName());
			}
			else
			{
				mVIPTimeLocked_Badge.SetGraphics("assets/images/ui_graphics/vip_system/" + SCVIPManager.Instance.GetVIPLevelConfigForLevel(SCUserDetailsManager.Instance.GetVIPLevel()).GetImageName());
			}

			mVIPTimeLocked.gameObject.SetActive(true);
			mVIPBenefitUI.SetActive(true);
		}
#region VIP_TIME_BENEFITS_TEXT

		/// <summary>
		/// Uses the key with "_PERM" appended when the benefit is permanent at that level, and puts
		/// value into the string's {0} slot. For the five percentage benefits, a one-digit value
		/// gets two spaces inserted after the first two characters, so the formatted string must
		/// have at least two characters.
		/// </summary>
		void FillBenefitText(Text benefitTxt, int value, SCVIPBenefit benefit, int inLevel, string key="")
		{
			benefitTxt.gameObject.SetActive(true);
			
			SCVIPLevelConfig vipLevelConfig = SCVIPManager.Instance.GetVIPLevelConfigForLevel(inLevel);
			SCVIPBenefitConfig vipBenefit = vipLevelConfig.GetBenefit();
			
			bool isPerm = vipBenefit.IsBenefitPermanent(benefit);
			
			string str = isPerm ? CLocalizationManager.Instance().GetLocalizedStringForKey(key+"_PERM") : CLocalizationManager.Instance().GetLocalizedStringForKey(key);
			string fillStr = string.Format(str, value);
			
			if(benefit == SCVIPBenefit.mSpeedUpTimeMoneyBack || benefit == SCVIPBenefit.ePlotExpansionMoneyBack || benefit == SCVIPBenefit.mApplianceMoneyBack || benefit == SCVIPBenefit.eIAPExtra || benefit == SCVIPBenefit.eGoodieTimeReduction)
			{
				if (value.ToString().Length == 1)
				{
					fillStr = fillStr.Substring(0, 2) + "  " + fillStr.Substring(2);
				}
			}
			
			benefitTxt.SetText(fillStr);
		}

		/// <summary>
		/// Hides all seven benefit lines, so only the benefits filled afterwards stay visible.
		/// </summary>
		void DeactivateBenefitTexts()
		{
			mVIPTime_Benefit1Txt.gameObject.SetActive(false);
			mVIPTime_Benefit2Txt.gameObject.SetActive(false);
			mVIPTime_Benefit3Txt.gameObject.SetActive(false);
			mVIPTime_Benefit4Txt.gameObject.SetActive(false);
			mVIPTime_Benefit5Txt.gameObject.SetActive(false);
			mVIPTime_Benefit6Txt.gameObject.SetActive(false);
			mVIPTime_Benefit7Txt.gameObject.SetActive(false);
		}
		
#endregion

#region SHIPP LIST DELEGATE FOR  SCROLLRECT LIST
		/// <summary>
		/// The tutorial handler sees the tap first with tag 3. Only if it does not take the tap is
		/// selectedObj converted to the cell index and treated as a level tap.
		/// </summary>
		public void SelectedObject(object sendingObj, object selectedObj)
		{
            var isTutorialActive = SCTutorialManager.Instance().GetTutorialHandler().VIPSystemButtonTappedCallback(3);

            if (!isTutorialActive)
            {

                int levelType = Convert.ToInt32(selectedObj);
                OnClickVIPLevelControl(levelType);
                SCAudioManager.SC_PLAY_SFX("tap");
            }
		}
        private void AddToVIPItemView(VIPSystemItemScrollViewCell scrollViewCell, int inIndex)
        {
            SetupItemView(scrollViewCell, inIndex);
        }

        /// <summary>
        /// The bar height is truncated to an int after adding index × mDifferenceHeight. For
        /// example, a 100 bar at index 3 on iPad becomes 175. Title and icon come from level index
        /// + 1.
        /// </summary>
        private void SetupItemView(VIPSystemItemScrollViewCell inItemCell, int inIndex)
        {
            inItemCell.SetDelegate(this);
            inItemCell.SetItemIndex(inIndex);
			
			inItemCell.mProgressBar.fillAmount = 0f;
			
			
			int currIndex = (int)((inItemCell.mVIPBar.GetComponent<RectTransform>().sizeDelta.y) + inIndex*mDifferenceHeight);
			Vector2 newSize = new Vector2(
				inItemCell.mVIPBar.GetComponent<RectTransform>().sizeDelta.x,
				currIndex
				);
			inItemCell.mVIPBar.GetComponent<RectTransform>().sizeDelta = newSize;
			
			Vector2 newPos = new Vector2(
				inItemCell.mInfoObject.GetComponent<RectTransform>().localPosition.x,
				mInitialInfoHeight + (mDifferenceHeight/2)*inIndex
				);

			inItemCell.mInfoObject.GetComponent<RectTransform>().localPosition = newPos;
			
			inItemCell.mVIPBadgeTitle.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(SCVIPManager.Instance.GetVIPLevelConfigForLevel(inIndex+1).GetName()));
            inItemCell.mVIPBadgeIcon.SetGraphics("assets/images/ui_graphics/vip_system/" + SCVIPManager.Instance.GetVIPLevelConfigForLevel(inIndex+1).GetImageName());
			
			int currLevel = 0;

			currLevel = SCUserDetailsManager.Instance.GetVIPLevel();

			if (mIsNewVIPLevel == false)
			{
				SetNormalView(inItemCell, inIndex, currLevel);
			}
			else
			{
				SetNewVIPlevelView(inItemCell, inIndex, currLevel);
			}
        }

	    /// <summary>
	    /// Splits cells by the user's level. At level 3, indices 0–1 are achieved, index 2 is the
	    /// current level and index 3 onward are future. Every call overwrites mCurrentCell, so it
	    /// ends as the last cell built.
	    /// </summary>
	    public void SetNormalView(VIPSystemItemScrollViewCell inItemCell, int inIndex, int level)
	    {
	        mCurrentCell = inItemCell;

	        if (inIndex < level - 1)
	        {
	            inItemCell.mProgressBar.fillAmount = 1f;
                inItemCell.mProgressBar.gameObject.SetActive(false);
	            inItemCell.mProgressBar.transform.parent.gameObject.SetActive(false);
                inItemCell.mVIPCrown.gameObject.SetActive(false);
	            inItemCell.mLevelAchievedImage.gameObject.SetActive(true);
	            inItemCell.mLockIcon.gameObject.SetActive(false);

                // Achieved cells show no points text, but only when a config for the following
                // level exists.
                if (SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(inIndex + 2) != null)
	            {
	                inItemCell.mPointsText.SetText("");
	            }
	        }
	        else if (inIndex == level - 1)
	        {
	            // At the top level the current cell shows the unlimited text with a
	            // half-transparent achieved mark instead of a progress bar.
	            if (level == SCVIPConfigManager.Instance().GetVIPTotalLevelCount())
	            {
	                inItemCell.mProgressBar.gameObject.SetActive(false);
	                inItemCell.mUnlimtedVIPText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_CNTR_UNLTD_TME"));
	                inItemCell.mUnlimtedVIPText.gameObject.SetActive(true);
	                inItemCell.mPointsText.gameObject.SetActive(false);
	                inItemCell.mLevelAchievedImage.gameObject.SetActive(true);
	                GameObject_Ext.SetAlpha(inItemCell.mLevelAchievedImage.gameObject, 0.5f);
                    inItemCell.mProgressBar.gameObject.SetActive(false);
	                inItemCell.mProgressBar.transform.parent.gameObject.SetActive(false);
	                inItemCell.mVIPCrown.gameObject.SetActive(false);

                }
	            else if (SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(level + 1) != null)
	            {
	                // Progress is current points over the next level's requirement, so 1500 of
	                // 2000 fills 0.75. Once points exceed the requirement, the text shows the
	                // requirement on both sides of the slash.
	                inItemCell.mProgressBar.fillAmount = (float)SCUserDetailsManager.Instance.GetVIPPoints() / (float)SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(level + 1).GetRequiredVIPPoints();

	                if (SCUserDetailsManager.Instance.GetVIPPoints() > SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(level + 1).GetRequiredVIPPoints())
	                {
	                    inItemCell.mPointsText.SetText(SCUtilities.GetThousandsSeparatedStringFromInt(SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(level + 1).GetRequiredVIPPoints()) + " / " + SCUtilities.GetThousandsSeparatedStringFromInt(SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(level + 1).GetRequiredVIPPoints()));
	                }
	                else
	                {
	                    inItemCell.mPointsText.SetText(SCUtilities.GetThousandsSeparatedStringFromInt(SCUserDetailsManager.Instance.GetVIPPoints()) + "/" + SCUtilities.GetThousandsSeparatedStringFromInt(SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(level + 1).GetRequiredVIPPoints()));
	                }
                }
	        }
	        else
	        {
                GameObject_Ext.SetAlpha(inItemCell.mVIPBadgeTitle.gameObject, 0.5f);
                GameObject_Ext.SetAlpha(inItemCell.mVIPBadgeIcon.gameObject, 0.5f);
                GameObject_Ext.SetAlpha(inItemCell.mVIPCrown.gameObject, 0.5f);

	            inItemCell.mProgressBar.transform.parent.gameObject.SetActive(false);
	            inItemCell.mProgressBar.fillAmount = 0f;

                if (SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(inIndex + 1) != null)
				{
	                inItemCell.mProgressBar.fillAmount = 0f;
	            
                    inItemCell.mPointsText.SetText(SCUtilities.GetThousandsSeparatedStringFromInt(SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(inIndex + 1).GetRequiredVIPPoints()));
                }

	            // Index 0 only reaches this branch at level 0. It then shows the user's points
	            // over level 2's requirement (level + 2).
	            if (inIndex == 0)
				{
					inItemCell.mPointsText.SetText(SCUtilities.GetThousandsSeparatedStringFromInt(SCUserDetailsManager.Instance.GetVIPPoints()) + "/" + SCUtilities.GetThousandsSeparatedStringFromInt(SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(level+2).GetRequiredVIPPoints()));
				}
			}

            if (level == 0 && inIndex == 0)
            {
                inItemCell.mProgressBar.gameObject.SetActive(false);
            }
        }

        public void SetNewVIPlevelView(VIPSystemItemScrollViewCell inItemCell, int inIndex, int level)
        {
            // level is the newly reached level and mLevelTemp its cell index. At level 4: indices
            // 0–1 are achieved, index 2 (the previous level) animates, index 3 (the new level)
            // starts dimmed, and index 4 onward are future.
            int mLevelTemp = level - 1;
            mLevel = mLevelTemp;
            if (inIndex < mLevelTemp - 1)
            {
                inItemCell.mProgressBar.fillAmount = 1f;
                inItemCell.mProgressBar.gameObject.SetActive(false);
                inItemCell.mProgressBar.transform.parent.gameObject.SetActive(false);
                inItemCell.mVIPCrown.gameObject.SetActive(false);
                inItemCell.mLevelAchievedImage.gameObject.SetActive(true);
                inItemCell.mLockIcon.gameObject.SetActive(false);

                if (SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(inIndex + 2) != null)
                {
                    inItemCell.mPointsText.SetText("");
                }
            }
            else if (inIndex > mLevelTemp)
            {
                GameObject_Ext.SetAlpha(inItemCell.mVIPBadgeTitle.gameObject, 0.5f);
                GameObject_Ext.SetAlpha(inItemCell.mVIPBadgeIcon.gameObject, 0.5f);
                GameObject_Ext.SetAlpha(inItemCell.mVIPCrown.gameObject, 0.5f);

                //Since when we opened it, the first item is not the player current level, we have to uncheck it first
                if (inIndex+1 > level)
                {
                    inItemCell.mProgressBar.transform.parent.gameObject.SetActive(true);
                    inItemCell.mProgressBar.fillAmount = 0f;
                }

                if (SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(inIndex + 1) != null)
                {
                    inItemCell.mProgressBar.fillAmount = 0f;

                    inItemCell.mPointsText.SetText(SCUtilities.GetThousandsSeparatedStringFromInt(SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(inIndex + 1).GetRequiredVIPPoints()));
                }
            }
            else if (inIndex == level - 1)
            {
                GameObject_Ext.SetAlpha(inItemCell.mVIPBadgeTitle.gameObject, 0.5f);
                GameObject_Ext.SetAlpha(inItemCell.mVIPBadgeIcon.gameObject, 0.5f);
                GameObject_Ext.SetAlpha(inItemCell.mVIPCrown.gameObject, 0.5f);

                if (SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(inIndex + 1) != null)
                {
                    inItemCell.mProgressBar.fillAmount = 0f;

                    inItemCell.mPointsText.SetText(SCUtilities.GetThousandsSeparatedStringFromInt(SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(inIndex + 1).GetRequiredVIPPoints()));
                }
            }
            else
            {
                // Previous-level cell. It starts from the points held before this gain (points −
                // points added) over the new level's requirement, then the sequence below animates
                // it.
                if (SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(level) != null)
                {
                    inItemCell.mProgressBar.fillAmount = 0f;
                    inItemCell.mPointsText.SetText(SCUtilities.GetThousandsSeparatedStringFromInt(SCUserDetailsManager.Instance.GetVIPPoints() - SCVIPManager.Instance.GetPointsAdded()) + "/" + SCUtilities.GetThousandsSeparatedStringFromInt(SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(level).GetRequiredVIPPoints()));
                }

                // Visible cells = mask width / cell width, truncated. Scroll = (level − visible) ×
                // 0.2, raised to 1 from 0.8. A 600 mask with 150 cells gives 4 visible, so level 7
                // pans to 0.6 and level 8 pans to 1.
                float childCellSize = mScrollRectContentView.GetComponent<GridLayoutGroup>().cellSize.x;
                float maskSize = mScrollRect.GetComponent<RectTransform>().sizeDelta.x;
                int numOfVisibleCells = (int)(maskSize / childCellSize);
                float scrollPos = (level - numOfVisibleCells)*0.2f;

                // Steps run in order: an optional 1-second pan, the previous cell's count-up to
                // the requirement, a cross-fade to its achieved mark, the new cell's count from 0
                // with the badge drop animation, and finally the new cell's fade from 0.5 to 1.
                LTSeq sequenceSpin = LeanTween.sequence();

                if(!CheckIfIsInView(inIndex))
                {
                    // The pan step is added only when the previous cell is out of view. Each
                    // update pans to the same fixed position.
                    sequenceSpin.append(LeanTween.value(0f, 1f, 1000f * 0.001f)
                                        .setEase(LeanTweenType.linear)
                                        .setOnUpdate((float val) =>
                                        {
                                            if(mScrollRect != null)
                                            {
                                                if (scrollPos >= 0.8)
                                                {
                                                    scrollPos = 1;
                                                }

                                                mScrollRect.GetComponent<ListHandler>().PanContentsBy(scrollPos, true, null);
                                                
                                            }
                                        })
                        );
                }

                //Tween the Points
                sequenceSpin.append(LeanTween.value((float)SCUserDetailsManager.Instance.GetVIPPoints() - SCVIPManager.Instance.GetPointsAdded(), (float)SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(level).GetRequiredVIPPoints(), 1f)
                                    .setEase(LeanTweenType.linear)
                                    .setOnUpdate((float val) =>
                                    {
                                        if (inItemCell != null && inItemCell.mPointsText != null)
                                        {
                                            inItemCell.mPointsText.SetText(SCUtilities.GetThousandsSeparatedStringFromInt((int)val) + "/" + SCUtilities.GetThousandsSeparatedStringFromInt(SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(level).GetRequiredVIPPoints()));
                                            inItemCell.mProgressBar.fillAmount = val / SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(level).GetRequiredVIPPoints();
                                        }
                                    })
                                    .setOnComplete(() =>
                                    {
                                        if (inItemCell != null && inItemCell.mLevelAchievedImage != null)
                                        {
                                            inItemCell.mLevelAchievedImage.gameObject.SetActive(true);
                                            GameObject_Ext.SetAlpha(inItemCell.mLevelAchievedImage.gameObject, 0);
                                        }
                                    })
                    );

                //Vanish the prev cell
                sequenceSpin.append(LeanTween.value(1f, 0f, 1000f * 0.001f)
                                    .setEase(LeanTweenType.linear)
                                    .setOnUpdate((float val) =>
                                    {
                                        if (inItemCell != null && inItemCell.mPointsText != null)
                                        {
                                            GameObject_Ext.SetAlpha(inItemCell.mPointsText.gameObject, val);
                                            GameObject_Ext.SetAlpha(inItemCell.mProgressBar.transform.parent.gameObject.gameObject, val);
                                            GameObject_Ext.SetAlpha(inItemCell.mVIPCrown.transform.parent.gameObject.gameObject, val);
                                            GameObject_Ext.SetAlpha(inItemCell.mLevelAchievedImage.gameObject, (1 - val));
                                        }
                                    })
                    );

                //Tween the points for the next cell and then Badge Illumination
                sequenceSpin.append(LeanTween.value(0f, (float)SCUserDetailsManager.Instance.GetVIPPoints(), 1f) //Points is initialized here
                                    .setEase(LeanTweenType.linear)
                                    .setOnStart(() =>
                                    {
                                        //Begin Badge Animation
                                        if (mVIPItemsCellList != null && mVIPItemsCellList.Count > 0 && mVIPItemsCellList[mLevel].mVIPBadgeAnim != null)
                                        {
                                            mVIPItemsCellList[mLevel].mVIPBadgeAnim.gameObject.SetActive(true);
                                            // The Spine skin is named after the level's image file
                                            // without its extension. The drop animation plays
                                            // once, and VIPBadgeAnimDone hides it when it
                                            // completes.
                                            mVIPItemsCellList[mLevel].mVIPBadgeAnim.Skeleton.SetSkin(SCUtilities.StringByDeletingPathExtenstion(SCVIPManager.Instance.GetVIPLevelConfigForLevel(SCUserDetailsManager.Instance.GetVIPLevel()).GetImageName()));
                                            mVIPItemsCellList[mLevel].mVIPBadgeAnim.AnimationState.SetAnimation(0, "drop_anim", false);
                                            mVIPItemsCellList[mLevel].mVIPBadgeAnim.AnimationState.Complete += VIPBadgeAnimDone;
                                        }
                                    })
                                    .setOnUpdate((float val) =>
                                    {
                                        //Set Points for next cell
                                        if (mVIPItemsCellList != null && mVIPItemsCellList.Count > 0 && mVIPItemsCellList[mLevel].mPointsText != null && SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(mLevel + 2) != null)
                                        {
                                            GameObject_Ext.SetAlpha(mVIPItemsCellList[mLevel].mVIPBadgeIcon.gameObject, val);

                                            mVIPItemsCellList[mLevel].mPointsText.SetText(SCUtilities.GetThousandsSeparatedStringFromInt((int)val) + "/" + SCUtilities.GetThousandsSeparatedStringFromInt(SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(mLevel + 2).GetRequiredVIPPoints()));
                                            mVIPItemsCellList[mLevel].mProgressBar.fillAmount = val / SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(mLevel + 2).GetRequiredVIPPoints();
                                        }
                                    })
                    );

                //Badge Illumination Animation Ends
                sequenceSpin.append(LeanTween.value(0.5f, 1, 1f)
                                    .setEase(LeanTweenType.linear)
                                    .setOnUpdate((float val) =>
                                    {
                                        if (mVIPItemsCellList != null && mVIPItemsCellList.Count > 0 && mVIPItemsCellList[mLevel].mVIPBar != null && SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(mLevel) != null)
                                        {
                                            GameObject_Ext.SetAlpha(mVIPItemsCellList[mLevel].mVIPBadgeTitle.gameObject, val);
                                            GameObject_Ext.SetAlpha(mVIPItemsCellList[mLevel].mVIPCrown.gameObject, val);
                                            GameObject_Ext.SetAlpha(mVIPItemsCellList[mLevel].mPointsText.gameObject, val);
                                        }
                                    })
                                    .setOnComplete(() =>
                                    {
                                        // When the new level is the top level, its cell switches
                                        // to the unlimited text and a half-transparent achieved
                                        // mark instead of points and a bar.
                                        if (level == SCVIPConfigManager.Instance().GetVIPTotalLevelCount() && mVIPItemsCellList != null && mVIPItemsCellList.Count > 0 && mVIPItemsCellList[mLevel].mPointsText != null)
                                        {
                                            mVIPItemsCellList[mLevel].mPointsText.gameObject.SetActive(false);
                                            mVIPItemsCellList[mLevel].mProgressBar.gameObject.SetActive(false);
                                            mVIPItemsCellList[mLevel].mProgressBar.transform.parent.gameObject.SetActive(false);
                                            mVIPItemsCellList[mLevel].mVIPCrown.gameObject.SetActive(false);
                                            mVIPItemsCellList[mLevel].mUnlimtedVIPText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_CNTR_UNLTD_TME"));
                                            mVIPItemsCellList[mLevel].mUnlimtedVIPText.gameObject.SetActive(true);
                                            GameObject_Ext.SetAlpha(mVIPItemsCellList[mLevel].mLevelAchievedImage.gameObject, 0.5f);
                                            mVIPItemsCellList[mLevel].mLevelAchievedImage.gameObject.SetActive(true);
                                        }
                                    })
                    );
            }
        }

        /// <summary>
        /// Spine completion handler registered in the level-up sequence. It hides the badge
        /// animation on the new level's cell.
        /// </summary>
        private void VIPBadgeAnimDone(TrackEntry inTrackEntry)
        {
            mVIPItemsCellList[mLevel].mVIPBadgeAnim.gameObject.SetActive(false);
        }

	    /// <summary>
	    /// A cell counts as visible when (index + 2) × cell width is below the mask width. With 150
	    /// cells in a 600 mask, index 1 gives 450 (visible) and index 2 gives 600 (not visible).
	    /// </summary>
	    public bool CheckIfIsInView(int inIndex)
	    {
	        float childCellSize = mScrollRectContentView.GetComponent<GridLayoutGroup>().cellSize.x;
	        float maskSize = mScrollRect.GetComponent<RectTransform>().sizeDelta.x;
	        float isInView = childCellSize * (inIndex + 2);


            return isInView < maskSize;
	    }

        /// <summary>
        /// Only for a normal opening. The pan is 0.3 × (level − 3), capped at 1: level 5 pans to
        /// 0.6, and level 7 gives 1.2, which is capped to 1.
        /// </summary>
        public void PanListContents()
        {
            if (!CheckIfIsInView(SCUserDetailsManager.Instance.GetVIPLevel() - 1))
            {
                if (!mIsNewVIPLevel)
                {
                    if (mScrollRect != null)
                    {
                        var scrollPos = 0.3f*(SCUserDetailsManager.Instance.GetVIPLevel()-3);
                        if (scrollPos > 1f)
                        {
                            scrollPos = 1f;
                        }
                        mScrollRect.GetComponent<ListHandler>().PanContentsBy(scrollPos, true, null);
                    }
                }
            }
        }

        /// <summary>
        /// One column with one row per VIP level. With no levels it returns a zero size.
        /// </summary>
        public Vector2 ListItemOrder(GameObject list)
	    {
	        Vector2 dim = Vector2.zero;

	        int count = SCVIPConfigManager.Instance().GetVIPTotalLevelCount();

	        if (count > 0)
	        {
	            dim = new Vector2(1f, count);
	        }

	        return dim;
	    }

	    public GameObject ListItemAtIndex(GameObject list, int x, int y)
	    {
	        GameObject obj = GetItemAtIndex(x, y);
	        return obj;
	    }

	    /// <summary>
	    /// The flat index is x + y × columns; with one column this is just the row. Indices at or
	    /// beyond the level count return null. New cells are sized to the prefab's rect and reset
	    /// under the content view before being stored and styled.
	    /// </summary>
	    public GameObject GetItemAtIndex(int inX, int inY)
        {
            GameObject newCell = null;
            Vector2 order = mScrollRect.GetComponent<ListHandler>().ItemOrder;
            int listItemOrder = inX + (inY * (int)order.x);
            int count = SCVIPConfigManager.Instance().GetVIPTotalLevelCount();

            if (listItemOrder < count)
            {
                newCell = Instantiate(mScrollRectItemPrefab);
                RectTransform cellRectTransform = newCell.GetComponent<RectTransform>();
                cellRectTransform.sizeDelta = mScrollRectItemPrefab.GetComponent<RectTransform>().rect.size;
                newCell.transform.SetParent(mScrollRectContentView.transform);
                newCell.transform.localPosition = Vector3.zero;
                newCell.transform.localScale = Vector3.one;

                VIPSystemItemScrollViewCell itemCell = newCell.GetComponent<VIPSystemItemScrollViewCell>();
                mVIPItemsCellList.Add(itemCell);
                AddToVIPItemView(itemCell, listItemOrder);
            }

	        return newCell;
	    }
#endregion
        /// <summary>
        /// The tutorial handler sees every tag first; if it returns true, the tap does nothing
        /// here. Tags 4 and 5 are raw numbers for the info-panel and slide-back buttons.
        /// </summary>
        public void HandleButtonAction(int inButtonTag)
		{
            var isTutorialActive = SCTutorialManager.Instance().GetTutorialHandler().VIPSystemButtonTappedCallback(inButtonTag);

            if (!isTutorialActive)
            {

                switch (inButtonTag)
                {
                    // Switching tabs also updates the tab icons: the selected one at alpha 1, the
                    // other at 0.5.
                    case (int) DialogButtonType.eCloseButton:
                    {
                        CloseDialog();
                        break;
                    }
                    case (int) DialogButtonType.eVIPTimeType:
                    {
                        OnTabValueChanged(VIPSystemTabType.eVIPSystemTabVIPTime);
                        mTabVIPTimeIcon.gameObject.SetAlpha(1f);
                        mTabVIPCenterIcon.gameObject.SetAlpha(0.5f);
                        break;
                    }
                    case (int) DialogButtonType.eVIPCenterType:
                    {
                        OnTabValueChanged(VIPSystemTabType.eVIPSystemTabVIPCenter);
                        mTabVIPTimeIcon.gameObject.SetAlpha(0.5f);
                        mTabVIPCenterIcon.gameObject.SetAlpha(1f);
                        break;
                    }

                    case 4 :
                    {
                        ShowVIPInfoUI();
                        break;
                    }

                    case 5:
                    {
                        MoveBadgesUpAnimation(mInfoType);
                        break;
                    }
                }
            }
		} //End method

        /// <summary>
        /// Puts the list back at its device position, marks badges state, raises the info panel and
        /// snaps the info button home. ShowVIPTimeView calls it so VIP Center reopens in its list
        /// layout.
        /// </summary>
        public void ResetVIPCenterPosition()
        {
            Vector2 resetPosition = Vector2.one;
            if (SCUtilities.IsDeviceIPad())
            {
                resetPosition = new Vector2(415, -226);
            }
            else
            {
                resetPosition = new Vector2(238, -125);
            }

            mScrollRect.GetComponent<RectTransform>().localPosition = resetPosition;

            mVIPCenterState = VIPCenterState.eBadgesState;
            MoveVIPInfosAnimation();
            Vector3 temp = mVIPInfoBtnTransform.position;
            mVIPInfoTransitionButton.transform.position = temp;
        }

#region BENEFIT
        /// <summary>
        /// A config must exist for inLevel, because GetBenefit is called before any null check. The
        /// heading puts the level's localized name into VIP_NAME_BENEFITS. VIPTimeUnlockedState and
        /// ShowVIPTimeView may overwrite it afterwards.
        /// </summary>
        private void SetBenefitTexts(int inLevel = 1)
        {
            SCVIPLevelConfig vipLevelConfig = SCVIPManager.Instance.GetVIPLevelConfigForLevel(inLevel);
            SCVIPBenefitConfig vipBenefit = vipLevelConfig.GetBenefit();

            mVIPBenefitBadge.SetGraphics("assets/images/ui_graphics/vip_system/"+SCVIPManager.Instance.GetVIPLevelConfigForLevel(inLevel).GetImageName());
            string banner = CLocalizationManager.Instance().GetLocalizedStringForKey(SCVIPManager.Instance.GetVIPLevelConfigForLevel(inLevel).GetName());
            string mainBenefitText = CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_NAME_BENEFITS");
            string currentBenefitTextFill = string.Format(mainBenefitText, banner);
            mVIPTime_CurrentBenefitsTxt.SetText(currentBenefitTextFill);
            
            
            //Order below is according to Design
            DeactivateBenefitTexts();
            if (vipBenefit != null)
            {
                if (vipBenefit.GetIAPExtraPercent() > 0)
                {
                    FillBenefitText(mVIPTime_Benefit1Txt, vipBenefit.GetIAPExtraPercent(), SCVIPBenefit.eIAPExtra, inLevel, "VIP_BNFT_EXTR_IAP");
                }

                if (vipBenefit.GetGoodieTimeReductionPercent() > 0)
                {
                    FillBenefitText(mVIPTime_Benefit2Txt, vipBenefit.GetGoodieTimeReductionPercent(),
                        SCVIPBenefit.eGoodieTimeReduction, inLevel, "VIP_BNFT_FSTR_GOODIE");
                }

                if (vipBenefit.GetAdsRewardMultiplier() > 0)
                {

                }


                if (vipBenefit.GetSendGiftSlots() > 0)
                {
                    FillBenefitText(mVIPTime_Benefit4Txt, vipBenefit.GetSendGiftSlots(), SCVIPBenefit.eSendGiftSlots, inLevel, "VIP_BNFT_SLT_GFT");
                }

                if (vipBenefit.GetApplianceMoneyBackPercent() > 0)
                {
                    FillBenefitText(mVIPTime_Benefit5Txt, vipBenefit.GetApplianceMoneyBackPercent(),
                        SCVIPBenefit.mApplianceMoneyBack, inLevel, "VIP_BNFT_APPLNCE");
                }

                if (vipBenefit.GetPlotExpansionMoneyBackPercent() > 0)
                {
                    FillBenefitText(mVIPTime_Benefit6Txt, vipBenefit.GetPlotExpansionMoneyBackPercent(),
                        SCVIPBenefit.ePlotExpansionMoneyBack, inLevel, "VIP_BNFT_PLT");
                }

                if (vipBenefit.GetSpeedUpTimeMoneyBackPercent() > 0)
                {
                    FillBenefitText(mVIPTime_Benefit7Txt, vipBenefit.GetSpeedUpTimeMoneyBackPercent(),
                        SCVIPBenefit.mSpeedUpTimeMoneyBack, inLevel, "VIP_BNFT_SPDUP");
                }
            }
        }


#endregion
    } //End class
}

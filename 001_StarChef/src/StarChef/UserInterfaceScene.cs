/*
 * Lays out and tracks the restaurant scene's Unity UI: the top and bottom menus, the auxiliary
 * buttons, the store tabs with their badge icons, and per-device position tweaks. When
 * SCUtilities.IsDeviceIPhoneX is true, Awake adds a DeviceOrientationChange component to the
 * loaded canvas and shifts one group of controls 26 units sideways, depending on orientation.
 * After that, each orientation event shifts both groups again, relative to where they already are.
 * Init runs once, guarded by mIsInitalized. It applies device tweaks, stores starting positions in
 * the *InitPos fields, caches badge texts, wires button listeners and moves the bottom item
 * holder. InitScene resets the UI state and mode fields and creates an empty upgrade-control map,
 * and OnDestroy cancels this object's tweens.
 */
using Neuron;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace StarChef
{
    // From this class we'll handle the Restaurant UI stuff..
    public partial class UserInterfaceScene : MonoBehaviour
    {
        public GameObject mTopMenu;
        public GameObject mBottomMenu;

        public Button mCaterTruckButton;
        public Button mSettingButton;
        public GameObject mSocialRequestIcon;
        public Button mSocialButton;
        public GameObject mBottomMenuItemHolder;

        public GameObject mStorageDisplayElement;
        public Text mStorageDisplayText;
        public GameObject mStoreElement;

        public GameObject mBottomMenuStoreElement;
        public Button mBottomMenuStoreButton;
        public Button mBottomMenuCloseButton;

        public GameObject mMailToUsNIcon;
        public Button mMailToUsButton;
        public Button mNewsLetterButton;
        public GameObject mNewsLetterNotification;

        public Button mHelpButton;

        public Button mFBShareButton;
        public Button mReferFriendButton;

        public Button mVIPStatusButton;
        private GameObject mVIPCrownAnim;

        public GameObject mVIPCrownPrefab;
        public GameObject mVIPCrownHolder;
        public GameObject mVIPOriginalCrownHolder;
        public Text mVIPStatusDuration;

        /// <summary>
        /// Init resets mShouldShowVIPCrown and mHasSetVIPCrown to false but leaves
        /// mShouldShowVIPCrownBeizerAnimation unchanged.
        /// </summary>
        private bool mShouldShowVIPCrown;
        private bool mShouldShowVIPCrownBeizerAnimation;
        private bool mHasSetVIPCrown;

        public Button mStoreAppliancesButton;
        public Button mStoreFarmItemButton;
        public Button mStoreTableSetButton;
        public Button mStoreStaffsButton;
        public Button mStoreDecorativesButton;

        public GameObject mStoreNIcon;
        public GameObject mStoreAppliancesNIcon;
        public GameObject mStoreFarmItemNIcon;
        public GameObject mStoreTableSetNIcon;
        public GameObject mStoreStaffsNIcon;
        public GameObject mStoreDecorativesNIcon;

        public SaleMenuTag mStoreCloseStateOffTag;
        public SaleMenuTag mStoreOpenStateOffTag;
        public SaleMenuTag mStoreAppliancesOffTag;
        public SaleMenuTag mStoreFarmItemOffTag;
        public SaleMenuTag mStoreTableSetOffTag;
        public SaleMenuTag mStoreStaffsOffTag;
        public SaleMenuTag mStoreDecorativesOffTag;

        public GameObject mDailyCalendarControl;
        public GameObject mSplEventGoalControl;
        public GameObject mDailyCalendarComingSoonCntrl;
        public Button mCommunityEventTruckButton;

        public GameObject mOfferPackControl;
        public GameObject mBoosterPackPanel;

        public Button mSCChefHatsButton;
        public GameObject mSCChefHatsPanel;

        public GameObject mRedesignControlElement;
        public Button mRedesignControlOk;
        public Button mRedesignControlCancel;
        public Button mRedesignControlFlip;
        public Button mRedesignControlStore;

        public Button mUpgradeCancelControlElement;

        public Button mRedesignBtn;

        public Button mRedesignDone;
        public Button mBasicDecorativeDone;
        public GameObject mRedesignDoneGlow;

        public Text mGeneralTextTag;
        public Text mDailyLoginBonusText;
        public Button mUpgradeControlElement;
        public Text mFBLoginBonusText;

        public GameObject mOfferWallBallonAnim;
        public GameObject mOfferWallShutter;
        public GameObject mMailToUsNotifIcon;

        public BoosterPackIcon mBoosterPackPanelRef;
        public DailyCalendarComingSoonIcon mDailyCalendarComingSoonCntrlRef;
        public DailyCalendarPackIcon mDailyCalendarControlRef;
        public StarterPackIcon mOfferPackControlRef;
        public ThanksGivingIcon mSplEventGoalControlRef;
        public GameObject mBasicDecorativeDoneDoneGlowAnim;

        public GameObject mAmAttributeConsumedRightGORef;
        public ChefHatsPanel mChefHatsPanel;

        public GameObject mStorageMoveToObj;
        public GameObject mStorageFromToObj;

        public GameObject mSupportHolder;
        public GameObject mRedesignHolder;
        public GameObject mSettingsHolder;
        public GameObject mHalloweenGhostHolder;
        public GameObject mHalloweenGhostAnimPrefab;
        public GameObject mBoosterExtendAlertIcon;
        public GameObject mHintAlertControl;

        public Button mVIPIntroDlgBtn;
        public Button mRemyCrossPromoBtn;
        public SkeletonGraphic mRemyCrossPromoAnim;
        public Button mPILStausBtn;
        public Text mPILActivateText;
        public Text mPILRemainingTimeText;
       
        public bool mDontHandleTouch = false;

        /// <summary>
        /// Init fills these from the controls' local positions. InitializePositionForIPhoneX and
        /// ChangePositionForIPhoneX add the same x offset to each field as to its control, so the
        /// field and the transform keep the same difference.
        /// </summary>
        private Vector3 mSocialButtonInitPos;
        private Vector3 mRedesignBtnInitPos;
        private Vector3 mSettingButtonInitPos;
        private Vector3 mMailToUsButtonInitPos;
        private Vector3 mNewsLetterButtonInitPos;
        private Vector3 mBoosterPackPanelInitPos;
        private Vector3 mOfferPackControlInitPos;
        private Vector3 mHelpButtonInitPos;
        private Vector3 mCaterTruckButtonInitPos;
        private Vector3 mCommunityEventTruckButtonInitPos;
        private Vector3 mFBShareButtonInitPos;
        private Vector3 mReferFriendButtonInitPos;
        private Vector3 mVIPStatusButtonInitPos;
        private Vector3 mVIPIntroDlgBtnInitPos;
        private Vector3 mSCChefHatsButtonInitPos;
        private Vector3 mSplEventGoalControlInitPos;
        private Vector3 mDailyCalendarControlInitPos;
        private Vector3 mDailyCalendarComingSoonCntrlInitPos;
        private Vector3 mRemyCrossPromoBtnInitPos;
        private Vector3 mPILStausBtnInitPos;
        private Vector3 mHintAlertControlInitPos;

        /// <summary>
        /// Init reads mBottomMenuItemHolderInitPos before it moves the holder, so this field keeps
        /// the holder's pre-move position, and that position is the base of the move.
        /// </summary>
        private Vector3 mBottomMenuStoreElementInitPos;
        private Vector3 mBottomMenuStoreButtonInitPos;
        private Vector3 mStoreNIconInitPos;
        private Vector3 mBottomMenuItemHolderInitPos;

        /// <summary>
        /// Init caches these from the first child of each badge icon. GetChild(0) fails if an icon
        /// has no child, and GetComponent returns null if that child has no Text.
        /// </summary>
        private Text mStoreNIconText;
        private Text mStoreAppliancesNIconText;
        private Text mStoreFarmItemNIconText;
        private Text mStoreTableSetNIconText;
        private Text mStoreStaffsNIconText;
        private Text mStoreDecorativesNIconText;
        private Text mMailToUsNIconText;

        Dictionary<SCGameEntity, int> mCollectibleCashMap = new Dictionary<SCGameEntity, int>();

        /// <summary>
        /// InitScene sets both to false, and IsMenuBarVisible and IsMenuBarAnimating return them
        /// unchanged.
        /// </summary>
        private bool mIsMenuBarVisible;
        private bool mIsMenuBarAnimating;
        private bool mAppJustOpened = true;
        private bool mIsForceQuitAndLaunch = true;

        /// <summary>
        /// InitScene sets these to the game-play state, game-play mode and the "none" add-new and
        /// rearrange types.
        /// </summary>
        private SCUserInterfaceState mUIState;
        private SCUserInterfaceMode mUIMode;
        private SCUIModeAddNewType mUIModeAddNewType;
        private SCUIModeRearrangeType mUIModeRearrangeType;
        private bool mHasObjectPlacementDefect;

        /// <summary>
        /// Stays null until InitScene runs; each InitScene call replaces it with a new empty map.
        /// </summary>
        private Dictionary<int, GameObject> mUpgradeControls;

        /// <summary>
        /// Init resets mSparkleIndex and mSalesTagSparkleIndex to 0; InitScene does not touch them.
        /// </summary>
        private uint mSparkleIndex;
        private uint mSalesTagSparkleIndex;
        private bool mAskUserToEnterRestaurantName = false;
        /// <summary>
        /// Zero until Init sets it to 440 when SCUtilities.IsDeviceIPad is true and 220 otherwise,
        /// so the iPad value is twice the other.
        /// </summary>
        private float mCollectAnimDuration;
        /// <summary>
        /// Init resets these counters and mUIChefHatsButtonActiveMutex's neighbours
        /// mUITopMenuActiveMutex and mUITopMenuShowMutex to zero; InitScene leaves them alone.
        /// </summary>
        private int mUIButtonsShowMutex = 0;
        private int mUITopMenuActiveMutex = 0;
        private int mUITopMenuShowMutex = 0;
        private bool mSuperSonicRewardClaimed = false;
        private bool mFortuneHutIntroDialogShown = false;
        private int mUIChefHatsButtonActiveMutex = 0;
        private bool mHasVisitedFriends = false;
        private uint mSpecialEventSparkleIndex;
        private uint mDailyCalendarEventSparkleIndex;
        private uint mDailyCalCmngSoonSparkleIndex;
        private bool mFBorGPGSLoginReminderShown = false;
        private bool mHasShownGameSyncAlertDialog = false;

        static System.Action bif;
        protected int chefHatsBtnZOrder;
        private GameObject mVipCrownImage;
        /// <summary>
        /// Guards Init so its relative position shifts run only once; a second run would add the y
        /// offsets again.
        /// </summary>
        private bool mIsInitalized;
        private bool mCanShowRecommendedMusic;
        /// <summary>
        /// Init sets this to true on its one run.
        /// </summary>
        private bool mPILActivateTextNeedsUpdate = false;

        public bool IsMenuBarAnimating()
        {
            return mIsMenuBarAnimating;
        }

        public bool IsMenuBarVisible()
        {
            return mIsMenuBarVisible;
        }

        /// <summary>
        /// Returns a unit scale of (1, 1) regardless of device or UI state.
        /// </summary>
        public CPoint GetFinalScaleValue()
        {
            return CGeometry.CPointMake(1.0f, 1.0f);
        }

        /// <summary>
        /// InitScene clears this back to false.
        /// </summary>
        public void SetHasObjectPlacementDefect(bool inHasDefect)
        {
            mHasObjectPlacementDefect = inHasDefect;
        }

        /// <summary>
        /// Reads 0 if Init has not yet run.
        /// </summary>
        public float GetCollectAnimDuration()
        {
            return mCollectAnimDuration;
        }
        
        /// <summary>
        /// The notch handling starts only when SCUtilities.IsDeviceIPhoneX is true; on other
        /// devices Awake changes nothing.
        /// </summary>
        void Awake()
        {
            if (SCUtilities.IsDeviceIPhoneX())
            {
                // AddComponent attaches a new DeviceOrientationChange to the loaded canvas on each
                // Awake rather than looking for an existing one.
                var orientationChange = SCStarChefDelegate.Instance().LoadedCanvas.AddComponent<DeviceOrientationChange>();
                if (orientationChange != null)
                {
                    // The first shift uses the orientation at Awake time, before the listener is
                    // attached; every later event then moves controls relative to this result.
                    InitializePositionForIPhoneX();
                    orientationChange.OnOrientationChange.AddListener(OnDeviceOrientationDidChange);
                }
            }
        }

        // Use this for initialization
        void Start()
        {
            // Reuses a DialogInfo already on this object, or adds one, so the z-order calls below
            // always have a component.
            DialogInfo lDialogInfo = gameObject.GetComponent<DialogInfo>();

            if (lDialogInfo == null)
            {
                lDialogInfo = gameObject.AddComponent<DialogInfo>();
            }

            // The z-order is set and applied before SceneHandler updates all dialog scenes, so
            // that pass sees this scene at z-order 0.
            lDialogInfo.SetZOrder(0);
            lDialogInfo.ApplyZOrder();
            SceneHandler.Instance().UpdateDialogSceneZOrders();
        }

        private void OnDisable()
        {
        }

        void OnDestroy()
        {
            // Stops any LeanTween tweens attached to this GameObject before it is destroyed, then
            // the offer pack icon events are removed.
            LeanTween.cancel(gameObject);

            RemoveOfferPackIconAnimationEvents();
        }

        /// <summary>
        /// One-time setup. The device tweaks must come before the positions are captured, because
        /// the *InitPos fields are read from the already-moved transforms.
        /// </summary>
        private void Init()
        {
            if (!mIsInitalized)
            {
                mSparkleIndex = 0;
                mSalesTagSparkleIndex = 0;
                mAskUserToEnterRestaurantName = false;
                mPILActivateTextNeedsUpdate = true;
                // The duration depends only on SCUtilities.IsDeviceIPad.
                if (SCUtilities.IsDeviceIPad())
                {
                    mCollectAnimDuration = 440.0f;
                }
                else
                {
                    mCollectAnimDuration = 220.0f;
                }

                // Applies only when SCUtilities.IsDeviceIPhoneX is true. The += offsets move
                // controls relative to their editor layout, while later assignments of y = -55,
                // -72, -4 and -5 place controls at fixed heights whatever the layout was.
                if (SCUtilities.IsDeviceIPhoneX())
                {
                    //Auxillary Buttons
                    Vector3 vUpMoveRestaurant = mSettingButton.transform.localPosition;
                    // Adds 12 to the current y, so a setting button laid out at y = 30 ends at y =
                    // 42.
                    vUpMoveRestaurant.y += 12;
                    mSettingButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mSocialButton.transform.localPosition;
                    vUpMoveRestaurant.y += 12;
                    mSocialButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mMailToUsButton.transform.localPosition;
                    vUpMoveRestaurant.y += 12;
                    mMailToUsButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mNewsLetterButton.transform.localPosition;
                    vUpMoveRestaurant.y += 12;
                    mNewsLetterButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mReferFriendButton.transform.localPosition;
                    vUpMoveRestaurant.y += 12;
                    mReferFriendButton.transform.localPosition = vUpMoveRestaurant;

                    // redesign Button
                    vUpMoveRestaurant = mRedesignBtn.transform.localPosition;
                    vUpMoveRestaurant.y += 12;
                    mRedesignBtn.transform.localPosition = vUpMoveRestaurant;

                    // chef hats button
                    vUpMoveRestaurant = mSCChefHatsButton.transform.localPosition;
                    // The chef hats button and its panel both move up 6, keeping their relative
                    // placement.
                    vUpMoveRestaurant.y += 6;
                    mSCChefHatsButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mChefHatsPanel.transform.localPosition;
                    vUpMoveRestaurant.y += 6;
                    mChefHatsPanel.transform.localPosition = vUpMoveRestaurant;

                    // EventGoalPopup Btn
                    vUpMoveRestaurant = mDailyCalendarControl.transform.localPosition;
                    // The daily calendar, coming-soon, special-event and cross-promo controls all
                    // move up 17 together.
                    vUpMoveRestaurant.y += 17;
                    mDailyCalendarControl.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mDailyCalendarComingSoonCntrl.transform.localPosition;
                    vUpMoveRestaurant.y += 17;
                    mDailyCalendarComingSoonCntrl.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mSplEventGoalControl.transform.localPosition;
                    vUpMoveRestaurant.y += 17;
                    mSplEventGoalControl.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mRemyCrossPromoBtn.transform.localPosition;
                    vUpMoveRestaurant.y += 17;
                    mRemyCrossPromoBtn.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mPILStausBtn.transform.localPosition;
                    // These are absolute heights, not offsets, so any earlier y value of these
                    // buttons is overwritten.
                    vUpMoveRestaurant.y = -55;
                    mPILStausBtn.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mCaterTruckButton.transform.localPosition;
                    vUpMoveRestaurant.y = -72;
                    mCaterTruckButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mCommunityEventTruckButton.transform.localPosition;
                    vUpMoveRestaurant.y = -72;
                    mCommunityEventTruckButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mFBShareButton.transform.localPosition;
                    vUpMoveRestaurant.y = -72;
                    mFBShareButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mHelpButton.transform.localPosition;
                    vUpMoveRestaurant.y = -72;
                    mHelpButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mVIPStatusButton.transform.localPosition;
                    vUpMoveRestaurant.y = -4;
                    mVIPStatusButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mVIPIntroDlgBtn.transform.localPosition;
                    vUpMoveRestaurant.y = -5;
                    mVIPIntroDlgBtn.transform.localPosition = vUpMoveRestaurant;

                    // BottomMenu
                    vUpMoveRestaurant = mBottomMenu.transform.localPosition;
                    // The whole bottom menu moves up 12, while its store element, badge and item
                    // buttons below are shifted only on x.
                    vUpMoveRestaurant.y += 12;
                    mBottomMenu.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mBottomMenuStoreElement.transform.localPosition;
                    vUpMoveRestaurant.x += 12;
                    mBottomMenuStoreElement.transform.localPosition = vUpMoveRestaurant;

                    // Stretches the store button to twice its width along x; its y and z scales
                    // are set to 1.
                    mBottomMenuStoreButton.transform.localScale = new Vector3(2.0f, 1, 1);

                    vUpMoveRestaurant = mStoreNIcon.transform.localPosition;
                    vUpMoveRestaurant.x += 12;
                    mStoreNIcon.transform.localPosition = vUpMoveRestaurant;
                    
                    vUpMoveRestaurant = mBottomMenuItemHolder.transform.localPosition;
                    vUpMoveRestaurant.x += 19;
                    mBottomMenuItemHolder.transform.localPosition = vUpMoveRestaurant;

                    // The store buttons and the item holder all move 19 to the right, one more
                    // than the store element's 12 + 7.
                    vUpMoveRestaurant = mStoreAppliancesButton.transform.localPosition;
                    vUpMoveRestaurant.x += 19;
                    mStoreAppliancesButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mStoreFarmItemButton.transform.localPosition;
                    vUpMoveRestaurant.x += 19;
                    mStoreFarmItemButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mStoreTableSetButton.transform.localPosition;
                    vUpMoveRestaurant.x += 19;
                    mStoreTableSetButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mStoreStaffsButton.transform.localPosition;
                    vUpMoveRestaurant.x += 19;
                    mStoreStaffsButton.transform.localPosition = vUpMoveRestaurant;

                    vUpMoveRestaurant = mStoreDecorativesButton.transform.localPosition;
                    vUpMoveRestaurant.x += 19;
                    mStoreDecorativesButton.transform.localPosition = vUpMoveRestaurant;

                    // ChefHats related
                    Vector2 v2 = mSCChefHatsButton.GetComponent<RectTransform>().sizeDelta;
                    vUpMoveRestaurant = mSCChefHatsButton.transform.localPosition;
                    if (SCDeviceManager.Instance.IsRetina())
                    {
                        mSCChefHatsButton.transform.localScale = new Vector3(0.25f, 1, 1);
                        v2.x = 400f;
                        vUpMoveRestaurant.x += 24;
                    }
                    else
                    {
                        mSCChefHatsButton.transform.localScale = new Vector3(0.5f, 1, 1);
                        v2.x = 152f;
                        vUpMoveRestaurant.x += 15;
                    }

                    mSCChefHatsButton.GetComponent<RectTransform>().sizeDelta = v2;
                    mSCChefHatsButton.transform.localPosition = vUpMoveRestaurant;
                }

                // These counters and flags are reset only here, once, not in InitScene.
                mUIButtonsShowMutex = 0;
                mUITopMenuActiveMutex = 0;
                mUITopMenuShowMutex = 0;
                mShouldShowVIPCrown = false;
                mHasSetVIPCrown = false;
                mDailyCalendarEventSparkleIndex = 0;
                mDailyCalCmngSoonSparkleIndex = 0;

                // Read after the device tweaks above and after any Awake shift, so the stored
                // starting positions include both adjustments and overwrite the values Awake had
                // added to.
                mSocialButtonInitPos = mSocialButton.transform.localPosition;
                mRedesignBtnInitPos = mRedesignBtn.transform.localPosition;
                mSettingButtonInitPos = mSettingButton.transform.localPosition;
                mMailToUsButtonInitPos = mMailToUsButton.transform.localPosition;
                mNewsLetterButtonInitPos = mNewsLetterButton.transform.localPosition;
                mBoosterPackPanelInitPos = mBoosterPackPanel.transform.localPosition;
                mOfferPackControlInitPos = mOfferPackControl.transform.localPosition;
                mHelpButtonInitPos = mHelpButton.transform.localPosition;
                mCaterTruckButtonInitPos = mCaterTruckButton.transform.localPosition;
                mCommunityEventTruckButtonInitPos = mCommunityEventTruckButton.transform.localPosition;
                mFBShareButtonInitPos = mFBShareButton.transform.localPosition;
                mReferFriendButtonInitPos = mReferFriendButton.transform.localPosition;
                mVIPStatusButtonInitPos = mVIPStatusButton.transform.localPosition;
                mVIPIntroDlgBtnInitPos = mVIPIntroDlgBtn.transform.localPosition;
                mSCChefHatsButtonInitPos = mSCChefHatsButton.transform.localPosition;
                mSplEventGoalControlInitPos = mSplEventGoalControl.transform.localPosition;
                mDailyCalendarControlInitPos = mDailyCalendarControl.transform.localPosition;
                mDailyCalendarComingSoonCntrlInitPos = mDailyCalendarComingSoonCntrl.transform.localPosition;
                mRemyCrossPromoBtnInitPos = mRemyCrossPromoBtn.transform.localPosition;
                mPILStausBtnInitPos = mPILStausBtn.transform.localPosition;
                mHintAlertControlInitPos = mHintAlertControl.transform.localPosition;
                mBottomMenuStoreElementInitPos = mBottomMenuStoreElement.transform.localPosition;
                mBottomMenuStoreButtonInitPos = mBottomMenuStoreButton.transform.localPosition;
                mStoreNIconInitPos = mStoreNIcon.transform.localPosition;
                mBottomMenuItemHolderInitPos = mBottomMenuItemHolder.transform.localPosition;
                // Each badge's label is expected on its first child; see the field comment for the
                // failure cases.
                mStoreNIconText = mStoreNIcon.transform.GetChild(0).gameObject.GetComponent<Text>();
                mStoreAppliancesNIconText = mStoreAppliancesNIcon.transform.GetChild(0).gameObject.GetComponent<Text>();
                mStoreFarmItemNIconText = mStoreFarmItemNIcon.transform.GetChild(0).gameObject.GetComponent<Text>();
                mStoreTableSetNIconText = mStoreTableSetNIcon.transform.GetChild(0).gameObject.GetComponent<Text>();
                mStoreStaffsNIconText = mStoreStaffsNIcon.transform.GetChild(0).gameObject.GetComponent<Text>();
                mStoreDecorativesNIconText = mStoreDecorativesNIcon.transform.GetChild(0).gameObject.GetComponent<Text>();
                mMailToUsNIconText = mMailToUsNIcon.transform.GetChild(0).gameObject.GetComponent<Text>();


                // Listeners are attached before the item holder is moved; the move below depends
                // only on sizes and stored positions.
                AssignBtnActionListeners();
                // Places the holder at its stored x minus its own width minus the close button's
                // width. With stored x = 300, holder width 500 and close width 60, the holder goes
                // to x = -260.
                float hmm1 = mBottomMenuItemHolder.GetComponent<RectTransform>().rect.width;
                float hmm2 = mBottomMenuItemHolderInitPos.x - hmm1 - mBottomMenuCloseButton.GetComponent<RectTransform>().rect.width;
                Vector3 bottomMenuHolderPos = mBottomMenuItemHolder.transform.localPosition;
                bottomMenuHolderPos.x = hmm2;
                mBottomMenuItemHolder.transform.localPosition = bottomMenuHolderPos;

                // Set last, so every step above has finished before later calls skip the body.
                mIsInitalized = true;
            }
            else
            {

            }
        }

        /// <summary>
        /// Applies the first notch offset of 26 units. In LandscapeRight it shifts the auxiliary
        /// buttons left; otherwise it shifts the offer pack, booster pack and hint alert controls
        /// right.
        /// </summary>
        private void InitializePositionForIPhoneX()
        {
            int kPositionXForIPhoneX = 26;
            // LandscapeRight counts either when the device itself reports it, or when the device
            // lies flat or reports Unknown while the screen orientation is LandscapeRight. Every
            // other case, including portrait readings, takes the else branch.
            if (((Input.deviceOrientation == DeviceOrientation.FaceUp ||
                Input.deviceOrientation == DeviceOrientation.FaceDown         ||
                Input.deviceOrientation == DeviceOrientation.Unknown) &&
                Screen.orientation == ScreenOrientation.LandscapeRight) ||
                Input.deviceOrientation == DeviceOrientation.LandscapeRight)
            {
                //Auxillary Buttons
                mVIPStatusButton.transform.localPosition += new Vector3(-kPositionXForIPhoneX, 0, 0);
                // The chef hats panel moves with the button, but it has no stored starting
                // position.
                mVIPIntroDlgBtn.transform.localPosition += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mCaterTruckButton.transform.localPosition += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mHelpButton.transform.localPosition += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mFBShareButton.transform.localPosition += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mDailyCalendarControl.transform.localPosition += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mDailyCalendarComingSoonCntrl.transform.localPosition += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mSplEventGoalControl.transform.localPosition += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mRemyCrossPromoBtn.transform.localPosition += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mPILStausBtn.transform.localPosition += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mCommunityEventTruckButton.transform.localPosition += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mSCChefHatsButton.transform.localPosition += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mChefHatsPanel.gameObject.transform.localPosition += new Vector3(-kPositionXForIPhoneX, 0, 0);

                // Stored starting positions move by the same -26, keeping each in step with its
                // control.
                mVIPStatusButtonInitPos += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mVIPIntroDlgBtnInitPos += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mCaterTruckButtonInitPos += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mHelpButtonInitPos += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mFBShareButtonInitPos += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mDailyCalendarControlInitPos += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mDailyCalendarComingSoonCntrlInitPos += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mSplEventGoalControlInitPos += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mRemyCrossPromoBtnInitPos += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mPILStausBtnInitPos += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mCommunityEventTruckButtonInitPos += new Vector3(-kPositionXForIPhoneX, 0, 0);
                mSCChefHatsButtonInitPos += new Vector3(-kPositionXForIPhoneX, 0, 0);
            }
            else
            {
                // Only these three controls move in this branch, and their stored starting
                // positions move with them.
                mOfferPackControl.transform.localPosition += new Vector3(kPositionXForIPhoneX,0,0);
                mBoosterPackPanel.transform.localPosition += new Vector3(kPositionXForIPhoneX,0,0);
                mHintAlertControl.transform.localPosition += new Vector3(kPositionXForIPhoneX,0,0);

                mOfferPackControlInitPos += new Vector3(kPositionXForIPhoneX,0,0);
                mBoosterPackPanelInitPos += new Vector3(kPositionXForIPhoneX,0, 0);
                mHintAlertControlInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            }
        }

        /// <summary>
        /// When orientation is LandscapeLeft, the Notch can displayed from right to left (i.e. Home Button appears on the right edge of phone)
        /// so he game screen will display normally.
        /// When orientation is LandscapeRight, the Notch will display from left to right (i.e. Home Button appears on leftside of phone)
        /// so the game screen will display with a offset in the right side.
        /// </summary>
        private void ChangePositionForIPhoneX()
        {
            // The shift is relative to the current positions and is never reset. A flip from
            // LandscapeRight to LandscapeLeft adds +26, cancelling the earlier -26. Any reading
            // other than LandscapeLeft or LandscapeRight, such as FaceUp, shifts nothing.
            int kPositionXForIPhoneX = 0;

            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
            {
               kPositionXForIPhoneX = 26;
            }
            else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
            {
               kPositionXForIPhoneX = -26;
            }

            // Both groups move by the same amount here. After Awake in LandscapeRight, the
            // auxiliary buttons sit at -26 and the offer pack at 0. A flip to LandscapeLeft adds
            // 26 to both, leaving the buttons at 0 and the offer pack at +26.
            mOfferPackControl.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mBoosterPackPanel.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mHintAlertControl.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);

            //Auxillary Buttons
            mVIPStatusButton.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mVIPIntroDlgBtn.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mCaterTruckButton.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mHelpButton.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mFBShareButton.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mDailyCalendarControl.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mDailyCalendarComingSoonCntrl.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mSplEventGoalControl.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mRemyCrossPromoBtn.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mPILStausBtn.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mCommunityEventTruckButton.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mSCChefHatsButton.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);
            mChefHatsPanel.gameObject.transform.localPosition += new Vector3(kPositionXForIPhoneX, 0, 0);

            // Stored starting positions get the same offset as their controls, including the three
            // offer-side controls below.
            mVIPStatusButtonInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            mVIPIntroDlgBtnInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            mCaterTruckButtonInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            mHelpButtonInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            mFBShareButtonInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            mDailyCalendarControlInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            mDailyCalendarComingSoonCntrlInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            mSplEventGoalControlInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            mRemyCrossPromoBtnInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            mPILStausBtnInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            mCommunityEventTruckButtonInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            mSCChefHatsButtonInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);

            mOfferPackControlInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            mBoosterPackPanelInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
            mHintAlertControlInitPos += new Vector3(kPositionXForIPhoneX, 0, 0);
        }

        /// <summary>
        /// Listener attached in Awake; each orientation event applies one relative shift.
        /// </summary>
        private void OnDeviceOrientationDidChange()
        {
            ChangePositionForIPhoneX();
        }

        /// <summary>
        /// Resets state and mode fields to game-play defaults. It does not call Init or reset the
        /// counters Init resets.
        /// </summary>
        public void InitScene()
        {
            mIsMenuBarVisible = false;
            mUIState = SCUserInterfaceState.eStateGameUI;
            mUIMode = SCUserInterfaceMode.eUIModeGamePlay;
            mUIModeAddNewType = SCUIModeAddNewType.eUIAddNone;
            mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangeNone;
            mHasObjectPlacementDefect = false;
            mAskUserToEnterRestaurantName = false;
            mIsMenuBarAnimating = false;

            // Replaces any earlier map, so controls stored in the previous dictionary are no
            // longer referenced from here.
            mUpgradeControls = new Dictionary<int, GameObject>();
        }
    }
}

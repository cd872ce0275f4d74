/*
 * Runs the chef-challenge calendar dialog. Awake parks the header, date-block and reward holders
 * off screen. SetupScene wires the buttons, reads the event id and friend progress, sets the texts
 * and builds the day grid. DialogShowComplete slides everything in and may start tutorial steps.
 * Taps on day cells come back through SelectedObject, which either floats a locked-day text over
 * the cell or slides the holders out and asks the interface scene to open the goal or reward-info
 * scene. AnimateToShowScene moves the holders aside for those scenes and back again, and
 * mCanShowFlyingText lets only one floating text run at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Spine.Unity;
using Neuron;

namespace StarChef
{
    public class RevChefChallengeScene : DialogScene, SelectableViewDelegate
    {
        public const int ASSET_BUNDLE_ID = 15155;
        public GameObject mStickerBoard;
        public GameObject mStickerBoardSmall;
        public GameObject mDateBlockList;
        public GameObject mHeaderHolder;
        public Text mHeaderText;
        public Text mDescription;
        public GameObject mTutorialArrow;
        public Text mLockKeyFadeText;
        public Text mKeyInfoText;
        
        public GameObject mRewardHolder;
        public GameObject mRewardControl;
        public GameObject mRewardItem;
        
        public GameObject mDateBlockHolder;
        public ScrollRect mDateBlockScrollView;
        public GameObject mDateBlockScrollViewContent;
        public GameObject mDateBlockScrollContentObjectRef;
        
        public GameObject mCloseButton;

        //for animation
        private float SC_CHF_CHAL_MOVE_CENTER_ANIM_DUR = (SCUtilities.IsDeviceIPad()) ? 0.26f : 0.2f;
        /// <summary>
        /// Vertical shift in local units applied to the reward and date-block holders for tutorial
        /// steps; MoveRewardBoxAndDateBlockForTutorial adds it animated and later subtracts it
        /// instantly.
        /// </summary>
        private int SC_CHF_CHAL_REWARD_BOX_TUT_MOVE_OFFSET = (35);
        /// <summary>
        /// The three resting positions stay Vector3.zero in this class, so slide-in tweens always
        /// return the holders to their local origin.
        /// </summary>
        private Vector3 mHeaderHolderOrgPos = Vector3.zero;
        private Vector3 mDateBlockHolderOrgPos = Vector3.zero;
        private Vector3 mRewardHolderOrgPos = Vector3.zero;
        /// <summary>
        /// Off-screen positions computed once in Awake; slide-out tweens return here and slide-in
        /// tweens leave from here.
        /// </summary>
        private Vector3 mHeaderTextMovedPos;
        private Vector3 mDateHolderMovedPos;
        private Vector3 mRewardHolderMovedPos;

        /// <summary>
        /// Event id read in SetupScene; the config lookups for duration, event key and board size
        /// all take it.
        /// </summary>
        private int mEventId = 0;
        /// <summary>
        /// True while no floating text is showing. The show methods set it false, and
        /// RemoveFlyingTextForLockedItem sets it back to true.
        /// </summary>
        private bool mCanShowFlyingText = true;

        //for tutorial
        private bool mRewardBoxAndDateBlockMovedForTutorial = false;

        /// <summary>
        /// Written by FillRowWithItems for each cell as its 1-based day number.
        /// </summary>
        private int dayNum;//local use only, used in scroll content

        /// <summary>
        /// Captured in Awake because ShowFlyingTextForLockedItem moves the label, and SetupScene
        /// puts it back here.
        /// </summary>
        private Vector3 mFadeTextInitialPos;

        //row creation stuff
        private int NUMBER_OF_ITEMS_IN_EACH_ROW = 6;
        /// <summary>
        /// Scroll view heights for the large and the small sticker board, chosen per device; Awake
        /// assigns them again.
        /// </summary>
        float CELL_BOARD_SIZE_HIEGHT = (SCUtilities.IsDeviceIPad()) ? 392 :175;
        float CELL_BOARD_SIZE_HIEGHT_SMALL_BOARD = (SCUtilities.IsDeviceIPad()) ? 196 : 118;

        /// <summary>
        /// Event key from config, used as the prefix for the "_SCN_HDR" and "_SCN_DES" localization
        /// keys.
        /// </summary>
        private string mEventName = string.Empty;

        public RevChefChallengeScene() : base()
        {
        }

        /// <summary>
        /// Resets per-instance state and hides the three holders at their off-screen start
        /// positions, so DialogShowComplete can slide them in.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            
            mEventId = 0;
            mRewardBoxAndDateBlockMovedForTutorial = false;
            mCanShowFlyingText = true;
            // Read before anything has moved the label, so this is its layout position.
            mFadeTextInitialPos = mLockKeyFadeText.gameObject.transform.localPosition;
            // Must exist before SetupScene builds the grid and before OnDestroy clears it.
            mDateBlockRowHolders = new List<RevChefChallengeDateBlockCellsHolder>();

            CELL_BOARD_SIZE_HIEGHT = (SCUtilities.IsDeviceIPad()) ? 392 :175;
            CELL_BOARD_SIZE_HIEGHT_SMALL_BOARD = (SCUtilities.IsDeviceIPad()) ? 196 : 118;

            mEventName = string.Empty;

            // All holders and the close button stay hidden until StartSlideInSceneAnimations turns
            // them on.
            mHeaderHolder.SetActive(false);
            mDateBlockHolder.SetActive(false);
            mRewardHolder.SetActive(false);

            mCloseButton.SetActive(false);

            //intialize for first time
            CSize mScreenSize = SCUserInterfaceManager.Instance().GetUIScreenSize();

            //header anim
            mHeaderTextMovedPos = mHeaderHolderOrgPos;
            // Example: with a UI width of 1024 the header starts at x = -1024 and later slides to
            // x = 0.
            mHeaderTextMovedPos.x -= mScreenSize.width;
            mHeaderHolder.transform.localPosition = mHeaderTextMovedPos;
                      
            //sticker anim
            mDateHolderMovedPos = mDateBlockHolderOrgPos;
            // The date block starts one full screen height below its resting place and slides up.
            mDateHolderMovedPos.y -= mScreenSize.height;
            mDateBlockHolder.transform.localPosition = mDateHolderMovedPos;

            //scroll anim
            mRewardHolderMovedPos = mRewardHolderOrgPos;
            // The reward holder starts only half a screen width to the left. With width 1024 it
            // waits at x = -512.
            mRewardHolderMovedPos.x -= (mScreenSize.width / 2f);
            mRewardHolder.transform.localPosition = mRewardHolderMovedPos;
        }

        public override void OnDestroy()
        {
            mEventId = 0;
            mEventName = string.Empty;

            GameObject_Ext.RemoveAllChilds(mDateBlockScrollViewContent);
            mDateBlockRowHolders.Clear();

            // Cancels tweens and delayed calls keyed to this object, so no callback runs after
            // destruction.
            LeanTween.cancel(gameObject);
            
            base.OnDestroy();
        }
        
        public override void SetupScene()
        {
            base.SetupScene();
            
            // Listeners are added on every SetupScene call, so a second call would fire each
            // handler twice per click.
            mCloseButton.GetComponent<Button>().onClick.AddListener(() => {
                OnClickCloseButton();
            });
            
            mRewardControl.GetComponent<Button>().onClick.AddListener(() => {
                OnClickRewardBox();
            });

            // The event id and friend progress must be loaded first: SetUpTextInfo reads mEventId,
            // and FillRowWithItems reads both.
            mEventId = SCRevChefChallengeEventManager.Instance().GetChefChallengeEventId();
            mFbFriendsProgress = SCRevChefChallengeEventManager.Instance().GetFbFriendsProgress();
            
            SetUpTextInfo();
            SetUpCalendarList();
            
            mTutorialArrow.SetActive(false);
            mLockKeyFadeText.gameObject.SetActive(false);
            // Restores the floating label to its captured spot, since an earlier floating text may
            // have left it raised.
            mLockKeyFadeText.gameObject.transform.localPosition = mFadeTextInitialPos;
        }
        
        /// <summary>
        /// Called once the dialog has finished appearing. It starts the slide-in and picks the
        /// board layout, either the tutorial small board or the one that suits the event length.
        /// </summary>
        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(inObject);
            
            SetAnimateShowHide(false);
            
            StartSlideInSceneAnimations();

            // First-visit tutorial: when no tutorial is running and step 2 is not done, the small
            // board is forced whatever the event length, and the description is hidden.
            if(!SCTutorialManager.Instance().GetIsTutorialActive()
               && !SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eSCTutChefChallengeEvent_2))
            {
                SCTutorialManager.Instance().ShowTutorialStep((uint)SCStarChefTutorialsTags.eSCTutChefChallengeEvent_2);
                mCloseButton.SetActive(false);
                
                mStickerBoard.SetActive(false);
                mStickerBoardSmall.SetActive(true);
                mDateBlockScrollView.enabled = false;
                RectTransform cellView = mDateBlockScrollView.gameObject.GetComponent<RectTransform>();
                cellView.sizeDelta = new Vector2(cellView.sizeDelta.x, CELL_BOARD_SIZE_HIEGHT_SMALL_BOARD);
                
                mDescription.gameObject.SetActive(false);
                
                // On non-iPad devices the holders are nudged up by the tutorial offset after one
                // second. MoveRewardBoxAndDateBlockAfterDelay records the nudge so
                // AnimateToShowScene can undo it.
                if (!SCUtilities.IsDeviceIPad())
                {
                    LeanTween.delayedCall(gameObject, 1f, () => { 
                        MoveRewardBoxAndDateBlockAfterDelay();
                    });
                }
            }
            else
            {
                // Normal path: the board size depends only on the event duration.
                UpdateStickerBoardAndListElement();
            }
            
            // Step 8 needs step 4 done and step 8 not yet shown. It also needs yesterday to be
            // failed or not attempted, so it is skipped on day 1.
            if(!SCTutorialManager.Instance().GetIsTutorialActive()
               && !SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eSCTutChefChallengeEvent_8)
               && SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eSCTutChefChallengeEvent_4)) {
                int currentDayNum = SCRevChefChallengeEventManager.Instance().GetChefChallengeCurrentDayNumber();

                if (currentDayNum > 1) {
                    int lastDayStatus = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalStatusForDay(currentDayNum - 1);
                    if ((lastDayStatus == (int)SCChefChallengeDailyGoalStatus.eSCStatusFailed) ||
                        (lastDayStatus == (int)SCChefChallengeDailyGoalStatus.eSCStatusNotAttempted)) {

                        SCTutorialManager.Instance().ShowTutorialStep((uint)SCStarChefTutorialsTags.eSCTutChefChallengeEvent_8);

                        if (!SCUtilities.IsDeviceIPad()) {
                            LeanTween.delayedCall(gameObject, 1f, () => {
                                MoveRewardBoxAndDateBlockAfterDelay();
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the flag before moving, so AnimateToShowScene later knows to subtract the offset
        /// again.
        /// </summary>
        public void MoveRewardBoxAndDateBlockAfterDelay()
        {
            mRewardBoxAndDateBlockMovedForTutorial = true;
            MoveRewardBoxAndDateBlockForTutorial(true);
        }

        public void ShowTutorialArrow()
        {
            mTutorialArrow.SetActive(true);
            AnimationManager.Instance().LoadAnimationForElement(mTutorialArrow, "ui/tutorial_arrow_anim", null, null, true, 1);
            // Turns the arrow 180 degrees about Z, so it points the opposite way to its asset.
            mTutorialArrow.transform.localRotation = Quaternion.AngleAxis(180, Vector3.forward);
            
            // On iPad the large board is used for events longer than 12 days, and there the arrow
            // sits 30 units lower.
            if(SCUtilities.IsDeviceIPad() && SCRevChefChallengeConfigManager.Instance().GetEventDurationInDays(mEventId) > 12)
            {
                Vector3 arrowPos = mTutorialArrow.transform.localPosition;
                mTutorialArrow.transform.localPosition = new Vector3(arrowPos.x, arrowPos.y - 30);
            }
        }
        
        /// <summary>
        /// Twelve days fill two rows of six. Example: 10 days gives the small board, and 14 days
        /// gives the large scrollable board.
        /// </summary>
        public bool ShouldShowSmallStickerBoard()
        {
            bool shouldShowSmallStickerBoard = false;
            
            int eventDurationInDays = SCRevChefChallengeConfigManager.Instance().GetEventDurationInDays(mEventId);
            
            if(eventDurationInDays <= 12)
            {
                shouldShowSmallStickerBoard = true;
            }

            return shouldShowSmallStickerBoard;
        }
        
        /// <summary>
        /// Only switches to the small board and never back; ResetStickerBoard does the reverse.
        /// </summary>
        public void UpdateStickerBoardAndListElement()
        {
            if(ShouldShowSmallStickerBoard())
            {
                mStickerBoard.SetActive(false);
                mStickerBoardSmall.SetActive(true);
                
                RectTransform cellView = mDateBlockScrollView.gameObject.GetComponent<RectTransform>();
                cellView.sizeDelta = new Vector2(cellView.sizeDelta.x, CELL_BOARD_SIZE_HIEGHT_SMALL_BOARD);

                // Scrolling is turned off because the small board's rows all fit in the shorter
                // view.
                mDateBlockScrollView.enabled = false;
            }
        }

        /// <summary>
        /// Acts only when the small board is showing. It restores the large height and scrolling,
        /// then rebuilds the grid for the new view.
        /// </summary>
        public void ResetStickerBoard()
        {
            if(mStickerBoardSmall.activeSelf)
            {
                mStickerBoard.SetActive(true);
                mStickerBoardSmall.SetActive(false);

                RectTransform cellView = mDateBlockScrollView.gameObject.GetComponent<RectTransform>();
                cellView.sizeDelta = new Vector2(cellView.sizeDelta.x, CELL_BOARD_SIZE_HIEGHT);
                mDateBlockScrollView.enabled = true;

                ReloadDateBlockListView();
            }
        }
        
        /// <summary>
        /// true shifts both holders up by the offset with a tween; false shifts them down by the
        /// same amount at once. A true call followed by a false call returns them to where they
        /// began.
        /// </summary>
        public void MoveRewardBoxAndDateBlockForTutorial(bool inState)
        {
            int tutorialOffset = SC_CHF_CHAL_REWARD_BOX_TUT_MOVE_OFFSET;
            
            bool animate = true;
            
            if(!inState)
            {
                tutorialOffset = -tutorialOffset;
                animate = false;
            }
            
            MoveToDest(mRewardHolder, tutorialOffset, animate);
            MoveToDest(mDateBlockHolder, tutorialOffset, animate);
        }
        
        /// <summary>
        /// The offset is added to the current y, not to a fixed base, so repeated calls add up.
        /// </summary>
        public void MoveToDest(GameObject element, int offset, bool inShouldAnimate)
        {
            if(inShouldAnimate)
            {
                LeanTween.moveLocalY( element, element.transform.localPosition.y + offset, SC_CHF_CHAL_MOVE_CENTER_ANIM_DUR ).setEase( LeanTweenType.easeInQuad );
            }
            else
            {
                Vector3 pos = element.transform.localPosition;
                pos.y += offset;
                element.transform.localPosition = pos;
            }
        }

        public void SetUpTextInfo()
        {
            // iPad uses the "dly_cal_title_txt" style and other devices use
            // "dly_cal_title_txt_ip".
            if(SCUtilities.IsDeviceIPad())
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "dly_cal_title_txt");
            }
            else
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "dly_cal_title_txt_ip");
            }
            
            mEventName = SCRevChefChallengeConfigManager.Instance().GetEventKey(mEventId);
            mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(mEventName + "_SCN_HDR", string.Empty));
    
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescription, "dly_cal_upstring_txt");
            mDescription.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(mEventName + "_SCN_DES", string.Empty));
            
            int eventDurationInDays = SCRevChefChallengeConfigManager.Instance().GetEventDurationInDays(mEventId);
            int collectedKeyCount = SCRevChefChallengeEventManager.Instance().GetCollectedKeyCount();
            
            // Clamps the count to the event length. Example: 15 keys in a 14-day event show
            // "14/14".
            if(collectedKeyCount > eventDurationInDays)
            {
                collectedKeyCount = eventDurationInDays;
            }
            
            if(collectedKeyCount == eventDurationInDays)
            {
                mKeyInfoText.SetText(collectedKeyCount + "/" + eventDurationInDays);
            }
            else
            {
                // Below the total, the collected count is wrapped in a red rich-text tag. Example:
                // 5 of 14 shows a red 5 followed by "/14".
                mKeyInfoText.SetText("<color=red>" + collectedKeyCount + "</color>/" + eventDurationInDays);
            }
        }
        
        public void UpdateKeyCollectionText()
        {
        }

        /// <summary>
        /// Rebuilds the day grid from the current statuses.
        /// </summary>
        public void RefreshChefChallengeScene()
        {
            UpdateKeyCollectionText();           
            ReloadDateBlockListView();
        }
        
        public void ShowHeader(bool shouldShow = true)
        {
            mHeaderText.gameObject.SetActive(shouldShow);
        }
        
        public void ShowText(bool shouldShow = true)
        {
            mDescription.gameObject.SetActive(shouldShow);
        }

        public void SetUpCalendarList()
        {
            ReloadDateBlockListView();
        }
        
        /// <summary>
        /// itemData holds the day number that FillRowWithItems stored in the cell.
        /// </summary>
        public void HandleDayElementTapped(RevChefChallengeDateBlockCell target)
        {
            int dayCellNum = System.Convert.ToInt32(target.itemData);

            int statusOfDay = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalStatusForDay(dayCellNum);
            
            // Locked days, and days with no status, only float the locked text over the cell.
            if(statusOfDay == (int)SCChefChallengeDailyGoalStatus.eSCStatusLocked || statusOfDay == (int)SCChefChallengeDailyGoalStatus.eSCStatusNone) {
                ShowFlyingTextForLockedItem(target, dayCellNum);
            }
            else if(statusOfDay == (int)SCChefChallengeDailyGoalStatus.eSCStatusActive  && dayCellNum == SCRevChefChallengeEventManager.Instance().GetChefChallengeCurrentDayNumber()
                    && SCTutorialManager.Instance().GetTutorialHandler().DailyCalendarSceneCanHandleTap()) {  
                // Only today's active cell opens the goal scene, and only when the tutorial
                // handler allows calendar taps.
                StartSceneSlideOutAnimations((int)ChefChallengeSceneType.eSceneTypeGoalScene);
                
                // During the tutorial, leaving for the goal scene hides the arrow, restores the
                // close button and tells the tutorial handler to move on.
                if(SCTutorialManager.Instance().GetIsTutorialActive())
                {
                    mTutorialArrow.SetActive(false);
                    mCloseButton.SetActive(true);
                    
                    SCTutorialManager.Instance().GetTutorialHandler().ChefChallengeEventCallback();
                }
            }
        }
        
        /// <summary>
        /// Lowers the date block by 500 units from where it is now; each call lowers it again.
        /// </summary>
        public void SetUIElementInitialPosition()
        {
            Vector3 newPos = mDateBlockHolder.transform.localPosition;
            newPos.y = newPos.y - 500;
            mDateBlockHolder.transform.localPosition = newPos;
        }

        /// <summary>
        /// With shouldShow true, another scene opens over this one: the background, text and header
        /// hide, the reward holder slides left and the date block right, and the target scene opens
        /// when the reward slide ends. With false, they return to x = 0.
        /// </summary>
        public void AnimateToShowScene(bool shouldShow, int inSceneType)
        {
            mBackBGGO.SetActive(!shouldShow);
            
            ShowText(!shouldShow);
            ShowHeader(!shouldShow);
            
            // Coming back from the goal or reward scene: restore the large board for long events,
            // restore the background and undo any tutorial nudge at once.
            if(!shouldShow && inSceneType != (int)ChefChallengeSceneType.eSceneTypeCalendarScene) {     
                
                if(!ShouldShowSmallStickerBoard())
                {
                    ResetStickerBoard();
                }

                mDescription.gameObject.SetActive(true);
                
                ShowDialogBg(true);
                
                if(mRewardBoxAndDateBlockMovedForTutorial) {
                    MoveRewardBoxAndDateBlockForTutorial(false);
                    mRewardBoxAndDateBlockMovedForTutorial = false;
                }
            }
            
            if(shouldShow) {
                switch(inSceneType) {
                case (int)ChefChallengeSceneType.eSceneTypeGoalScene:
                    // Uses the device screen width, not the UI screen size that Awake used for the
                    // start positions.
                    LeanTween.moveLocalX(mRewardHolder, -SCUtilities.GetDeviceScreenSize().width, SC_CHF_CHAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic).setOnComplete(()=>{
                        ShowChefChallengeGoalScene();
                    });
                    LeanTween.moveLocalX(mDateBlockHolder, SCUtilities.GetDeviceScreenSize().width, SC_CHF_CHAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic);
                    break;
                case (int)ChefChallengeSceneType.eSceneTypeRewardInfoScene:
                    LeanTween.moveLocalX(mRewardHolder, -SCUtilities.GetDeviceScreenSize().width, SC_CHF_CHAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic).setOnComplete(()=>{
                        ShowChefChallengeRewardInfoScene();
                    });
                    LeanTween.moveLocalX(mDateBlockHolder, SCUtilities.GetDeviceScreenSize().width, SC_CHF_CHAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic);
                    break;
                default:
                    break;
                }
            }
            else {
                switch(inSceneType) {
                case (int)ChefChallengeSceneType.eSceneTypeGoalScene:
                case (int)ChefChallengeSceneType.eSceneTypeRewardInfoScene:
                case (int)ChefChallengeSceneType.eSceneTypeCalendarScene:
                    LeanTween.moveLocalX(mRewardHolder, 0f, SC_CHF_CHAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic);
                    LeanTween.moveLocalX(mDateBlockHolder, 0f, SC_CHF_CHAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic);
                    break;
                default:
                    break;
                }
            }
        }
        
        /// <summary>
        /// Asks the interface scene to show the goal scene; nothing happens when no interface scene
        /// exists.
        /// </summary>
        public void ShowChefChallengeGoalScene(object inObject = null)
        {
            if( SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene != null )
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowRevChefChallengeGoalScene( false );
            }
        }
        
        public void ShowChefChallengeRewardInfoScene(object inObject = null)
        {
            if( SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene != null )
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowRevChefChallengeRewardInfoScene();
            }
        }
        
        public void ShowDialogBg(bool inState)
        {
            mBackBGGO.SetActive(inState);
        }

        /// <summary>
        /// One row component per grid row, in order, so the list index is the row number.
        /// </summary>
        List<RevChefChallengeDateBlockCellsHolder> mDateBlockRowHolders;

        /// <summary>
        /// Rebuilds the grid from scratch: the old rows are removed, then day i + 1 goes into row i
        /// / 6, cell i % 6. Example: a 14-day event makes rows 0, 1 and 2, and day 14 (i = 13) goes
        /// to row 2, cell 1. The row prefab needs at least six cells.
        /// </summary>
        void FillRowWithItems()
        {
            int totalCount = SCRevChefChallengeConfigManager.Instance().GetEventDurationInDays(mEventId);
            
            //destry all rows to regenerate
            GameObject_Ext.RemoveAllChilds(mDateBlockScrollViewContent);
            mDateBlockRowHolders.Clear();

            //loop through all items
            for (int i = 0; i < totalCount; ++i)
            {
                //calculate day number.
                dayNum = i + 1;
                
                //1. which row to access.
                int rowNumber = i / NUMBER_OF_ITEMS_IN_EACH_ROW;
                int itemNumberAtRow = i % NUMBER_OF_ITEMS_IN_EACH_ROW;
                
                RevChefChallengeDateBlockCellsHolder dateBlockRowCellViewHolder = null;
                
                //if rowNumber is more than total row count, add new row
                if(rowNumber > (mDateBlockRowHolders.Count - 1))
                {
                    //init row holder object for table view
                    GameObject dateBlockRowCellViewObj = GameObject.Instantiate(mDateBlockScrollContentObjectRef) as GameObject;
                    dateBlockRowCellViewObj.transform.parent = mDateBlockScrollViewContent.transform;
                    dateBlockRowCellViewObj.transform.localPosition = Vector3.zero;
                    dateBlockRowCellViewObj.transform.localScale = Vector3.one;
                    
                    dateBlockRowCellViewHolder = dateBlockRowCellViewObj.GetComponent<RevChefChallengeDateBlockCellsHolder>();
                    
                    //saving view holder
                    mDateBlockRowHolders.Add(dateBlockRowCellViewHolder);
                }
                else        //if rowNumber is less than total row count, get row from the list mDateBlockRowHolders.
                {
                    dateBlockRowCellViewHolder = mDateBlockRowHolders[rowNumber];
                }

                //calculate cell number inside row
                RevChefChallengeDateBlockCell target= dateBlockRowCellViewHolder.mDateBlockCells[itemNumberAtRow];
                target.gameObject.SetActive(true);
                target.itemData = dayNum;
                target.SetDelegate(this);

                GameObject dateBlockActive = target.mDateBlockActive;
                GameObject dateBlockLocked = target.mDateBlockLocked;
                GameObject dateBlockUnlocked = target.mDateBlockUnlocked;
                
                Text dateBlockDate = target.mDateBlockDateText;
                GameObject dateBlockCompleted = target.mDateBlockCompleted;
                GameObject dateBlockFailed = target.mDateBlockFailed;
                
                GameObject dateBlockFriendView = target.mDateBlockFriendView;
                GameObject dateBlockFriendViewPanel = target.mDateBlockFriendViewPanel;

                GameObject dateBlockKey = target.mDateBlockKey;

                // Cells start untappable; the status switch below enables only active, locked and
                // no-status days.
                target.gameObject.GetComponent<Button>().interactable = false;
                
                SCTextConfigManager.Instance().ApplyTextToTextComponent(dateBlockDate, "dly_cal_date_txt");
                dateBlockDate.SetText(dayNum.ToString());

                // Every status overlay is turned off first, because a cell's visuals are set only
                // by the case below.
                dateBlockCompleted.SetActive(false);
                dateBlockFailed.SetActive(false);
                dateBlockActive.SetActive(false);
                dateBlockUnlocked.SetActive(false);
                dateBlockLocked.SetActive(false);
                dateBlockKey.SetActive(false);

                //set friend dp
                string friendFbId = GetFriendFBIdForDay(dayNum);
                // An empty id means no friend has reached this day, so the friend picture and its
                // panel are hidden.
                if (friendFbId.Length > 0) {

                    dateBlockFriendView.SetActive(true);
                    dateBlockFriendViewPanel.SetActive(true);

                    Image playerDP = dateBlockFriendView.GetComponent<Image>();
                    PlayerInfoLoader.LoadPlayerInfo(playerDP, null, string.Empty, friendFbId, string.Empty, string.Empty);
                    
                } else {
                    dateBlockFriendView.SetActive(false);
                    dateBlockFriendViewPanel.SetActive(false);                    
                }

                int statusOnThisDay = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalStatusForDay(dayNum);
                // Statuses not listed here leave the cell blank, untappable and in its current
                // text colour.
                switch(statusOnThisDay) {
                    
                    case (int)SCChefChallengeDailyGoalStatus.eSCStatusActive:
                        target.gameObject.GetComponent<Button>().interactable = true;
                        dateBlockActive.SetActive(true);
                        dateBlockKey.SetActive(true);
                        dateBlockDate.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_CHEF_CHALLENGE_ACTIVE_TXT);
                        break;

                    case (int)SCChefChallengeDailyGoalStatus.eSCStatusLocked:
                    case (int)SCChefChallengeDailyGoalStatus.eSCStatusNone:
                        target.gameObject.GetComponent<Button>().interactable = true;
                        dateBlockKey.SetActive(true);
                        dateBlockLocked.SetActive(true);
                        dateBlockDate.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_CHEF_CHALLENGE_LOCKED_TXT);
                        break;

                    case (int)SCChefChallengeDailyGoalStatus.eSCStatusCompleted:
                        dateBlockCompleted.SetActive(true);
                        dateBlockUnlocked.SetActive(true);
                        dateBlockDate.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_CHEF_CHALLENGE_UNLOCKED_TXT);
                        break;

                    case (int)SCChefChallengeDailyGoalStatus.eSCStatusFailed:
                    case (int)SCChefChallengeDailyGoalStatus.eSCStatusNotAttempted:
                        dateBlockFailed.SetActive(true);
                        dateBlockUnlocked.SetActive(true);
                        dateBlockDate.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_CHEF_CHALLENGE_UNLOCKED_TXT);
                        break;
                }
            }
        }
        
        private string GetProfileURLPathForId(string inId)
        {
            return SCFriendInfoManager.Instance.GetProfileURLPathForId(inId);
        }

        /// <summary>
        /// Linear search of friend id to day. It returns the first friend found on that day, so
        /// only one picture shows even when several match, and it returns an empty string when none
        /// match.
        /// </summary>
        private string GetFriendFBIdForDay(int day) {
            string profileUrl = string.Empty;
            
            Dictionary<string, int>.Enumerator enumerator = mFbFriendsProgress.GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<string, int> pair = enumerator.Current;
                string fbId = pair.Key;
                int curDay = pair.Value;

                if(curDay == day) {
                    profileUrl = fbId;
                    break;
                }
            }
            
            return profileUrl;
        }

        /// <summary>
        /// Maps a friend id to the day that friend has reached; filled in SetupScene and read by
        /// GetFriendFBIdForDay.
        /// </summary>
        Dictionary<string, int> mFbFriendsProgress;

        /// <summary>
        /// Places the label at the cell's world position and rises by the cell height over 1.5 s.
        /// FlyingTextMoved then fades it over 0.5 s, and after another 0.5 s it is hidden and
        /// re-enabled, about 2.5 s in all. Example: a cell 100 units tall makes the text rise 100
        /// units.
        /// </summary>
        public void ShowFlyingTextForLockedItem(RevChefChallengeDateBlockCell inCellElem, int day)
        {
            if(inCellElem != null && mCanShowFlyingText)
            {
                mLockKeyFadeText.gameObject.SetActive(true);
                
                mLockKeyFadeText.gameObject.transform.position = inCellElem.gameObject.transform.position;
                
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mLockKeyFadeText, "dl_cal_locked_text");
                string tempStr = CLocalizationManager.Instance().GetLocalizedStringForKey("DL_CAL_LOCKED_TEXT", string.Empty);
                
                // The localized template is formatted with the day number.
                string finalStr = CUtilities.CStringWithFormat(tempStr, day);
                mLockKeyFadeText.SetText(finalStr);
                
                RectTransform localContainerRect = inCellElem.gameObject.GetComponent<RectTransform>();
                
                LeanTween.moveLocalY(mLockKeyFadeText.gameObject, mLockKeyFadeText.gameObject.transform.localPosition.y + localContainerRect.sizeDelta.y , 1.5f ).setEase( LeanTweenType.easeOutSine ).setOnComplete(()=>{
                    FlyingTextMoved();
                });

                // Blocks further floating texts until RemoveFlyingTextForLockedItem runs.
                mCanShowFlyingText = false;
            }
        }

        /// <summary>
        /// Second step of the floating-text chain: fade to transparent, then hand on to the delayed
        /// cleanup.
        /// </summary>
        void FlyingTextMoved()
        {
            LeanTween.alpha(mLockKeyFadeText.gameObject.GetComponent<RectTransform>(), 0 ,0.5f).setOnComplete(()=>{
                ShowFlyingTextForLockedItemEnded(null);
            });
        }
        
        /// <summary>
        /// Rebuilds the grid so cells show their new statuses.
        /// </summary>
        public void UnlockAnimationDidEnd(object inObj) {
            ReloadDateBlockListView();
        }
        
        public void ShowFlyingTextForLockedItemEnded(CAnimation inAnimation)
        {
            // The delay is keyed to this object, so OnDestroy's LeanTween.cancel stops it.
            LeanTween.delayedCall( gameObject, 0.5f, ()=>{
                RemoveFlyingTextForLockedItem();
            });
        }
        
        /// <summary>
        /// Alpha is set back to 1 before hiding, so the next floating text starts fully opaque.
        /// </summary>
        public void RemoveFlyingTextForLockedItem()
        {
            mCanShowFlyingText = true;

            GameObject_Ext.SetAlpha(mLockKeyFadeText.gameObject, 1f);
            mLockKeyFadeText.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// Shows the key-lock text where the label already is, with no movement.
        /// ShowLockedKeyUnlocksAtLevelEnded starts its fade.
        /// </summary>
        public void ShowLockedKeyUnlocksAtLevel(int index)
        {
            if(mCanShowFlyingText)
            {
                GameObject_Ext.SetAlpha(mLockKeyFadeText.gameObject, 1f);
                mLockKeyFadeText.gameObject.SetActive(true);
                
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mLockKeyFadeText, "dl_cal_key_lock_txt");
                
                string tempStr = CLocalizationManager.Instance().GetLocalizedStringForKey("DL_CAL_KEY_LOCK_TXT", string.Empty);
                
                string finalStr = tempStr;
                
                mLockKeyFadeText.SetText(finalStr);

                mCanShowFlyingText = false;
            }
        }
        
        /// <summary>
        /// Fades the key-lock text over 0.9 s, then hides it in LockedKeyFadeAnimationEnded.
        /// </summary>
        public void ShowLockedKeyUnlocksAtLevelEnded()
        {
            LeanTween.alpha(mLockKeyFadeText.gameObject.GetComponent<RectTransform>(), 0 ,0.9f).setOnComplete(()=>{
                LockedKeyFadeAnimationEnded(null);
            });
        }
        
        public void LockedKeyFadeAnimationEnded(CAnimation inAnimation)
        {
            mLockKeyFadeText.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// Single entry point for every grid rebuild.
        /// </summary>
        private void ReloadDateBlockListView()
        {
            FillRowWithItems();
        }
        
        //button calls----------------

        public void OnClickCloseButton()
        {
            CloseDialog();
        }

        /// <summary>
        /// Closes only when the tutorial handler allows the close control, so a tutorial step can
        /// keep the dialog open.
        /// </summary>
        public override void CloseDialog()
        {
            if(SCTutorialManager.Instance().GetTutorialHandler().CanHandleChefChallengeMainSceneControlWithTag(SCChefChallengeControlTag.eCloseControlTag))
            {
                base.CloseDialog();
            }
        }

        /// <summary>
        /// Leaves for the goal scene using the same slide-out as a tapped day.
        /// </summary>
        private void OnClickStickerBoard()
        {
            ShowSceneAnimationFor((int)ChefChallengeSceneType.eSceneTypeGoalScene);
        }

        /// <summary>
        /// Gated by the tutorial handler. Recording the tap switches the reward animation from
        /// "idle_info" to "idle", here and on later slide-ins.
        /// </summary>
        public void OnClickRewardBox()
        {
            if(SCTutorialManager.Instance().GetTutorialHandler().CanHandleChefChallengeMainSceneControlWithTag(SCChefChallengeControlTag.eInfoControlTag)) {
                ShowSceneAnimationFor((int)ChefChallengeSceneType.eSceneTypeRewardInfoScene);

                SCRevChefChallengeEventManager.Instance().SetHasTappedInfoButton(true);
                UpdateRewardAnimation();
            }
        }

        public void ShowSceneAnimationFor(int sceneType)
        {
            switch(sceneType) {
                case (int)ChefChallengeSceneType.eSceneTypeCalendarScene:
                    StartSlideInSceneAnimations();
                    break;

                case (int)ChefChallengeSceneType.eSceneTypeGoalScene:
                case (int)ChefChallengeSceneType.eSceneTypeRewardInfoScene:
                    StartSceneSlideOutAnimations(sceneType);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Staggered entry: the header starts at once, the date block after 0.3 s and the reward
        /// holder after 0.5 s, each over 0.75 s. animationDelay is the duration, not a delay.
        /// </summary>
        public void StartSlideInSceneAnimations()
        {
            float animationDelay = 0.75f;

            mHeaderHolder.gameObject.SetActive(true);
            LeanTween.moveLocalX(mHeaderHolder, mHeaderHolderOrgPos.x, animationDelay).setEase( LeanTweenType.easeOutCubic );
            mDateBlockHolder.SetActive(true);
            LeanTween.moveLocalY(mDateBlockHolder, mDateBlockHolderOrgPos.y, animationDelay).setDelay(0.3f).setEase( LeanTweenType.easeOutCubic );
            mRewardHolder.SetActive(true);
            // When the reward slide starts, the reward skin and idle animation are set, and the
            // close button grows from half to full scale over 0.5 s, becoming active as that tween
            // starts.
            LeanTween.moveLocalX(mRewardHolder, mRewardHolderOrgPos.x, animationDelay).setDelay(0.5f).setEase( LeanTweenType.easeOutCubic ).setOnStart(() => {
                SkeletonGraphic skeletonGraphic = mRewardItem.GetComponent<SkeletonGraphic>();
                
                if(skeletonGraphic != null)
                {
                    skeletonGraphic.Skeleton.SetSkin(SCRevChefChallengeEventManager.Instance().GetRewardSkinName());
                    
                    if(SCRevChefChallengeEventManager.Instance().GetHasTappedInfoButton()) {
                        skeletonGraphic.AnimationState.SetAnimation(0, "idle", true);
                    }
                    else {
                        skeletonGraphic.AnimationState.SetAnimation(0, "idle_info", true); 
                    }
                }
                
                RectTransform closeButtonRectTransform = mCloseButton.GetComponent<RectTransform>();
                closeButtonRectTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                LeanTween.scale(mCloseButton, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutBack).setOnStart(()=>{
                    mCloseButton.SetActive(true);
                });
                
            });
        }
        
        public void UpdateRewardAnimation() {
            SkeletonGraphic skeletonGraphic = mRewardItem.GetComponent<SkeletonGraphic>();
            
            if(skeletonGraphic != null && SCRevChefChallengeEventManager.Instance().GetHasTappedInfoButton())
            {
                skeletonGraphic.AnimationState.SetAnimation(0, "idle", true);                
            }
        }
        
        /// <summary>
        /// Sends the holders back to the off-screen positions from Awake and deactivates the reward
        /// and date holders when their tweens end. The target scene opens from the header tween's
        /// onStart, so it appears at once while the holders are still sliding.
        /// </summary>
        public void StartSceneSlideOutAnimations(int sceneType)
        {
            float animationDelay = 0.75f;
            LeanTween.moveLocalX(mRewardHolder, mRewardHolderMovedPos.x, animationDelay).setEase( LeanTweenType.easeOutCubic ).setOnComplete(() => {
                mRewardHolder.SetActive(false);
            });
            LeanTween.moveLocalY(mDateBlockHolder, mDateHolderMovedPos.y, animationDelay).setDelay(0.1f).setEase( LeanTweenType.easeOutCubic ).setOnComplete(() => {
                mDateBlockHolder.SetActive(false);
            });
            // The header is deactivated at the start of its own tween, so its slide is never seen.
            LeanTween.moveLocalX(mHeaderHolder, mHeaderTextMovedPos.x, animationDelay).setEase( LeanTweenType.easeOutCubic ).setOnStart(() => {
                mCloseButton.SetActive(false);
                mHeaderHolder.gameObject.SetActive(false);
                
                if(sceneType == (int)ChefChallengeSceneType.eSceneTypeRewardInfoScene) {
                    ShowChefChallengeRewardInfoScene();
                }
                else if(sceneType == (int)ChefChallengeSceneType.eSceneTypeGoalScene) {
                    ShowChefChallengeGoalScene();
                }
            });
        }
        
        /// <summary>
        /// Callback from the day cells. sendingObj is cast directly, so anything other than a
        /// RevChefChallengeDateBlockCell throws InvalidCastException. The tutorial handler must
        /// allow the day control.
        /// </summary>
        public void SelectedObject(object sendingObj , object selectedObj)
        {
            if(SCTutorialManager.Instance().GetTutorialHandler().CanHandleChefChallengeMainSceneControlWithTag(SCChefChallengeControlTag.eDayControlTag)) {
                HandleDayElementTapped((RevChefChallengeDateBlockCell)sendingObj);
            }
        }
    }
}

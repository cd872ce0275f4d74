/*
 * Runs the dialog for one truck's catering order: a list of recipes, three containers for the
 * selected recipe, the reward totals, a countdown and the help-request panels. SetTruckId supplies
 * mTruckId and mEventName, which SetupScene and every later refresh use to look up manager and
 * config data. After the show animation, DialogShowComplete opens the doors and
 * SelectRecipeListIndex picks a recipe. A container tap goes to SellRecipe. If the player has
 * enough cooked recipes, it spends them, pays XP and coins, then runs ShowDeductionAnimation,
 * whose end refreshes everything through RecipeFadeAnimationEnded. Otherwise it opens an
 * instant-purchase dialog whose callback, DoInstantServe, calls SellRecipe again.
 * mCanSelectRecipeOrContainer blocks taps and closing once a serve starts, and Update counts down
 * and removes the truck info when time runs out.
 */
using Neuron;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StarChef
{
    /// <summary>
    /// Is both the data source of the recipe list (ListDelegate: ListItemOrder and ListItemAtIndex)
    /// and the receiver of row taps (ListItemDelegate: ListItemTappedAtIndex), so the list handler
    /// calls back into this scene for its size, its rows and its selection.
    /// </summary>
    public class CateringOrderScene : DialogScene, ListDelegate, ListItemDelegate
    {
        // Prefab Variables
        public Button mCloseButton;
        public GameObject mBg;
        public Image mBannerLeft;
        public Image mBannerRight;

        public GameObject mDoorRight;
        public GameObject mDoorRightBonusBoard;
        public GameObject mDoorRightContent;
        public Text mDoorRightBonusText;

        public Text mDoorRightXpText;
        public GameObject mDoorRightXpIcon;

        public Text mDoorRightCoinText;
        public GameObject mDoorRightCoinIcon;

        public Text mDoorRightChefHatText;
        public GameObject mDoorRightChefHatIcon;

        public Button mDoorRightCancelButton;
        public Text mDoorRightCancelText;

        public Button mDoorRightFinishButton;
        public Text mDoorRightFinishText;
        /// <summary>
        /// Optional glow behind the finish button; every use checks it for null, so a prefab may
        /// leave it unset.
        /// </summary>
        public GameObject mDoorRightFinishGlow;

        public GameObject mDoorLeft;

        public Image mRecipeIcon;
        public Text mRecipeNameText;

        public Text mEventTimeText;
        public Text mEventTimeDescriptionText;
        public Text mEventNameText;

        public Text mHeaderText;

        public Button mAddTimeButton;

        /// <summary>
        /// Read by index 0 to 2 in SetupContainer, UpdateContainerInfo, SellRecipe and
        /// ShowDeductionAnimation, so it must hold at least three entries. Each index is also the
        /// container slot index used for fill and help-request lookups.
        /// </summary>
        public List<CateringOrderSceneContainer> mContainerList;

        /// <summary>
        /// Panel i belongs to container slot i. UpdateHelpScene passes i as the slot when it looks
        /// up help requests, and SetupHelp binds button i to slot i.
        /// </summary>
        public List<CateringOrderSceneHelpPanel> mHelpPanelList;

        public GameObject mCallout;
        public GameObject mCalloutBg;
        public GameObject mCalloutDescriptionOne;
        public GameObject mCalloutDescriptionTwo;

        /// <summary>
        /// The closed-door images cover the scene while the doors are shut. SetupScene, CloseDoor
        /// and OnDestroy show them, and OpenDoor hides them.
        /// </summary>
        public GameObject mClosedDoorRight;
        public GameObject mClosedDoorLeft;

        /// <summary>
        /// Instantiated once for each list cell in ListItemAtIndex; the prefab must carry a
        /// CateringOrderListItem component.
        /// </summary>
        public GameObject mListItemPrefab;
        /// <summary>
        /// Must carry a ListHandler component. SetupLeftDoor, ShowRecipeInListIfHidden and the list
        /// refresh methods fetch it with GetComponent on every call.
        /// </summary>
        public GameObject mListHandler;

        // Private Variables
        private int mTruckId;
        /// <summary>
        /// Set together with mTruckId in SetTruckId from the truck's order. It keys the banner,
        /// category-count and localization lookups and the analytics events.
        /// </summary>
        private string mEventName;
        /// <summary>
        /// Remembers which container opened the instant-purchase dialog, because DoInstantServe is
        /// a callback with no index of its own.
        /// </summary>
        private int mContainerIndexForInstantComplete;
        /// <summary>
        /// Holds the recipe and slot (next field) of a help request while the feed share is
        /// pending. ShareHelpRequestComplete reads both and then resets them to 0.
        /// </summary>
        private int mTempRecipeIdForFB;
        private int mTempSlotIdForFB;
        /// <summary>
        /// Position of the selected recipe in the truck's recipe list. UpdateRecipeInfo,
        /// SellRecipe, UpdateHelpScene and the list refreshes all resolve the recipe id from it.
        /// </summary>
        private int mSelectedRecipeListIndex;
        /// <summary>
        /// Once true, UpdateEvent no longer arms the finish button. OpenCateringBonusScene and
        /// CateringOrderComplete set it when the overall bonus is taken.
        /// </summary>
        private bool mHasCollectedOverallBonus;
        private bool mIsTextSkewed;
        /// <summary>
        /// Set false by SellRecipe when a serve starts. While false, container taps, list taps,
        /// DoInstantServe and CloseDialog are all ignored. In this class only Initialize and the
        /// canSelectRecipeOrContainer setter set it back to true.
        /// </summary>
        private bool mCanSelectRecipeOrContainer;
        /// <summary>
        /// True from CloseDoor onward, so Update and RemoveTruckInfo do not call CloseDialog a
        /// second time while the delayed close is pending. SetupScene and OpenDoor clear it.
        /// </summary>
        private bool mIsDoorClosed;
        /// <summary>
        /// Counts time extensions during this dialog and is sent with each extend event. Completion
        /// and cancellation reset it to 0.
        /// </summary>
        private int mExtendTimeCount;
        /// <summary>
        /// Ensures Update calls RemoveTruckInfo only once after the countdown reaches zero. Later
        /// frames only retry CloseDialog.
        /// </summary>
        private bool mHasRemovedTruckInfo;

        /// <summary>
        /// Write-only access to mCanSelectRecipeOrContainer. Other code uses it to unlock taps and
        /// closing after SellRecipe has locked them.
        /// </summary>
        public bool canSelectRecipeOrContainer
        {
            set
            {
                mCanSelectRecipeOrContainer = value;
            }
        }

        /// <summary>
        /// Button listeners are added here once for the life of the object. Initialize then resets
        /// the per-order state before SetTruckId and SetupScene fill it.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            mCloseButton.onClick.AddListener(CloseButtonTapped);
            mDoorRightCancelButton.onClick.AddListener(CancelButtonTapped);
            mDoorRightFinishButton.onClick.AddListener(FinishButtonTapped);
            mAddTimeButton.onClick.AddListener(ExtendTime);

            Initialize();

            CanCloseDialogForOutsideTap = true;
        }

        /// <summary>
        /// Runs every frame. Remaining time is duration minus elapsed time: with a duration of 3600
        /// s, a start of 10000 and now 10600, timeLeft is 3000 and the timer shows about 50
        /// minutes. At now 13700 it is -100, so the else branch runs.
        /// </summary>
        private void Update()
        {
            double eventDurationInSeconds = SCCateringOrderManager.Instance.GetCateringEventDurationForTruckId(mTruckId);
            double startTimeOfEvent = SCCateringOrderManager.Instance.GetEventStartTimeForTruckId(mTruckId);
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();

            double timeLeft = 0;

            // A start time of zero or less leaves timeLeft at 0. That takes the else branch, so
            // RemoveTruckInfo is called once while the event is unstarted or has ended.
            if(startTimeOfEvent > 0)
            {
                timeLeft = eventDurationInSeconds - (currentTime - startTimeOfEvent);
            }

            if (timeLeft > 0)
            {
                // update the timer
                int bonusPer = SCWorkshopManager.Instance().GetBonusPerForEntityWithId(10107);

                if (bonusPer > 0)
                {
                    Text_Ext.SetTextMaterial(mEventTimeText, "Materials/UI_Green_FontMat");
                }
                mEventTimeText.SetText(SCUtilities.GetShortStringForTime(timeLeft, false));
            }
            else
            {
                // The truck info is removed only once. RemoveTruckInfo closes the dialog; if the
                // close is blocked by the guards in CloseDialog, it is tried again on later frames.
                if (mHasRemovedTruckInfo == false)
                {
                    mHasRemovedTruckInfo = true;
                    RemoveTruckInfo();
                }
                else if (mIsDoorClosed == false)
                {
                    CloseDialog();
                }
            }
        }
        /// <summary>
        /// Puts the closed-door images back and stops the looping guide animations on the finish
        /// button and its text. LeanTween.cancel(gameObject) drops the delayed calls tied to this
        /// object (door opening, delayed close, completion blast), so none of them fires after
        /// destruction.
        /// </summary>
        public override void OnDestroy()
        {
            mClosedDoorRight.SetActive(true);
            mClosedDoorLeft.SetActive(true);
            GuideAnimationElement guideAnimationElement = mDoorRightFinishButton.gameObject.GetComponent<GuideAnimationElement>();
            if (guideAnimationElement != null)
            {
                guideAnimationElement.SetLoop(false);
            }
            guideAnimationElement = mDoorRightFinishText.gameObject.GetComponent<GuideAnimationElement>();
            if (guideAnimationElement != null)
            {
                guideAnimationElement.SetLoop(false);
            }
            
            LeanTween.cancel(gameObject);
            base.OnDestroy();
        }

        #region Scene Setup methods

        /// <summary>
        /// Default values for a fresh order. mSelectedRecipeListIndex 0 means the first recipe is
        /// selected until SelectRecipeListIndex or a tap changes it. Finish and add-time are shown
        /// and cancel is enabled; SetupRightDoor and UpdateEvent then adjust them.
        /// </summary>
        private void Initialize()
        {
            mTruckId = 0;
            mEventName = string.Empty;
            mContainerIndexForInstantComplete = 0;
            mTempRecipeIdForFB = 0;
            mTempSlotIdForFB = 0;
            mSelectedRecipeListIndex = 0;
            mHasCollectedOverallBonus = false;
            mIsTextSkewed = false;
            mCanSelectRecipeOrContainer = true;
            mExtendTimeCount = 0;
            CanCloseDialogForOutsideTap = true;
            mDoorRightFinishButton.gameObject.SetActive(true);
            mAddTimeButton.gameObject.SetActive(true);
            mDoorRightCancelButton.interactable = true;
        }

        /// <summary>
        /// Builds the whole dialog for mTruckId and mEventName, so SetTruckId has to run first.
        /// Otherwise the zero truck id and empty event name set by Initialize are used.
        /// </summary>
        public override void SetupScene()
        {
            base.SetupScene();
            // On that device the dialog moves up 10 units and mBackBGGO moves down 10, which
            // leaves the backdrop where it was on screen. The event name moves down 6.
            if (SCUtilities.IsDeviceIPhoneX())
            {
                Vector3 localPosition = this.gameObject.transform.localPosition;
                localPosition.y += 10;
                this.gameObject.transform.localPosition = localPosition;
                Vector3 localPosition2 = mBackBGGO.transform.localPosition;
                localPosition2.y -= 10;
                mBackBGGO.transform.localPosition = localPosition2;
                Vector3 localPosition3 = mEventNameText.transform.localPosition;
                localPosition3.y -= 6;
                mEventNameText.transform.localPosition = localPosition3;
            }

            SetupRightDoor();
            SetupLeftDoor();
            SetupContainer();
            SetupHelp();

            // The scene starts with its doors shut: every door part is hidden and the closed-door
            // images are shown. OpenDoor reverses this half a second after the show animation
            // ends.
            mIsDoorClosed = false;
            mCallout.SetActive(false);
            mDoorRight.SetActive(false);
            mDoorRightBonusBoard.SetActive(false);
            mDoorLeft.SetActive(false);
            mDoorRightContent.SetActive(false);
            mCloseButton.gameObject.SetActive(false);
            mClosedDoorRight.SetActive(true);
            mClosedDoorLeft.SetActive(true);

            // Update Text Components
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mEventNameText, "cat_evnt_name");
            // The event name text is the localization of mEventName, with an empty fallback.
            mEventNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(mEventName, string.Empty));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "catering_ui_hdr", false, true);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mRecipeNameText, "cat_evnt_recipe_name");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mEventTimeText, "cat_evnt_time");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mEventTimeDescriptionText, "cat_evnt_time_desc");

            // Update Expand Button
            int currentSceneType = (int)SCUserSceneManager.Instance().GetCurrentUserScene();

            // In scene type 1 the extend-time button is hidden. SetupRightDoor hides the cancel
            // button in the same case.
            if (currentSceneType == 1)
            {
                mAddTimeButton.gameObject.SetActive(false);
            }
                
            // Loads the icon of the recipe at index 0. After Initialize this is also the selected
            // index, and UpdateRecipeInfo below reloads the icon for whatever index is selected.
            int recipeId = SCCateringOrderManager.Instance.GetRecipeIdAtIndexForTruck(mTruckId, 0);

            SCGameEntity recipe = null;

            if (recipeId > 0)
            {
                recipe = SCGameEntityManager.Instance.GetGameEntity((uint)recipeId);
            }

            if (recipe != null && mRecipeIcon != null)
            {
                mRecipeIcon.gameObject.SetActive(true);

                // The old image child is removed with DestroyImmediate, so it is gone before
                // LoadEntityImageToElement adds the new one. Without this, icons would pile up as
                // extra children.
                if (mRecipeIcon.transform.childCount > 0)
                {
                    DestroyImmediate(mRecipeIcon.transform.GetChild(0).gameObject);
                }

                LoadEntityImageToElement(recipe, mRecipeIcon, false);
            }

            // Banner paths are a fixed folder followed by the file names the event config returns
            // for mEventName.
            string bannerLeftAssetPath = "assets/images/ui_graphics/catering_scene/" + SCCateringOrderConfigManager.Instance.GetLeftBannerForEventName(mEventName);
            UIUtilities.FillImage(mBannerLeft, bannerLeftAssetPath, null);

            string bannerRightAssetPath = "assets/images/ui_graphics/catering_scene/" + SCCateringOrderConfigManager.Instance.GetRightBannerForEventName(mEventName);
            UIUtilities.FillImage(mBannerRight, bannerRightAssetPath, null);

            // Refresh order: recipe name and containers, then the finish-button state, then the
            // help panels. All three read mSelectedRecipeListIndex.
            UpdateRecipeInfo();
            UpdateEvent();
            UpdateHelpScene();
        }

        /// <summary>
        /// Opening waits 0.5 s after the show animation. The delayed call is tied to gameObject, so
        /// OnDestroy cancels it if the dialog goes away first. The tutorial callback fires at once.
        /// </summary>
        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(inObject);

            LeanTween.delayedCall(gameObject, 0.5f, () =>
            {
                OpenDoor();
                OpenCateringBonusScene();
            });

            
            SCTutorialManager.Instance().GetTutorialHandler().CateringUIOpenedCallback();
        }

        /// <summary>
        /// If the truck's XP has already been rewarded, the dialog is locked the same way
        /// CateringOrderComplete locks it: the close button is hidden, outside taps are off and
        /// finish is hidden. The bonus is marked collected and the bonus collection scene is shown.
        /// </summary>
        public void OpenCateringBonusScene()
        {
            if (SCCateringOrderManager.Instance.CheckIfXpRewarded(mTruckId) == true)
            {
                mCloseButton.gameObject.SetActive(false);
                CanCloseDialogForOutsideTap = false;
                mDoorRightFinishButton.gameObject.SetActive(false);
                mHasCollectedOverallBonus = true;

                if (mDoorRightFinishGlow != null)
                {
                    mDoorRightFinishGlow.SetActive(false);
                }

                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCateringBonusCollectionScene(mTruckId);
            }
        }

        /// <summary>
        /// Shows the open doors and hides the closed ones. SelectRecipeListIndex then moves the
        /// selection to the first recipe that still needs work and scrolls the list to it.
        /// </summary>
        public void OpenDoor()
        {
            mIsDoorClosed = false;
            mCloseButton.gameObject.SetActive(true);
            mDoorRight.SetActive(true);
            mDoorRightBonusBoard.SetActive(true);
            mDoorLeft.SetActive(true);
            mDoorRightContent.SetActive(true);
            mClosedDoorRight.SetActive(false);
            mClosedDoorLeft.SetActive(false);
            SelectRecipeListIndex();
        }

        /// <summary>
        /// Swaps back to the closed-door images and sets up the completion dialog for this event
        /// and truck. mIsDoorClosed is set before the delayed close so Update does not close the
        /// dialog early. CloseDialog runs 0.5 s later with a 0.6 s hide animation, and still only
        /// if its two guards pass.
        /// </summary>
        public void CloseDoor()
        {
            mCloseButton.gameObject.SetActive(false);
            mDoorRight.SetActive(false);
            mDoorRightBonusBoard.SetActive(false);
            mDoorLeft.SetActive(false);
            mDoorRightContent.SetActive(false);
            mClosedDoorRight.SetActive(true);
            mClosedDoorLeft.SetActive(true);
            SetAnimateShowHide(true);
            SetHideAnimDuration(0.6f);
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetCateringOrderCompletionDialog(mEventName, mTruckId);
            mIsDoorClosed = true;
            LeanTween.delayedCall(gameObject, 0.5f, () =>
            {
                CloseDialog();
            });
        }

        /// <summary>
        /// CateringOrderComplete turned outside taps off. They are turned back on here so the
        /// delayed CloseDialog in CloseDoor passes its guard. The truck state is set to moving
        /// before the doors close.
        /// </summary>
        public void CloseDoorAndLeave()
        {
            CanCloseDialogForOutsideTap = true;
            SCCateringOrderManager.Instance.SetStateOfTruckWithId(mTruckId, (int)SCCateringTruckState.eCateringTruckStateMoving);
            CloseDoor();
        }

        /// <summary>
        /// Adds 1 to the player's completed-order count, lets the order manager update, and resets
        /// the extension counter. The event name sent with the completion event is read again from
        /// the manager for this truck.
        /// </summary>
        public void CateringEventCompletedSuccessfully()
        {
            // Increase completed catering sucessfully
            SCUserDetailsManager.Instance.SetCompletedCateringOrderCount(SCUserDetailsManager.Instance.GetCompletedCateringOrderCount() + 1);
            SCCateringOrderManager.Instance.CateringOrderCompleteUpdate();
            mExtendTimeCount = 0;
            // Send Event for order completion
            string eventName = SCCateringOrderManager.Instance.GetCateringOrderEventNameForTruckId(mTruckId);
            SCEventManager.Instance.SendCateringCompleteEvent(eventName);

            CloseDoorAndLeave();
        }
        #endregion

        #region Right Door Methods
        public void PanTheContent(int inPercent, bool inShouldAnimate)
        {
        }

        /// <summary>
        /// Chooses which recipe to show when the doors open. In scene type 0 it takes the first
        /// recipe whose filled-container count is not 3: with counts [3, 1, 0] it picks index 1. In
        /// other scene types it takes the first recipe that has a slot with an open help request
        /// (neither served nor received) that is not yet filled. If none qualifies, the selection
        /// stays as it was and only the list is scrolled.
        /// </summary>
        public void SelectRecipeListIndex()
        {
            int eventCount = SCCateringOrderConfigManager.Instance.GetEventCategoryCountForEvent(mEventName);

            bool isRecipeWithAllContainersFilledFoundd = true;

            int currentSceneType = (int)SCUserSceneManager.Instance().GetCurrentUserScene();

            for (int i = 0; i < eventCount; i++)
            {
                int recipeId = SCCateringOrderManager.Instance.GetRecipeIdAtIndexForTruck(mTruckId, i);

                if (currentSceneType == 0)
                {
                    int filledCont = SCCateringOrderManager.Instance.GetFilledContainerCountForTruckIdAndRecipeId(mTruckId, recipeId);

                    // Each recipe has three containers, so a count of 3 means the recipe is
                    // finished and the loop goes on to the next one.
                    if (filledCont != 3)
                    {
                        isRecipeWithAllContainersFilledFoundd = false;
                        mSelectedRecipeListIndex = i;

                        UpdateListInfo();
                        UpdateRecipeInfo();
                        ShowRecipeInListIfHidden();
                        UpdateHelpScene();
                        break;
                    }
                }
                else
                {
                    List<int> filledContList = SCCateringOrderManager.Instance.GetFilledContainerIndexListForTruckIdAndRecipeId(mTruckId, recipeId);
                    // The inner break leaves only the slot loop. This flag carries it out of the
                    // recipe loop so the first match wins.
                    bool isBreaked = false;

                    for (int j = 0; j < 3; j++)
                    {
                        SCHelpRequest helpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor((uint)mTruckId, j, recipeId);

                        if(helpRequest != null && helpRequest.mRequestState != SCHelpRequestState.eSCHelpRequestStateServed && helpRequest.mRequestState !=  SCHelpRequestState.eSCHelpRequestStateReceived && !filledContList.Contains(j)) 
                        {
                            isRecipeWithAllContainersFilledFoundd = false;
                            isBreaked = true;
                            mSelectedRecipeListIndex = i;

                            UpdateListInfo();
                            UpdateRecipeInfo();
                            ShowRecipeInListIfHidden();
                            UpdateHelpScene();
                            break;
                        }
                    }

                    if (isBreaked == true)
                    {
                        break;
                    }
                }
            }

            if (isRecipeWithAllContainersFilledFoundd == true)
            {
                ShowRecipeInListIfHidden();
            }
        } 

        /// <summary>
        /// Sends the truck back for a new order, drops its stored info and sets it to moving. The
        /// dialog is then closed unless CloseDoor has already scheduled the close.
        /// </summary>
        public void RemoveTruckInfo()
        {
            SCCateringOrderManager.Instance.SendTruckToGetOrderForId(mTruckId);
            SCCateringOrderManager.Instance.RemoveTruckInfoForId(mTruckId);
            SCCateringOrderManager.Instance.SetStateOfTruckWithId(mTruckId, (int)SCCateringTruckState.eCateringTruckStateMoving);

            if(mIsDoorClosed == false)
            {
                CloseDialog();
            }
        }

        /// <summary>
        /// Only in scene type 0 and before the bonus is collected. Once every order is filled, the
        /// finish button is armed one time. SetupRightDoor leaves it non-interactable, and the
        /// IsInteractable check keeps later calls from restarting its animations. Arming also
        /// disables cancel, hides extend-time and puts the ready indicator on the truck.
        /// </summary>
        public void UpdateEvent()
        {
            int currentSceneType = (int)SCUserSceneManager.Instance().GetCurrentUserScene();

            if (currentSceneType == 0 && mHasCollectedOverallBonus == false)
            {
                if (SCCateringOrderManager.Instance.HasFilledAllOrdersForTruckId(mTruckId) == true)
                {
                    if (mDoorRightFinishButton.IsInteractable() == false)
                    {
                        mDoorRightFinishButton.interactable = true;
                        mDoorRightFinishText.SetColor(SCDefaults.SC_UI_BROWN_TEXT_FONT_COLOR);
                        mDoorRightCancelButton.interactable = false;
                        mDoorRightCancelText.SetColor(SCDefaults.SC_UI_LIGHT_WHITE_TEXT_FONT_COLOR);
                        mAddTimeButton.gameObject.SetActive(false);
                        AnimationManager.Instance().LoadGuideAnimationForElement(mDoorRightFinishButton.gameObject, "guide/button_resize_anim");
                        SCCateringOrderManager.Instance.CheckForCateringEventCompletionAndShowReadyToDeliverIndicatorOnTruck();

                        if (mDoorRightFinishGlow != null)
                        {
                            mDoorRightFinishGlow.SetActive(true);
                            AnimationManager.Instance().LoadGuideAnimationForElement(mDoorRightFinishGlow, "guide/button_resize_anim");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every lookup in this class uses these two values, so this must run before SetupScene.
        /// The event name always comes from the truck's current order.
        /// </summary>
        public void SetTruckId(int inTruckId)
        {
            mTruckId = inTruckId;
            mEventName = SCCateringOrderManager.Instance.GetCateringOrderEventNameForTruckId(mTruckId);
        }
        #endregion

        #region Left Door Methods

        /// <summary>
        /// Finish starts disabled with light text until UpdateEvent arms it. The chef-hat icon and
        /// count show only when the config has info for the truck's chef-hat id; otherwise both are
        /// hidden.
        /// </summary>
        public void SetupRightDoor()
        {
            mDoorRightContent.SetActive(true);
            mDoorRightFinishButton.interactable = false;
            mDoorRightFinishText.SetColor(SCDefaults.SC_UI_LIGHT_WHITE_TEXT_FONT_COLOR);

            if (mDoorRightFinishGlow != null)
            {
                mDoorRightFinishGlow.SetActive(false);
            }

            int currentSceneType = (int)SCUserSceneManager.Instance().GetCurrentUserScene();

            if (currentSceneType == 1)
            {
                mDoorRightCancelButton.gameObject.SetActive(false);
            }

            SCChefHatsInfo chefHatInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId(SCCateringOrderManager.Instance.GetOverAllChefHatsIdForTruckId(mTruckId));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDoorRightChefHatText, "cat_evnt_chf_hats");

            if (chefHatInfo != null)
            {
                UIUtilities.FillImage(mDoorRightChefHatIcon.GetComponent<Image>(), chefHatInfo.GetIconPath(), null);
                mDoorRightChefHatIcon.SetActive(true);
                mDoorRightChefHatText.SetText(SCCateringOrderManager.Instance.GetOverAllChefHatsForTruckId(mTruckId).ToString());
                mDoorRightChefHatText.gameObject.SetActive(true);
            }
            else
            {
                mDoorRightChefHatIcon.SetActive(false);
                mDoorRightChefHatText.gameObject.SetActive(false);
            }

            int orderXp = SCCateringOrderManager.Instance.GetOverAllXpForTruckId(mTruckId);
            int orderCoins = SCCateringOrderManager.Instance.GetOverAllCoinsForTruckId(mTruckId);

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDoorRightBonusText, "cat_evnt_bnus");

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDoorRightXpText, "cat_evnt_bnus_xp");
            // The n0 format adds group separators and no decimals: 12500 becomes "12,500" in a
            // culture that uses commas.
            mDoorRightXpText.SetText(string.Format("{0:n0}", orderXp));

            // A positive academy bonus for entity 6023 shows the XP text in the green material.
            // Both materials are set explicitly, so the text is correct when the dialog is reused.
            int bonusPer = SCAcademyManager.Instance().GetBonusPerForEntityWithId(6023);

            if (bonusPer > 0)
            {
                Text_Ext.SetTextMaterial(mDoorRightXpText, "Materials/UI_Green_FontMat");
            }
            else
            {
                Text_Ext.SetTextMaterial(mDoorRightXpText, "Materials/Button_FontMat");
            }

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDoorRightCoinText, "cat_evnt_bnus_coin");
            mDoorRightCoinText.SetText(string.Format("{0:n0}", orderCoins));

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDoorRightFinishText, "cat_evnt_fnsh");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDoorRightCancelText, "cat_evnt_cacl");
        }

        /// <summary>
        /// Sets this scene as the list delegate and then reloads the list. The reload calls back
        /// into ListItemOrder and ListItemAtIndex, so mEventName and mTruckId must already be set.
        /// </summary>
        public void SetupLeftDoor()
        {
            ListHandler listHandler = mListHandler.GetComponent<ListHandler>();
            listHandler.ListDelegate = this;
            listHandler.Reload();
        }

        /// <summary>
        /// Recipes are drawn through FillRecipeForElement in the completed cook state on a clear
        /// background. Farm items use the ingredient image folder plus the entity's image name.
        /// Other entity types leave the element as it is.
        /// </summary>
        public void FillElement(SCGameEntity inEntity, CRenderElement inElement)
        {
            if (inEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
            {
                inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);

                SCGameObjectManager.Instance.FillRecipeForElement(inElement, (int)inEntity.GetEntityID(), SCCookStates.eSCCookStateComplete, true);
            }
            else if (inEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
            {
                string ingredientBasePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
                string assetPath = ingredientBasePath + "/" + inEntity.GetIngredientImageName();
                
                List<string> graphicsList = new List<string>();
                graphicsList.Add(assetPath);
                inElement.SetGraphics(graphicsList);
            }
        }

        #endregion

        #region Container Methods

        /// <summary>
        /// Resets the three containers to their idle look: arrow, tick, help background, help icon
        /// and the deduction panel hidden, and text styles applied. Null entries are skipped here,
        /// and the callout is handled only when the container has one.
        /// </summary>
        public void SetupContainer()
        {
            SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            
            for (int i = 0; i < 3; i++)
            {
                CateringOrderSceneContainer container = mContainerList[i];

                if (container != null)
                {
                    if (container.mContainerCallout != null)
                    {
                        container.mContainerCallout.SetActive(false);
                        SCTextConfigManager.Instance().ApplyTextToTextComponent(container.mPlayerNameText, "help_callout_name");
                        // The player-name text gets a dynamic text image, added with the argument
                        // 1.
                        DynamicTextImage dynamicTextImage = DynamicTextImage.AddDynamicTextImageToText(container.mPlayerNameText, 1);
                    }

                    container.mContainerArrow.gameObject.SetActive(false);
                    container.mContainerTick.SetActive(false);
                    container.mHelpRequestBg.SetActive(false);
                    container.mHelpRequestIcon.SetActive(false);
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(container.mNeedText, "cat_evnt_add_sup_need");
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(container.mHaveText, "cat_evnt_add_sup_have");
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(container.mXpText, "cat_evnt_recipe_xp");
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(container.mCoinText,  "cat_evnt_recipe_coin");

                    container.mConsumeAttributePanel.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Callback for the end of the skew animation. It sets mIsTextSkewed and then redraws the
        /// recipe and container info.
        /// </summary>
        public void SkewTextEnded(System.Object obj)
        {
            mIsTextSkewed = true;
            UpdateRecipeInfo();
        }

        /// <summary>
        /// A recipe id of 0 or less leaves the name, icon and containers unchanged. When the id is
        /// positive but has no entity, UpdateContainerInfo is still called, but it does nothing for
        /// a missing entity.
        /// </summary>
        public void UpdateRecipeInfo()
        {
            int recipeId = SCCateringOrderManager.Instance.GetRecipeIdAtIndexForTruck(mTruckId, mSelectedRecipeListIndex);

            if (recipeId > 0)
            {
                SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity((uint)recipeId);

                if (recipe != null)
                {
                    mRecipeNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(recipe.GetEntityName(), string.Empty));

                    if (mRecipeIcon.transform.childCount > 0)
                    {
                        DestroyImmediate(mRecipeIcon.transform.GetChild(0).gameObject);
                    }

                    LoadEntityImageToElement(recipe, mRecipeIcon, false);
                }
                UpdateContainerInfo(recipeId);
            }
        }

        /// <summary>
        /// All three containers show the same needed count, held count, XP and coins for the
        /// recipe; only their fill and help state differ. Example: need 20 and hold 12 gives a red
        /// held count and no arrow, while holding 25 shows the arrow that invites a tap.
        /// </summary>
        public void UpdateContainerInfo(int inRecipeId)
        {
            SCGameEntity recipe = null;

            if (inRecipeId > 0)
            {
                recipe = SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeId);
            }

            if (recipe != null)
            {
                List<int> filledContList = SCCateringOrderManager.Instance.GetFilledContainerIndexListForTruckIdAndRecipeId(mTruckId, inRecipeId);
                
                for (int i = 0; i < 3; i++)
                {
                    CateringOrderSceneContainer container = mContainerList[i];

                    container.mContainerTick.SetActive(false);
                    container.mContainerArrow.gameObject.SetActive(false);
                    
                    int recipeCount = SCCateringOrderManager.Instance.GetRecipePerContainerCountForTruckIdAndRecipeId(mTruckId, inRecipeId);
                    int playerRecipe = 0;

                    // The held count comes from the cooked-recipes dictionary; a recipe missing
                    // from it counts as 0.
                    if (SCGameStateManager.Instance.GetCookedRecipes().ContainsKey((uint)inRecipeId) == true)
                    {
                        playerRecipe = (int)SCGameStateManager.Instance.GetCookedRecipes()[(uint)inRecipeId];
                    }

                    container.mNeedText.SetText(string.Format("/{0:n0}", recipeCount));
                    container.mHaveText.SetText(string.Format("{0:n0}", playerRecipe));

                    int xpCount = SCCateringOrderManager.Instance.GetXpPerContainerCountForTruckIdAndRecipeId(mTruckId, inRecipeId);
                    int coinCount = SCCateringOrderManager.Instance.GetCoinsPerContainerCountForTruckIdAndRecipeId(mTruckId, inRecipeId, true);

                    container.mXpText.SetText(string.Format("{0:n0}", xpCount));
                    int bonusPer = SCAcademyManager.Instance().GetBonusPerForEntityWithId(6023);

                    if (bonusPer > 0)
                    {
                        Text_Ext.SetTextMaterial(container.mXpText, "Materials/UI_Green_FontMat");
                    }
                    else
                    {
                        Text_Ext.SetTextMaterial(container.mXpText, "Materials/Button_FontMat");
                    }

                    container.mCoinText.SetText(string.Format("{0:n0}", coinCount));
                    // Coins are green when the academy bonus percentage for this recipe is
                    // positive. XP is checked against the bonus for entity 6023.
                    int bonusPercentage = SCAcademyManager.Instance().GetBonusPercentForRecipe((uint)inRecipeId, true, true);

                    if (bonusPercentage > 0)
                    {
                        Text_Ext.SetTextMaterial(container.mCoinText, "Materials/UI_Green_FontMat");
                    }
                    else
                    {
                        Text_Ext.SetTextMaterial(container.mCoinText, "Materials/Button_FontMat");
                    }

                    container.mContainerCallout.SetActive(false);

                    // Whether the help background was already visible is saved before it is
                    // hidden. This lets the bounce animation below start only when the background
                    // first appears, instead of restarting on every refresh.
                    bool isHelpRequestBgActive = false;

                    if (container.mHelpRequestBg.activeSelf == true)
                    {
                        isHelpRequestBgActive = true;
                    }

                    container.mHelpRequestBg.SetActive(false);
                    container.mHelpRequestIcon.SetActive(false);

                    // A filled container shows only its tick, and its package button is disabled
                    // so it cannot be served again.
                    if (filledContList.Contains(i))
                    {
                        container.mContainerTick.SetActive(true);
                        container.mNeedText.gameObject.SetActive(false);
                        container.mHaveText.gameObject.SetActive(false);
                        container.mXpText.gameObject.SetActive(false);
                        container.mCoinText.gameObject.SetActive(false);
                        container.mXpIcon.SetActive(false);
                        container.mCoinIcon.SetActive(false);
                        container.mPackage.interactable = false;
                    }
                    else
                    {
                        container.mNeedText.gameObject.SetActive(true);
                        container.mHaveText.gameObject.SetActive(true);
                        container.mXpText.gameObject.SetActive(true);
                        container.mCoinText.gameObject.SetActive(true);
                        container.mXpIcon.SetActive(true);
                        container.mCoinIcon.SetActive(true);
                        container.mPackage.interactable = true;

                        if (playerRecipe < recipeCount)
                        {
                            container.mContainerArrow.gameObject.SetActive(false);
                            Text_Ext.SetTextMaterial(container.mHaveText, "Materials/UI_Red_FontMat");
                        }
                        else
                        {
                            container.mContainerArrow.gameObject.SetActive(true);
                            Text_Ext.SetTextMaterial(container.mHaveText, "Materials/Button_FontMat");
                        }
                    }

                    bool isHelpIconActive = false;

                    // In scene type 1 the serve arrow is always hidden, even when enough recipes
                    // are held.
                    int currentSceneType = (int)SCUserSceneManager.Instance().GetCurrentUserScene();
                    if (currentSceneType == 1)
                    {
                        container.mContainerArrow.gameObject.SetActive(false);
                        isHelpIconActive = true;
                    }

                    List<int> helpRequestIndexList = SCCateringOrderManager.Instance.GetHelpRequestIndexListForTruckIdAndRecipeId(mTruckId, inRecipeId);
                    
                    if(helpRequestIndexList.Contains(i))
                    {
                        SCHelpRequest helpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor((uint)mTruckId, i, inRecipeId);

                        // In scene type 1 only slots with an open, unfilled help request show the
                        // help background and icon.
                        if (currentSceneType == 1)
                        {
                            if (helpRequest != null && helpRequest.mRequestState != SCHelpRequestState.eSCHelpRequestStateServed && helpRequest.mRequestState != SCHelpRequestState.eSCHelpRequestStateReceived && !filledContList.Contains(i))
                            {
                                isHelpIconActive = false;
                                container.mHelpRequestBg.SetActive(true);     
                                container.mHelpRequestIcon.SetActive(true);

                                if (isHelpRequestBgActive == false && GameObject_Ext.IsAnimating(container.mHelpRequestBg) == false)
                                {
                                    AnimationManager.Instance().LoadGuideAnimationForElement(container.mHelpRequestBg, "guide/attribute_tutorial_bounce");
                                }
                            }
                        }
                        else
                        {
                            // In scene type 0, a slot whose request was served or received shows a
                            // callout with the helper's short name and photo. If the helper is not
                            // in the friend list, the name stored on the request and a default
                            // photo are used.
                            if (helpRequest != null)
                            {
                                if (helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed || helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateReceived)
                                {
                                    container.mContainerCallout.SetActive(true);
                                }

                                if (helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed || helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateReceived)
                                {
                                    SCFriendInfo friendInfo = SCFriendInfoManager.Instance.GetFriendInfoWithUniqueId(helpRequest.mServedFriendId);

                                    if (friendInfo != null)
                                    {
                                        string friendName = SCUtilities.MakeFriendNameShort(friendInfo.mFriendName);
                                        container.mPlayerNameText.SetText(friendName);
                                        PlayerInfoLoader.LoadPlayerInfo(container.mCalloutImage, container.mPlayerNameText, friendInfo.mFriendUniqueID, friendInfo.mFriendFBID, friendInfo.mFriendGCID, friendInfo.mFriendName);
                                    }
                                    else
                                    {
                                        container.mPlayerNameText.SetText(helpRequest.mServedFriendName);
                                        UIUtilities.FillImage(container.mCalloutImage, "assets/images/ui_graphics/social_scene/default_photo.png", null);
                                    }
                                }
                            }
                        }
                    }   
                }
            }
        }

        /// <summary>
        /// Serves one container. Scene type 1 first checks the request: the slot must have an open
        /// help request and must not be filled, and a shortfall opens the help alert instead of
        /// serving. Then, for an unfilled container, the recipes are spent when enough are held or
        /// when isInstantOrder is true; otherwise the instant-purchase dialog opens. A filled
        /// container does nothing.
        /// </summary>
        public void SellRecipe(int inContainerIndex, bool isInstantOrder = false)
        {
            int recipeId = SCCateringOrderManager.Instance.GetRecipeIdAtIndexForTruck(mTruckId, mSelectedRecipeListIndex);

            if (recipeId > 0)
            {
                int recipeCount = SCCateringOrderManager.Instance.GetRecipePerContainerCountForTruckIdAndRecipeId(mTruckId, recipeId);
                
                int playerRecipe = 0;

                if (SCGameStateManager.Instance.GetCookedRecipes().ContainsKey((uint)recipeId) == true)
                {
                    playerRecipe = (int)SCGameStateManager.Instance.GetCookedRecipes()[(uint)recipeId];
                }

                List<int> filledContList = SCCateringOrderManager.Instance.GetFilledContainerIndexListForTruckIdAndRecipeId(mTruckId, recipeId);
                int currentSceneType = (int)SCUserSceneManager.Instance().GetCurrentUserScene();

                List<int> helpRequestIndexList = SCCateringOrderManager.Instance.GetHelpRequestIndexListForTruckIdAndRecipeId(mTruckId, recipeId);

                if (currentSceneType == 1)
                {
                    SCHelpRequest helpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor((uint)mTruckId, inContainerIndex, recipeId);

                    if (helpRequest != null)
                    {
                        // A request that was already served or received cannot be served again in
                        // scene type 1.
                        if (helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed || helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateReceived)
                        {
                            return;
                        }
                    }

                    if (!helpRequestIndexList.Contains(inContainerIndex) || filledContList.Contains(inContainerIndex))
                    {
                        return;
                    }

                    // Not enough cooked recipes in scene type 1 opens the help alert and serves
                    // nothing; the instant-purchase path is never offered here.
                    if (recipeCount > playerRecipe)
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCateringHelpAlertDialog(mTruckId, recipeId);
                        return;
                    }
                }

                if (!filledContList.Contains(inContainerIndex))
                {
                    if (recipeCount <= playerRecipe || isInstantOrder == true)
                    {
                        // Locks further taps, list changes and closing. Nothing in this method
                        // unlocks them again.
                        mCanSelectRecipeOrContainer = false;
                        // Spends the full per-container count. The XP and coins for one container
                        // are paid right away, and coins use the bonus-inclusive amount.
                        SCGameStateManager.Instance.UseRecipe((uint)recipeId, recipeCount);
                        SCUserInterfaceManager.Instance().GetGameScene().UpdateOrderWheelOnTerrain();

                        int gotXp = SCCateringOrderManager.Instance.GetXpPerContainerCountForTruckIdAndRecipeId(mTruckId, recipeId);
                        int gotCoin = SCCateringOrderManager.Instance.GetCoinsPerContainerCountForTruckIdAndRecipeId(mTruckId, recipeId, true);
                        SCUserDetailsManager.Instance.AddXP(gotXp);
                        SCUserDetailsManager.Instance.AddToCoinsCount(gotCoin, false, false);

                        SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity((uint)recipeId);
                        if (recipeEntity != null)
                        {
                            // Analytics use the recipe's entity name. When the entity is missing,
                            // fixed fallback names are sent instead.
                            SCEventManager.Instance.SetBypassGlobalVariables(recipeEntity.GetEntityName(), 11);
                            SCEventManager.Instance.SendBypassWithCashEvents(0);
                            SCEventManager.Instance.SendCateringDishCompleteEvent(recipeEntity.GetEntityName(), recipeCount);
                        }
                        else
                        {
                            SCEventManager.Instance.SetBypassGlobalVariables("Catering_OrderBypass", 11);
                            SCEventManager.Instance.SendBypassWithCashEvents(0);
                            SCEventManager.Instance.SendCateringDishCompleteEvent("recipe", recipeCount);
                        }

                        // updating current container
                        CateringOrderSceneContainer container = mContainerList[inContainerIndex];
                        
                        // In scene type 0 the fill is recorded against this slot, and any help
                        // request on the slot is cleared because it is no longer needed.
                        if (currentSceneType == 0)
                        {
                            SCCateringOrderManager.Instance.SetFillRecipeCountForTruckIdAndRecipeId(mTruckId, recipeId);
                            SCCateringOrderManager.Instance.SetFilledRecipeIndexForTruckIdAndRecipeId(mTruckId, recipeId, inContainerIndex);

                            SCHelpRequest hr = SCHelpRequestManager.Instance.GetHelpRequestFor((uint)mTruckId, inContainerIndex, recipeId);

                            if (hr != null)
                            {
                                SCHelpRequestManager.Instance.ClearAnyHelpRequestFor((uint)mTruckId, inContainerIndex, recipeId);
                            }
                        }
                        else
                        {
                            // In scene type 1 the fill is recorded only for an open request. The
                            // request is marked as helped and the helped count is added for the
                            // request's type.
                            SCHelpRequest hr = SCHelpRequestManager.Instance.GetHelpRequestFor((uint)mTruckId, inContainerIndex, recipeId);
                            if (hr != null && hr.mRequestState != SCHelpRequestState.eSCHelpRequestStateServed && hr.mRequestState != SCHelpRequestState.eSCHelpRequestStateReceived)
                            {
                                SCCateringOrderManager.Instance.SetFillRecipeCountForTruckIdAndRecipeId(mTruckId, recipeId);
                                SCCateringOrderManager.Instance.SetFilledRecipeIndexForTruckIdAndRecipeId(mTruckId, recipeId, inContainerIndex);

                                SCHelpRequestManager.Instance.DoHelpForObject((uint)mTruckId, inContainerIndex, recipeId);

                                // updating helped count
                                SCFriendInfoManager.Instance.AddHelpedCount(SCUserStateManager.Instance.GetGameId(), (int)hr.mRequestType);

                                int requesedEntityId = 0;

                                // Truck 0 maps to entity 10107 and truck 1 to 10113. Any other
                                // truck id leaves 0 and skips removing the help icon; only the
                                // first game object of the entity is updated.
                                if (mTruckId == 0)
                                {
                                    requesedEntityId = 10107;
                                }else if(mTruckId == 1)
                                {
                                    requesedEntityId = 10113;
                                }

                                if (requesedEntityId > 0)
                                {
                                    SCGameObjectManager scgameObjectManager = SCGameObjectManager.Instance;

                                    List<SCGameObject> gameObjectList = scgameObjectManager.GetGameObjectsOfEntityId( (uint)requesedEntityId);
                                    if (gameObjectList.Count > 0)
                                    {
                                        SCGameObject cateringTruck = gameObjectList[0];

                                        if (cateringTruck != null)
                                        {
                                            scgameObjectManager.RemoveCateringHelpIcon(cateringTruck.GetObjectID());
                                        }
                                    }
                                }

                                SCHelpRequestManager.Instance.CheckAndUpdateGameObjectForHelpRequests();
                            }
                        }

                        Vector3 arrowPosition = container.mContainerArrow.transform.localPosition;
                        container.mContainerArrow.gameObject.SetActive(false);
                        // Starts the deduction animation. When it ends, the collection scene is
                        // shown and the containers are redrawn.
                        ShowDeductionAnimation(recipeId, recipeCount, inContainerIndex);
                    }
                    else
                    {
                        // Saves the container so DoInstantServe can serve it. The dialog shows the
                        // held and needed counts and the cash price from GetBypassCashCount.
                        mContainerIndexForInstantComplete = inContainerIndex;
                        int bypassCash = GetBypassCashCount(recipeId);

                        List<InstantPurchaseInfo> purchaseInfoList = new List<InstantPurchaseInfo>();

                        InstantPurchaseInfo purchaseInfoObject;
                        purchaseInfoObject = new InstantPurchaseInfo();
                        purchaseInfoObject.mEntityId = recipeId;
                        purchaseInfoObject.mHaveCount = playerRecipe;
                        purchaseInfoObject.mNeedCount = recipeCount;
                        purchaseInfoList.Add(purchaseInfoObject);

                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInstantDialog(SCInstantType.eSCInstantCateringServe, (uint)bypassCash, purchaseInfoList, DoInstantServe, null, null); 
                    }
                }
            }
        }

        /// <summary>
        /// Callback of the instant-purchase dialog. It serves the remembered container with
        /// isInstantOrder true, which skips the held-count check. It is ignored while a serve is in
        /// progress.
        /// </summary>
        public void DoInstantServe(object inObject = null)
        {
            if (mCanSelectRecipeOrContainer == true)
            {
                SellRecipe(mContainerIndexForInstantComplete, true);
                UpdateCurrentListItemInfo();
                UpdateHelpScene();
            }
        }

        /// <summary>
        /// Cash price of the recipes still missing. needed = per-container count minus held count,
        /// and a result of 0 or less returns 0. Each ingredient's count is multiplied by needed:
        /// need 5 and hold 2 gives needed 3, so an ingredient with count 2 and 4 goodies gives
        /// itemCount 6 and 24 goodies. Cook-time cash for the recipe, and for any sub-recipes, is
        /// added on top.
        /// </summary>
        private int GetBypassCashCount(int inRecipeId)
        {
            int cashRequired = 0;

            SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeId);
            int recipeCount = SCCateringOrderManager.Instance.GetRecipePerContainerCountForTruckIdAndRecipeId(mTruckId, inRecipeId);

            int playerRecipe = 0;

            if (SCGameStateManager.Instance.GetCookedRecipes().ContainsKey((uint)inRecipeId) == true)
            {
                playerRecipe = (int)SCGameStateManager.Instance.GetCookedRecipes()[(uint)inRecipeId];
            }

            int needed = recipeCount - playerRecipe;

            if (recipe.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe && recipe != null && needed > 0)
            {
                List<SCAssociatedItemInfo> associateItemList = recipe.GetAssociatedItems();
                int totalGoodies = 0;
                int recipeBypassCash = 0;
                int recipeEquivalentCash = 0;

                foreach (SCAssociatedItemInfo itemInfo in associateItemList)
                {
                    SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity((uint)itemInfo.mItemID);
                    int itemCount = itemInfo.mCount * needed;

                    // A sub-recipe ingredient adds its own ingredients' goodies, multiplied by
                    // itemCount, plus the cash for itemCount times its build time.
                    if (item.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                    {
                        int subRecipeGoodiesCount = 0;
                        SCGameEntity subRecipe = SCGameEntityManager.Instance.GetGameEntity((uint)itemInfo.mItemID);

                        List<SCAssociatedItemInfo> associatedItems = subRecipe.GetAssociatedItems();

                        foreach (SCAssociatedItemInfo subAssociatedItemInfo in associatedItems)
                        {
                            SCGameEntity subRecipeItem = SCGameEntityManager.Instance.GetGameEntity((uint)subAssociatedItemInfo.mItemID);

                            subRecipeGoodiesCount += (subRecipeItem.GetGoodiesRequired() * subAssociatedItemInfo.mCount);
                        }

                        totalGoodies += (subRecipeGoodiesCount * itemCount);

                        recipeBypassCash = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(subRecipe.GetBuildTime() * itemCount), SCTimeLinearType.eSCPurposeRecipeCook);
                        recipeEquivalentCash += recipeBypassCash;
                    }
                    else
                    {
                        totalGoodies += (item.GetGoodiesRequired() * itemCount);
                    }
                }

                // The goodies for all ingredients are summed first and converted to cash once, and
                // the recipe's own build time multiplied by needed is added last.
                recipeEquivalentCash += (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies((uint)totalGoodies);
                recipeBypassCash = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(recipe.GetBuildTime() * needed), SCTimeLinearType.eSCPurposeRecipeCook);
                recipeEquivalentCash += recipeBypassCash;
                
                cashRequired += recipeEquivalentCash;
            }

            return cashRequired;
        }

        /// <summary>
        /// While it plays, the close button and outside taps are blocked. The icon pops to 1.33
        /// over 0.22 s, then scales to about 0.75 over 0.23 s and snaps back to 1. From 0.44 s the
        /// panel slides down 120 scaled units over 1.6 s, ending at 2.04 s. From 1.2 s it fades
        /// over 0.8 s, ending at 2.0 s.
        /// </summary>
        public void ShowDeductionAnimation(int inRecipeId, int inRecipeCount, int inContainerIndex)
        {
            mCloseButton.interactable = false;
            mCanCloseDialogForOutsideTap = false;
            CateringOrderSceneContainer container = mContainerList[inContainerIndex];

            container.mConsumeAttributePanel.SetActive(true);

            SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeId);

            if (container.mConsumeAttributeIcon.transform.childCount > 0)
            {
                DestroyImmediate(container.mConsumeAttributeIcon.transform.GetChild(0).gameObject);
            }
            LoadEntityImageToElement(recipe, container.mConsumeAttributeIcon, false);

            SCTextConfigManager.Instance().ApplyTextToTextComponent(container.mConsumeAttributeText, "cat_evnt_deduct");
            container.mConsumeAttributeText.SetText(string.Format("-{0:n0}", inRecipeCount));

            LeanTween.scale(container.mConsumeAttributeIcon.gameObject, new Vector3(1.33f, 1.33f, 1f), 0.22f).setEase(LeanTweenType.easeInCubic).setOnComplete(
                () =>
                {
                    LeanTween.scale(container.mConsumeAttributeIcon.gameObject, new Vector3(0.7518797f, 0.7518797f, 1f), 0.23f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
                    {
                        container.mConsumeAttributeIcon.transform.localScale = Vector3.one;
                    });
                }
            );

           

            // The start position is saved so the panel can be put back after the slide. The fade
            // ends 0.04 s earlier and hides the panel first, so the jump back is not seen.
            Vector3 panelLocalPosition = container.mConsumeAttributePanel.transform.localPosition;
            LTDescr descr = LeanTween.moveLocalY(container.mConsumeAttributePanel, panelLocalPosition.y - SCUtilities.GetUIScaledY(120), 1.6f);
            descr.delay = 0.44f;
            descr.setEase(LeanTweenType.easeOutCubic);
            descr.setOnComplete(() =>
            {
                container.mConsumeAttributePanel.transform.localPosition = panelLocalPosition;
                
            });

            LTDescr descr1 = LeanTween.alpha(container.mConsumeAttributePanel, 0.0f, 0.8f);
            descr1.delay = 1.2f;
            descr1.setEase(LeanTweenType.easeInCubic);
            // When the fade ends, the panel is hidden and its alpha set back to 1 for the next
            // serve. The collection scene and refresh run, and closing is allowed again.
            // mCanSelectRecipeOrContainer is not reset here.
            descr1.setOnComplete(() =>
            {
                container.mConsumeAttributePanel.SetActive(false);
                container.mConsumeAttributePanel.SetAlpha(1.0f);
                RecipeFadeAnimationEnded();
                mCloseButton.interactable = true;
                mCanCloseDialogForOutsideTap = true;
            });
        }

        /// <summary>
        /// Reads the recipe again from the selected index, which the tap lock keeps from changing
        /// during the animation. Bonus-inclusive coins and base coins are both passed to the
        /// collection scene, then the containers and the finish button are refreshed.
        /// </summary>
        public void RecipeFadeAnimationEnded()
        {
            int recipeId = SCCateringOrderManager.Instance.GetRecipeIdAtIndexForTruck(mTruckId, mSelectedRecipeListIndex);

            int xpGot = SCCateringOrderManager.Instance.GetXpPerContainerCountForTruckIdAndRecipeId(mTruckId, recipeId);
            int coinsGot = SCCateringOrderManager.Instance.GetCoinsPerContainerCountForTruckIdAndRecipeId(mTruckId, recipeId, true);
            int baseCoins = SCCateringOrderManager.Instance.GetCoinsPerContainerCountForTruckIdAndRecipeId(mTruckId, recipeId, false);

            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCateringContainerCollectionScene(coinsGot, xpGot, baseCoins, recipeId);

            UpdateRecipeInfo();
            UpdateEvent();
        }

        public void ShowCollectionAnimation(List<string> inIconPath, int inCount, CRect inRect, int inZOrder, int inTag)
        {
        }

        /// <summary>
        /// Only in scene type 0. The XP total is read before the level-up check runs. If that total
        /// already met the current level's goal XP (for example 520 against a goal of 500), the
        /// dialog closes.
        /// </summary>
        public void CheckForLevelUp()
        {
            int currentSceneType = (int)SCUserSceneManager.Instance().GetCurrentUserScene();

            if (currentSceneType == 0)
            {
                int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();

                SCGameLevel currentGameLevelDetails = SCGameLevelConfigManager.Instance().GetDetailsOfLevel((uint)currentLevelNumber);

                if (currentGameLevelDetails != null)
                {
                    int oldXp = SCUserDetailsManager.Instance.GetXpCount();

                    uint levelXP = currentGameLevelDetails.GetGoalXP();

                    SCUserDetailsManager.Instance.CheckForLevelUp();

                    if (oldXp >= levelXP)
                    {
                        CloseDialog();
                    }
                }
            }
        }

        #endregion

        #region Button Methods
        /// <summary>
        /// Goes through CloseDialog, so the tap does nothing while a serve is in progress or
        /// outside taps are disabled.
        /// </summary>
        public void CloseButtonTapped()
        {
            CloseDialog();
        }

        /// <summary>
        /// Only opens the confirmation dialog; this method cancels nothing itself.
        /// </summary>
        public void CancelButtonTapped()
        {
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCateringCancelEventDialog();
        }

        public void FinishButtonTapped()
        {
            CateringOrderComplete();
        }

        /// <summary>
        /// Only opens the extend-time dialog; the extension itself is done in
        /// ExtendCateringEventDuration.
        /// </summary>
        public void ExtendTime()
        {
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCateringExtendTimeDialog();
        }

        /// <summary>
        /// The tap sound plays even when the tap is ignored. After a serve attempt, the selected
        /// list row and the help panels are refreshed.
        /// </summary>
        public void ContainerTappedAtIndex(int inIndex)
        {

            SCAudioManager.SC_PLAY_SFX("tap");
            if (mCanSelectRecipeOrContainer == true)
            {

                SellRecipe(inIndex);
                UpdateCurrentListItemInfo();
                UpdateHelpScene();
            }

        }

        public void HandleTouchEndEvent()
        {
        }


        #endregion

        #region Left Door Panning
        /// <summary>
        /// Scrolls the list, with animation, to the selected row's pan percent. When that finishes,
        /// it scrolls again to the percent read at that moment.
        /// </summary>
        public void ShowRecipeInListIfHidden()
        {
            ListHandler listHandler = mListHandler.GetComponent<ListHandler>();

            listHandler.PanContentsBy(listHandler.GetPanPercent(mSelectedRecipeListIndex), true, delegate
            {
                listHandler.PanContentsBy(listHandler.GetPanPercent(mSelectedRecipeListIndex), true);
            });
        }
        #endregion

        #region Scene States
        /// <summary>
        /// Closes only when outside taps are allowed and no serve has locked the dialog; otherwise
        /// the request is dropped with no retry here. Update retries on later frames after the
        /// countdown ends.
        /// </summary>
        public override void CloseDialog()
        {
            if (CanCloseDialogForOutsideTap == true && mCanSelectRecipeOrContainer == true)
            {
                // Truck ids 0, 1 and 2 map to entities 10107, 10113 and 10114, and the first game
                // object of that entity is set to park. Other ids skip parking. The object is cast
                // to SCVehicle before the null check.
                if (mTruckId == 0)
                {
                    List<SCGameObject> gameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10107u);

                    if (gameObjectList.Count > 0)
                    {
                        SCVehicle car = (SCVehicle)gameObjectList[0];

                        if (car != null)
                        {
                            car.SetParkOn();
                        }
                    }
                }
                else if (mTruckId == 1)
                {
                    List<SCGameObject> gameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10113u);

                    if (gameObjectList.Count > 0)
                    {
                        SCVehicle car = (SCVehicle)gameObjectList[0];

                        if (car != null)
                        {
                            car.SetParkOn();
                        }
                    }
                }else if(mTruckId == 2)
                {
                    List<SCGameObject> gameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10114u);

                    if (gameObjectList.Count > 0)
                    {
                        SCVehicle car = (SCVehicle)gameObjectList[0];

                        if (car != null)
                        {
                            car.SetParkOn();
                        }
                    }
                }

                // The help alert is closed by id before the base close, so it never outlives this
                // dialog.
                SceneHandler.Instance().CloseDialogScene(15061);

                base.CloseDialog();
            }
        }

        /// <summary>
        /// The finish tap hides close and finish, blocks outside taps and marks the bonus collected
        /// so UpdateEvent does not re-arm finish. The collection scene follows after a one-second
        /// delay.
        /// </summary>
        public void CateringOrderComplete()
        {
            mCloseButton.gameObject.SetActive(false);
            CanCloseDialogForOutsideTap = false;
            mDoorRightFinishButton.gameObject.SetActive(false);
            mHasCollectedOverallBonus = true;

            if (mDoorRightFinishGlow != null)
            {
                mDoorRightFinishGlow.SetActive(false);
            }

            ShowEventCompletionBlastAnimation();
        }

        /// <summary>
        /// The manager extends and updates the truck's duration. The new end is start plus the new
        /// duration, and all help requests for this truck get that end time so they expire with the
        /// event.
        /// </summary>
        public void ExtendCateringEventDuration()
        {
            SCCateringOrderManager.Instance.SetExtendedEventDurationForTruckId(mTruckId);
            SCCateringOrderManager.Instance.UpdateTruckDuration(mTruckId);
            mExtendTimeCount = mExtendTimeCount + 1;
            SCEventManager.Instance.SendCateringEventTimeExtendEvent(mEventName, mExtendTimeCount);

            double eventDurationInSeconds = SCCateringOrderManager.Instance.GetCateringEventDurationForTruckId(mTruckId);
            double startTimeOfEvent = SCCateringOrderManager.Instance.GetEventStartTimeForTruckId(mTruckId);
            double endTime = startTimeOfEvent + eventDurationInSeconds;

            SCHelpRequestManager.Instance.ResetEndTimeOfAllHelpRequestForObjectId(mTruckId, endTime);
        }

        /// <summary>
        /// Ends the event by moving its start back by the time left, so elapsed time equals the
        /// duration. With a duration of 3600, start 10000 and now 10600, timeLeft is 3000 and the
        /// start becomes 7000. The next Update gets 3600 - (10600 - 7000) = 0 and calls
        /// RemoveTruckInfo.
        /// </summary>
        public void CancelCateringEvent()
        {
            // Send Event
            mExtendTimeCount = 0;
            SCEventManager.Instance.SendCateringEventCancelEvent(mEventName);

            double eventDurationInSeconds = SCCateringOrderManager.Instance.GetCateringEventDurationForTruckId(mTruckId);
            double startTimeOfEvent = SCCateringOrderManager.Instance.GetEventStartTimeForTruckId(mTruckId);
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();

            double timeLeft = 0;

            if (startTimeOfEvent > 0)
            {
                timeLeft = eventDurationInSeconds - (currentTime - startTimeOfEvent);
            }

            if (timeLeft > 0)
            {
                SCCateringOrderManager.Instance.SetCateringStartTimeForTruckId(mTruckId, (startTimeOfEvent - timeLeft));
                SCCateringOrderManager.Instance.UpdateTruckDuration(mTruckId);
            }
        }

        /// <summary>
        /// The delay is tied to gameObject, so OnDestroy's cancel stops it if the dialog goes away
        /// within the second.
        /// </summary>
        public void ShowEventCompletionBlastAnimation()
        {
            LeanTween.delayedCall(gameObject, 1f, () =>
            {
                ShowEventCompletionBlastAnimationEnd();
            });
        }

        /// <summary>
        /// Passes the truck's overall coins, XP, chef-hat id and chef-hat count to the collection
        /// scene.
        /// </summary>
        public void ShowEventCompletionBlastAnimationEnd()
        {
            int orderXp = SCCateringOrderManager.Instance.GetOverAllXpForTruckId(mTruckId);
            int orderCoins = SCCateringOrderManager.Instance.GetOverAllCoinsForTruckId(mTruckId);
            int chefHatCount = SCCateringOrderManager.Instance.GetOverAllChefHatsForTruckId(mTruckId);
            int chefHatId = SCCateringOrderManager.Instance.GetOverAllChefHatsIdForTruckId(mTruckId);

            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCateringCollectionScene(orderCoins, orderXp, chefHatId, chefHatCount, mTruckId);
        }
        #endregion

        #region Refresh Scene
        /// <summary>
        /// Redraws only the selected row. It assumes the list has an object at
        /// mSelectedRecipeListIndex.
        /// </summary>
        public void UpdateCurrentListItemInfo()
        {
            ListHandler listHandler = mListHandler.GetComponent<ListHandler>();

            GameObject gameObject = listHandler.GetObjectAtIndex(mSelectedRecipeListIndex);

            CateringOrderListItem listItem = gameObject.GetComponent<CateringOrderListItem>();
            listItem.UpdateItemWithSelection(true);
        }

        /// <summary>
        /// Goes through as many rows as the event has categories, the same count ListItemOrder
        /// reported. Only the selected row is marked and plays the shake animation.
        /// </summary>
        public void UpdateListInfo()
        {
            int eventCount = SCCateringOrderConfigManager.Instance.GetEventCategoryCountForEvent(mEventName);

            ListHandler listHandler = mListHandler.GetComponent<ListHandler>();

            for (int i = 0; i < eventCount; i++)
            {
                GameObject gameObject = listHandler.GetObjectAtIndex(i);

                CateringOrderListItem listItem = gameObject.GetComponent<CateringOrderListItem>();

                bool isSelected = false;

                if (i == mSelectedRecipeListIndex)
                {
                    isSelected = true;
                }

                listItem.UpdateItemWithSelection(isSelected);

                if (isSelected == true)
                {
                    AnimationManager.Instance().LoadGuideAnimationForElement(gameObject, "guide/paper_shake_anim", false);
                }
            }
        }
        #endregion

        #region Help Methods

        /// <summary>
        /// Only when help requests are enabled: styles each panel and binds its button. buttonIndex
        /// is copied inside the loop because a lambda that captured i directly would see its final
        /// value. With help disabled, the panels are left untouched.
        /// </summary>
        public void SetupHelp()
        {
            for (int i = 0; i < mHelpPanelList.Count; i++)
            {
                CateringOrderSceneHelpPanel helpPanel = mHelpPanelList[i];

                if (helpPanel != null)
                {
                    if (SCGameVariablesConfigManager.Instance().IsHelpRequestEnabled() == true)
                    {
                        SCTextConfigManager.Instance().ApplyTextToTextComponent(helpPanel.mHelpCount, "request_help_count");
                        helpPanel.mHelpCount.gameObject.SetActive(true);
                        helpPanel.mHelpIcon.SetActive(false);
                        helpPanel.mTick.SetActive(false);
                        helpPanel.mFbIcon.SetActive(false);

                        int buttonIndex = i;
                        helpPanel.mHelpButton.onClick.AddListener(() =>
                        {
                            HelpButtonTapped(buttonIndex);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Decides, for each help panel of the current recipe, whether it is hidden, shows a
        /// pending request or offers a new one. The count text shows requests sent against the
        /// limit, for example "(2/3)". Only scene type 0 shows panels; other scene types hide them
        /// all.
        /// </summary>
        public void UpdateHelpScene()
        {
            int totalHelpRequesCount = SCHelpRequestManager.Instance.GetTotalCaterReqSentForTruckId(mTruckId);
            int maxHelpRequestCount = SCGameVariablesConfigManager.Instance().GetCountOfContainersForHelpByFriends();
            int recipeId = GetCurrentRecipeId();

            List<int> helpRequestIndexList = SCCateringOrderManager.Instance.GetHelpRequestIndexListForTruckIdAndRecipeId(mTruckId, recipeId);
            List<int> filledContList = SCCateringOrderManager.Instance.GetFilledContainerIndexListForTruckIdAndRecipeId(mTruckId, recipeId);

            bool isFBEnabled = SCGameStateManager.Instance.IsFacebookEnabled();

            for (int i = 0; i < mHelpPanelList.Count; i++)
            {
                CateringOrderSceneHelpPanel helpPanel = mHelpPanelList[i];

                if (helpPanel != null)
                {
                    if (SCGameVariablesConfigManager.Instance().IsHelpRequestEnabled() == true)
                    {
                        int currentSceneType = (int)SCUserSceneManager.Instance().GetCurrentUserScene();

                        if (currentSceneType == 0)
                        {
                            SCHelpRequest helpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor((uint)mTruckId, i, recipeId);
                            
                            if (helpRequest != null)
                            {
                                // A slot whose request is served or received needs no more help,
                                // so its panel is hidden.
                                if (helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed || helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateReceived)
                                {
                                    helpPanel.gameObject.SetActive(false);

                                    continue;
                                }
                            }
                            
                            if (filledContList.Contains(i))
                            {
                                helpPanel.gameObject.SetActive(false);
                            }
                            else if (helpRequestIndexList.Contains(i))
                            {
                                // A request that is shared, or requested while Facebook is off,
                                // shows the tick and help icon with the button disabled. A
                                // requested slot with Facebook on shows the share icon and keeps
                                // the button enabled.
                                if (helpRequest != null)
                                {
                                    if (helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateShared || (helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateRequested && isFBEnabled == false))
                                    {
                                        helpPanel.gameObject.SetActive(true);
                                        helpPanel.mHelpCount.SetText(string.Format("({0}/{1})", totalHelpRequesCount, maxHelpRequestCount));
                                        helpPanel.mHelpCount.gameObject.SetActive(true);
                                        helpPanel.mTick.SetActive(true);
                                        helpPanel.mHelpIcon.SetActive(true);
                                        helpPanel.mFbIcon.SetActive(false);
                                        helpPanel.mHelpButton.interactable = false;

                                        continue;
                                    }
                                }

                                if (helpRequest != null && helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateRequested)
                                {
                                    helpPanel.gameObject.SetActive(true);
                                    helpPanel.mHelpCount.SetText(string.Format("({0}/{1})", totalHelpRequesCount, maxHelpRequestCount));
                                    helpPanel.mHelpCount.gameObject.SetActive(true);
                                    helpPanel.mTick.SetActive(false);
                                    helpPanel.mHelpIcon.SetActive(false);
                                    helpPanel.mFbIcon.SetActive(true);
                                    helpPanel.mHelpButton.interactable = true;
                                }
                            }
                            else
                            {
                                // A slot with no request offers one only while the truck is under
                                // the limit: at "(2/3)" the panel is shown, and at "(3/3)" it is
                                // hidden.
                                if (totalHelpRequesCount < maxHelpRequestCount)
                                {
                                    helpPanel.gameObject.SetActive(true);
                                    helpPanel.mHelpCount.SetText(string.Format("({0}/{1})", totalHelpRequesCount, maxHelpRequestCount));
                                    helpPanel.mHelpCount.gameObject.SetActive(true);
                                    helpPanel.mHelpIcon.SetActive(true);
                                    helpPanel.mTick.SetActive(false);
                                    helpPanel.mFbIcon.SetActive(false);
                                    helpPanel.mHelpButton.interactable = true;
                                }
                                else
                                {
                                    helpPanel.gameObject.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            helpPanel.gameObject.SetActive(false);
                            helpPanel.mHelpCount.gameObject.SetActive(false);
                            helpPanel.mTick.SetActive(false);
                            helpPanel.mHelpIcon.SetActive(false);
                            helpPanel.mFbIcon.SetActive(false);
                            helpPanel.mHelpButton.interactable = false;
                        }
                    }
                }
            }
        }

        #region State Methods
        /// <summary>
        /// Maps button index 0, 1 or 2 to its slot handler. Any other index is ignored.
        /// </summary>
        public void HelpButtonTapped(int inButtonTag)
        {
            switch (inButtonTag)
            {
                case 0:
                    {
                        Slot1HelpTapped();
                    }
                    break;
                case 1:
                    {
                        Slot2HelpTapped();
                    }
                    break;
                case 2:
                    {
                        Slot3HelpTapped();
                    }
                    break;
                default:
                    break;
            }
        }

        public void Slot1HelpTapped()
        {
            DoHelpRequestFroSlot(0);
        }

        public void Slot2HelpTapped()
        {
            DoHelpRequestFroSlot(1);
        }

        public void Slot3HelpTapped()
        {
            DoHelpRequestFroSlot(2);
        }

        /// <summary>
        /// For the current recipe, a slot that is already shared, or requested while Facebook is
        /// off, only plays the text animation. A requested slot with Facebook on starts a feed
        /// share. Any other slot creates a new request.
        /// </summary>
        public void DoHelpRequestFroSlot(int inSlotId)
        {
            int recipeId = GetCurrentRecipeId();

            if (recipeId > 0)
            {
                SCHelpRequest helpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor((uint)mTruckId, inSlotId, recipeId);

                if (helpRequest != null && (helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateShared || (helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateRequested && SCGameStateManager.Instance.IsFacebookEnabled() == false)))
                {
                    ShowHelpTextAnimation(inSlotId, 0);
                }
                else
                {
                    if (helpRequest != null && helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateRequested)
                    {
                        // The slot and recipe are saved for ShareHelpRequestComplete, because the
                        // share finishes in a callback.
                        mTempRecipeIdForFB = recipeId;
                        mTempSlotIdForFB = inSlotId;
                        ShareHelpRequest();
                        UpdateHelpScene();
                    }
                    else
                    {
                        double eventDurationInSeconds = SCCateringOrderManager.Instance.GetCateringEventDurationForTruckId(mTruckId);
                        double startTimeOfEvent = SCCateringOrderManager.Instance.GetEventStartTimeForTruckId(mTruckId);
                        double endTime = startTimeOfEvent + eventDurationInSeconds;

                        // The new request expires at the event's end (start plus duration) and is
                        // recorded against the slot. The user state is saved at once, before the
                        // animation and the analytics event.
                        SCHelpRequestManager.Instance.DoHelpRequestFor((uint)mTruckId, inSlotId, SCHelpRequestState.eSCHelpRequestStateRequested, 1, SCHelpRequestType.eSCHelpRequestTypeCatering, recipeId, endTime);

                        SCCateringOrderManager.Instance.SetHelpRequestIndexForTruckIdAndRecipeId(mTruckId, recipeId, inSlotId);

                        UpdateHelpScene();

                        SCUserStateManager.Instance.DoImmediateSave();
                        SCUserStateManager.Instance.SaveUserStateForPlayer();

                        ShowHelpTextAnimation(inSlotId, 1);

                        // Event for help request
                        SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity((uint)recipeId);
                        SCEventManager.Instance.SendSocialRequestForHelpEvent((int)SCHelpRequestType.eSCHelpRequestTypeCatering, recipe.GetEntityName());
                    }
                }
            }
        }
        #endregion

        #region Help Animations
        public void ShowHelpTextAnimation(int inSlotId, int inState)
        {
        }

        public void HelpRequestTexAnimEnd(System.Object inAnimation)
        {
        }
        #endregion

        #region FB Share Call Back Methos

        /// <summary>
        /// Builds the feed-share data from three localized strings, the configured share link and a
        /// fixed icon URL. The share then reports back through the complete or failed callback.
        /// </summary>
        public void ShareHelpRequest()
        {
            string completeOrderCaption = CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_CAT_FB_SHARE_HDR", string.Empty);
            string message = CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_CAT_FB_SHARE_CAPT", string.Empty);
            string description = CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_CAT_FB_SHARE_DESC", string.Empty);

            const string iconUrl = @"http://www.games-studio.example/sc/share/level_up_icon.png";

            Dictionary<string, object> shareData = new Dictionary<string, object>();
            shareData.Add(CFacebookHandler.kFBShareLink, SCGameVariablesConfigManager.Instance().GetFBShareLink());
            shareData.Add(CFacebookHandler.kFBShareName, completeOrderCaption);
            shareData.Add(CFacebookHandler.kFBShareCaption, message);
            shareData.Add(CFacebookHandler.kFBShareDescription, description);
            shareData.Add(CFacebookHandler.kFBShareImageURL, iconUrl);

            CFacebookHandler.SharedManager().ShareUsingFeedDialog(shareData, this, ShareHelpRequestComplete, ShareHelpRequestFailed);
        }

        /// <summary>
        /// A finished share turns the saved slot's request into shared with the same event end
        /// time. It then clears the saved slot and recipe, refreshes the panels and sends the share
        /// analytics.
        /// </summary>
        public void ShareHelpRequestComplete(System.Object inObject)
        {
            double eventDurationInSeconds = SCCateringOrderManager.Instance.GetCateringEventDurationForTruckId(mTruckId);
            double startTimeOfEvent = SCCateringOrderManager.Instance.GetEventStartTimeForTruckId(mTruckId);
            double endTime = startTimeOfEvent + eventDurationInSeconds;

            SCHelpRequestManager.Instance.DoHelpRequestFor((uint)mTruckId, mTempSlotIdForFB, SCHelpRequestState.eSCHelpRequestStateShared, 0, SCHelpRequestType.eSCHelpRequestTypeCatering, mTempRecipeIdForFB, endTime);

            ShowHelpTextAnimation(mTempSlotIdForFB, 2);

            mTempRecipeIdForFB = 0;
            mTempSlotIdForFB = 0;

            UpdateHelpScene();

            SCEventManager.Instance.SendFacebookOpenGraphShareEvent(5);

            SCFacebookHandler.Instance.PostShareAchievements();
        }

        /// <summary>
        /// Failure only reports the error code. The request stays requested, so its panel keeps
        /// offering the share.
        /// </summary>
        public void ShareHelpRequestFailed(System.Object inObject)
        {
            SCEventManager.Instance.SendFacebookOpenGraphShareFAILEvent(5, SCFacebookHandler.Instance.GetErrorCode(inObject));
        }
        #endregion

        public int GetCurrentRecipeId()
        {
            int recipeId = 0;
            
            recipeId = SCCateringOrderManager.Instance.GetRecipeIdAtIndexForTruck(mTruckId, mSelectedRecipeListIndex);

            return recipeId;
        }

        #endregion

        #region List Protocol
        /// <summary>
        /// Reports a list one row high with one column for each event category, so the handler asks
        /// for exactly that many cells.
        /// </summary>
        public Vector2 ListItemOrder(GameObject inList)
        {
            Vector2 itemSize = Vector2.zero;
            int eventCount = 0;

            eventCount = SCCateringOrderConfigManager.Instance.GetEventCategoryCountForEvent(mEventName);

            itemSize = new Vector2(eventCount, 1);

            return itemSize;
        }

        /// <summary>
        /// x + y is the column index when y is 0, as in the single row ListItemOrder reports. Each
        /// cell is a new prefab instance set up for that recipe and marked selected when it matches
        /// mSelectedRecipeListIndex.
        /// </summary>
        public GameObject ListItemAtIndex(GameObject inList, int x, int y)
        {
            int index = x + y;

            GameObject mListItemGo = null;

            mListItemGo = Instantiate(mListItemPrefab);
            
            CateringOrderListItem listItem = mListItemGo.GetComponent<CateringOrderListItem>();

            bool isSelected = false;

            if (index == mSelectedRecipeListIndex)
            {
                isSelected = true;
            }

            int recipeId = SCCateringOrderManager.Instance.GetRecipeIdAtIndexForTruck(mTruckId, index);

            listItem.ItemId = recipeId;
            listItem.ListItemDelegate = this;

            listItem.Setup(index, mTruckId, isSelected);

            listItem.UpdateItem();

            SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity((uint)listItem.ItemId);

            if (item != null)
            {
                LoadEntityImageToElement(item, listItem.mRecipeImagePress, false);
                LoadEntityImageToElement(item, listItem.mRecipeImage, false);
            }

            return mListItemGo;
        }

        /// <summary>
        /// Ignored while a serve is in progress. Tapping the row that is already selected only
        /// plays the sound; another row moves the selection and refreshes the list, containers,
        /// scroll position and help panels.
        /// </summary>
        public void ListItemTappedAtIndex(int inIndex)
        {
            if (mCanSelectRecipeOrContainer == true)
            {   
                SCAudioManager.SC_PLAY_SFX("tap");
                if (this.mSelectedRecipeListIndex != inIndex)
                {
                    mSelectedRecipeListIndex = inIndex;
                    
                    UpdateListInfo();

                    UpdateRecipeInfo();
                    ShowRecipeInListIfHidden();
                    UpdateHelpScene();
                }
            }
        }
        #endregion
    }
}

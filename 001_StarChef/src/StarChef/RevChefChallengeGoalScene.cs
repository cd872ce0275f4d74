/*
 * Drives the daily goal dialog for the chef challenge event: it fills a scrolling list with one
 * item per daily goal, shows a countdown that is recomputed every frame, and handles contribution
 * taps and the reward that follows them. Panels are pushed off screen in Awake, slid in once the
 * dialog has finished showing, and slid back out before the base dialog really closes. Two flags,
 * mCanClose and mCanContribute, lock out closing and further contributions while a contribution
 * and its reward popup are in progress. The flags are cleared again in RewardDidFinishEvent, which
 * then checks whether every goal is done and, if so, records the day and closes the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StarChef
{
    public class RevChefChallengeGoalScene : DialogScene, ListDelegate, ListItemDelegate, ItemInfoToolTipDelegate
    {
        public const int ASSET_BUNDLE_ID = 15156;
        public Text mHeaderText;
        public Text mTodaysRewardText;
        public Text mRemainingTimeText;
        public Image mKeyImage;
        public GameObject mCloseControl;
        public GameObject mRewardPanel;
        public GameObject mGoalList;
        public GameObject mListItemPrefab;
        public GameObject mPanelHolder;
        public StorageItemInfoPanel mItemInfoPanel;
        /// <summary>
        /// Cleared while a close or a reward popup is in progress so that a second CloseDialog call
        /// is ignored. Set back to true by Initialize and RewardDidFinishEvent.
        /// </summary>
        bool mCanClose;
        int mEventId;
        bool mHighlightTimeRemainingText;
        /// <summary>
        /// Cleared while a contribution is in progress. Set back by a failed contribute,
        /// OnInstantContributeCancelled or RewardDidFinishEvent.
        /// </summary>
        int mSelectedItemAddedCount;
        Neuron.CPoint mSlotTouchPoint;
        bool mCanContribute;
        /// <summary>
        /// The *OrgPos fields hold the layout positions that the slide-in tweens return to. The
        /// *MovedPos fields hold the off-screen positions used by Awake and the slide-out.
        /// </summary>
        UnityEngine.Vector3 mHeaderTextOrgPos;
        UnityEngine.Vector3 mContentPanelHolderOrgPos;
        UnityEngine.Vector3 mRewardPanelHolderOrgPos;
        UnityEngine.Vector3 mHeaderTextMovedPos;
        UnityEngine.Vector3 mContentPanelMovedPos;
        UnityEngine.Vector3 mRewardPanelHolderMovedPos;
        Neuron.CSize screenSize;

        public override void Awake()
        {
            // Records each panel's layout position, then moves it one screen away. The header
            // moves left by the width, the content moves right by the width and the reward panel
            // moves down by the height. For example, with a UI width of 1024 the header starts at
            // its original x minus 1024.
            base.Awake();
            mHeaderText.gameObject.SetActive(false);
            mPanelHolder.SetActive(false);
            mRewardPanel.SetActive(false);
            mCloseControl.SetActive(false);

            mHeaderTextOrgPos = mHeaderText.transform.localPosition;
            mContentPanelHolderOrgPos = mPanelHolder.transform.localPosition;
            mRewardPanelHolderOrgPos = mRewardPanel.transform.localPosition;

            screenSize = SCUserInterfaceManager.Instance().GetUIScreenSize();

            mHeaderTextMovedPos = mHeaderTextOrgPos;
            mHeaderTextMovedPos.x -= screenSize.width;
            mHeaderText.transform.localPosition = mHeaderTextMovedPos;

            mContentPanelMovedPos = mContentPanelHolderOrgPos;
            mContentPanelMovedPos.x += screenSize.width;
            mPanelHolder.transform.localPosition = mContentPanelMovedPos;

            mRewardPanelHolderMovedPos = mRewardPanelHolderOrgPos;
            mRewardPanelHolderMovedPos.y -= screenSize.height;
            mRewardPanel.transform.localPosition = mRewardPanelHolderMovedPos;
        }

        void Initialize()
        {
            mSelectedItemAddedCount = 0;
            mCanClose = true;
            mCanContribute = true;
            mHighlightTimeRemainingText = false;
            mEventId = SCRevChefChallengeEventManager.Instance().GetChefChallengeEventId();
        }

        public override void OnDestroy()
        {
            // Cancels every tween and delayed call bound to these objects, including the
            // one-second delayed CloseDialog, so none of them fires after the scene is gone.
            LeanTween.cancel(base.gameObject);
            LeanTween.cancel(mHeaderText.gameObject);
            LeanTween.cancel(mPanelHolder);
            LeanTween.cancel(mRewardPanel);
            LeanTween.cancel(mCloseControl);
            base.OnDestroy();
        }

        int GetEventID()
        {
            return mEventId;
        }

        public override void SetupScene()
        {
            base.SetupScene();
            // Initialize must run here because it resets the close and contribute locks and caches
            // the event id each time the scene is set up.
            Initialize();
            mBackBGGO.SetActive(false);

            if (SCUtilities.IsDeviceIPad())
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "dly_cal_scne_hdr");
            }
            else
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "dly_cal_scne_hdr_ip");
            }
            mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHL_TDY_GOAL"));
            mTodaysRewardText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHL_TDY_RWD"));

            SetUpTimePanel();
            SetupRewardPanel();
            SetupList();
            SetupDateBlock();
            // Until tutorial step 314 is completed, the close control and reward panel stay
            // hidden. ChefChallengeGoalSceneTutorialComplete shows them again.
            mCloseControl.GetComponent<Button>().onClick.AddListener(() => { CloseDialog(); });
            if (!SCTutorialManager.Instance().IsTutorialStepCompleted(314u))
            {
                mCloseControl.SetActive(false);
                mRewardPanel.SetActive(false);
            }
        }

        void SetUpTimePanel()
        {
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mRemainingTimeText, "dly_chl_scne_rem_tim");
        }

        void SetupDateBlock()
        {
        }

        void SetupRewardPanel()
        {
        }

        void SetupList()
        {
            if (mGoalList != null)
            {
                ListHandler list = mGoalList.GetComponent<ListHandler>();
                list.ListDelegate = this;
                list.Reload();
            }
        }

        public override void CloseDialog()
        {
            // Closing is allowed only when the tutorial handler permits the close control tag, and
            // only once per unlock of mCanClose. The real base close is deferred to the end of the
            // slide-out tween.
            if (SCTutorialManager.Instance().GetTutorialHandler().CanHandleChefChallengeGoalSceneControlWithTag(SCChefChallengeGoalControlTag.eCloseControlTag))
            {
                if (mCanClose)
                {
                    mCanClose = false;
                    bool IsAllGoalsCompleted = SCRevChefChallengeEventManager.Instance().CheckAllGoalsCompleted();
                    // When every goal is done, any reward popup that is still open has its finish
                    // callback cleared before it is closed. That stops RewardDidFinishEvent from
                    // running again on a closing scene.
                    if(IsAllGoalsCompleted)
                    {
                        CollectibleCollectedScene cScene = SceneHandler.Instance().GetDialogScene<CollectibleCollectedScene>(SceneHandler.SceneType.CollectibleCollectedScene);
                        if (cScene != null)
                        {
                            cScene.SetCollectionDidFinishSelector(null);
                            cScene.CloseDialog();
                        }
                    }
                    SceneHandler.Instance().CloseDialogScene(28002);
                    StartSlideOutSceneAnimations();
                }
            }
        }

        public void AnimateCalendarScene(int sceneType)
        {
            // Looks up the launching challenge scene and slides it out only if it exists and is
            // active.
            RevChefChallengeScene sceneForLaunchingType = SceneHandler.Instance().GetDialogScene<RevChefChallengeScene>(15155);
            if (sceneForLaunchingType != null && sceneForLaunchingType.gameObject.activeSelf)
            {
                sceneForLaunchingType.StartSceneSlideOutAnimations(2);
            }
        }

        /// <summary>
        /// Recomputes the countdown every frame as the goal duration minus the seconds elapsed
        /// since today's goal start time. For example, a duration of 86400 with 3600 seconds
        /// elapsed shows 82800 seconds left.
        /// </summary>
        void Update()
        {
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            double eventStartTime = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalStartTimeForDay(SCRevChefChallengeEventManager.Instance().GetChefChallengeCurrentDayNumber());
            int eventDuration = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalDuration();
            double timeRemaining = (double)eventDuration - SCUtilities.GetTimeDifferenceInSeconds(currentTime, eventStartTime);
            mRemainingTimeText.SetText(SCUtilities.GetShortStringForTime(timeRemaining, false));
        }

        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(inObject);
            // If the day's goals were already complete when the dialog opens,
            // CheckAllGoalsAcheived closes it right away. PanToIndexToBeFilled then scrolls to the
            // first unfinished goal.
            StartSlideInSceneAnimations();
            CheckAllGoalsAcheived();
            SetAnimateShowHide(true);

            PanToIndexToBeFilled();

            int dayNumber = SCRevChefChallengeEventManager.Instance().GetChefChallengeCurrentDayNumber();
            // Records, once per day number, that the goal item scroll has been shown.
            if (!SCRevChefChallengeEventManager.Instance().HasShownChefChallengeGoalItemScrollForDay(dayNumber))
            {
                SCRevChefChallengeEventManager.Instance().SetChefChallengeGoalItemScrollShownForDay(dayNumber);
            }

        }

        public void ChefChallengeGoalSceneTutorialComplete()
        {
            mCloseControl.SetActive(true);
            mRewardPanel.SetActive(true);
        }

        #region ListDelegate 
        /// <summary>
        /// The list is one cell wide and as long as the daily goal count. The y value is later read
        /// back as the total number of items.
        /// </summary>
        public Vector2 ListItemOrder(GameObject list)
        {
            Vector2 order = Vector2.zero;
            int chefChallengeGoalCount = SCRevChefChallengeEventManager.Instance().GetChefChallengeDailyGoalItemCount();
            order = new Vector2(1, (float)chefChallengeGoalCount);
            return order;
        }

        /// <summary>
        /// Builds one goal item for index y and wires pointer down, up and exit on its tap area to
        /// show and hide the item info panel. It also wires the package button to the contribute
        /// handler.
        /// </summary>
        public GameObject ListItemAtIndex(GameObject list, int x, int y)
        {
            GameObject listObj = Instantiate(mListItemPrefab);

            RevChefChallengeGoalListItem orderNowListItem = listObj.GetComponent<RevChefChallengeGoalListItem>();
            orderNowListItem.ListItemDelegate = this;
            orderNowListItem.Setup(y, base.gameObject);
            orderNowListItem.UpdateItem();

            //Event trigger handling
            EventTrigger eventTrigger = orderNowListItem.mItemTap.AddComponent<EventTrigger>();
            EventTrigger.Entry pointerDownEntryCallback = new EventTrigger.Entry();
            pointerDownEntryCallback.eventID = EventTriggerType.PointerDown;
            pointerDownEntryCallback.callback.AddListener((data) => { OnListItemPointerDown(orderNowListItem); });
            eventTrigger.triggers.Add(pointerDownEntryCallback);

            EventTrigger.Entry pointerUpEntryCallback = new EventTrigger.Entry();
            pointerUpEntryCallback.eventID = EventTriggerType.PointerUp;
            pointerUpEntryCallback.callback.AddListener((data) => { OnListItemPointerUp(orderNowListItem); });
            eventTrigger.triggers.Add(pointerUpEntryCallback);

            EventTrigger.Entry pointerExitEntryCallback = new EventTrigger.Entry();
            pointerExitEntryCallback.eventID = EventTriggerType.PointerExit;
            pointerExitEntryCallback.callback.AddListener((data) => { OnListItemPointerExit(orderNowListItem); });
            eventTrigger.triggers.Add(pointerExitEntryCallback);

            orderNowListItem.mPackage.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => { OnContributeButtonTapped(orderNowListItem); });
            return listObj;
        }

        public void OnListItemPointerDown(RevChefChallengeGoalListItem inOrderNowListItem)
        {
            Vector3 sourcePos = inOrderNowListItem.gameObject.transform.position;
            RectTransform listItemRectTransform = inOrderNowListItem.gameObject.GetComponent<RectTransform>();

            // Places the info panel above the touched item at a fraction of the item's height. For
            // example, a 270-unit-tall item gives an offset of 100 on iPad (270 / 2.7) and 67.5
            // otherwise (270 / 4).
            float itemInfoOffset = 2.7f;
            if(!SCUtilities.IsDeviceIPad())
            {
                itemInfoOffset = 4.0f;
            }
            float itemOffset = (listItemRectTransform.rect.height / itemInfoOffset);

            int goalItemId = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalIdAtIndex(inOrderNowListItem.ListItemIndex);
            mItemInfoPanel.SetupItemInfoDetail((int)goalItemId, "RevChefChallengeGoalScene/");
            mItemInfoPanel.ShowItemPanel(sourcePos, itemOffset);
        }

        public void OnListItemPointerUp(RevChefChallengeGoalListItem inOrderNowListItem)
        {
            // Both releasing and leaving the item hide the info panel, so it is visible only while
            // the finger is held on the item.
            mItemInfoPanel.HideItemPanel();
        }

        public void OnListItemPointerExit(RevChefChallengeGoalListItem inOrderNowListItem)
        {
            mItemInfoPanel.HideItemPanel();
        }

        public void ListItemTappedAtIndex(int inIndex)
        {
        }
        #endregion
         
        public void OnContributeButtonTapped(RevChefChallengeGoalListItem inOrderNowListItem)
        {
            // Passes through the same tutorial gate as closing. The lock stays set on success
            // until the reward finishes, and it is released immediately if the item reports
            // failure.
            if (SCTutorialManager.Instance().GetTutorialHandler().CanHandleChefChallengeGoalSceneControlWithTag(SCChefChallengeGoalControlTag.eCloseControlTag))
            {
                if (mCanContribute)
                {
                    mCanContribute = false;
                    bool success = inOrderNowListItem.OnContributeButtonTapped();
                    if(!success)
                    {
                        mCanContribute = true;
                    }
                }
            }
        }

        /// <summary>
        /// Called when an instant contribution is abandoned, so the player can tap contribute
        /// again.
        /// </summary>
        public void OnInstantContributeCancelled()
        {
            mCanContribute = true;
        }

        public void OnItemContributed(int inItemIndex, int inItemAddedCount)
        {
            // During tutorial 316 the first contribution reveals the close control and reward
            // panel and notifies the tutorial handler.
            if (SCTutorialManager.Instance().GetIsTutorialActive() && SCTutorialManager.Instance().GetCurrentTutorialNumber() == 316u)
            {
                ChefChallengeGoalSceneTutorialComplete();
                SCTutorialManager.Instance().GetTutorialHandler().DailyCalendarGoalSceneCallback();
            }
            DoXpCoinsAddingAnimation(inItemIndex, inItemAddedCount);
        }

        public void DoXpCoinsAddingAnimation(int inItemIndex, int inItemAddedCount)
        {
            ShowXpCoinsReceivedAnimation(inItemIndex, inItemAddedCount);
        }

        public void ShowXpCoinsReceivedAnimation(int inItemIndex, int inItemAddedCount)
        {
            // XP is computed from the goal index and the number of items added.
            // RewardDidFinishEvent is hooked as the popup's finish callback, which is what
            // releases the close and contribute locks.
            int xpCollected = SCRevChefChallengeEventManager.Instance().CalculateXpValueForEventWithIndexAndCount(inItemIndex, inItemAddedCount);
            SCAudioManager.SC_PLAY_SFX("smooth_flourish_02_48k");
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCollectibleCollectedDialog(12010u, xpCollected, false, false, 3);
            CollectibleCollectedScene cScene = SceneHandler.Instance().GetDialogScene<CollectibleCollectedScene>(SceneHandler.SceneType.CollectibleCollectedScene);
            if (cScene != null)
            {
                cScene.SetCollectionDidFinishSelector(RewardDidFinishEvent);
            }
        }

        public void RewardDidFinishEvent(System.Object inObject)
        {
            // Runs after the reward popup ends. It unlocks closing and contributing, rechecks
            // completion, and plays any time-remaining highlight that was deferred while the popup
            // was up.
            mCanClose = true;
            mCanContribute = true;
            CheckAllGoalsAcheived();
            if (mHighlightTimeRemainingText)
            {
                HighlightTimeRemainingText();
            }
        }

        public void CheckAllGoalsAcheived()
        {
            // On completion, timeRemaining is computed the same way as in Update. The top
            // challenge scene is closed, the key count is raised, an analytics event is sent and
            // the day is marked complete, in that order. dayNumber is read before the day is
            // marked complete.
            bool IsAllGoalsCompleted = SCRevChefChallengeEventManager.Instance().CheckAllGoalsCompleted();
            if (IsAllGoalsCompleted)
            {
                double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                double eventStartTime = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalStartTimeForDay(SCRevChefChallengeEventManager.Instance().GetChefChallengeCurrentDayNumber());
                int eventDuration = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalDuration();
                double timeRemaining = (double)eventDuration - SCUtilities.GetTimeDifferenceInSeconds(currentTime, eventStartTime);

                //Close top scene
                if (SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene != null)
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.CloseRevChefChallengeScene();
                }

                int dayNumber = SCRevChefChallengeEventManager.Instance().GetChefChallengeCurrentDayNumber();

                //Create collected key record
                SCRevChefChallengeEventManager.Instance().IncreamentCollectedKeyCount();

                // Set Apsalar Event
                SCRevChefChallengeEventManager.Instance().SendChefChallengeApsalarEvents(ChefChallengeApsalarEventType.eDailyGoalsCompleted);

                //Set day complete
                SCRevChefChallengeEventManager.Instance().SetDayGoalComplete();
                
                UserInterfaceScene uiscene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
                if (uiscene != null)
                {
                    // With more than 2 seconds left, the completed scene is shown after one second
                    // and this dialog closes after one second. Otherwise, the completed scene for
                    // the recorded day number is shown and the dialog closes at once.
                    if (timeRemaining > 2)
                    {
                        Neuron.CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new Neuron.CSelector(uiscene.ShowRevChefChallengeGoalCompletedScene), uiscene, 1.0f);
                        LeanTween.delayedCall(base.gameObject, 1.0f, () => { CloseDialog(); });
                    }
                    else
                    {
                        uiscene.ShowRevChefChallengeGoalCompletedSceneWithDay(dayNumber);
                        CloseDialog();
                    }
                }
            }
        }

        /// <summary>
        /// This method, CreditAndShowFreeContributionAndAnimation and
        /// RemoveContributeButtonAnimation act only on the list item at (0, 0), and they do nothing
        /// if it has not been created.
        /// </summary>
        public void HighlightContributebutton()
        {
            if (mGoalList != null)
            {
                ListHandler list = mGoalList.GetComponent<ListHandler>();
                GameObject listObj = list.GetObjectAtIndex(0, 0);
                if (listObj != null)
                {
                    RevChefChallengeGoalListItem goalItem = listObj.GetComponent<RevChefChallengeGoalListItem>();
                    goalItem.HighlightContributebutton();                    
                }                
            }
        }

        public void CreditAndShowFreeContributionAndAnimation()
        {
            if (mGoalList != null)
            {
                ListHandler list = mGoalList.GetComponent<ListHandler>();
                GameObject listObj = list.GetObjectAtIndex(0, 0);
                if (listObj != null)
                {
                    RevChefChallengeGoalListItem goalItem = listObj.GetComponent<RevChefChallengeGoalListItem>();
                    goalItem.CreditAndShowFreeContributionAndAnimation();
                }
            }
        }

        public void RemoveContributeButtonAnimation()
        {
            if (mGoalList != null)
            {
                ListHandler list = mGoalList.GetComponent<ListHandler>();
                GameObject listObj = list.GetObjectAtIndex(0, 0);
                if (listObj != null)
                {
                    // Only sets a flag. The bounce animation on the time text plays later, when
                    // RewardDidFinishEvent runs.
                    SetHighlightTimeRemainingText();
                }
            }
        }

        public void SetHighlightTimeRemainingText()
        {
            mHighlightTimeRemainingText = true;
        }

        public void HighlightTimeRemainingText()
        {
            // Clears the flag so that the highlight plays once per request.
            AnimationManager.Instance().LoadGuideAnimationForElement(mRemainingTimeText.gameObject, "guide/charity_buttom_bounce_anim", false);
            mHighlightTimeRemainingText = false;
        }

        public void CheckForNextTutorialAfterDelay()
        {
            // After one second, the first goal's stock is compared with its required count. Stock
            // below the requirement shows tutorial step 315 and enough stock shows step 316, each
            // only if that step is not yet completed.
            LeanTween.delayedCall(base.gameObject, 1.0f, () => { CheckAndShowFreeItemOrContributeTutorial(); });
        }

        public void CheckAndShowFreeItemOrContributeTutorial()
        {
            int goalItemType = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalTypeAtIndex(0);
            int goalItemId = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalIdAtIndex(0);
            int goalItemRequiredCount = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalItemRequiredCountAtIndex(0);

            int storeItemCount = GetItemInStoreCount(goalItemId, goalItemType);
            if (storeItemCount < goalItemRequiredCount)
            {
                if (!SCTutorialManager.Instance().IsTutorialStepCompleted(315u))
                {
                    SCTutorialManager.Instance().ShowTutorialStep(315u);
                }
            }
            else
            {
                if (!SCTutorialManager.Instance().IsTutorialStepCompleted(316u))
                {
                    SCTutorialManager.Instance().ShowTutorialStep(316u);
                }
            }
        }

        /// <summary>
        /// Goal type 1 counts cooked recipes, type 2 counts available ingredients, and any other
        /// type or a missing id gives 0.
        /// </summary>
        int GetItemInStoreCount(int inGoalItemId, int inGoalType)
        {
            int storeItemCount = 0;
            if (inGoalType == 1)
            {
                System.Collections.Generic.Dictionary<uint, uint> cookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
                storeItemCount = (int)(cookedRecipes.ContainsKey((uint)inGoalItemId) ? cookedRecipes[(uint)inGoalItemId] : 0);
            }
            else if (inGoalType == 2)
            {
                System.Collections.Generic.Dictionary<uint, uint> availableIngredients = SCGameStateManager.Instance.GetAvailableIngredients();
                storeItemCount = (int)(availableIngredients.ContainsKey((uint)inGoalItemId) ? availableIngredients[(uint)inGoalItemId] : 0);
            }
            return storeItemCount;
        }

        public void StartSlideInSceneAnimations()
        {
            // The header slides in at once, while the content and reward panels follow after 0.1
            // seconds. When the reward panel lands, the close control is scaled from half size to
            // full size and activated as that scale tween starts.
            float moveTime = 0.50f;

            mHeaderText.gameObject.SetActive(true);
            LeanTween.moveLocalX(mHeaderText.gameObject, mHeaderTextOrgPos.x, moveTime).setEase(LeanTweenType.easeOutCubic);

            // Activating the panel holder here means tutorial content added to it becomes visible
            // only when the panel slides in.
            mPanelHolder.SetActive(true); // This is to activate here as there may be some tutorial content added to the holder, without knowing it would be seen already when scene shows.
            LeanTween.moveLocalX(mPanelHolder, mContentPanelHolderOrgPos.x, moveTime).setDelay(0.1f).setEase(LeanTweenType.easeOutCubic);

            mRewardPanel.SetActive(true);
            LeanTween.moveLocalY(mRewardPanel, mRewardPanelHolderOrgPos.y, moveTime).setDelay(0.1f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => 
            {
                RectTransform rectTransform = mCloseControl.GetComponent<RectTransform>();
                rectTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                LeanTween.scale(mCloseControl, new Vector3(1.0f, 1.0f, 1.0f), 0.5f).setEase(LeanTweenType.easeOutBack).setOnStart(() =>
                {
                    mCloseControl.SetActive(true);
                });
            });
        }

        public void StartSlideOutSceneAnimations()
        {
            // All three panels move back to their off-screen positions and are deactivated. The
            // header tween's completion replays the launching scene's animation and then performs
            // the real base close.
            float moveTime = 0.50f;
            LeanTween.moveLocalY(mRewardPanel, mRewardPanelHolderMovedPos.y, moveTime).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => { mRewardPanel.SetActive(false); });
            LeanTween.moveLocalX(mPanelHolder, mContentPanelMovedPos.x, moveTime).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=> { mPanelHolder.SetActive(false); });
            LeanTween.moveLocalX(mHeaderText.gameObject, mHeaderTextMovedPos.x, moveTime).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=> 
            {
                mHeaderText.gameObject.SetActive(false);
                ShowChefChallengeSceneAnimations();
                base.CloseDialog();
            });
        }

        public void ShowChefChallengeSceneAnimations()
        {
            RevChefChallengeScene sceneForLaunchingType = SceneHandler.Instance().GetDialogScene<RevChefChallengeScene>(15155);
            if (sceneForLaunchingType != null && sceneForLaunchingType.gameObject.activeSelf)
            {
                sceneForLaunchingType.ShowSceneAnimationFor(2);
            }
        }

        public void PanToIndexToBeFilled()
        {
            ListHandler listHandler = mGoalList.GetComponent<ListHandler>();
            // Scrolling happens only when the unfinished goal index is past the first few visible
            // items (3 on iPad, 2 otherwise) and lies inside the list.
            float itemsInList = listHandler.ItemOrder.y; // Total items in list.
            int indexToBePanned = SCRevChefChallengeEventManager.Instance().FetchAnyInCompleteGoalIndex(); 

            int deviceOffset = SCUtilities.IsDeviceIPad()? 3 : 2;
            if (indexToBePanned > deviceOffset && indexToBePanned < itemsInList && itemsInList > 0)
            {
                if (listHandler.ItemOrder.y > 0f)
                {
                    ScrollRect scroll = null;
                    scroll = mGoalList.GetComponent<ScrollRect>();
                    RectTransform scrollRect = scroll.GetComponent<RectTransform>();
                    GridLayoutGroup grid = scroll.content.GetComponent<GridLayoutGroup>();
                    RectTransform _rect = grid.GetComponent<RectTransform>();
                    float percentage = 0f;
                    if (_rect.sizeDelta.x >= 0f)
                    {
                        // The pan fraction is the goal's offset divided by the scrollable width,
                        // clamped to 1. For example, with index 5, a cell of 200 and spacing of
                        // 20, panX is 1100. With content 2000 wide and a viewport 800 wide, the
                        // fraction is 1100 / 1200, about 0.92.
                        float panX = (float)(indexToBePanned) * (grid.cellSize.x + grid.spacing.x);
                        if (panX >= _rect.sizeDelta.x - scrollRect.sizeDelta.x)
                        {
                            percentage = 1f;
                        }
                        else
                        {
                            percentage = Mathf.Clamp(panX / (_rect.sizeDelta.x - scrollRect.sizeDelta.x), 0f, 1f);
                        }
                    }
                    listHandler.PanContentsBy(percentage, true);
                }
            }
        }
        public void AddToLoadedTextureName(string inTexName)
        {
            // Adds a texture name only if the list exists, and it skips duplicates.
            if(mLoadedTextureNames != null && !mLoadedTextureNames.Contains(inTexName))
            {
                mLoadedTextureNames.Add(inTexName);
            }           
        }
    } 
}

/*
 * Shows the current day's goals for the daily calendar event, lets the player contribute items to
 * each goal, and runs the reward and tutorial flow that follows a contribution. SetupScene fills
 * the header, time label, reward panel, date block and goal list. The ListHandler then calls
 * ListItemOrder and ListItemAtIndex to build one row per goal, and each row's pointer and
 * contribute-button events are routed back into this scene. A contribution locks further
 * contributions through mCanContribute until the reward dialog's finish callback,
 * RewardDidFinishEvent, unlocks them and rechecks whether every goal is done. Update refreshes the
 * remaining-time text every frame, and the close control and reward panel stay hidden until
 * tutorial step 4 is completed.
 */
using Neuron;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace StarChef
{
    /// <summary>
    /// Acts as the list and list-item delegate, so the goal ListHandler and each
    /// ChefChallengeGoalListItem call back into this scene for layout, rows and contribution
    /// results.
    /// </summary>
    public class ChefChallengeGoalScene : DialogScene, ListDelegate, ListItemDelegate, ItemInfoToolTipDelegate
    {
        public const int ASSET_BUNDLE_ID = 15096;
        public Text mHeaderText;
        public Text mChefHatRewardText;
        public Text mDateText;
        public Text mChefHatCount;
        public Text mRemainingTimeText;
        public Image mDateBlockImage;
        public Image mDateBlockOutline;
        public Image mChefHatImage;
        public GameObject mCloseControl;
        public GameObject mRewardPanel;

        public GameObject mGoalList;
        public GameObject mListItemPrefab;
        public StorageItemInfoPanel mItemInfoPanel;

        /// <summary>
        /// Gates CloseDialog. It is set to true in Initialize and again when a reward animation
        /// finishes.
        /// </summary>
        bool mCanClose;
        /// <summary>
        /// Cached once in Initialize and used for the header text key and the chef hat type lookup,
        /// so both refer to the same event.
        /// </summary>
        int mEventId;
        /// <summary>
        /// Set by RemoveContributeButtonAnimation so that the remaining-time label bounces after
        /// the next reward finishes. HighlightTimeRemainingText clears it again.
        /// </summary>
        bool mHighlightTimeRemainingText;
        int mSelectedItemAddedCount;
        CPoint mSlotTouchPoint;
        /// <summary>
        /// Blocks a second contribution while one is in progress. It is cleared when the row
        /// reports no deduction, when an instant contribute is cancelled, or when the reward dialog
        /// finishes.
        /// </summary>
        bool mCanContribute;

        /// <summary>
        /// Resets per-show state. SetupScene calls it after the base setup and before any step that
        /// reads mEventId.
        /// </summary>
        void Initialize()
        {
            mSelectedItemAddedCount = 0;

            mCanClose = true;
            mCanContribute = true;
            mHighlightTimeRemainingText = false;

            mEventId = SCDailyCalendarEventManager.Instance.GetDailyCalendarEventId();
        }

        public override void OnDestroy()
        {
            // Cancels the delayed CloseDialog and the tutorial check scheduled on this gameObject,
            // so they cannot fire after the scene is destroyed.
            LeanTween.cancel(gameObject);
            base.OnDestroy();
        }

        int GetEventID()
        {
            return mEventId;
        }

        public override void SetupScene()
        {
            base.SetupScene();
            Initialize();

            // Chooses a device-specific text style for the header. The header string itself is set
            // on the next statement from the event's localized goal header key.
            if (SCUtilities.IsDeviceIPad())
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "dly_cal_scne_hdr");
            }
            else
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "dly_cal_scne_hdr_ip");
            }

            mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(SCDailyCalendarEventConfigManager.Instance.GetCalendarEventGoalHeaderText(mEventId)));
            SetUpTimePanel();

            SetupRewardPanel();
            SetupList();
            SetupDateBlock();

            // While tutorial step 4 is incomplete, the close control and reward panel stay hidden.
            // DialogShowComplete shows that step, and DailyCalenderGoalSceneTutorialComplete makes
            // the controls visible again.
            if(!SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eSCTutDailyCalEvent_4))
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
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDateText, "dly_chl_dt_blk_txt");
            // The date block shows the calendar's current day number in the active-day colours;
            // for example, day 3 is shown as "3".
            int inDateBlockId = SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber();
            mDateText.SetText(inDateBlockId.ToString());
            mDateText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_ACTIVE_TXT);
            mDateBlockImage.color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_ACTIVE);
            mDateBlockOutline.color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_DAILY_CALENDAR_DATEBLOCK_OULINE);
        }

        void SetupRewardPanel()
        {
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mChefHatRewardText, "dly_chl_btm_rwd");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mChefHatCount, "dly_chl_btm_rwd_cnt", true);
            // The reward count for the current day is shown with a leading plus sign, so a count
            // of 5 becomes "+5".
            int chefHatRewardCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarChefHatRewardCountForDay(SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber());
            mChefHatCount.SetText("+" + chefHatRewardCount);

            int chefHatType = SCDailyCalendarEventConfigManager.Instance.GetCalendarEventChefHatType(mEventId);

            // Hat type 1 uses the standard hat icon, and any other value uses the premium icon.
            if (chefHatType == 1)
            {
                UIUtilities.FillImage(mChefHatImage, "assets/images/ui_graphics/gameplay_scene/chef_hat_standard_icon.png", null, "gen_texture/");
            }
            else
            {
                UIUtilities.FillImage(mChefHatImage, "assets/images/ui_graphics/gameplay_scene/chef_hat_premium_icon.png", null, "gen_texture/");
            }
        }

        void SetupList()
        {
            // Without a list object no goals are shown. Reload makes the handler call back
            // ListItemOrder and then ListItemAtIndex for each row.
            if (mGoalList != null)
            {
                ListHandler list = mGoalList.GetComponent<ListHandler>();
                list.ListDelegate = this;
                list.Reload();
            }
        }

        public override void CloseDialog()
        {
            if (mCanClose)
            {
                // Asks the calendar scene behind this dialog to animate back in before the dialog
                // closes. sceneType 2 is passed through unchanged.
                AnimateCalendarScene(sceneType: 2);
                base.CloseDialog();
            }
        }

        public void AnimateCalendarScene(int sceneType)
        {
            // Looks up the calendar scene by its scene id and animates it only if it exists and
            // its gameObject is active.
            ChefsChallengeScene calendarScene = SceneHandler.Instance().GetDialogScene<ChefsChallengeScene>(15089);

            if (calendarScene != null && calendarScene.gameObject.activeSelf)
            {
                calendarScene.AnimateToShowScene(false, sceneType);
            }
        }

        /// <summary>
        /// Runs every frame and computes remaining = goal duration minus the seconds elapsed since
        /// the day's goal start. For example, a 86400 s goal that started 3600 s ago leaves 82800
        /// s, which is formatted after the localized "time remaining" prefix.
        /// </summary>
        void Update()
        {
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            double goalDayStartTime = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalDayStartTimeForDay(SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber());
            int goalDuration = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalDuration();
            double remainingDuration = goalDuration - SCUtilities.GetTimeDifferenceInSeconds(currentTime, goalDayStartTime);
            mRemainingTimeText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PP_TME_REM") + " " + SCUtilities.GetShortStringForTime(remainingDuration));
        }

        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(inObject);

            // The all-goals check runs first, so a scene that opens with every goal already done
            // goes straight to the completion flow.
            CheckAllGoalsAcheived();
            SetAnimateShowHide(true);
            int inDay = SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber();
            // Records once per day that the goal item scroll was shown. Later shows on the same
            // day find the flag already set and skip the call.
            if (!SCDailyCalendarEventManager.Instance.HasShownDailyCalendarGoalItemScrollForDay(inDay))
            {
                SCDailyCalendarEventManager.Instance.SetDailyCalendarGoalItemScrollShownForDay(inDay);
            }

            if (!SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eSCTutDailyCalEvent_4))
            {
                SCTutorialManager.Instance().ShowTutorialStep((uint)SCStarChefTutorialsTags.eSCTutDailyCalEvent_4);
                mCloseControl.SetActive(false);
                mRewardPanel.SetActive(false);
            }
        }

        /// <summary>
        /// Restores the close control and reward panel that were hidden during the tutorial.
        /// OnItemContributed calls it when a contribution lands during tutorial step 6.
        /// </summary>
        public void DailyCalenderGoalSceneTutorialComplete()
        {
            mCloseControl.SetActive(true);
            mRewardPanel.SetActive(true);
        }

        /// <summary>
        /// Lays the goals out as one column with one row per goal, so 3 goals give (1, 3).
        /// </summary>
        public Vector2 ListItemOrder(GameObject list)
        {
            Vector2 lOrder = Vector2.zero;
            int calendarEventGoalCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalCount();
            lOrder = new Vector2(1, calendarEventGoalCount);
            return lOrder;
        }

        /// <summary>
        /// Builds the row for goal index y. The row keeps the index from Setup, and x is not used.
        /// </summary>
        public GameObject ListItemAtIndex(GameObject list, int x, int y)
        {
            GameObject listItem = (GameObject)Instantiate(mListItemPrefab);

            ChefChallengeGoalListItem orderNowListItem = listItem.GetComponent<ChefChallengeGoalListItem>();
            orderNowListItem.ListItemDelegate = this;
            orderNowListItem.Setup(y, gameObject);
            orderNowListItem.UpdateItem();

            // Supports press-and-hold inspection. Pointer down shows the goal item's info panel,
            // and pointer up or pointer exit hides it, so sliding off the row also dismisses the
            // panel.
            EventTrigger itemEventTrigger = orderNowListItem.mItemTap.AddComponent<EventTrigger>();
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerDown;
            entry.callback.AddListener((data) => { OnListItemPointerDown(orderNowListItem); });
            itemEventTrigger.triggers.Add(entry);
            EventTrigger.Entry entryUp = new EventTrigger.Entry();
            entryUp.eventID = EventTriggerType.PointerUp;
            entryUp.callback.AddListener((data) => { OnListItemPointerUp(orderNowListItem); });
            itemEventTrigger.triggers.Add(entryUp);
            EventTrigger.Entry entryExit = new EventTrigger.Entry();
            entryExit.eventID = EventTriggerType.PointerExit;
            entryExit.callback.AddListener((data) => { OnListItemPointerExit(orderNowListItem); });
            itemEventTrigger.triggers.Add(entryExit);


            // The contribute button is routed through this scene so that mCanContribute serializes
            // contributions across all rows.
            orderNowListItem.mContributeButton.onClick.AddListener(() => { OnContributeButtonTapped(orderNowListItem); });

            return listItem;
        }

        public void OnListItemPointerDown(ChefChallengeGoalListItem inOrderNowListItem)
        {
            // The info panel is anchored at the row's world position and offset by half the row
            // height; a row 120 units tall gives an offset of 60.
            Vector3 itemPosition = inOrderNowListItem.gameObject.transform.position;
            RectTransform itemRect = inOrderNowListItem.gameObject.GetComponent<RectTransform>();
            float itemYOffset = itemRect.rect.height / 2;

            // ListItemIndex maps the row back to its goal id, which selects the details shown in
            // the panel.
            int entityId = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalIdAtIndex(inOrderNowListItem.ListItemIndex);
            mItemInfoPanel.SetupItemInfoDetail(entityId, "chefChallengeGoalScene/");
            mItemInfoPanel.ShowItemPanel(itemPosition, itemYOffset);
        }

        public void OnListItemPointerUp(ChefChallengeGoalListItem inOrderNowListItem)
        {
            mItemInfoPanel.HideItemPanel();
        }

        public void OnListItemPointerExit(ChefChallengeGoalListItem inOrderNowListItem)
        {
            mItemInfoPanel.HideItemPanel();
        }

        public void ListItemTappedAtIndex(int inIndex)
        {

        }

        public void OnContributeButtonTapped(ChefChallengeGoalListItem inOrderNowListItem)
        {
            if (mCanContribute)
            {
                mCanContribute = false;
                // The row returns false when no item counts were deducted, and the lock is then
                // released at once. Otherwise the lock holds until the reward dialog finishes or
                // OnInstantContributeCancelled runs.
                bool deductedItemCounts = inOrderNowListItem.OnContributeButtonTapped();
                if (!deductedItemCounts)
                {
                    mCanContribute = true;
                }
            }
        }

        /// <summary>
        /// Releases the contribution lock when a row's instant contribute flow is cancelled.
        /// </summary>
        public void OnInstantContributeCancelled()
        {
            mCanContribute = true;
        }

        /// <summary>
        /// Runs after a row has added items. During tutorial step 6 it restores the hidden controls
        /// and notifies the tutorial handler before the reward animation plays.
        /// </summary>
        public void OnItemContributed(int inItemIndex, int inItemAddedCount)
        {
            if (SCTutorialManager.Instance().GetIsTutorialActive() && SCTutorialManager.Instance().GetCurrentTutorialNumber() == (int)SCStarChefTutorialsTags.eSCTutDailyCalEvent_6)
            {
                DailyCalenderGoalSceneTutorialComplete();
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
            // XP and coins are calculated from the goal index and the number of items added. The
            // coin call here passes false, while SendAcademyUpgradeBenefitEvents passes true.
            int xpReceivedCount = SCDailyCalendarEventManager.Instance.CalculateXpValueForEventWithIndexAndCount(inItemIndex, inItemAddedCount);

            int coinReceivedCount = SCDailyCalendarEventManager.Instance.CalculateCoinValueForEventWithIndexAndCount(inItemIndex, inItemAddedCount, false);

            // Coins are added first so that they sit at index 0 in the collection dialog, which is
            // the entry tinted green below.
            List<KeyValuePair<int, int>> rewards = new List<KeyValuePair<int, int>>();
            rewards.Add(new KeyValuePair<int, int>(12008, coinReceivedCount));
            rewards.Add(new KeyValuePair<int, int>(12010, xpReceivedCount));

            SceneHandler.Instance().ShowEntityCollectionDialog(rewards, 30008, 80);
            SCAudioManager.SC_PLAY_SFX("smooth_flourish_02_48k");

            EntityCollectionDialog entityCollectionDialog = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(SceneHandler.SceneType.EntityCollectionDialog);
            // The finish callback that unlocks contributing and the academy events are both
            // attached only when the collection dialog is found.
            if (entityCollectionDialog != null)
            {
                // The coin entry uses a green font when a recipe coin bonus applies to this
                // contribution.
                bool applyGreenFontMat = SCDailyCalendarEventManager.Instance.CanCreditRecipeCoinBonusForEventWithIndexAndCount(inItemIndex, inItemAddedCount);
                if (applyGreenFontMat)
                {
                    entityCollectionDialog.SetFontColorAtIndex(0, "Materials/UI_Green_FontMat");
                }
                entityCollectionDialog.SetCollectionDidFinishSelector(new CSelectorWithParam(RewardDidFinishEvent));

                SendAcademyUpgradeBenefitEvents(inItemIndex, inItemAddedCount);
            }
        }

        /// <summary>
        /// Runs when the reward collection dialog finishes. It unlocks closing and contributing,
        /// checks for completion, and then plays the time-remaining highlight if one was queued.
        /// </summary>
        public void RewardDidFinishEvent(object inObject)
        {
            mCanClose = true;
            mCanContribute = true;

            CheckAllGoalsAcheived();

            if (mHighlightTimeRemainingText)
            {
                HighlightTimeRemainingText();
            }
        }

        /// <summary>
        /// When every goal is done, closes the calendar scene and shows the goal-completed scene,
        /// then closes this dialog.
        /// </summary>
        public void CheckAllGoalsAcheived()
        {
            bool goalsCompleted = SCDailyCalendarEventManager.Instance.CheckAllGoalsCompleted();
            if (goalsCompleted)
            {
                double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                double goalDayStartTime = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalDayStartTimeForDay(SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber());
                int goalDuration = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalDuration();
                double remainingDuration = goalDuration - SCUtilities.GetTimeDifferenceInSeconds(currentTime, goalDayStartTime);

                SCUserInterfaceManager.Instance().GetUserInterfaceScene().CloseDailyCalendarScene();
                // With more than 2 s left in the goal day, the completed scene and this dialog's
                // close are each delayed by 1 s; otherwise both happen immediately. For example,
                // 30 s left takes the delayed path and 1 s left takes the immediate one.
                if (remainingDuration > 2)
                {
                    CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyCalendarGoalCompletedScene), SCUserInterfaceManager.Instance().GetUserInterfaceScene(), 1.0f);
                    // The delayed close is tied to this gameObject, so the LeanTween.cancel in
                    // OnDestroy drops it if the scene is destroyed first.
                    LeanTween.delayedCall(gameObject, 1.0f, () => { CloseDialog(); });
                }
                else
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyCalendarGoalCompletedScene();
                    CloseDialog();
                }
            }
        }

        /// <summary>
        /// This helper and the two after it act only on the first row, at list position (0, 0).
        /// They do nothing if that row has not been created.
        /// </summary>
        public void HighlightContributebutton()
        {
            if (mGoalList != null)
            {
                ListHandler list = mGoalList.GetComponent<ListHandler>();

                GameObject item = list.GetObjectAtIndex(0, 0);
                if (item != null)
                {
                    ChefChallengeGoalListItem orderNowListItem = item.GetComponent<ChefChallengeGoalListItem>();
                    orderNowListItem.HighlightContributebutton();
                }
            }
        }

        /// <summary>
        /// Hands the free-contribution credit and its animation to the first row.
        /// </summary>
        public void CreditAndShowFreeContributionAndAnimation()
        {
            if (mGoalList != null)
            {
                ListHandler list = mGoalList.GetComponent<ListHandler>();

                GameObject item = list.GetObjectAtIndex(0, 0);
                if (item != null)
                {
                    ChefChallengeGoalListItem orderNowListItem = item.GetComponent<ChefChallengeGoalListItem>();
                    orderNowListItem.CreditAndShowFreeContributionAndAnimation();
                }
            }
        }

        public void RemoveContributeButtonAnimation()
        {
            if (mGoalList != null)
            {
                ListHandler list = mGoalList.GetComponent<ListHandler>();

                GameObject item = list.GetObjectAtIndex(0, 0);
                if (item != null)
                {
                    ChefChallengeGoalListItem orderNowListItem = item.GetComponent<ChefChallengeGoalListItem>();
                    orderNowListItem.RemoveContributeButtonAnimation();
                    // The time-remaining highlight is queued only when the first row existed and
                    // its button animation was removed. It plays after the next reward finishes.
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
            // Plays the bounce guide animation on the remaining-time label and clears the pending
            // flag, so the highlight plays once per request.
            AnimationManager.Instance().LoadGuideAnimationForElement(mRemainingTimeText.gameObject, "guide/charity_buttom_bounce_anim", false, null);
            mHighlightTimeRemainingText = false;
        }

        public void CheckForNextTutorialAfterDelay()
        {
            // Waits 1 second before choosing the next tutorial step. The call is tied to this
            // gameObject and is cancelled with it in OnDestroy.
            LeanTween.delayedCall(gameObject, 1.0f, () => { CheckAndShowFreeItemOrContributeTutorial(); });
        }

        /// <summary>
        /// Uses the first goal only. If storage holds fewer items than it requires, for example 2
        /// of 5, tutorial step 5 is shown; with enough items, such as 5 of 5, step 6 is shown. Each
        /// step is shown only if it is not already completed.
        /// </summary>
        public void CheckAndShowFreeItemOrContributeTutorial()
        {
            int goalType = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalTypeAtIndex(0);//Check type of the first goal
            int itemId = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalIdAtIndex(0);
            int itemRequiredCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalItemRequiredCountAtIndex(0);
            int _itemInStoreCount = GetItemInStoreCount(itemId, goalType);

            if (_itemInStoreCount < itemRequiredCount)
            {
                if (!SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eSCTutDailyCalEvent_5))
                {
                    SCTutorialManager.Instance().ShowTutorialStep((uint)SCStarChefTutorialsTags.eSCTutDailyCalEvent_5);
                }
            }
            else
            {
                if (!SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eSCTutDailyCalEvent_6))
                {
                    SCTutorialManager.Instance().ShowTutorialStep((uint)SCStarChefTutorialsTags.eSCTutDailyCalEvent_6);
                }
            }
        }

        /// <summary>
        /// Recipe goals count cooked recipes and farm goals count available ingredients, both keyed
        /// by item id. A missing key or any other goal type gives 0.
        /// </summary>
        int GetItemInStoreCount(int inGoalItemId, int inGoalType)
        {
            int itemCount = 0;
            if (inGoalType == (int)SCDailyCalendarGoalType.eDailyCalendarGoalTypeRecipe)
            {
                Dictionary<uint, uint> recipesRef = SCGameStateManager.Instance.GetCookedRecipes();
                itemCount = (int)(recipesRef.ContainsKey((uint)inGoalItemId) ? recipesRef[(uint)inGoalItemId] : 0);
            }
            else if (inGoalType == (int)SCDailyCalendarGoalType.eDailyCalendarGoalTypeFarm)
            {
                Dictionary<uint, uint> ingredientRef = SCGameStateManager.Instance.GetAvailableIngredients();
                itemCount = (int)(ingredientRef.ContainsKey((uint)inGoalItemId) ? ingredientRef[(uint)inGoalItemId] : 0);
            }
            return itemCount;
        }

        /// <summary>
        /// Adds a texture name to mLoadedTextureNames once. A repeated name or a null list leaves
        /// the list unchanged.
        /// </summary>
        public void AddToLoadedTextureName(string inTexName)
        {
            if (mLoadedTextureNames != null)
            {
                if (!mLoadedTextureNames.Contains(inTexName))
                {
                    mLoadedTextureNames.Add(inTexName);
                }
            }
        }

        /// <summary>
        /// Reports academy bonus coins only for recipe goals. Other entity types send no event.
        /// </summary>
        public void SendAcademyUpgradeBenefitEvents(int inItemIndex, int inItemAddedCount)
        {
            int entityId = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalIdAtIndex(inItemIndex);
            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)entityId);
            if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
            {
                // Each bonus is round(coins × percent / 100) on the same base coin value; for
                // example, 250 coins at 10% gives 25. The event is sent only when the result is
                // above 0.
                int bonusPercentage = SCAcademyManager.Instance().GetBonusPercentForRecipe(gameEntity.GetEntityID(), true, false);
                int coinReceivedCount = SCDailyCalendarEventManager.Instance.CalculateCoinValueForEventWithIndexAndCount(inItemIndex, inItemAddedCount, true);
                int totalBonus = (int)Mathf.RoundToInt(coinReceivedCount * (bonusPercentage / 100.0f));
                if (totalBonus > 0)
                {
                    SCEventManager.Instance.SendCoinSourcesByLevelEvent((int)SCEventCoinSourcesByLevel.eSCEventCashSourcesByLevelAttributeSourceAcademyChefOther, totalBonus);
                }

                // Repeats the calculation with the two flags swapped and reports the result under
                // the junior chef source.
                bonusPercentage = SCAcademyManager.Instance().GetBonusPercentForRecipe(gameEntity.GetEntityID(), false, true);
                coinReceivedCount = SCDailyCalendarEventManager.Instance.CalculateCoinValueForEventWithIndexAndCount(inItemIndex, inItemAddedCount, true);
                totalBonus = (int)Mathf.RoundToInt(coinReceivedCount * (bonusPercentage / 100.0f));
                if (totalBonus > 0)
                {
                    SCEventManager.Instance.SendCoinSourcesByLevelEvent((int)SCEventCoinSourcesByLevel.eSCEventCashSourcesByLevelAttributeSourceAcademyJnrChefOther, totalBonus);
                }
            }
        }
    }
}

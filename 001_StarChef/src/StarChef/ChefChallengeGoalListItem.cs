/*
 * Shows one goal row of the daily calendar event. The row displays the goal item's image, name and
 * added/required progress, and lets the player pick a count and contribute that many items from
 * storage. Setup stores the row index and delegate, which the other methods read, and fills the
 * row from SCDailyCalendarEventManager and the player's stock in SCGameStateManager. Tapping
 * contribute runs AddItem, which either deducts stock and credits progress, or, when stock falls
 * short, opens an instant-purchase dialog priced by GetBypassCashCount whose confirm re-enters
 * AddItem. One second after a contribution, ItemContributed refreshes the progress text and
 * reports to the ChefChallengeGoalScene on the delegate. Tutorials 315 and 316 change colouring
 * and which taps are accepted.
 */
namespace StarChef {
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class ChefChallengeGoalListItem : ListItem
    {
        public Text mRecipeName;

        public Image mCropImage;

        public Image mRecipe;

        public GameObject mItemTap;

        public Text mFillCount;

        public GameObject mIncreDecrePanel;

        public Text mIncreDecreText;

        public Button mPlusButton;

        public Button mMinusButton;

        public Button mContributeButton;

        public Text mContributeText;

        public GameObject mGoalDoneBg;

        public GameObject mGoalTick;

        public Text mGoalText;

        public GameObject mItemInfoBg;

        public Image mItemImage;

        public Text mItemInfoDescOne;

        public Text mItemInfoDescTwo;

        /// <summary>
        /// Counter for how many items to contribute. Setup bounds it to the range 1 to what is
        /// still required, and AddItem reads its value.
        /// </summary>
        public CounterElement mCounterElement;

        /// <summary>
        /// Exposed through ItemId. The methods here look the goal id up by index from the event
        /// manager rather than reading this field.
        /// </summary>
        private int mItemId;

        /// <summary>
        /// Count chosen or shown for the row. AddItem overwrites it from the counter before using
        /// it, then with the refreshed stock figure afterwards.
        /// </summary>
        private int mGoalItemCount;

        /// <summary>
        /// Amount credited by the latest successful contribution. ItemContributed hands it to the
        /// scene after the delay.
        /// </summary>
        private int mSelectedItemAddedCount;

        public int ItemId
        {
            get
            {
                return mItemId;
            }

            set
            {
                mItemId = value;
            }
        }

        /// <summary>
        /// Touch position captured when the details panel opens; a later touch at any other point
        /// hides the panel.
        /// </summary>
        private Neuron.CPoint mSlotTouchPoint;

        /// <summary>
        /// Object that carries the owning ChefChallengeGoalScene. It is cleared on destroy so later
        /// callbacks do not reach the scene.
        /// </summary>
        private GameObject mDelegate = null;

        private void OnDestroy()
        {
            mDelegate = null;
            // Cancels any pending LeanTween work tied to this object, including the delayed
            // ItemContributed call queued by AddItem.
            LeanTween.cancel(gameObject);
        }

        /// <summary>
        /// Fills the row for goal index inIndex and keeps inDelegate for callbacks. The whole body
        /// runs only when the index is below the goal count, so a row past the last goal keeps its
        /// prefab state.
        /// </summary>
        public void Setup(int inIndex, GameObject inDelegate)
        {
            mItemIndex = inIndex;

            mDelegate = inDelegate;

            SCDailyCalendarEventGoalInfo goalInfo = SCDailyCalendarEventManager.Instance.GetDailyCalendarEventGoalInfoAtIndex(mItemIndex);

            int goalCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalCount();

            int itemType = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalTypeAtIndex(mItemIndex);

            int itemId = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalIdAtIndex(mItemIndex);

            int requiredCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalItemRequiredCountAtIndex(mItemIndex);

            int addedCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalItemAddedCountAtIndex(mItemIndex);

            int itemInStore = 0;

            itemInStore = GetItemInStoreCount(itemId, itemType);

            if ( mItemIndex < goalCount )
            {
                // Every counter change re-runs UpdateGoalItemCountList, which recolours the count
                // text by comparing the selected count with stock.
                mCounterElement.SetCountDidChangeSelector(UpdateGoalItemCountList);

                if ( mGoalTick != null )
                {
                    mGoalTick.SetActive(false);
                }

                mGoalDoneBg.SetActive(false);

                SCTextConfigManager.Instance().ApplyTextToTextComponent(mGoalText, "dly_chl_scne_goal_cnt", true, false, false);
                mGoalText.SetText(string.Format("{0}", requiredCount));
                mGoalText.gameObject.SetActive(false);

                mItemInfoBg.SetActive(false);

                // The counter range is 1 up to what is left; for example, required 10 and added 4
                // give a maximum of 6.
                mCounterElement.SetMaxCount(requiredCount - addedCount);
                mCounterElement.SetMinCount(1);
                mCounterElement.SetUp();

                SCTextConfigManager.Instance().ApplyTextToTextComponent(mRecipeName, "dly_chl_scne_goal_desc", false, false, false);

                SCTextConfigManager.Instance().ApplyTextToTextComponent(mIncreDecreText, "dly_cal_scne_lst_cnt", true, false, false);

                // Picks the starting counter value from stock. With no stock it shows 1 in red.
                // With more than is left it caps at the remainder. Otherwise it uses the stock
                // count. Example: required 10, added 4, stock 9 gives a starting value of 6.
                if (itemInStore == 0)
                {
                    itemInStore = 1;

                    mCounterElement.SetCount(itemInStore);

                    mFillCount.SetText(string.Empty + itemInStore);
                    mFillCount.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
                }
                else if (itemInStore > (requiredCount - addedCount))
                {
                    mCounterElement.SetCount(requiredCount - addedCount);
                    mFillCount.SetText((requiredCount - addedCount)+ string.Empty);
                    mFillCount.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_WHITE_TEXT_FONT_COLOR);
                }
                else
                {
                    mCounterElement.SetCount(itemInStore);

                    mFillCount.SetText(itemInStore + string.Empty);
                    mFillCount.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_WHITE_TEXT_FONT_COLOR);
                }

                // Keeps the stock figure here (1 when empty); the check below caps it to the
                // remainder.
                mGoalItemCount = itemInStore;

                // Minus is disabled at the floor of 1. Plus is disabled when stock already meets
                // or exceeds what is left.
                if (itemInStore <= 1)
                {
                    mMinusButton.interactable = false;
                }

                if (itemInStore >= (requiredCount - addedCount))
                {
                    mPlusButton.interactable = false;
                    mGoalItemCount = (requiredCount - addedCount);
                }

                SCTextConfigManager.Instance().ApplyTextToTextComponent(mContributeText, "dly_cal_scne_lst_add", false, false, false);
                mContributeText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CONTRIBUTE", string.Empty));

                SCTextConfigManager.Instance().ApplyTextToTextComponent(mFillCount, "dly_cal_scne_lst_fil", true, false, false);
                // Progress text as added/required, for example "4/10".
                mFillCount.SetText(addedCount + "/" + requiredCount + string.Empty);

                // Both images start hidden, and only the one matching the goal type is turned on
                // below.
                mRecipe.gameObject.SetActive(false);
                mCropImage.gameObject.SetActive(false);

                if (itemType == 1) // for recipe farm items
                {
                    SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity((uint)itemId);

                    if (recipe != null)
                    {
                        mRecipe.gameObject.SetActive(true);
                        SCGameObjectManager.Instance.FillRecipeForElement(mRecipe, itemId, SCCookStates.eSCCookStateComplete, true);
                    }

                    string desc = CLocalizationManager.Instance().GetLocalizedStringForKey(recipe.GetEntityName(), string.Empty);
                    mRecipeName.SetText(desc);
                }
                else if (itemType == 2) // for ingredient farm items
                {
                    SCGameEntity ingredients = SCGameEntityManager.Instance.GetGameEntity((uint)itemId);

                    if (ingredients != null)
                    {
                        mCropImage.gameObject.SetActive(true);

                        // The ingredient image path is the ingredients image folder joined with
                        // the entity's image file name.
                        string filepath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);

                        filepath = filepath + "/" + ingredients.GetIngredientImageName();

                        UIUtilities.FillImage(mCropImage, filepath, null, "gen_texture/", true);
                        mCropImage.preserveAspect = true;
                    }

                    string desc = CLocalizationManager.Instance().GetLocalizedStringForKey(ingredients.GetEntityName(), string.Empty);
                    mRecipeName.SetText(desc);
                }

                // A goal that is already met shows the tick, the done background and the goal
                // text, and hides every contribution control.
                if (addedCount >= requiredCount)
                {
                    mGoalTick.SetActive(true);
                    mGoalDoneBg.SetActive(true);
                    mGoalText.gameObject.SetActive(true);

                    mFillCount.gameObject.SetActive(false);
                    mMinusButton.gameObject.SetActive(false);
                    mPlusButton.gameObject.SetActive(false);
                    mContributeButton.gameObject.SetActive(false);
                    mContributeText.gameObject.SetActive(false);
                    mIncreDecreText.gameObject.SetActive(false);
                    mIncreDecrePanel.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Returns how many of the item the player holds. Type 1 reads cooked recipes and type 2
        /// reads available ingredients, both keyed by item id. A missing key or any other type
        /// gives 0. The stored uint counts are cast to int.
        /// </summary>
        private int GetItemInStoreCount(int inGoalItemId, int inGoalType)
        {
            int itemInStore = 0;

            // check for recipes
            if (inGoalType == 1)
            {
                Dictionary<uint, uint> cookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
                itemInStore = (int)(cookedRecipes.ContainsKey((uint)inGoalItemId) ? cookedRecipes[(uint)inGoalItemId] : 0);
            }
            else if (inGoalType == 2)
            {
                Dictionary<uint, uint> ingredientsInfo = SCGameStateManager.Instance.GetAvailableIngredients();
                itemInStore = (int)(ingredientsInfo.ContainsKey((uint)inGoalItemId) ? ingredientsInfo[(uint)inGoalItemId] : 0);
            }

            return itemInStore;
        }

        /// <summary>
        /// Counter change callback. It colours the count text normally when stock covers the
        /// selected count and red when it does not. During tutorials 315 and 316 a shortfall keeps
        /// the normal colour. Nothing happens if there is no goal info at the index.
        /// </summary>
        public void UpdateGoalItemCountList(object inObject)
        {
            SCDailyCalendarEventGoalInfo goalInfo = SCDailyCalendarEventManager.Instance.GetDailyCalendarEventGoalInfoAtIndex(mItemIndex);

            if ( goalInfo != null )
            {
                int itemType = goalInfo.mGoalType;

                int itemId = goalInfo.mGoalId;

                // get item in store count
                int itemInStore = 0;

                itemInStore = GetItemInStoreCount(itemId, itemType);

                int selCount = mCounterElement.GetCount();

                if (itemInStore >= selCount)
                {
                    Text_Ext.SetTextMaterial(mIncreDecreText, "Materials/Description_01_FontMat");
                }
                else
                {
                    if (SCTutorialManager.Instance().GetIsTutorialActive())
                    {
                        if (SCTutorialManager.Instance().GetCurrentTutorialNumber() == 315 || SCTutorialManager.Instance().GetCurrentTutorialNumber() == 316)
                        {
                            Text_Ext.SetTextMaterial(mIncreDecreText, "Materials/Description_01_FontMat");
                        }
                        else
                        {
                            Text_Ext.SetTextMaterial(mIncreDecreText, "Materials/UI_Red_FontMat");
                        }
                    }
                    else
                    {
                        Text_Ext.SetTextMaterial(mIncreDecreText, "Materials/UI_Red_FontMat");
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when a tutorial is active and this is not the allowed tap (tutorial 316 on
        /// row 0), so the caller can tell the tap was refused. Otherwise it contributes and returns
        /// true.
        /// </summary>
        public bool OnContributeButtonTapped()
        {
            bool isMethodExecuted = true;

            if (SCTutorialManager.Instance().GetIsTutorialActive())
            {
                if (SCTutorialManager.Instance().GetCurrentTutorialNumber() == 316 && mItemIndex == 0) // instant contribution item
                {
                    AddItem(false);

                    // Stops the bounce set by HighlightContributebutton once the guided tap
                    // happens.
                    RemoveContributeButtonAnimation();
                }
                else
                {
                    isMethodExecuted = false;
                }
            }
            else
            {
                AddItem(false);
            }

            return isMethodExecuted;
        }

        /// <summary>
        /// Contributes the counter's value, clamped to what is still required. When
        /// inInstantContribute is true the stock check is skipped; it is set by the purchase
        /// dialog's confirm and forced during tutorial 316.
        /// </summary>
        private void AddItem(bool inInstantContribute = false)
        {
            int requiredCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalItemRequiredCountAtIndex(mItemIndex);

            int addedCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalItemAddedCountAtIndex(mItemIndex);

            int remainingItem = requiredCount - addedCount;

            mGoalItemCount = mCounterElement.GetCount();

            int tobeAddedItemCount = mGoalItemCount;

            // Clamp example: counter 8 with 6 remaining contributes 6.
            if (tobeAddedItemCount > remainingItem)
            {
                tobeAddedItemCount = remainingItem;
            }

            int itemType = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalTypeAtIndex(mItemIndex);

            int itemId = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalIdAtIndex(mItemIndex);

            // get item in store count
            int itemInStore = 0;

            itemInStore = GetItemInStoreCount(itemId, itemType);

            // Tutorial 316 always takes the contribute path, even when stock is short.
            if (SCTutorialManager.Instance().GetIsTutorialActive() && SCTutorialManager.Instance().GetCurrentTutorialNumber() == 316)
            {
                inInstantContribute = true;
            }

            if (itemInStore >= tobeAddedItemCount || inInstantContribute)
            {
                // Progress is credited first, then the same amount is removed from recipes or
                // ingredients by goal type.
                SCDailyCalendarEventManager.Instance.AddToDailyCalendarGoalItemAddedCntAtIndex(mItemIndex, tobeAddedItemCount);

                mSelectedItemAddedCount = tobeAddedItemCount;

                if (itemType == 1)
                {
                    SCGameStateManager.Instance.UseRecipe((uint)itemId, tobeAddedItemCount);
                }
                else if (itemType == 2)
                {
                    SCGameStateManager.Instance.UseIngredient((uint)itemId, tobeAddedItemCount);
                }

                // Counts are re-read after the deduction so the controls below reflect the new
                // state.
                requiredCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalItemRequiredCountAtIndex(mItemIndex);

                addedCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalItemAddedCountAtIndex(mItemIndex);

                itemInStore = GetItemInStoreCount(itemId, itemType);

                // Same rule as in Setup, applied to the count text: with no stock it shows 1 in
                // red, otherwise it caps at the remainder.
                if (itemInStore == 0)
                {
                    itemInStore = 1;

                    mIncreDecreText.SetText(itemInStore + string.Empty);

                    Text_Ext.SetTextMaterial(mIncreDecreText, "Materials/UI_Red_FontMat");
                }
                else if (itemInStore > (requiredCount - addedCount))
                {
                    mIncreDecreText.SetText((requiredCount - addedCount)+ string.Empty);

                    Text_Ext.SetTextMaterial(mIncreDecreText, "Materials/Description_01_FontMat");
                }
                else
                {
                    mIncreDecreText.SetText(itemInStore + string.Empty);
                    Text_Ext.SetTextMaterial(mIncreDecreText, "Materials/Description_01_FontMat");
                }

                mGoalItemCount = itemInStore;

                // Minus stays enabled only above 1. Plus is then disabled when stock exactly
                // equals what is left.
                if (itemInStore == 1)
                {
                    mMinusButton.interactable = false;
                }
                else if (itemInStore > 0)
                {
                    mMinusButton.interactable = true;
                }
                else
                {
                    mMinusButton.interactable = false;
                    mPlusButton.interactable = false;
                }

                if (itemInStore == (requiredCount - addedCount))
                {
                    mPlusButton.interactable = false;
                }

                // On completion the row switches to the done look and a goal-completed event is
                // sent with the entity name and required count. Otherwise the counter maximum
                // shrinks to the new remainder.
                if (addedCount >= requiredCount)
                {
                    mGoalTick.SetActive(true);
                    mGoalDoneBg.SetActive(true);
                    mGoalText.gameObject.SetActive(true);

                    mFillCount.gameObject.SetActive(false);
                    mMinusButton.gameObject.SetActive(false);
                    mPlusButton.gameObject.SetActive(false);
                    mContributeButton.gameObject.SetActive(false);
                    mContributeText.gameObject.SetActive(false);
                    mIncreDecreText.gameObject.SetActive(false);
                    mIncreDecrePanel.SetActive(false);

                    SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity((uint)itemId);
                    if (recipe != null)
                    {
                        SCEventManager.Instance.SendDailyCalendarEventGoalCompletedEvent(recipe.GetEntityName(), requiredCount);
                    }
                }
                else
                {
                    mCounterElement.SetMaxCount((requiredCount - addedCount));
                }

                // User progress is sent once per calendar day; the per-day sent flag blocks
                // repeats.
                if (!SCDailyCalendarEventManager.Instance.IsUserProgressSent(SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber()))
                {
                    SCDailyCalendarEventManager.Instance.SetCalendarEventUserProgress();
                    SCDailyCalendarEventManager.Instance.SetUserProgressSentForDay(SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber());
                }

                SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity((uint)itemId);

                // Shows the storage deduction for the amount just contributed.
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageDeductionUI(item, tobeAddedItemCount, true);

                // ItemContributed runs one second later. The call is tied to this object so
                // OnDestroy can cancel it.
                LeanTween.delayedCall(this.gameObject, 1.0f, () =>
                {
                    ItemContributed();
                });

                SCEventManager.Instance.SetDailyCalendarCustomDimension(true);
            }
            else
            {
                // Stock is short, so only the gap is priced. For example, needing 6 while holding
                // 2 prices 4 items. The dialog lists have/need counts; confirming calls
                // DoInstantContribution and closing calls OnInstantDialogCloseTapped.
                int instantPurchaseCash = GetBypassCashCount(itemId, (tobeAddedItemCount - itemInStore));

                List<InstantPurchaseInfo> instantPurchaseList = new List<InstantPurchaseInfo>();

                InstantPurchaseInfo instantPurchaseInfo;
                instantPurchaseInfo = new InstantPurchaseInfo();
                instantPurchaseInfo.mEntityId = itemId;
                instantPurchaseInfo.mHaveCount = itemInStore;
                instantPurchaseInfo.mNeedCount = tobeAddedItemCount;
                instantPurchaseList.Add(instantPurchaseInfo);

                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInstantDialog(SCInstantType.eSCInstantCounterItem, (uint)instantPurchaseCash, instantPurchaseList, DoInstantContribution, null,
                                                                                          OnInstantDialogCloseTapped);
            }
        }

        /// <summary>
        /// Confirm callback from the instant dialog. It re-runs AddItem with the stock check
        /// skipped, and AddItem reads the counter again at that moment.
        /// </summary>
        public void DoInstantContribution(object inObject)
        {
            AddItem(true);
        }

        /// <summary>
        /// Tells the scene the instant contribution was cancelled, provided the delegate still
        /// exists and holds the scene component.
        /// </summary>
        public void OnInstantDialogCloseTapped()
        {
            if (mDelegate != null)
            {
                ChefChallengeGoalScene chefChallengeGoalScene = mDelegate.GetComponent<ChefChallengeGoalScene>();

                if (chefChallengeGoalScene != null)
                {
                    chefChallengeGoalScene.OnInstantContributeCancelled();
                }
            }
        }

        /// <summary>
        /// Converts inRequiredCount items into cash. For a recipe, it sums the goodies of each
        /// component, expanding sub-recipes one level into their own components. It adds cook-time
        /// cash for each sub-recipe and for the recipe itself, then converts all goodies to cash.
        /// For farm items it converts goodies per item times the count. Other entity types give 0.
        /// </summary>
        private int GetBypassCashCount(int inItemId, int inRequiredCount)
        {
            int bypassCashCount = 0;

            // get total goods required for adding the item to event progress
            SCGameEntity currentEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inItemId);

            if (currentEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
            {
                // for recipe

                if (currentEntity != null && inRequiredCount > 0)
                {
                    List<SCAssociatedItemInfo> associatedItems = currentEntity.GetAssociatedItems();

                    int requiredGoods = 0;

                    int bypassCash = 0;

                    int instantCookTimeCash = 0;

                    foreach (SCAssociatedItemInfo itemInfo in associatedItems)
                    {
                        SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)itemInfo.mItemID);

                        // Total of this component across all priced items; for example, 2 per
                        // recipe times 3 recipes gives 6.
                        int count = itemInfo.mCount * inRequiredCount;

                        if (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                        {
                            int goods = 0;

                            SCGameEntity childRecipe = SCGameEntityManager.Instance.GetGameEntity((uint)itemInfo.mItemID);

                            List<SCAssociatedItemInfo> childRecipeItems = childRecipe.GetAssociatedItems();

                            // goods required
                            foreach (SCAssociatedItemInfo childRItemInfo in childRecipeItems)
                            {
                                SCGameEntity childRIEntity = SCGameEntityManager.Instance.GetGameEntity((uint)childRItemInfo.mItemID);

                                // Goodies needed for one unit of the sub-recipe, summed over its
                                // components.
                                goods += (childRIEntity.GetGoodiesRequired() * childRItemInfo.mCount);
                            }

                            // Goodies per sub-recipe unit times units needed; for example, 5 times
                            // 6 adds 30.
                            requiredGoods += (goods * count);

                            // get instant cook time cash
                            instantCookTimeCash = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)((childRecipe.GetBuildTime()) * count), SCTimeLinearType.eSCPurposeRecipeCook);

                            bypassCash += instantCookTimeCash;
                        }
                        else
                        {
                            requiredGoods += (entity.GetGoodiesRequired() * count);
                        }
                    }

                    // All accumulated goodies are converted to cash in one call.
                    bypassCash += (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies((uint)requiredGoods);

                    // get instant cook time cash
                    instantCookTimeCash = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)((currentEntity.GetBuildTime()) * inRequiredCount), SCTimeLinearType.eSCPurposeRecipeCook);

                    bypassCash += instantCookTimeCash;

                    bypassCashCount += bypassCash;
                }

            }
            else if (currentEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
            {
                // for ingredients
                int requiredGoods = 0;

                // For example, 3 goodies each with 4 items short gives 12 goodies to convert.
                requiredGoods += ( currentEntity.GetGoodiesRequired() *  inRequiredCount );

                bypassCashCount = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies((uint)requiredGoods);
            }

            return bypassCashCount;
        }

        /// <summary>
        /// Delayed follow-up to a contribution. It refreshes the added/required text from the
        /// manager and reports the row index and credited amount to the scene.
        /// </summary>
        private void ItemContributed()
        {
            int requiredCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalItemRequiredCountAtIndex(mItemIndex);

            int addedCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalItemAddedCountAtIndex(mItemIndex);

            mFillCount.SetText(addedCount.ToString() + "/" + requiredCount.ToString());

            if (mDelegate != null)
            {
                ChefChallengeGoalScene chefChallengeGoalScene = mDelegate.GetComponent<ChefChallengeGoalScene>();

                if (chefChallengeGoalScene != null)
                {
                    chefChallengeGoalScene.OnItemContributed(mItemIndex, mSelectedItemAddedCount);
                }
            }
        }

        public void UpdateItem()
        {
        }

        public void SetButtonInteractable(bool inState)
        {
        }

        /// <summary>
        /// Opens the info panel for the goal. It looks the goal id up as a recipe, takes its first
        /// station, and shows the station name, station image and the recipe's cook time. A missing
        /// recipe or station leaves the name and time empty. It stores the touch point for
        /// HideRecipeDetailsOnTouchMove.
        /// </summary>
        public void ShowRecipeDetails()
        {
            SCDailyCalendarEventGoalInfo goalInfo = SCDailyCalendarEventManager.Instance.GetDailyCalendarEventGoalInfoAtIndex(mItemIndex);

            mSlotTouchPoint = Neuron.CEventManager.Instance().GetTouchPoint();

            int itemId = goalInfo.mGoalId;

            SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)itemId);
            SCGameEntity station = null;
            if (recipe != null && recipe.GetStations().Count > 0)
            {
                station = SCGameEntityManager.Instance.GetGameEntity((uint)recipe.GetStations()[0]);
            }
            string stationName = string.Empty;

            if (station != null)
            {
                stationName = station.GetEntityName();
            }

            if (mItemInfoBg != null)
            {
                mItemInfoBg.SetActive(true);

                if (mItemInfoDescOne != null)
                {
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(mItemInfoDescOne, "or_scene_cook_app", false, false, false);
                    mItemInfoDescOne.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(stationName, string.Empty));
                }

                if (mItemImage != null)
                {
                    // The image is set to the clear colour first, so a missing station shows
                    // nothing.
                    mItemImage.gameObject.SetColor(SCDefaults.SC_CLEAR_COLOR);

                    if (station != null)
                    {
                        mDelegate.GetComponent<ChefChallengeGoalScene>().LoadEntityImageToElement(station, mItemImage, false, string.Empty);
                    }
                }

                if (mItemInfoDescTwo != null)
                {
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(mItemInfoDescTwo, "or_scene_cook_time", false, false, false);

                    if (SCUtilities.IsDeviceIPad())
                    {
                        // The time text uses a smaller font on iPad.
                        mItemInfoDescTwo.fontSize = 16;
                    }

                    mItemInfoDescTwo.SetText(recipe != null ? SCUtilities.GetShortStringForTime(recipe.GetBuildTime(), false) : string.Empty);
                }
            }
        }

        /// <summary>
        /// Hides the panel as soon as the current touch point differs from the one stored by
        /// ShowRecipeDetails.
        /// </summary>
        public void HideRecipeDetailsOnTouchMove()
        {
            Neuron.CPoint currentTouchPoint = Neuron.CEventManager.Instance().GetTouchPoint();

            if (!Neuron.CGeometry.CPointEqualToPoint(currentTouchPoint, mSlotTouchPoint))
            {
                mItemInfoBg.SetActive(false);
            }
        }

        /// <summary>
        /// Hides the panel whenever the touch ends, if the panel exists.
        /// </summary>
        public void HideRecipeDetailsOnTouchEnded()
        {
            if (mItemInfoBg != null)
            {
                mItemInfoBg.SetActive(false);
            }
        }

        /// <summary>
        /// Tutorial helper that always reads goal 0, not this row's index. If stock is below the
        /// remainder, it preselects the full remainder in white; AddItem accepts that during
        /// tutorial 316 without a stock check. It then bounces the fill label.
        /// </summary>
        public void CreditAndShowFreeContributionAndAnimation()
        {
            int itemType = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalTypeAtIndex(0);

            int itemId = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalIdAtIndex(0);

            int requiredCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalItemRequiredCountAtIndex(0);

            int addedCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalItemAddedCountAtIndex(0);

            int remainingItem = requiredCount - addedCount;

            int itemInStore = 0;

            itemInStore = GetItemInStoreCount(itemId, itemType);

            if (itemInStore < remainingItem)
            {
                mFillCount.SetText(string.Empty + remainingItem);
                mFillCount.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_WHITE_TEXT_FONT_COLOR);

                mCounterElement.SetCount(remainingItem);
            }

            // show animation
            AnimationManager.Instance().LoadGuideAnimationForElement(mFillCount.gameObject, "guide/attribute_bounce");
        }

        /// <summary>
        /// Starts looping bounce animations on the contribute button and its text, then preselects
        /// the free contribution.
        /// </summary>
        public void HighlightContributebutton()
        {
            AnimationManager.Instance().LoadGuideAnimationForElement(mContributeButton.gameObject, "guide/charity_buttom_bounce_anim", true);
            AnimationManager.Instance().LoadGuideAnimationForElement(mContributeText.gameObject, "guide/charity_buttom_bounce_anim", true);

            CreditAndShowFreeContributionAndAnimation();
        }

        /// <summary>
        /// Removes every animation on the button and its text, not only the bounce.
        /// </summary>
        public void RemoveContributeButtonAnimation()
        {
            mContributeButton.gameObject.RemoveAllAnimations();
            mContributeText.gameObject.RemoveAllAnimations();
        }
    }
}

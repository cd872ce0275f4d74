/*
 * Shows the cooldown break of one catering truck and lets the player pay cash to end it early.
 * SetupScene or SetTerrainGroupId must run first, because they turn a terrain group into the truck
 * index (0, 1 or 2) that every later query uses. After that, Update refreshes the countdown and
 * price each frame and closes the dialog when no break is left. Tapping the speed-up button goes
 * through OnSpeedUpBreak, which may ask for a confirming second tap, and then through
 * SpeedUpBreak, which charges the cash, cuts the break short and closes the dialog.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
    public class CateringCoolDownScene : DialogScene
    {
        public Text                             mNextOrderText = null;
        public Text                             mHeaderNameText = null;
        public Text                             mRecipeDescText = null;
        public Text                             mDescText = null;
        public Text                             mTimeRemainingText = null;
        public Text                             mCashText = null;
        public Image                            mLeftBannerImage = null;
        public Image                            mRightBannerImage = null;
        public Button                           mSpeedupButton = null;
        public List<Image>                      mEvenItemList = null;
        public List<Image>                      mOddItemList = null;

        /// <summary>
        /// Terrain group id passed to SetTerrainGroupId; only used to pick mTruckId.
        /// </summary>
        private int                             mTerrainGrpId;
        /// <summary>
        /// Truck index used in every catering-order query; defaults to 0 until SetTerrainGroupId
        /// matches a known group.
        /// </summary>
        private int                             mTruckId;    
        /// <summary>
        /// Set by the first tap on the speed-up button when a confirming tap is required, and
        /// cleared when the second tap does the speed-up.
        /// </summary>
        private bool                            mHasTappedOnce;

        public override void Awake()
        {
            base.Awake();
            
            mTerrainGrpId = 0;
            mTruckId = 0;
            
            // Lets a tap outside the dialog close it.
            CanCloseDialogForOutsideTap = true;
            
            mHasTappedOnce = false;
            // The listener is added once here in Awake, so each button click calls OnSpeedUpBreak
            // once.
            mSpeedupButton.onClick.AddListener(OnSpeedUpBreak);
        }

        /// <summary>
        /// Runs every frame and recomputes the remaining break from the truck's rest start time, so
        /// the label and price stay current without any timer of its own.
        /// </summary>
        void Update()
        {
            double rest_start = 0;
            rest_start = SCCateringOrderManager.Instance.GetRestStartTimeForTruckId(mTruckId);
            if (rest_start > 0)
            {
                double curtime = SCGameTimeManager.Instance().GetCurrentTime();

                int coolDown = SCGameVariablesConfigManager.Instance().GetCateringVanCoolDownDuration();
                // The elapsed time is cut to whole seconds before it is subtracted: with a
                // cooldown of 600 and 250.7 seconds gone, (int)250.7 is 250, so 350 seconds are
                // left.
                int left_over_break_time = coolDown - (int)(curtime - rest_start);

                // Once the break has run out, the dialog closes itself.
                if (left_over_break_time <= 0)
                {
                    CloseDialog();
                }
                else
                {
                    string strTime = SCUtilities.GetShortStringForTime(left_over_break_time);
                    
                    mTimeRemainingText.SetText(strTime);
                    // While free skips are enabled the price label reads the localized "FREE" text
                    // instead of a cash amount.
                    if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                    {
                        mCashText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FREE", string.Empty));
                    }
                    else
                    {
                        // The price is the cash equivalent of the remaining seconds, converted
                        // with the terrain-construction rate.
                        uint cashVal = SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)left_over_break_time, SCTimeLinearType.eSCPurposeTerrainConstruction); 
	                    mCashText.SetText(cashVal.ToString());
                    }
                }
            }

            // A rest start time of 0 means the truck is not on a break, so the dialog closes.
            if (rest_start == 0)
            {
                CloseDialog();
            }
        }

        /// <summary>
        /// Maps terrain groups 33, 34 and 35 to truck indexes 0, 1 and 2. Any other group leaves
        /// mTruckId as it was.
        /// </summary>
        public void SetTerrainGroupId(int inTerrainGroupId)
        {
            mTerrainGrpId = inTerrainGroupId;

            if (mTerrainGrpId == 33)
            {
                mTruckId = 0;
            }
            else if (mTerrainGrpId == 34)
            {
                mTruckId = 1;
            }
            else if (mTerrainGrpId == 35)
            {
                mTruckId = 2;
            }
        }

        /// <summary>
        /// Fills the dialog for the truck's next event: its localized name, its left and right
        /// banners, and up to one icon per recipe of that event.
        /// </summary>
        public void SetupScene(int inTerrainGroupId)
        {
            SetTerrainGroupId(inTerrainGroupId);    
            
            string eventName = string.Empty;
            eventName = SCCateringOrderManager.Instance.GetNxtEventNameForTruckId(mTruckId);

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mNextOrderText, "cat_col_don_evt_nam");
			mNextOrderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(eventName));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderNameText, "cat_col_don_head");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescText, "cat_col_don_desc", false, true);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mTimeRemainingText, "cat_col_don_time");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mCashText, "cat_col_don_cash", true);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mRecipeDescText, "cat_col_don_rec_desc", false, true);
  
            string graphic = "assets/images/ui_graphics/catering_scene/" + SCCateringOrderConfigManager.Instance.GetLeftBannerForEventName(eventName);
            UIUtilities.FillImage(mLeftBannerImage, graphic);
            
            graphic = "assets/images/ui_graphics/catering_scene/" + SCCateringOrderConfigManager.Instance.GetRightBannerForEventName(eventName);
            UIUtilities.FillImage(mRightBannerImage, graphic);
            
            // Both icon lists start hidden, so icons left over from an earlier setup are cleared.
            for (int i = 0; i < mEvenItemList.Count; i++)
            {
                mEvenItemList[i].gameObject.SetActive(false);
            }
            
            for (int i = 0; i < mOddItemList.Count; i++)
            {
                mOddItemList[i].gameObject.SetActive(false);
            }
            
            List<int> nxtEventRecipesList = new List<int>();
            nxtEventRecipesList = SCCateringOrderManager.Instance.GetNxtEventRecipeListForTruck(mTruckId);
            
            int countOfRecipes = nxtEventRecipesList.Count;
            
            // The even list is used for an even number of recipes and the odd list for an odd
            // number. For example, 3 recipes use odd-list slots 0 to 2, while 4 use even-list
            // slots 0 to 3.
            List<Image> requiredList = mOddItemList;
            if (countOfRecipes % 2 == 0)
            {
                requiredList = mEvenItemList;
            }
            
            for (int i = 0; i < nxtEventRecipesList.Count; i++)
            {
                SCGameEntity gameEntity = null;
                int recipeId = nxtEventRecipesList[i];
                
                if (recipeId != 0)
                {
                    gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)recipeId);
                }
                
                if (gameEntity != null)
                {
                    // Recipe i goes to slot i of the chosen list. A recipe id of 0, or one with no
                    // game entity, leaves its slot hidden.
                    Image item = requiredList[i];

                    if (item != null)
                    {
                        item.gameObject.SetActive(true);
                        
                        LoadEntityImageToElement(gameEntity, item, false, string.Empty);
                    }
                }
            }
        }
        
        /// <summary>
        /// Handles a tap on the speed-up button. It only acts if a vehicle with the truck's entity
        /// id exists and the truck has a positive rest start time.
        /// </summary>
        public void OnSpeedUpBreak()
        {
            int coolDown = SCGameVariablesConfigManager.Instance().GetCateringVanCoolDownDuration();
            double curtime = SCGameTimeManager.Instance().GetCurrentTime();
            
            // Truck 0 and any index other than 1 or 2 use 10107. Trucks 1 and 2 use 10113 and
            // 10114.
            int entityId = 10107;
            
            if (mTruckId == 1)
            {
                entityId = 10113;
            }
            else if (mTruckId == 2)
            {
                entityId = 10114;
            }
            
            List<SCGameObject> vanList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)entityId);
            
            
            if (vanList.Count != 0)
            {
                double rest_start = 0;
                rest_start = SCCateringOrderManager.Instance.GetRestStartTimeForTruckId(mTruckId);
                
                if (rest_start > 0)
                {
                    // This stays a double here, so (uint) truncates it. With a cooldown of 600 and
                    // 250.7 seconds gone, 349.3 becomes a price for 349 seconds.
                    double left_over_break_time = coolDown - (curtime - rest_start);
                    uint cashVal = 0;
                    
                    if (left_over_break_time > 0)
                    {
                        if (!SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                        {
                            cashVal = SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)left_over_break_time, SCTimeLinearType.eSCPurposeTerrainConstruction); 
                        }
                    }
                    
                    // A confirming second tap is asked for only when the player's preference
                    // requires it, the speed-up is not free, and the player can afford it.
                    // Otherwise SpeedUpBreak runs at once, and it opens the cash store when cash
                    // is short.
                    if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && 
                        !SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() &&  
                        SCUserDetailsManager.Instance.GetCashCount() >= cashVal)
                    {
                        if (mHasTappedOnce)
                        {
                            mHasTappedOnce = false;
                            SpeedUpBreak();
                        }

                        else
                        {
                            mHasTappedOnce = true;
                            SCUtilities.ShowFlyingTextForObject(mSpeedupButton.gameObject, "TAP_TO_CONFIRM");
                            AnimationManager.Instance().LoadGuideAnimationForElement(mSpeedupButton.gameObject, "guide/button_resize_anim");
                        }
                    }

                    else
                    {
                        SpeedUpBreak();
                    }
                }
            }
        }
        /// <summary>
        /// Does the speed-up. It recomputes the price in the same way as OnSpeedUpBreak, and the
        /// time may have moved on since the tap.
        /// </summary>
        public void SpeedUpBreak()
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            int coolDown = SCGameVariablesConfigManager.Instance().GetCateringVanCoolDownDuration();
            double curtime = SCGameTimeManager.Instance().GetCurrentTime();
            
            int entityId = 10107;
            
            if (mTruckId == 1)
            {
                entityId = 10113;
            }
            else if (mTruckId == 2)
            {
                entityId = 10114;
            }
            
            List<SCGameObject> vanList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)entityId);
            
            
            if (vanList.Count != 0)
            {
                double rest_start = 0;
                rest_start = SCCateringOrderManager.Instance.GetRestStartTimeForTruckId(mTruckId);
                
                if (rest_start > 0)
                {
                    double left_over_break_time = coolDown - (curtime - rest_start);
                    uint cashVal = 0;
                    
                    if (left_over_break_time > 0)
                    {
                        if (!SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                        {
                            cashVal = SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)left_over_break_time, SCTimeLinearType.eSCPurposeTerrainConstruction);
                        }
                    }

                    // When free skips are enabled cashVal stays 0, so this check always passes and
                    // the spend below costs nothing.
                    uint currentCash = 0;

                    currentCash = (uint)SCUserDetailsManager.Instance.GetCashCount();
                    if (currentCash >= cashVal)
                    {
                        //Add MoneyBack VIP benefit
                        if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.mSpeedUpTimeMoneyBack) && cashVal > (uint)0)
                        {
                            // The money-back reward is granted before the cash is spent, and only
                            // for a paid speed-up. Its amount comes from the player's current
                            // benefit level and the price.
                            int freeBuyAmount = SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mSpeedUpTimeMoneyBack), (int)cashVal);
                            SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();

                            // The refund is paid as the first collectible entity returned for this
                            // type and argument. If the list is empty, no refund and no dialog are
                            // given.
                            List<SCGameEntity> giftItemsList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 7); 
                            
                            if (giftItemsList.Count > 0)
                            {
                                SCGameEntity giftItem = giftItemsList[0];

                                if (giftItem != null)
                                {
                                    SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(giftItem.GetEntityID(), freeBuyAmount);
                                    SCVIPManager.Instance.SetIsVIPRewardCollected(false);
                                    userInterfaceScene.ShowVIPMoneyBackDialog(giftItem.GetEntityID(), freeBuyAmount, false);
                                }
                            }
                        }

                        // The cash is spent before the free-skip count is raised and before the
                        // rest start time is moved.
                        SCUserDetailsManager.Instance.SpendCash((int)cashVal, true);
                        if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                        {
                            SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();
                        }
                        // Passes the remaining break less one second to the order manager for this
                        // truck. Update then sees the break as nearly or fully over.
                        SCCateringOrderManager.Instance.ReduceRestStartTimeForTruckId(mTruckId, left_over_break_time - 1);
                        CloseDialog();
                    }
                    else
                    {
                        // Not enough cash: the dialog stays open and the cash purchase screen is
                        // shown.
                        SCAudioManager.SC_PLAY_SFX("tap");
                        // present the dialog of buy cash 
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
                    }
                }
            }
        }
    };
};

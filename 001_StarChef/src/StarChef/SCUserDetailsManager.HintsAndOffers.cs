/*
 * Holds the player's profile state for this partial class. Most of the file is plain getters and
 * setters for hint spawn times, offer data, intro-dialog flags and assorted counters. The rest
 * changes that state: coins, cash, goodies, XP, decor points, collectibles, chef hats and speedy
 * services, level-up checks and ad eligibility rules. Most currency changes set the shared
 * mIsDataUpdated flag and refresh the top menu through SCUserInterfaceManager. Spending coins or
 * cash also forces an immediate save. The level, star rating, Facebook info and restaurant name
 * getters return the friend's values while a friend's scene is showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public partial class SCUserDetailsManager
    {
        /// <summary>
        /// Overwrites the free service count. AddFreeServiceCount below raises it by exactly one.
        /// Neither method sets mIsDataUpdated, so these changes do not by themselves mark the
        /// profile as changed.
        /// </summary>
        public void SetFreeServiceCount(int inCount)
        {
            mFreeServiceCount = inCount;
        }

        public void AddFreeServiceCount()
        {
            mFreeServiceCount++;
        }

        public bool IsRedesignCoinsCredited()
        {
            return mIsRedesignCoinsCredited;
        }
        
        public void SetIsRedesignCoinsCredited(bool inVal)
        {
            mIsRedesignCoinsCredited = inVal;
        }

        public void SetServerDownCreditId(int inCreditId)
        {
            mLastServerDownCreditId = inCreditId;
        }

        public int GetLastServerDownCreditId()
        {
            return mLastServerDownCreditId;
        }

        /// <summary>
        /// Part of a three-method counter. AddOrderServedForNote accumulates,
        /// ResetOrderServedForNote sets it back to zero, and this getter reads the running total in
        /// between.
        /// </summary>
        public int GetOrderServeCountForNote()
        {
            return mOrderServeCountForNote;
        }

        /// <summary>
        /// Adds inVal as given, with no sign check, so a negative value lowers the count.
        /// </summary>
        public void AddOrderServedForNote(int inVal)
        {
            mOrderServeCountForNote += inVal;
        }

        public void ResetOrderServedForNote()
        {
            mOrderServeCountForNote = 0;
        }

        /// <summary>
        /// Reports mIsLoaded, the same flag under the method's doubled name.
        /// </summary>
        public bool IsGameProfileLoadedIsLoaded()
        {
            return mIsLoaded;
        }

        public SCStarUpState GetStarUpState()
        {
            return mStarUpState;
        }

        public SCCompletedIAPOfferInfo GetCompletedIAPOfferInfo()
        {
            return mCompletedIAPOfferInfo;
        }
 
        public SCUserBoosterPackInfo GetBoosterPackInfo()
        {
            return mBoosterPackInfo;
        }

        /// <summary>
        /// The personal offer store object is kept apart from its time and count, which have their
        /// own setters just below.
        /// </summary>
        public SCUserOfferStore GetPersonalOfferPack()
        {
            return mPersonalOfferPackInfo;
        }

        public void SetPersonalOfferPackTime(double inTime)
        {
            mPersonalOfferPackTime = inTime;
        }
        public double GetPersonalOfferPackTime()
        {
            return mPersonalOfferPackTime;
        }

        public void SetPersonalOfferPackCount(int inCount)
        {
            mPersonalOfferPackCount = inCount;
        }

        public int GetPersonalOfferPackCount()
        {
            return mPersonalOfferPackCount;
        }

        public SCUserOfferStore GetComboOfferPack()
        {
            return mComboOfferPackInfo;
        }

        /// <summary>
        /// Returns the stored dictionary instance, so any change a caller makes to it changes this
        /// profile's appliance offer data directly.
        /// </summary>
        public Dictionary<int, int> GetApplianceOfferInfoList()
        {
            return mApplianceOfferInfo;
        }

        /// <summary>
        /// The offer start time and the frequency start time are two separate fields. This file has
        /// no setters for either.
        /// </summary>
        public double GetApplianceOfferStartTime()
        {
            return mApplianceOfferStartTime;
        }

        public double GetApplianceFreqStartTime()
        {
            return mApplianceFreqStartTime;
        }

        public int GetApplianceOfferSegId()
        {
            return mApplianceOfferSegId;
        }

        /// <summary>
        /// The segment id and the duration have setters here. The start times read above do not.
        /// </summary>
        public void SetApplianceOfferSegId(int inSegmentId)
        {
            mApplianceOfferSegId = inSegmentId;
        }
        
        public int GetApplianceOfferDuration()
        {
            return mApplianceOfferDuration;
        }
        
        public void SetApplianceOfferDuration(int inDuration)
        {
            mApplianceOfferDuration = inDuration;
        }
        
        /// <summary>
        /// Returns the live decorative offer dictionary, so changes made by callers go into the
        /// stored state.
        /// </summary>
        public Dictionary<int, int> GetDecorativeOfferInfoList()
        {
            return mDecorativeOfferInfo;
        }
        
        public double GetDecorativeOfferStartTime()
        {
            return mDecorativeOfferStartTime;
        }

        public double GetDecorativeFreqStartTime()
        {
            return mDecorativeFreqStartTime;
        }
        
        public int GetDecorativeOfferSegId()
        {
            return mDecorativeOfferSegId;
        }
        
        public void SetDecorativeOfferSegId(int inSegmentId)
        {
            mDecorativeOfferSegId = inSegmentId;
        }
        
        public int GetDecorativeOfferDuration()
        {
            return mDecorativeOfferDuration;
        }
        
        public void SetDecorativeOfferDuration(int inDuration)
        {
            mDecorativeOfferDuration = inDuration;
        }
 
        public double GetFBFriendChefHatCreditTime()
        {
            return mFBFriendChefHatCreditTime;
        }

        public void SetFBFriendChefHatCreditTime(double inTime)
        {
            mFBFriendChefHatCreditTime = inTime;
        }

        /// <summary>
        /// Each hint kind keeps its own spawn time. The setters below store the given time without
        /// checking it against the current time.
        /// </summary>
        public double GetHintSystemSpawnTime()
        {
            return mHintSystemSpawnTime;
        }

        public double GetPlaceApplianceHintSpawnTime()
        {
            return mPlaceApplianceHintSpawnTime;
        }

        public void SetHintSystemSpawnTime(double inTime)
        {
            mHintSystemSpawnTime = inTime;
        }

        public void SetPlaceApplianceHintSpawnTime(double inTime)
        {
            mPlaceApplianceHintSpawnTime = inTime;
        }

        public double GetVIPHintSpawnTime()
        {
            return mVIPHintSpawnTime;
        }

        public void SetVIPHintSpawnTime(double inTime)
        {
            mVIPHintSpawnTime = inTime;
        }

        public double GetPlaceTableHintSpawnTime()
        {
            return mPlaceTableHintSpawnTime;
        }

        public void SetPlaceTableHintSpawnTime(double inTime)
        {
            mPlaceTableHintSpawnTime = inTime;
        }

        public double GetUnlockPlotHintSpawnTime()
        {
            return mUnlockPlotHintSpawnTime;
        }

        public void SetUnlockPlotHintSpawnTime(double inTime)
        {
            mUnlockPlotHintSpawnTime = inTime;
        }

        /// <summary>
        /// Keeps the "Applicance" spelling of the field and method names.
        /// </summary>
        public int GetPlaceApplicanceHintCount()
        {
            return mPlaceApplicanceHintCount;
        }

        public void SetPlaceApplicanceHintCount(int inCount)
        {
            mPlaceApplicanceHintCount = inCount;
        }

        public int GetUnlockPlotHintCount()
        {
            return mUnlockPlotHintCount;
        }

        public void SetUnlockPlotHintCount(int inCount)
        {
            mUnlockPlotHintCount = inCount;
        }

        public double GetAcademyTrainingHintSpawnTime()
        {
            return mAcademyTrainingHintSpawnTime;
        }

        public void SetAcademyTrainingHintSpawnTime(double inTime)
        {
            mAcademyTrainingHintSpawnTime = inTime;
        }

        public double GetWorkshopHintSpawnTime()
        {
            return mWorkshopHintSpawnTime;
        }

        public void SetWorkshopHintSpawnTime(double inTime)
        {
            mWorkshopHintSpawnTime = inTime;
        }

        /// <summary>
        /// A temporary friend counter. SetRandomFrdTempCount overwrites it and
        /// IncreaseRandomFrdTempCount adds one.
        /// </summary>
        public int GetRandomFrdTempCount()
        {
            return mRandomFrdTempCnt;
        }

        /// <summary>
        /// Returns the live dictionary of decoration goal flags keyed by int, so callers edit the
        /// stored map.
        /// </summary>
        public Dictionary<int, bool> GetDecoGoalAcheiInfo()
        {
            return mDecoGoalAcheiInfo;
        }

        public void SetRestaurantNameOfUser(string inName)
        {
            mRestaurantName = inName;
        }

        public void SetGameStartTime(double inTime)
        {
            mGameStartTime = inTime;
        }

        public void SetLastInAppTime(double inTime)
        {
            mLastInAppTime = inTime;
        }

        public void SetRandomFrdTempCount(int inCnt)
        {
            mRandomFrdTempCnt = inCnt;
        }

        public void IncreaseRandomFrdTempCount()
        {
            mRandomFrdTempCnt++;
        }

        /// <summary>
        /// Returns the live event-info dictionary, so additions or removals made by callers persist
        /// in the profile.
        /// </summary>
        public Dictionary<int, SCUserEventInfo> GetUserEventInfos()
        {
            return mUserEventInfos;
        }

        public int GetVideoAdPlacement()
        {
            return mVideoAdPlacement;
        }

        public void SetVideoAdPlacement(int inPlacement)
        {
            mVideoAdPlacement = inPlacement;
        }

        public SCVideoAdItemRewardInfo GetVideoAdItemRewardInfo()
        {
            return mVideoAdItemRewardInfo;
        }

        public SCUserPoolPartyInfo GetPoolPartyInfo()
        {
            return mPoolPartyInfo;
        }

        public SCUserParkingLotInfo GetParkingLotInfo()
        {
            return mParkingLotInfo;
        }

        public SCUserOrderDeliveryOfferInfo GetOrderDeliveryOfferInfo()
        {
            return mOrderDeliveryOfferInfo;
        }

        public bool GetIsStarZeroGoalIntroduced()
        {
            return mIsStarZeroGoalIntroduced;
        }

        public void SetIsStarZeroGoalIntroduced(bool inVal)
        {
            mIsStarZeroGoalIntroduced = inVal;
        }

        public bool GetIsCheckedForPendingTransaction()
        {
            return mIsCheckedForPendingTransaction;
        }

        public void SetIsCheckedForPendingTransaction(bool inVal)
        {
            mIsCheckedForPendingTransaction = inVal;
        }

        /// <summary>
        /// The claim type and the credit flag below are set separately. Reading one does not change
        /// the other.
        /// </summary>
        public eSCVideo GetClaimVideoRewardType()
        {
            return mClaimVideoRewardType;
        }

        public void SetClaimVideoRewardType(eSCVideo claimVideoType)
        {
            mClaimVideoRewardType = claimVideoType;
        }

        public void SetShouldCreditRewardForVideoAds(bool value)
        {
            mShouldCreditRewardForVideoAds = value;
        }

        public bool ShouldCreditRewardForVideoAds()
        {
            return mShouldCreditRewardForVideoAds;
        }

        public void SetHasTappedLevelUpDialog(bool inHasSet)
        {
            mHasTappedLevelUpDialog = inHasSet;
        }

        public bool GetHasTappedLevelUpDialog()
        {
            return mHasTappedLevelUpDialog;
        }

        // Mark: Theme Intro Dialog
        public void SetShouldShowThemeIntroDialog(bool state)
        {
            mShouldShowThemeIntroDialog = state;
        }

        public bool ShouldShowThemeIntroDialog()
        {
            return mShouldShowThemeIntroDialog;
        }

        /// <summary>
        /// A property rather than a Get/Set pair. The backing field is read and written without any
        /// range check.
        /// </summary>
        public int StorageRefrigeratorItemRemoveCount
        {
            get { return mStorageRefrigeratorItemRemoveCount; }
            set { mStorageRefrigeratorItemRemoveCount = value; }
        }

        public void SetShouldShowVIPSystemIntroDialog(bool value)
        {
            mShouldShowVIPSystemIntroDialog = value;
        }

        public bool GetShouldShowVIPSystemIntroDialog()
        {
            return mShouldShowVIPSystemIntroDialog;
        }

        public void SetCanShowAcademyIntroDialog(bool value)
        {
            mShouldShowAcademyIntroDlg = value;
        }

        public bool CanShowAcademyIntroDialog()
        {
            return mShouldShowAcademyIntroDlg;
        }

        public void SetShouldResetFortuneHutDistribution(bool inValue)
        {
            mShouldResetFortuneHutDistribution = inValue;
        }

        public bool GetShouldResetFortuneHutDistribution()
        {
            return mShouldResetFortuneHutDistribution;
        }
        public void SetCanShowTelraRaIntroDialog(bool value)
        {
            mShouldShowTelraRaIntroDlg = value;
        }

        public bool CanShowTelraRaIntroDialog()
        {
            return mShouldShowTelraRaIntroDlg;
        }

        public void SetCanShowWorkShopIntroDialog(bool value)
        {
            mShouldShowWorkShopIntroDlg = value;
        }

        public bool CanShowWorkShopIntroDialog()
        {
            return mShouldShowWorkShopIntroDlg;
        }

        public double GetLastCharUpgradeEndTime()
        {
            return mLastCharUpgradeEndTime;
        }

        public void SetLastCharUpgradeEndTime(double endTime)
        {
            mLastCharUpgradeEndTime = endTime;
        }

        public bool ShouldUpdatePlayerDataOnAppUpdate()
        {
            return mUpdatePlayerDataOnAppUpdate;
        }

        public void SetUpdatePlayerDataOnAppUpdate(bool value)
        {
            mUpdatePlayerDataOnAppUpdate = value;
        }

        public double GetLastEntityUpgradeEndTime()
        {
            return mLastEntityUpgradeEndTime;
        }


        public void SetLastEntityUpgradeEndTime(double endTime)
        {
            mLastEntityUpgradeEndTime = endTime;
        }

        /// <summary>
        /// Stores an int player category. The field name keeps its "Toatal" spelling.
        /// </summary>
        public int GetPlayerTypeBasedOnTotalIAP()
        {
            return mPlayerTypeOnToatalIAP;
        }
        public void SetPlayerTypeBasedOnTotalIAP(int type)
        {
            mPlayerTypeOnToatalIAP = type;
        }

        /// <summary>
        /// Adds one use of the PIL Joe free service. RefreshPILJoeFreeServiceCount is what sets the
        /// count back to zero.
        /// </summary>
        public void AddPILJoeFreeServiceCount()
        {
            mPILJoeFreeServiceUsedCount += 1;
        }

        public int GetPILJoeFreeServiceCount()
        {
            return mPILJoeFreeServiceUsedCount;
        }

        public void SetPILJoeFreeServiceCount(int count)
        {
            mPILJoeFreeServiceUsedCount = count;
        }

        public void SetCanShowRevChefChallengeIntroDialog(bool value)
        {
            mShouldShowRevChefChallengeIntroDlg = value;
        }

        public bool CanShowRevChefChallengeIntroDialog()
        {
            return mShouldShowRevChefChallengeIntroDlg;
        }


        /// <summary>
        /// Mark - Refreshed the Count in the Next day
        /// </summary>
        public void RefreshPILJoeFreeServiceCount()
        {
            // A stored previous day of 1.0 or less is treated as unset. It is seeded with the
            // current time so that the day difference computed next comes out as zero on this
            // first call.
            if(SCTelraRaManager.Instance().GetPILPrevoiusDay() <= 1.0f)
            {
                SCTelraRaManager.Instance().SetPILPrevoiusDay(SCGameTimeManager.Instance().GetCurrentTime());
            }
            // The stored day and the current time both come from SCTelraRaManager and
            // SCGameTimeManager. The reset below depends on their day difference.
            int dayDiff = SCUtilities.GetDayDifference(SCTelraRaManager.Instance().GetPILPrevoiusDay(), SCGameTimeManager.Instance().GetCurrentTime());
            // Any nonzero day difference, in either direction, moves the stored day to now and
            // clears the used count. For example, a stored time from the previous day gives a
            // reset on the first call today, and later calls that day change nothing.
            if (dayDiff != 0)
            {
                SCTelraRaManager.Instance().SetPILPrevoiusDay(SCGameTimeManager.Instance().GetCurrentTime());
                mPILJoeFreeServiceUsedCount = 0;
            }
        }

        public void AddToCoinsCount(int inVal, bool shouldAnimate = true, bool isInAppPurchase = false)
        {
            // Zero and negative amounts are ignored entirely: no balance change, no event and no
            // UI update.
            if (inVal > 0)
            {
                mCoinsCount += inVal;
                // Reports the coin source to analytics, passing isInAppPurchase so purchased coins
                // can be told apart from earned ones.
                SCEventManager.Instance.SendLevelvsCashCoinSourceEvent(SCCurrencyUtils.eSC_LEVEL_UP_COMMON_COINS, inVal, isInAppPurchase);
                // Only the top-menu animation depends on shouldAnimate. The balance change and the
                // analytics event happen either way.
                if (shouldAnimate)
                {
                    SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                    userInterfaceScene.UpdateTopMenuCoin((int)SCUserInterfaceScene.eSCConstruction.eSC_ACQUIRE_COINS, inVal, true);
                }
                mIsDataUpdated = true;
            }
        }

        public void AddToCashCount(int inVal, bool shouldAnimate = true, bool isInAppPurchase = false)
        {
            if (inVal > 0)
            {
                mCashCount += inVal;
                // Mirrors AddToCoinsCount for premium cash: same positive-only guard, and a source
                // event tagged with the cash currency.
                SCEventManager.Instance.SendLevelvsCashCoinSourceEvent(SCCurrencyUtils.eSC_LEVEL_UP_PREMIUM_CASH, inVal, isInAppPurchase);
                if (shouldAnimate)
                {
                    SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                    userInterfaceScene.UpdateTopMenuCash((int)SCUserInterfaceScene.eSCConstruction.eSC_ACQUIRE_CASH, inVal, true);
                }
                mIsDataUpdated = true;
            }
        }

        /// <summary>
        /// Adds to generated goodies, unlike AddToPurchasedGoodies. No analytics event is sent for
        /// goodies.
        /// </summary>
        public void AddToGoodiesCount(int inVal, bool shouldAnimate = true)
        {
            if (inVal > 0)
            {
                mGoodiesCount += inVal;
                if (shouldAnimate)
                {
                    SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                    userInterfaceScene.UpdateTopMenuGoodiesUI(
                        (int)SCUserInterfaceScene.eSCConstruction.eSC_ACQUIRE_GOODIES, inVal, shouldAnimate);
                }
                mIsDataUpdated = true;
            }
        }

        public void AddToPurchasedGoodies(int inValue, bool shouldAnimate = true)
        {
            if (inValue > 0)
            {
                mPurchasedGoodies += inValue;
                // Unlike the other add methods, the top menu is refreshed here whatever
                // shouldAnimate is. It is passed an amount of 0, and shouldAnimate only controls
                // the animation.
                SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                userInterfaceScene.UpdateTopMenuGoodiesUI(
                    (int)SCUserInterfaceScene.eSCConstruction.eSC_ACQUIRE_GOODIES, 0, shouldAnimate);
                mIsDataUpdated = true;
            }
        }

        /// <summary>
        /// Only accumulates XP. Nothing here checks for a level-up, so CheckForLevelUp has to be
        /// called afterward for the goal to be tested.
        /// </summary>
        public void AddXP(int inVal)
        {
            if (inVal > 0)
            {
                mXPCount += inVal;
                mIsDataUpdated = true;
            }
        }

        public void SyncRestaurantLikes()
        {
            // Copies likes from SCRestaurantLikeManager only when it reports more than one. With 0
            // or 1 likes the stored value is left as it was.
            if (SCRestaurantLikeManager.Instance.GetRestaurantLikes() > 1)
            {
                SetRestaurantLikes(SCRestaurantLikeManager.Instance.GetRestaurantLikes());
            }
        }

        public void CheckForLevelUp()
        {
            // If the level-up dialog is already on screen the method returns at once. Nothing is
            // changed, not even the pref, the XP or the top menu.
            if (SceneHandler.Instance().DoesDialogSceneExists(SceneHandler.SceneType.LevelUpScene))
            {
                return;
            }

            // Clears the "shd_lvl_up" pref on every call that gets past the dialog guard, whether
            // or not a level-up follows.
            PlayerPrefs.SetInt("shd_lvl_up", 0);

            SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            // With no config for the current level, only the XP display refresh and the data flag
            // at the end take effect.
            SCGameLevel gameLevel = SCGameLevelConfigManager.Instance().GetDetailsOfLevel(mLevelNumber);
            if (gameLevel != null)
            {
                uint goalXP = gameLevel.GetGoalXP();
                if (mXPCount >= goalXP)
                {
                    // A level-up happens only when the next level exists in config. Otherwise the
                    // else branch handles the last level.
                    SCGameLevel nextLevel = SCGameLevelConfigManager.Instance().GetDetailsOfLevel(mLevelNumber + 1);
                    if (nextLevel != null)
                    {
                        // The completed-level event is sent twice. This first call, with true,
                        // carries the old level number, and the one after the level change, with
                        // false, carries the new one.
                        SCEventManager.Instance.SendLevelCompletedEvents((int)mLevelNumber, true);
                        SCEventManager.Instance.SendAllPendingLocalyticsEvents(true);
                        SetCurrentLevelNumber(mLevelNumber + 1);
                        // Surplus XP carries over. For example, 130 XP against a goal of 100 moves
                        // the player up one level with 30 XP. Only one level is gained per call,
                        // even if the surplus exceeds the next goal.
                        mXPCount = mXPCount - (int)(goalXP);
                        SCCollectiblesConfigManager.Instance().ResetCountersForLevel();
                        // Runs after SetCurrentLevelNumber, so mLevelNumber here is already the
                        // new level.
                        SCGameStateManager.Instance.UpdateAllUnlockedItemsForLevel((int)(mLevelNumber));

                        SCRestaurentManager.Instance.CheckAndUnlockApplianceSlots();
                        SCOrderManager.Instance.ResetOrderListForLevel();

                        // The dialog and level-up events appear only in the player's own scene.
                        // The level change itself happens in any scene.
                        if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                        {
                            userInterfaceScene.ShowLevelUp();
                            SendLevelUpRelatedEvents();
                        }

                        SCEventManager.Instance.SendLevelCompletedEvents((int)mLevelNumber, false);
                    }
                    else
                    {
                        // At the last configured level, the goal on the level config object is
                        // doubled instead and XP is kept. For example, a goal of 5000 becomes
                        // 10000.
                        gameLevel.SetGoalXP(gameLevel.GetGoalXP() * 2);
                        SCOrderManager.Instance.ResetOrderListForLevel();                       
                    }
                    
                    // Cleared in both branches, so the level-up dialog counts as not yet tapped
                    // after either a real level-up or a goal doubling.
                    SetHasTappedLevelUpDialog(false);
                }
                else
                {
                    // Below the goal, the star-up goals are refreshed instead.
                    UpdatedStarUpGoals();
                }
            }
            userInterfaceScene.UpdateTopMenuXPValue();
            mIsDataUpdated = true;
        }

        public void AddToDecorPoints(int inVal)
        {
            if (inVal > 0)
            {
                // The positive check comes before the cast, so a negative int is never turned into
                // a large uint.
                mDecorPoints += (uint)inVal;
                mIsDataUpdated = true;
            }
        }

        /// <summary>
        /// Updates the level, refreshes the top menu and marks the data as changed. The analytics
        /// level dimension is updated only in the player's own scene.
        /// </summary>
        public void SetCurrentLevelNumber(uint inVal)
        {
            mLevelNumber = inVal;
            SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            userInterfaceScene.UpdateTopMenuLevelNumber();
            mIsDataUpdated = true;
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                SCEventManager.Instance.SetLevelCustomDimension((int)mLevelNumber);
            }
        }

        /// <summary>
        /// Private setter that keeps the star rating and the top menu star display in step.
        /// </summary>
        private void SetStarRating(uint inVal)
        {
            mStarRating = inVal;
            SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            userInterfaceScene.UpdateTopMenuStarRating();
            mIsDataUpdated = true;
        }

        public void SpendCoins(int inVal)
        {
            // Does nothing unless both the amount and the current balance are positive.
            if (inVal > 0 && mCoinsCount > 0)
            {
                mCoinsCount -= inVal;
                bool shouldAnimate = true;
                // mTempCoinsCountForAnimation changes how the spend is shown. A value of 0
                // suppresses the animation, a positive value replaces the displayed amount, and -1
                // (or any negative) shows inVal.
                if (mTempCoinsCountForAnimation == 0)
                {
                    shouldAnimate = false;
                }
                else if (mTempCoinsCountForAnimation > 0)
                {
                    // inVal is replaced before the sink event is sent, so analytics gets the
                    // override too. For example, spending 50 with an override of 20 lowers the
                    // balance by 50, but the UI and the event both show 20.
                    inVal = mTempCoinsCountForAnimation;
                }
                // Reset to -1 after every spend, so an override applies to just one SpendCoins
                // call.
                mTempCoinsCountForAnimation = -1;
                SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                userInterfaceScene.UpdateTopMenuCoin((int)SCUserInterfaceScene.eSCConstruction.eSC_SPEND_COINS, inVal, shouldAnimate);
                mIsDataUpdated = true;

                // Coin spends are saved right away, unlike additions, which only set
                // mIsDataUpdated.
                SCUserStateManager.Instance.DoImmediateSave();
                SCEventManager.Instance.SendLevelvsCashCoinSinkEvent(SCCurrencyUtils.eSC_LEVEL_UP_COMMON_COINS, inVal);
            }
        }

        public void SpendCash(int inVal, bool shouldAnimate = true)
        {
            // Same guard as SpendCoins, but with no temporary override. The caller's shouldAnimate
            // is used as given, and an immediate save follows.
            if (inVal > 0 && mCashCount > 0)
            {
                mCashCount -= inVal;
                SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                userInterfaceScene.UpdateTopMenuCash((int)SCUserInterfaceScene.eSCConstruction.eSC_SPEND_CASH, inVal, shouldAnimate);
                mIsDataUpdated = true;

                SCUserStateManager.Instance.DoImmediateSave();
                SCEventManager.Instance.SendLevelvsCashCoinSinkEvent(SCCurrencyUtils.eSC_LEVEL_UP_PREMIUM_CASH, inVal);
            }
        }

        public void UseGoodies(int inVal, bool shouldAnimate = true)
        {
            if (inVal > 0)
            {
                // Does nothing when both goody pools are empty.
                if (mGoodiesCount > 0 || mPurchasedGoodies > 0)
                {
                    // Generated goodies are used first. Only the shortfall comes out of purchased
                    // goodies.
                    if (mGoodiesCount >= inVal)
                    {
                        mGoodiesCount -= inVal;
                    }
                    else
                    {
                        // This has to run before mGoodiesCount is zeroed, since it uses the
                        // generated count to find the shortfall. For example, 3 generated and 10
                        // purchased, using 5, leaves 0 and 8.
                        mPurchasedGoodies -= (inVal - mGoodiesCount);
                        // Purchased goodies are clamped at zero if the request exceeds both pools
                        // combined.
                        if (mPurchasedGoodies < 0)
                        {
                            mPurchasedGoodies = 0;
                        }
                        mGoodiesCount = 0;
                    }
                    // Same one-shot override as coins: 0 hides the animation, a positive value
                    // replaces the displayed amount, and the field then goes back to -1.
                    if (mTempGoodiesCountForAnimation == 0)
                    {
                        shouldAnimate = false;
                    }
                    else if (mTempGoodiesCountForAnimation > 0)
                    {
                        inVal = mTempGoodiesCountForAnimation;
                    }
                    mTempGoodiesCountForAnimation = -1;

                    SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                    userInterfaceScene.UpdateTopMenuGoodiesUI(
                        (int)SCUserInterfaceScene.eSCConstruction.eSC_SPEND_GOODIES, inVal, shouldAnimate);
                    // Unlike coin and cash spends, using goodies does not force an immediate save.
                    mIsDataUpdated = true;
                }
            }
        }

        public int GetGoodiesCount()
        {
            // The total available is the sum of the two pools that UseGoodies draws from.
            return mGoodiesCount + mPurchasedGoodies;
        }

        public int GetGeneratedGoodiesCount()
        {
            return mGoodiesCount;
        }

        public int GetPurchasedGoodiesCount()
        {
            return mPurchasedGoodies;
        }

        public void SetHasMadeInApp(bool inMadeInApp)
        {
            mHasMadeInApp = inMadeInApp;
            // The analytics in-app dimension is updated only in the player's own scene. The flag
            // itself is always stored.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                SCEventManager.Instance.SetIAPCustomDimension(HasMadeInApp());
            }
        }

        public void SetHasMadeSubscriptionInApp(bool inMadeSubscriptionInApp)
        {
            mHasMadeSubscriptionInApp = inMadeSubscriptionInApp;
        }

        // Mark - Last/Total InapppPurchase Cost
        public float GetTotalCostOfAllInApp()
        {
            return mTotalCostOfAllInApp;
        }

        public bool CanShowChartboostAds()
        {
            // Every condition must hold: the show-ads flag, a level of at least the configured
            // Chartboost level, and total in-app spend below the configured minimum.
            bool canShowChartboostAds = false;
            SCGameVariablesConfigManager gameVariableConfigManager = SCGameVariablesConfigManager.Instance();
            double minAmountToHideAds = gameVariableConfigManager.GetMinimumInAppPurchaseRequired();
            if (GetShowChartboosAds() && GetCurrentLevelNumber() >= gameVariableConfigManager.GetChartboostLevel()
                   && mTotalCostOfAllInApp < minAmountToHideAds)
            {
                // Players who never made a purchase see ads as soon as the level and spend checks
                // pass.
                if (!HasMadeInApp())
                {
                    canShowChartboostAds = true;
                }
                else if (mCostOfLastInApp > 0)
                {
                    double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                    // Seconds left in the ad-free window after the last purchase. Ads return only
                    // once mLastInAppTime plus mAdHideDuration is earlier than now.
                    float diffSec = (float)(mLastInAppTime + mAdHideDuration - currentTime);

                    if (diffSec < 0)
                    {
                        canShowChartboostAds = true;
                    }
                }
            }

            return canShowChartboostAds;
        }

        public bool CanShowFbInterstitialAds()
        {
            bool canShowFbInterstitialAds = false;
            SCGameVariablesConfigManager gameVariableConfigManager = SCGameVariablesConfigManager.Instance();
            double minAmountToHideAds = gameVariableConfigManager.GetMinimumInAppPurchaseRequired();
            // Same rules as CanShowChartboostAds, and it also uses the Chartboost show flag. The
            // difference is that the level comes from GetCurrentUserLevelNumber and is compared
            // with the Facebook interstitial level.
            if (GetShowChartboosAds() && GetCurrentUserLevelNumber() >= gameVariableConfigManager.GetFbInterstitialLevel()
                   && mTotalCostOfAllInApp < minAmountToHideAds)
            {
                if (!HasMadeInApp())
                {
                    canShowFbInterstitialAds = true;
                }
                else if (mCostOfLastInApp > 0)
                {
                    double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                    float diffSec = (float)(mLastInAppTime + mAdHideDuration - currentTime);

                    if (diffSec < 0)
                    {
                        canShowFbInterstitialAds = true;
                    }
                }
            }

            return canShowFbInterstitialAds;
        }

        public bool CanShowVideoAds()
        {
            bool canShowVideoAds = false;
            SCGameVariablesConfigManager gameVariableConfigManager = SCGameVariablesConfigManager.Instance();
            // Video ads depend only on the level threshold. Purchases and the ad-hide window are
            // not checked.
            if (GetCurrentLevelNumber() >= gameVariableConfigManager.GetVideoAdShowLevel())
            {
                canShowVideoAds = true;
            }
            return canShowVideoAds;
        }

        public bool CanShowOfferWall()
        {
            bool canShowOfferWall = false;
            SCGameVariablesConfigManager gameVariableConfigManager = SCGameVariablesConfigManager.Instance();
            int userLevel = (int)GetCurrentLevelNumber();
            // Requires both the config switch for the Tapjoy offer wall and the configured unlock
            // level.
            if (gameVariableConfigManager.CanShowTapjoyOfferWall()
                && userLevel >= gameVariableConfigManager.GetTapjoyOffersUnlockLevel())
            {
                canShowOfferWall = true;
            }
            return canShowOfferWall;
        }

        public void SetFBStarUpShareInfos(int inStar, int inLevel, bool isPosted)
        {
            // Writes star, level and posted flag into the one shared share-info object,
            // overwriting the previous values.
            mFBStarUpShareInfo.SetStar(inStar);
            mFBStarUpShareInfo.SetLevel(inLevel);
            mFBStarUpShareInfo.SetPosted(isPosted);
        }

        public int GetCountForCollectibleItem(uint inItemType)
        {
            // Counts are keyed by the entity's subtype, not by the item type, so items that share
            // a subtype share one count.
            uint entitySubType = SCGameEntityManager.Instance.GetGameEntity(inItemType).GetEntitySubType();
            int itemCount = 0;
            if (mCollectibleMap.ContainsKey(entitySubType))
            {
                // Stored values go through Convert.ToInt32 when read. A subtype with no entry
                // counts as 0.
                itemCount = Convert.ToInt32(mCollectibleMap[entitySubType]);
            }
            return itemCount;
        }

        public void AddToCollectibleItemCount(uint inItemType, int inVal)
        {
            uint entitySubType = SCGameEntityManager.Instance.GetGameEntity(inItemType).GetEntitySubType();
            if (mCollectibleMap.ContainsKey(entitySubType))
            {
                // Adds inVal with no sign check or clamp. An unseen subtype gets a new entry
                // holding inVal.
                mCollectibleMap[entitySubType] = Convert.ToInt32(mCollectibleMap[entitySubType]) + inVal;
            }
            else
            {
                mCollectibleMap.Add(entitySubType, inVal);
            }
            mIsDataUpdated = true;
        }

        public void UseCollectibleItem(uint inItemType, int inVal)
        {
            uint entitySubType = SCGameEntityManager.Instance.GetGameEntity(inItemType).GetEntitySubType();
            if (mCollectibleMap.ContainsKey(entitySubType))
            {
                // Subtracts and clamps at zero. A subtype with no entry is left alone, but the
                // data flag is still set.
                mCollectibleMap[entitySubType] = Convert.ToInt32(mCollectibleMap[entitySubType]) - inVal;
                if (Convert.ToInt32(mCollectibleMap[entitySubType]) < 0)
                {
                    mCollectibleMap[entitySubType] = 0;
                }
            }
            mIsDataUpdated = true;
        }
        
        public void DeductDecorPoints(int inVal)
        {
            // Requires strictly more points than inVal, so deducting the exact balance does
            // nothing. For example, 100 points minus 100 leaves 100, while minus 99 leaves 1. This
            // also keeps the uint from wrapping.
            if (mDecorPoints > inVal && inVal > 0)
            {
                mDecorPoints -= (uint)inVal;

                UpdatedStarUpGoals();
            }
            // Set even when nothing was deducted.
            mIsDataUpdated = true;
        }

        /// <summary>
        /// Mark - ChefHats
        /// </summary>
        public int GetChefHats(int inId)
        {
            // Chef hats are counted per id, and an id with no entry reads as 0.
            int chefhats = 0;
            if (mChefHatsInfos.ContainsKey(inId))
            {
                chefhats = mChefHatsInfos[inId];
            }

            return chefhats;
        }

        public void SetChefHats(int inId, int inCount)
        {
            // The indexer adds a new id or overwrites an existing one, and every write marks the
            // data as changed.
            mChefHatsInfos[inId] = inCount;
            mIsDataUpdated = true;
        }

        /// <summary>
        /// Adds by reading the current count and writing it back through SetChefHats, so a missing
        /// id starts from 0.
        /// </summary>
        public void AddChefHats(int inId, int inCount)
        {
            SetChefHats(inId, GetChefHats(inId) + inCount);
        }

        public bool CanSpendChefHats(int inId, int inCount)
        {
            return GetChefHats(inId) >= inCount;
        }

        /// <summary>
        /// Subtracts without calling CanSpendChefHats itself. The sink event is sent, and the
        /// animation plays only when a UI scene exists.
        /// </summary>
        public void SpendChefHats(int inId, int inCount)
        {
            SetChefHats(inId, GetChefHats(inId) - inCount);       
            SCEventManager.Instance.SendLevelvsChefHatSinkEvent(inId, inCount);

            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().
                    ShowChefHatsUpdateAnimation((int)SCUserInterfaceScene.eSCConstruction.eSC_SPEND_CHEFHATS, inId, inCount);
            }
        }

        public int GetSpeedyServiceCount()
        {
            return mSpeedyServingsCount;
        }

        /// <summary>
        /// Non-positive amounts are ignored. This counter never sets mIsDataUpdated.
        /// </summary>
        public void AddToSpeedyService(int inVal)
        {
            if (inVal > 0)
            {
                mSpeedyServingsCount += inVal;
            }
        }

        public void UseSpeedyService()
        {
            // Uses one speedy service and clamps at zero, so calling with none left keeps the
            // count at 0.
            mSpeedyServingsCount--;
            if (mSpeedyServingsCount < 0)
            {
                mSpeedyServingsCount = 0;
            }
        }

        // Mark- Manger Methods
        public uint GetCurrentLevelNumber()
        {
            uint currentLevel = mLevelNumber;
            // While a friend's scene is showing, the friend's level is returned. The ad and
            // offer-wall checks above use this method, so they see that level too.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend)
            {
                currentLevel = mFriendLevelNumber;
            }
            return currentLevel;
        }

        public uint GetStarRating()
        {
            uint currentLevelstarRating = mStarRating;
            // Same scene switch as GetCurrentLevelNumber, applied to the star rating.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend)
            {
                currentLevelstarRating = mFriendStarRating;
            }
            return currentLevelstarRating;
        }

        public SCUserFaceBookInfo GetFaceBookInfo()
        {
            SCUserFaceBookInfo fbInfo = mUserFacebookInfo;
            // Returns the friend's Facebook info instead of the player's while a friend's scene is
            // showing.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend)
            {
                fbInfo = mFriendFacebookInfo;
            }
            return fbInfo;
        }

        public string GetRestaurantName()
        {
            string restaurantName = mRestaurantName;
            // Returns the friend's restaurant name in a friend's scene. SetRestaurantNameOfUser
            // changes only the player's own name.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend)
            {
                restaurantName = mFriendRestaurantName;
            }
            return restaurantName;
        }
    }
}

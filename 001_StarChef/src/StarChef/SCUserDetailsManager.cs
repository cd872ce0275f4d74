/*
 * Holds the player's profile state (currencies, level, VIP data, ad counters, social and friend
 * data, offer and event progress) on one lazily created object reached through Instance. Most
 * members are plain getters or setters over a single field, so other code reads and writes the
 * state directly with no validation. DeleteInstance puts the state back to starting values on the
 * existing object instead of discarding it, so references taken earlier from Instance stay valid
 * and see the reset values. GetVIPLevel is the one read that depends on another manager: it asks
 * for the current user scene to choose between the player's level and the visited friend's.
 */
using UnityEngine;
using System;
using StarChef;
using System.Collections.Generic;

namespace StarChef
{
	public partial class SCUserDetailsManager
	{
		/// <summary>
		/// Resets the profile in place. Scalar fields get fixed starting values, nested info
		/// objects are replaced with new instances, and collections are emptied with Clear rather
		/// than reassigned. Because Clear acts on the existing collection objects, any code still
		/// holding one of them sees it become empty too. mInstance is left as is, so Instance keeps
		/// returning this same object afterwards. Some fields written by setters lower down, such
		/// as the SuperSonic, FB rewarded video and AdMob ad counters and the share, refer,
		/// cater-truck and community-truck button flags, are not touched here and keep their
		/// values.
		/// </summary>
		public void DeleteInstance ()
		{
			mCoinsCount = 1000;
			mCashCount = 100;

			mGoodiesCount = 10;

			mPurchasedGoodies = 0;

			mXPCount = 0;

			// The level restarts at 1, not 0; GetCurrentUserLevelNumber returns it as a uint.
			mLevelNumber = 1;

			mStarRating = 0;

			mDecorPoints = 0;
			mVIPPoints = 0;

			// VIP level, start time and duration are zeroed together, so nothing of an earlier VIP
			// period carries over after a reset.
			mVIPLevel = 0;
			mVIPStartTime = 0;

			mVIPDuration = 0;

			mHasCalculatedAllIAPForVIP = false;
			mHasTappedVIPIntroButtonOnce = false;

			// Both like counters reset to nonzero values: the player's own likes to 1 and
			// mBotRestaurantLikes to 1000. mRestaurantLikesByBot, which SetRestaurantLikesByBot
			// writes, is a different field and is not reset here.
			mRestaurantLikes = 1;
			mBotRestaurantLikes = 1000;


			// The like level resets to -1, unlike the neighbouring counters, which restart at 0, 1
			// or 1000.
			mRestaurantLikeLevel = -1;

			// Daily, weekly and overall visitor counts all restart at zero; they change only
			// through their setters, and nothing in this class rolls the daily count into the
			// weekly one.
			mVisitorsCntForTody = 0;
			mVisitorsCntForWeek = 0;
			mVisitorsCntOverAll = 0;


			mGoodiesRefillStartTime = 0;

			mLastCashCreditAsGiftTime = 0;

			mHasShownLoginBonusText = false;
			mHasShownFBLoginBonusText = false;

			// Purchase history resets: both purchase flags go false and the total and last costs
			// return to 0.0f. HasMadeInApp and HasMadeSubscriptionInApp read these flags directly.
			mHasMadeInApp = false;
			mHasMadeSubscriptionInApp = false;

			mTotalCostOfAllInApp = 0.0f;
			mCostOfLastInApp = 0.0f;

			mAdHideDuration = 0;

			mShowChatboostAds = false;
			mShowFbInterstitialAds = false;

			mFBLikeDialogShowCount = 0;
			mShowFBLikeDialogOnUpdate = false;

			// The user's Facebook info is replaced by a new object whose ID, name and image are
			// set to empty strings explicitly, so GetFaceBookInfoOfUser hands out empty strings
			// instead of relying on the constructor's defaults.
			mFBStarUpShareInfo = new SCUserFBStarUpShareInfo();
			mUserFacebookInfo = new SCUserFaceBookInfo();
			mUserFacebookInfo.mFaceBookID = string.Empty;
			mUserFacebookInfo.mFaceBookName = string.Empty;
			mUserFacebookInfo.mFaceBookImage = string.Empty;

			// The default restaurant name is looked up through CLocalizationManager at reset time,
			// so it reflects the language in effect when DeleteInstance runs.
			mRestaurantName = CLocalizationManager.Instance().GetLocalizedStringForKey(SC_DEFAULT_REST_NAME, string.Empty);

			mGameStartTime = 0;
			mLastInAppTime = 0;

			mMaxLimitOfGoodies = 0;

			mCanRateApp = true;
			mIsLoaded = false;
			mIsLoggedInToFB = false;

			mHasShownRestaurantLikeDialog = false;

			mCurrentDayForChefCircleGift = 0;

			mInAppPurchaseProductFetchDay = 0;

			mCurrentGiftSentCount = 0;
			mRegisteredGiftReceivedCount = 0;
			mRegisteredRequestReceivedCount = 0;

			mStarUpGoalCount = 0;
			mStarUpCompletedGoalCount = 0;

			mFacebookFriendCount = 0;
			mTotalFriendCount = 0;

			// The star-up state is rebuilt, and every installed, hired, added and unlocked counter
			// on it is set to zero explicitly.
			mStarUpState = new SCStarUpState();
			mStarUpState.mInstalledTableCount = 0;
			mStarUpState.mInstalledRestDecoCount = 0;
			mStarUpState.mInstalledKitcDecoCount = 0;
			mStarUpState.mInstalledFarmDecoCount = 0;
			mStarUpState.mInstalledGardenDecoCount = 0;
			mStarUpState.mHiredCheffCount = 0;
			mStarUpState.mAddedFriendCount = 0;
			mStarUpState.mUnlockedTerrainPlotsCount = 0;

			mIsRedesignCoinsCredited = false;
			// Clearing both mIsDataUpdated and mIsSentToServer makes IsDataUpdated report false
			// until one of them is set again.
			mIsDataUpdated = false;
			mIsSentToServer = false;
			mIsThereAnyGoalAchievementToShow = false;
			mShouldShowNewGiftIcon = false;
			mShouldShowNewHelpRequestIcon = false;
			// The two animation counters are set to -1 instead of 0, so a real count of 0 stays
			// distinguishable from the reset value.
			mTempGoodiesCountForAnimation = -1;
			mTempCoinsCountForAnimation = -1;
			// mInAppOfferInfo is the one info object set to null instead of a new instance, so
			// code reading it after a reset must handle null.
			mInAppOfferInfo = null;


			// Offer and booster-pack holders are replaced with new objects; personal and combo
			// offers get two separate SCUserOfferStore instances, so they never share state.
			mCompletedIAPOfferInfo = new SCCompletedIAPOfferInfo();
			mBoosterPackInfo = new SCUserBoosterPackInfo();
			mPersonalOfferPackInfo = new SCUserOfferStore();
			mComboOfferPackInfo = new SCUserOfferStore();

			mLastServerDownCreditId = 0;

			// Friend-view fields mirror the player's defaults: level 1, one like, and empty
			// Facebook info and name. GetVIPLevel switches to mFriendVIPLevel while the current
			// scene is the friend scene.
			mFriendLevelNumber = 1;
			mFriendStarRating = 0;
			mFriendFacebookInfo = new SCUserFaceBookInfo();
			mFriendFacebookInfo.mFaceBookID = string.Empty;
			mFriendFacebookInfo.mFaceBookName = string.Empty;
			mFriendFacebookInfo.mFaceBookImage = string.Empty;
			mFriendRestaurantName = string.Empty;
			mFriendRestaurantLikes = 1;
			mFriendHasHiredThirdWaiter = false;
			mFriendVIPLevel = 0;

			mUseGardenRestGoodiesMaxLimit = false;
			mUseCaterUnlkGodyMaxLimit = false;
			mUseFBFriendAddGodyMaxLimit = false;

			mOrderNowState = 1;
			mOrderedItem = 0;
			mOrderNowBreakStartTime = 0;
			mFreeServiceCount = 0;

			// Daily-bonus tracking restarts with a zero login time and streak, so
			// AddDailyBonusConsecutiveLoginCount counts up from 0 again.
			mDailyBonusLoginTime = 0;
			mConsecutiveLoginCount = 0;
			mIsDailyBonusCredited = false;
			mIsDailyBonusRandomGiftTapped = false;

			// Mystery-reward checking is turned back on, and the stored booster pack and reward
			// item become new objects, which GetMysteryBoosterPackInfo and
			// GetMysteryRewardItemInfo then return.
			mCheckForMysteryReward = true;
			mMysteryRewardType = 0;
			mMysteryBoosterPackInfo = new SCUserBoosterPackInfo();
			mMysteryRewardItemInfo = new SCRewardItemInfo();

			mCurrVersionNum = string.Empty;


			mVungleAddTime = 0;
			mVungleAddCount = 0;

			mTapjoyAdCount = 0;
			mTapjoyOfferWallTime = 0;
			mTapjoyOfferWallRewardAmount = 0;

			mTapjoyAddTime = 0;
			mTapjoyUserViewedAdCount = 0;


			mPersonalOfferPackTime = 0;
			mPersonalOfferPackCount = 0;

			// Pool party and parking lot info are rebuilt as new objects rather than cleared.
			mPoolPartyInfo = new SCUserPoolPartyInfo();
			mParkingLotInfo = new SCUserParkingLotInfo();

			mCompletedCateringOrderCount = 0;

			mNewIntroRecipeUnlockLevel = 0;

			mCurrIAPPackType = 0;

			mFBChefStoreSlotsCount = 0;

			mChefStoreSpentForPlot = 0;

			mHasShownPicnicCatEvent = false;

			mHasShownFBLoginAlertForFstHelpReq = false;

            // From here on, collections are emptied in place, so the collectible map and the
            // friend, offer, goal and helper lists keep their identity.
            mCollectibleMap.Clear();

            mGiftSentFriendList.Clear();
			mRequestedToFriendList.Clear();
			mAddFriendRequestIdList.Clear();
			mCompletedOfferPack.Clear();
			mViewedOfferPack.Clear();
			mGoalAcheivedInfoList.Clear();
			mOfferPackStartTimeList.Clear();
			mCuisineIntroShownIds.Clear();
			mUserFBRewardInfos.Clear();
			mClaimedSpecialRewardIds.Clear();
			mSocialRandomGiftInfos.Clear();
			mReqHelperInfo.Clear();
			mGiftSentHelperList.Clear();

			mSpecialEventGoalIdList.Clear();
			mDailyChallengeGoalIdList.Clear();
			mSpecialEventDecorItemList.Clear();
			mDailyChallengeDecorItemList.Clear();

			mLevelSessions = 0;

			mRandomFrdTempCnt = 0;

			mHasHiredThirdWaiter = false;

			mHasAnyNewHelper = false;

			mHasShownChefCircleInfoAnim = false;

			mIsRegisteredToPushNotif = false;

			mIsTomatoHarvested = false;

			mIsStarZeroGoalIntroduced = false;

			mIsCheckedForPendingTransaction = false;

			mSpeedyServingsCount = 0;

			mVideoAdPlacement = 0;

			mShouldShowMattHelpReq = false;
			mHasCompletedMattHelpReq = false;

			mHasShownSpecialGoalEventCloseAnim = false;
			mHasShownDailyCalendarCloseAnim = false;
			mHasShownDailyChallenegeGoalCloseAnim = false;

			mHasShownFortuneHutArrowForOneReward = false;
			mHasShownFortuneHutArrowForTwoReward = false;

            // Appliance and decorative offers reset in the same way: the offer info collection is
            // cleared, and the start time, frequency start time, segment id and duration go to
            // zero.
            mApplianceOfferInfo.Clear();
            mApplianceOfferStartTime = 0;
            mApplianceFreqStartTime = 0;
            mApplianceOfferSegId = 0;
            mApplianceOfferDuration = 0;

            mDecorativeOfferInfo.Clear();
            mDecorativeOfferStartTime = 0;
            mDecorativeFreqStartTime = 0;
            mDecorativeOfferSegId = 0;
            mDecorativeOfferDuration = 0;
            mChefHatsInfos.Clear();
            mAchievementInfos.Clear();
            mPreviouslyLikedPlayerGameIDs.Clear();

            mShownBoosterPackIds.Clear();
            mViewedBoosterPackIds.Clear();

            // The video-ad reward holder is replaced, crediting is turned off and the claim type
            // is set to eSCVideoAdNone, so no video reward is pending after a reset.
            mVideoAdItemRewardInfo = new SCVideoAdItemRewardInfo();
            mNativeAdInfos.Clear();
            mShouldCreditRewardForVideoAds = false;
            mClaimVideoRewardType = eSCVideo.eSCVideoAdNone;

            mFortuneHutCurrencyTrialInfos.Clear();
            mFortuneHutRewardItemInfos.Clear();

            mFBFriendChefHatCreditTime = 0;

            mDecoGoalAcheiInfo.Clear();

            // Fortune hut distribution infos are cleared and the generation time and reward id go
            // to zero, while the attire id restarts at 1.
            mDistributionInfos.Clear();
            mFortuneHutRewardGenerationTime = 0;
            mFortuneHutRewardId = 0;

            mFortuneHutIntroDialogShown = false;
            mFortuneHutWaitingToCollect = false;
            mFortuneHutGuyAttireId = 1;

            // Each hint spawn time and both hint counters restart at zero.
            mHintSystemSpawnTime = 0;
            mPlaceApplianceHintSpawnTime = 0;
            mVIPHintSpawnTime = 0;
            mPlaceTableHintSpawnTime = 0;
            mUnlockPlotHintSpawnTime = 0;
            mAcademyTrainingHintSpawnTime = 0;
            mWorkshopHintSpawnTime = 0;
            mPlaceApplicanceHintCount = 0;
            mUnlockPlotHintCount = 0;

            mInAppPurchasedCoins = 0;
            mInAppPurchasedCash = 0;
            mInAppPurchasedGoodies = 0;

            // The Halloween ghost shows by default in both the player's and the friend's scene,
            // with both appearance times zeroed.
            mShouldShowHalloweenGhostInFriend = true;
            mShouldShowHalloweenGhostInSelf = true;
            mGhostAppearedTimeInSelf = 0;
            mGhostAppearedTimeInFriend = 0;

            // The tutorial schema falls back to the default schema for every new profile.
            mTutorialSchemaType = (int)eSCTutorialSchemaType.kSC_Tutorial_Player_Type;

            //Challenge Mode
            mChefChallengeDifficultyLevel = 0;
            // Each difficulty has its own cook and grow time pair, and all of them are reset to
            // zero along with the difficulty level.
            mChefChallengeEasyCookTime = 0;
            mChefChallengeEasyGrowTime = 0;
            mChefChallengeMediumCookTime = 0;
            mChefChallengeMediumGrowTime = 0;
            mChefChallengeHardCookTime = 0;
            mChefChallengeHardGrowTime = 0;

            mShouldShowVIPSystemIntroDialog = true;

            // Cross-promotion data is cleared: the button flag goes off, every store and image URL
            // becomes empty, and the visited and viewed flags and the segment message id reset.
            mShouldShowRemyCrossPromoBtn = false;
            mRemyCrossPromoPlayStoreURL = string.Empty;
            mRemyCrossPromoAppStoreURL = string.Empty;
            mRemyCrossPromoFacebookGameroomURL = string.Empty;
            mRemyCrossPromoBGImageURL = string.Empty;
            mHasVisitedRemyStoreLink = false;
            mHasViewedRemyCrossPromotion = false;
            mRemyCrossPromoSegMsgId = 0;

            // delete these incase of any issues
            mFortuneHutRewardItemInfos.Clear();
            mCateringHelperSendGiftInfoList.Clear();

            // The academy, workshop, TelraRa, theme and reverse chef challenge intro flags, like
            // the VIP intro flag above, all start true after a reset.
            mShouldShowAcademyIntroDlg = true;

            mShouldResetFortuneHutDistribution = true;

            mLastCharUpgradeEndTime = 0;

            mShouldShowWorkShopIntroDlg = true;

            mUpdatePlayerDataOnAppUpdate = true;

            mLastEntityUpgradeEndTime = 0;

            // Player Vaue Pack
            mPlayerTypeOnToatalIAP = (int)SCInAppPlayerType.eNone;

            mShouldShowTelraRaIntroDlg = true;

            mPILJoeFreeServiceUsedCount = 0;

            mReducedPlotConstructionTimeList.Clear();

            mShouldShowThemeIntroDialog = true;

            mShouldShowRevChefChallengeIntroDlg = true;

            mHasPlayerAcceptedPrivaryPolicy = false;
            mHasSavedPrivacyPolicyAcceptedState = false;
        }

		//Instance of User Details Manager
        public static SCUserDetailsManager Instance		
        {
            // Creates the manager on first access and returns that same object on every later
            // call. DeleteInstance resets its fields but leaves mInstance set, so a reset never
            // leads to a second instance.
            get {
				if (null == mInstance) {
					mInstance = new SCUserDetailsManager ();
				}
                return mInstance;
            }
        }

		#region Set-Get Functions

		/// <summary>
		/// Currency getters and setters store and return the value exactly as given, with no
		/// clamping; a negative count passed to a setter is kept.
		/// </summary>
		public int GetCoinsCount() { return mCoinsCount; }
		public int GetCashCount() { return mCashCount; }

		public void SetCashCount(int cashValue) 
		{
			mCashCount = cashValue;
		}
		
		public void SetCoinsCount(int coinValue)
		{
            mCoinsCount = coinValue;
		}
		
		public void SetGoodiesCount(int goodiesValue)
		{
			mGoodiesCount = goodiesValue;
		}
		
		public bool GetHasShownLoginBonusText()
		{
			return mHasShownLoginBonusText;
		}

        public bool GetHasShownFBLoginBonusText()
        {
            return mHasShownFBLoginBonusText;
        }
		
		public void SetHasShownLoginBonusText(bool inState)
		{
			mHasShownLoginBonusText = inState;
        }

        public void SetHasShownFBLoginBonusText(bool inState)
        {
            mHasShownFBLoginBonusText = inState;
        }
		
		public bool GetCanRateThisApp ()
		{
			return mCanRateApp;
		}
		
		/// <summary>
		/// The share, refer, cater-truck and community-truck button flags are not reset by
		/// DeleteInstance, so they keep their values across a profile reset.
		/// </summary>
		public bool GetWasFBShareBtnActive ()
		{
			return mWasFBShareBtnActive;
		}

        public bool GetWasReferFriendBtnActive()
        {
            return mWasReferFriendBtnActive;
        }
		
		public void SetWasFBShareBtnActive (bool inIsActive)
		{
			mWasFBShareBtnActive = inIsActive;
		}

        public void SetWasReferFriendBtnActive(bool inIsActive)
        {
            mWasReferFriendBtnActive = inIsActive;
        }

        public bool GetCanShowCaterTruckBtn()
        {
            return mCanShowCaterTruckBtn;
        }

        public void SetCanShowCaterTruckBtn(bool inCanShow)
        {
            mCanShowCaterTruckBtn = inCanShow;
        }

        public bool GetShouldShowCommunityTruckBtn()
        {
            return mShouldShowCommunityTruckBtn;
        }

        public void SetShouldShowCommunityTruckBtn(bool inShouldShow)
        {
            mShouldShowCommunityTruckBtn = inShouldShow;
        }
		
		public void SetCanRateThisApp (bool inCanRate)
		{
			mCanRateApp = inCanRate;
		}
		
		public bool GetIsLoggedInToFB ()
		{
			return mIsLoggedInToFB;
		}
		
		public void SetIsLoggedInToFB (bool inState)
		{
			mIsLoggedInToFB = inState;
		}
		
		public bool HasShownRestaurantLikeDialog ()
		{
			return mHasShownRestaurantLikeDialog;
		}
		
		public void SetHasShownRestaurantLikeDialog (bool inVal)
		{
			mHasShownRestaurantLikeDialog = inVal;
		}

		public bool HasMadeInApp () { return mHasMadeInApp; }
		public bool HasMadeSubscriptionInApp () { return mHasMadeSubscriptionInApp; }
		/// <summary>
		/// Returns the hide duration as a float; DeleteInstance resets it to 0.
		/// </summary>
		public float GetAdHideDuration () { return mAdHideDuration; }

		
		/// <summary>
		/// The method names say Chartboost while the field is mShowChatboostAds; both methods read
		/// and write that same field.
		/// </summary>
		public void SetShowChartboostAds (bool inVal) { mShowChatboostAds = inVal; }
      public bool GetShowChartboosAds () { return mShowChatboostAds; }

      public void SetShowFBInterstitialAds (bool inVal) { mShowFbInterstitialAds = inVal; }
      public bool GetShowFBInterstitialAds () { return mShowFbInterstitialAds; }


		/// <summary>
		/// Ad-network counts and times are stored as given, and no per-day limit is enforced here.
		/// DeleteInstance resets the Vungle and Tapjoy values but not the SuperSonic, FB rewarded
		/// video or AdMob ones.
		/// </summary>
		public double GetVungleAddTime() { return mVungleAddTime; }
		public void SetVungleAddTime(double inTime) { mVungleAddTime = inTime; }

		public int GetVungleAddCountPerDay() { return mVungleAddCount; }
		public void SetVungleAddCountPerDay(int inValue) { mVungleAddCount = inValue; }

		public int GetTapjoyAdCountPerDay() { return mTapjoyAdCount; }
		public void SetTapjoyAdCountPerDay(int inCount) { mTapjoyAdCount = inCount; }

		public void SetTapjoyOfferWallTime(double inTime) { mTapjoyOfferWallTime = inTime; }
		public double GetTapjoyOfferWallTime() { return mTapjoyOfferWallTime; }

		public void SetTapjoyOfferWallRewardAmount(int inAmount) { mTapjoyOfferWallRewardAmount = inAmount; }
		public int GetTapjoyOfferWallRewardAmount() { return mTapjoyOfferWallRewardAmount; }

		public int GetTapjoyUserViewedAdCountPerDay() { return mTapjoyUserViewedAdCount; }
		public void SetTapjoyUserViewedAdCountPerDay(int inCount) { mTapjoyUserViewedAdCount = inCount; }

		public double GetTapjoyAddTime() { return mTapjoyAddTime; }
		public void SetTapjoyAddTime(double inTime) { mTapjoyAddTime = inTime; }

		public int GetSuperSonicAdCountPerDay() { return mSuperSonicAdCount; }
		public void SetSuperSonicAdCountPerDay(int inValue) { mSuperSonicAdCount = inValue; }

		public int GetSuperSonicStoreAdCountPerDay() { return mSuperSonicStoreAdCount; }
		public void SetSuperSonicStoreAdCountPerDay(int inValue) { mSuperSonicStoreAdCount = inValue; }

		public double GetSuperSonicAdTime() { return mSuperSonicAdTime; }
		public void SetSuperSonicAdTime(double inTime) { mSuperSonicAdTime = inTime; }

		public void SetFBRewardedVideoAdCountPerDay(int inCount) 
		{ 
			mFBRewardedVideoAdCount = inCount; 
		}
		
		public int GetFBRewardedVideoAdCountPerDay() 
		{ 
			return mFBRewardedVideoAdCount; 
		}

		public void SetAdMobRewardedVideoAdCountPerDay(int inCount) 
		{ 
			mAdMobRewardedVideoAdCount = inCount; 
		}
		
		public int GetAdMobRewardedVideoAdCountPerDay() { return mAdMobRewardedVideoAdCount; }

		public int GetCompletedCateringOrderCount() { return mCompletedCateringOrderCount; }
		public void SetCompletedCateringOrderCount(int inValue) { mCompletedCateringOrderCount = inValue; }

		public int GetNewIntroRecipeUnlockLevel() { return mNewIntroRecipeUnlockLevel; }
		public void SetNewIntroRecipeUnlockLevel(int inValue) { mNewIntroRecipeUnlockLevel = inValue; }

		public int GetCurrIAPPackType() { return mCurrIAPPackType; }
		public void SetCurrIAPPackType(int inValue) { mCurrIAPPackType = inValue; }

		public int GetFBChefStoreSlotsCount() { return mFBChefStoreSlotsCount; }
		public void SetFBChefStoreSlotsCount(int inCount) { mFBChefStoreSlotsCount = inCount; }

		public bool GetHasShownPicnicCatEvent() { return mHasShownPicnicCatEvent; }
		public void SetHasShownPicnicCatEvent(bool inValue) { mHasShownPicnicCatEvent = inValue; }

		public bool GetHasShownFBLoginAlertForFstHelpReq() { return mHasShownFBLoginAlertForFstHelpReq; }
		public void SetHasShownFBLoginAlertForFstHelpReq(bool inValue) { mHasShownFBLoginAlertForFstHelpReq = inValue; }

        public bool GetHasHiredThirdWaiter()
        {
            return mHasHiredThirdWaiter;
        }

        public void SetHasHiredThirdWaiter(bool inHasHired)
        {
            mHasHiredThirdWaiter = inHasHired;
        }
        
        public bool ShouldShowMattHelpReq()
        {
        	return mShouldShowMattHelpReq;
        }
        
        public void SetShouldShowMattHelpReq(bool inVal)
        {
        	mShouldShowMattHelpReq = inVal;
        }

        public bool HasCompletedMattHelpReq()
        {
        	return mHasCompletedMattHelpReq;
        }
        
        public void SetHasCompletedMattHelpReq(bool inVal)
        {
        	mHasCompletedMattHelpReq = inVal;
        }

        public bool HasShownSpecialGoalEventCloseAnim()
        {
            return mHasShownSpecialGoalEventCloseAnim;
        }

        public void SetHasShownSpecialGoalEventCloseAnim(bool inVal)
        {
            mHasShownSpecialGoalEventCloseAnim = inVal;
        }

        public bool HasShownDailyCalendarCloseAnim()
        {
            return mHasShownDailyCalendarCloseAnim;
        }

        public void SetHasShownDailyCalendarCloseAnim(bool inVal)
        {
            mHasShownDailyCalendarCloseAnim = inVal;
        }

        public bool HasShownDailyChallengeGoalCloseAnim()
        {
            return mHasShownDailyChallenegeGoalCloseAnim;
        }

        public bool HasShownFortuneHutArrowForOneReward()
        {
        	return mHasShownFortuneHutArrowForOneReward;
        }

        public bool HasShownFortuneHutArrowForTwoReward()
        {
        	return mHasShownFortuneHutArrowForTwoReward;
        }

        public void SetHasShownDailyChallengeGoalCloseAnim(bool inVal)
        {
            mHasShownDailyChallenegeGoalCloseAnim = inVal;
        }

        public void SetHasShownFortuneHutArrowForOneReward(bool inVal)
        {
        	mHasShownFortuneHutArrowForOneReward = inVal;
        }

        public void SetHasShownFortuneHutArrowForTwoReward(bool inVal)
        {
        	mHasShownFortuneHutArrowForTwoReward = inVal;
        }

        public bool GetHasAnyNewHelper()
        {
            return mHasAnyNewHelper;
        }

        public void SetHasAnyNewHelper(bool inHasAnyNewHelper)
        {
            mHasAnyNewHelper = inHasAnyNewHelper;
        }

        public bool GetHasShownChefCircleInfoAnim()
        {
            return mHasShownChefCircleInfoAnim;
        }

        public void SetHasShownChefCircleInfoAnim(bool inHasShownAnim)
        {
            mHasShownChefCircleInfoAnim = inHasShownAnim;
        }

        public bool GetIsRegisteredToPushNotif()
        {
            return mIsRegisteredToPushNotif;
        }

        public bool GetIsTomatoHarvested()
        {
            return mIsTomatoHarvested;
        }

        public void SetIsTomatoHarvested(bool inVal)
        {
            mIsTomatoHarvested = inVal;
        }

        public void SetIsRegisteredToPushNotif(bool inHasRegistered)
        {
            mIsRegisteredToPushNotif = inHasRegistered;
        }

		public void SetFBLikeDialogShowCount(int inCount)
		{
			mFBLikeDialogShowCount = inCount;
		}
		
		public int GetFBLikeDialogShowCount()
		{
			return mFBLikeDialogShowCount;
		}
		
		public void SetShowFBLikeDialogOnUpdate(bool inVal)
		{
			mShowFBLikeDialogOnUpdate = inVal;
		}
		
		public bool CanShowFBLikeDialogOnUpdate()
		{
			return mShowFBLikeDialogOnUpdate;
		}
		
		public void SetUseGardenRestGoodiesMaxLimit(bool inVal)
		{
			mUseGardenRestGoodiesMaxLimit = inVal;
		}
		
		public bool CanUseGardenRestGoodiesMaxLimit()
		{
			return mUseGardenRestGoodiesMaxLimit;
		}
		
		public void SetUseCaterUnlkGodyMaxLimit(bool inVal)
		{
			mUseCaterUnlkGodyMaxLimit = inVal;
		}
		
		public bool CanUseCaterUnlkGodyMaxLimit()
		{
			return mUseCaterUnlkGodyMaxLimit;
		}
		
		public void SetUseFBFriendAddGodyMaxLimit(bool inVal)
		{
			mUseFBFriendAddGodyMaxLimit = inVal;
		}
		
		public bool CanUseFBFriendAddGodyMaxLimit()
		{
			return mUseFBFriendAddGodyMaxLimit;
		}
		
		/// <summary>
		/// Has no access modifier, so it is private and callable only from inside
		/// SCUserDetailsManager, across all of its partial declarations.
		/// </summary>
		SCUserFBStarUpShareInfo GetFBStarUpShareInfo ()
		{
			return mFBStarUpShareInfo;
		}
		
		public bool GetIsThereAnyGoalAchievementToShow()
		{
			return mIsThereAnyGoalAchievementToShow;
		}

		public void SetIsThereAnyGoalAchievementToShow(bool inState)
		{
			mIsThereAnyGoalAchievementToShow = inState;
		}

		/// <summary>
		/// Day values are kept as doubles and the gift count as a separate int; nothing in these
		/// setters resets the count when the day value changes.
		/// </summary>
		public double GetChefCircleGiftDay () 
		{ 
			return mCurrentDayForChefCircleGift; 
		}
		
		public double GetInAppPurchaseProductFetchDay () 
		{ 
			return mInAppPurchaseProductFetchDay; 
		}
		
		public void SetChefCircleGiftDay (double inDayValue) 
		{ 
			mCurrentDayForChefCircleGift = inDayValue; 
		}
		
		public void SetInAppPurchaseProductFetchDay (double inDayValue) 
		{ 
			mInAppPurchaseProductFetchDay = inDayValue; 
		}
		
		public int GetChefCircleGiftCount () 
		{ 
			return mCurrentGiftSentCount; 
		}
		
		public void SetChefCircleGiftCount (int inCount) 
		{ 
			mCurrentGiftSentCount = inCount; 
		}
		
		public int GetFacebookFriendCount()
		{ 
			return mFacebookFriendCount; 
		}
		
		public void SetFacebookFriendCount(int inCount) 
		{ 
			mFacebookFriendCount = inCount; 
		}

		public int GetTotalFriendCount()
		{ 
			return mTotalFriendCount; 
		}
		
		public void SetTotalFriendCount(int inCount) 
		{ 
			mTotalFriendCount = inCount; 
		}
		
		public int GetRegisteredGiftReceivedCount () 
		{ 
			return mRegisteredGiftReceivedCount; 
		}
		
		public void SetRegisteredGiftReceivedCount (int inCount) 
		{ 
			mRegisteredGiftReceivedCount = inCount; 
		}
		
		public bool GetShouldShowNewGiftIcon() 
		{ 
			return mShouldShowNewGiftIcon; 
		}
		 
		public void SetShouldShowNewGiftIcon(bool inCount) 
		{ 
			mShouldShowNewGiftIcon = inCount; 
		}

        public bool GetShouldShowNewHelpRequestIcon()
        {
            return mShouldShowNewHelpRequestIcon;
        }

        public void SetShouldShowNewHelpRequestIcon(bool inCount)
        {
            mShouldShowNewHelpRequestIcon = inCount;
        }
		
		public int GetRegisHelpRequestReceivedCount () 
		{ 
			return mRegisteredRequestReceivedCount; 
		}
		
		public void SetRegisHelpRequestReceivedCount (int inCount) 
		{ 
			mRegisteredRequestReceivedCount = inCount; 
		}

		public int GetOrderNowState()
		{
			return mOrderNowState;
		}

		public int GetOrderedItem()
		{
			return mOrderedItem;
		}

		public double GetDailyBonusLoginTime()
		{
			return mDailyBonusLoginTime;
		}

		public int GetDailyBonusConsecutiveLoginCount()
		{
			return mConsecutiveLoginCount;
		}

		/// <summary>
		/// Increments the streak by one with no upper bound. DeleteInstance is the only place in
		/// this class that sets it back to 0.
		/// </summary>
		public void AddDailyBonusConsecutiveLoginCount()
		{
			mConsecutiveLoginCount++;
		}

		public bool IsDailyBonusCredited()
		{
			return mIsDailyBonusCredited;
		}

		public bool IsDailyBonusRandomGiftTapped()
		{
			return mIsDailyBonusRandomGiftTapped;
		}
		
		public bool CanCheckForMysteryReward()
		{
			return mCheckForMysteryReward;
		}
		
		public void SetCheckForMysteryReward(bool inVal)
		{
			mCheckForMysteryReward = inVal;
		}
		
		public int GetMysteryRewardType()
		{
			return mMysteryRewardType;
		}
		
		public void SetMysteryRewardType(int inType)
		{
			mMysteryRewardType = inType;
		}
		
		public string GetCurrVersionNumber()
		{
			return mCurrVersionNum;
		}
		
		public void SetCurrVersionNumber(string inNum)
		{
			mCurrVersionNum = inNum;
		}
		
		public SCUserBoosterPackInfo GetMysteryBoosterPackInfo()
		{
			return mMysteryBoosterPackInfo;
		}
		
		public SCRewardItemInfo GetMysteryRewardItemInfo()
		{
			return mMysteryRewardItemInfo;
		}
		
		public int GetStarUpGoalCount () { return mStarUpGoalCount; }
		public int GetStarUpCompletedGoalCount () { return mStarUpCompletedGoalCount; }
		public int GetXpCount() { return mXPCount; }
		public uint GetCurrentUserLevelNumber () { return mLevelNumber; }

		public double GetGoodiesRefillStartTime() { return mGoodiesRefillStartTime; }
		public double GetLastCashCreditAsGiftTime() { return mLastCashCreditAsGiftTime; }
		/// <summary>
		/// Returns mDecorPoints through an explicit int cast.
		/// </summary>
		public int GetDecorPointsCount () { return (int)mDecorPoints; }
		public int GetVIPPoints () { return mVIPPoints; }
		public void SetVIPPoints (int inPoints) { mVIPPoints = inPoints; }

		/// <summary>
		/// Chooses the level by scene. While SCUserSceneManager reports eSCUserSceneFriend, the
		/// visited friend's mFriendVIPLevel is returned, and otherwise the player's own mVIPLevel.
		/// For example, with mVIPLevel 3 and mFriendVIPLevel 1, the call returns 1 in the friend
		/// scene and 3 anywhere else. SetVIPLevel writes only the player's value.
		/// </summary>
		public int GetVIPLevel ()
		{ 
			int theReturn = mVIPLevel;
			if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend) {
				theReturn = mFriendVIPLevel;
			}
			return theReturn;

		}
		
		public void SetVIPLevel (int inLevel) { mVIPLevel = inLevel; }

		public double GetVIPStartTime () {
			return mVIPStartTime;
		}

		public void SetVIPStartTime (double inTime) {
			mVIPStartTime = inTime;
		}

		public int GetVIPDuration () {
			return mVIPDuration;
		}

		public void SetVIPDuration (int inDur) {
			mVIPDuration = inDur;
		}

		public bool GetHasCalculatedAllIAPForVIP () { 
			return mHasCalculatedAllIAPForVIP; }
		public void SetHasCalculatedAllIAPForVIP (bool inState) {
			mHasCalculatedAllIAPForVIP = inState; }

		public bool GetHasTappedVIPIntroButtonOnce () { 
			return mHasTappedVIPIntroButtonOnce; }
		public void SetHasTappedVIPIntroButtonOnce (bool inState) {
			mHasTappedVIPIntroButtonOnce = inState; }

		public SCUserFaceBookInfo GetFaceBookInfoOfUser () { return mUserFacebookInfo; }

		public void SetRestaurantLikes (int inLikes) 
		{
			mRestaurantLikes = inLikes;
		}

		/// <summary>
		/// Writes mRestaurantLikesByBot, which is separate from mBotRestaurantLikes, the field that
		/// SetBotRestaurantLikes and GetBotRestaurantLikes use.
		/// </summary>
		public void SetRestaurantLikesByBot (int inLikes) 
		{
			mRestaurantLikesByBot = inLikes;
		}

		public int GetRestaurantLikes () {
			return mRestaurantLikes; }

		public int GetRestaurantLikesByBot () { return mRestaurantLikesByBot; }

		public void SetFriendRestaurantLikes(int inLikes) 
		{ 
			mFriendRestaurantLikes = inLikes; 
		}
		
		public int GetFriendRestaurantLikes() 
		{ 
			return mFriendRestaurantLikes; 
		}

		public bool GetFriendHasHiredThirdWaiter()
		{
		    return mFriendHasHiredThirdWaiter; 			
		}

		public void SetBotRestaurantLikes (int inLikes) { mBotRestaurantLikes = inLikes; }
		public int GetBotRestaurantLikes () { return mBotRestaurantLikes; }

		public void SetRestaurantLikeLevel (int inLikeLevel) { 
			mRestaurantLikeLevel = inLikeLevel; 
		}

		public int GetRestaurantLikeLevel () { return mRestaurantLikeLevel; }

		/// <summary>
		/// Stores the caller's list itself, not a copy, so later changes by the caller, and the
		/// Clear in DeleteInstance, act on the same list object.
		/// </summary>
		public void SetPreviouslyLikedPlayerGameIDs (List<string> inGameIDs) 
		{
			mPreviouslyLikedPlayerGameIDs = inGameIDs;
		}

		public List<string> GetPreviouslyLikedPlayerGameIDs () 
		{
			return mPreviouslyLikedPlayerGameIDs;
		}

		/// <summary>
		/// Uses List.Contains, a linear scan with case-sensitive string equality; for example, a
		/// stored ID of "Ab" does not match "ab".
		/// </summary>
		public bool HasPlayerLikedPreviously (string inGameID) 
		{
			bool theReturn = false;
			if (mPreviouslyLikedPlayerGameIDs.Contains (inGameID)){
				theReturn = true;
			}
			return theReturn;
		}

		public void SetVisitorCountForToday (int inVisitorCount) { 
			mVisitorsCntForTody = inVisitorCount;
		}
		public int GetVisitorCountForToday () {
			return mVisitorsCntForTody;  }

		public void SetVisitorCountForWeek (int inVisitorCount) { mVisitorsCntForWeek = inVisitorCount; }
		public int GetVisitorCountForWeek () { return mVisitorsCntForWeek;  }

		public void SetVisitorCountOverAll (int inVisitorCount) { mVisitorsCntOverAll = inVisitorCount; }
		public int GetVisitorCountOverAll () { return mVisitorsCntOverAll; }

		public void SetLevelSessions (int inSessions) { mLevelSessions = inSessions; }
		public int GetLevelSessions () { return mLevelSessions; }

		/// <summary>
		/// Returns true when either flag is set; for example, mIsDataUpdated false with
		/// mIsSentToServer true still gives true. Both flags are false after DeleteInstance.
		/// </summary>
		public bool IsDataUpdated () 
		{ 
			return mIsDataUpdated || mIsSentToServer; 
		}

		/// <summary>
		/// Returns the stored dictionary itself, so callers that add or remove entries change the
		/// profile data directly.
		/// </summary>
		public Dictionary<string, SCRandomGiftInfo> GetSocialRandomGiftInfos () 
		{
			return mSocialRandomGiftInfos; 
		}
		
		public string GetRestaurantNameOfUser() { return mRestaurantName; }

		public double GetGameStartTime () 
		{ 
			return mGameStartTime; 
		}

		public double GetLastInAppTime () 
		{ 
			return mLastInAppTime; 
		}

		/// <summary>
		/// A plain read; DeleteInstance zeroes the break start time and free service count and sets
		/// the order-now state to 1.
		/// </summary>
		public double GetOrderNowBreakStartTime () 
		{ 
			return mOrderNowBreakStartTime; 
		}

		public int GetFreeServiceCount () 
		{ 
			return mFreeServiceCount; 
		}

		#endregion
	}
}

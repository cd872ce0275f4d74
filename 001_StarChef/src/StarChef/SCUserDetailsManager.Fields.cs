using UnityEngine;
using System.Collections.Generic;


namespace StarChef
{
	public partial class SCUserDetailsManager
	{
		/// <summary>
		/// One static instance is held for the whole class. The constructor does not set it.
		/// </summary>
		private static SCUserDetailsManager mInstance = null;
		
		/// <summary>
		/// The constructor reads this instance field. Field initializers run before the constructor
		/// body, so the default name is already set when it is copied into mRestaurantName.
		/// </summary>
		protected string SC_DEFAULT_REST_NAME = "MY_REST_NAME";
		/// <summary>
		/// The value -1 is kept outside the range of valid ids.
		/// </summary>
		protected int kSCInvalidId = -1;
		
		protected int mCoinsCount;
		protected int mCashCount;
		protected int mGoodiesCount;
		protected int mPurchasedGoodies;	
		protected int mXPCount;
		
		protected uint mLevelNumber;
		protected uint mStarRating;
		protected uint mDecorPoints;
		
		protected int mVisitorsCntForTody;
		protected int mVisitorsCntForWeek;
		protected int mVisitorsCntOverAll;
		
		//========================================================================
		// ChefsClub
		//========================================================================
		protected int mVIPPoints;
		protected int mVIPLevel;
		/// <summary>
		/// This is a time value, like the other double time fields. It stays 0 until VIP starts.
		/// </summary>
		protected double mVIPStartTime;
		/// <summary>
		/// The duration is counted in days. It starts at 0 for a new player.
		/// </summary>
		protected int mVIPDuration; // In Days..
		protected bool mHasCalculatedAllIAPForVIP;
		protected bool mHasTappedVIPIntroButtonOnce;
		
		protected double mGoodiesRefillStartTime;
		protected double mLastCashCreditAsGiftTime;
		
		protected bool mHasShownLoginBonusText;
		protected bool mHasShownFBLoginBonusText;
		
		/// <summary>
		/// The keys are uint ids and the values are counts. A new player starts with an empty map.
		/// </summary>
		protected Dictionary<uint, int> mCollectibleMap;
		
		protected  SCUserFaceBookInfo mUserFacebookInfo;
		
		/// <summary>
		/// These lists are keyed by Facebook id and hold a time value for each entry. A key repeats
		/// only by overwriting the existing entry.
		/// </summary>
		protected Dictionary< string, double > mGiftSentFriendList;
		protected Dictionary< string, double > mRequestedToFriendList;
		protected Dictionary< string, double > mAddFriendRequestIdList;
		
		protected string mRestaurantName;
		
		protected Dictionary< string, SCUserAchievementInfo > mAchievementInfos;
		
		protected List< string > mCompletedOfferPack;
		protected List< string > mViewedOfferPack;
		protected Dictionary< string, double > mOfferPackStartTimeList;
		
		protected List< SCGoalAcheivedInfo > mGoalAcheivedInfoList;
		
		//Tracks Inapp Offer
		protected SCOfferStore mInAppOfferInfo;
		
		//This arrayis used to maintain the already completed IAP info
		protected SCCompletedIAPOfferInfo mCompletedIAPOfferInfo;
		
		//This has cureent booster pack info
		protected SCUserBoosterPackInfo mBoosterPackInfo;
		
		//This has cureent Order Delivery Info
		protected SCUserOrderDeliveryOfferInfo mOrderDeliveryOfferInfo;

		//This has current Personal offer pack info
		protected SCUserOfferStore mPersonalOfferPackInfo;
		
		//This has current Combo offer pack info
		protected SCUserOfferStore mComboOfferPackInfo;

		//Tracks Video Ad Item Reward Info
		protected SCVideoAdItemRewardInfo mVideoAdItemRewardInfo;
		
		//Pool Party Info
		protected SCUserPoolPartyInfo mPoolPartyInfo;

		//Parking Lot Info
		protected SCUserParkingLotInfo mParkingLotInfo;

		//Lists Shown booster packs ids
		protected List<int> mShownBoosterPackIds;

		//Lists Viewed booster packs ids
		protected List<int> mViewedBoosterPackIds;
		
		//Tracks user fb progress rewards info
		protected Dictionary<int, SCUserFBRewardInfo> mUserFBRewardInfos;
		
		//Claimed special rewards Id list
		protected List<int> mClaimedSpecialRewardIds;
		
		//Holds info about the random gifts received
		protected Dictionary<string, SCRandomGiftInfo> mSocialRandomGiftInfos;
		
		protected int mLevelSessions;
		
		// ChefCircle 
		//key fb id
		protected List<SCRequestHelperInfo> mReqHelperInfo;
		//Contains the fb id's to whom gift sent  for store
		protected List<string> mGiftSentHelperList;
		
		//Contains the GoalIds which User has selected to complete
		protected Dictionary<int, double> mSpecialEventGoalIdList;
		/// <summary>
		/// Goal ids map to a time value. Both the special event and daily challenge maps start
		/// empty.
		/// </summary>
		protected Dictionary<int, double> mDailyChallengeGoalIdList;
		
		//Contains the decor items which User will recieve, if he completes the goals
		protected Dictionary<int, int> mSpecialEventDecorItemList;
		/// <summary>
		/// Goal ids map to decor item ids, and both maps start empty.
		/// </summary>
		protected Dictionary<int, int> mDailyChallengeDecorItemList;

		//Logged in friend details
		//id of the logged in user friend...who is he used for playing..
		protected uint mFriendLevelNumber;
		protected uint mFriendStarRating;
		protected SCUserFaceBookInfo mFriendFacebookInfo;
		protected string mFriendRestaurantName;
		protected int mFriendRestaurantLikes;
		protected bool mFriendHasHiredThirdWaiter;
		protected int mFriendVIPLevel;

		protected int mOrderServeCountForNote;

		//ParkEvent
		protected double mGameStartTime;
		protected double mLastInAppTime;
		
		protected int mMaxLimitOfGoodies;
		
		protected bool mCanRateApp;
		
		/// <summary>
		/// This flag stays false until the profile is loaded. The constructor sets it to false
		/// again.
		/// </summary>
		protected bool mIsLoaded = false;
		protected bool mIsLoggedInToFB = false;
		
		protected bool mHasShownRestaurantLikeDialog = false;
		
		protected double mCurrentDayForChefCircleGift;
		
		protected double mInAppPurchaseProductFetchDay;
		
		protected int mCurrentGiftSentCount;
		protected int mRegisteredGiftReceivedCount;
		protected int mRegisteredRequestReceivedCount;
		
		protected bool mShouldShowNewGiftIcon = false;
		protected bool mShouldShowNewHelpRequestIcon = false;
		
		//StarUP		
		protected SCStarUpState mStarUpState;
		protected int mStarUpGoalCount;
		protected int mStarUpCompletedGoalCount;
		
		protected int mFacebookFriendCount;
		protected int mTotalFriendCount;
		
		/// <summary>
		/// These two flags start false. The update token is not set by the constructor, so it keeps
		/// the default 0.
		/// </summary>
		protected bool mIsDataUpdated;
		protected bool mIsSentToServer;
		/// <summary>
		/// No value is assigned in the constructor, so the field holds the default 0.
		/// </summary>
		protected double mUpdateToken;
		protected bool mIsThereAnyGoalAchievementToShow;
		
		//Made to easily check if a player made an inapp or not, instead of looping through each time
		protected bool mHasMadeInApp;
		protected bool mHasMadeSubscriptionInApp;
		
		/// <summary>
		/// These sums are kept in float, so large totals lose precision in the low digits.
		/// </summary>
		protected float mTotalCostOfAllInApp; // Stores the Total Cost of all in app purchase the player made
		protected float mCostOfLastInApp;
		protected float mAdHideDuration;
		
		protected int mRestaurantLikes;
		protected int mRestaurantLikesByBot;
		protected int mBotRestaurantLikes;
		protected int mRestaurantLikeLevel;
		/// <summary>
		/// Game ids of players already liked. The list allows duplicates, so callers check with
		/// Contains before adding.
		/// </summary>
		protected List<string> mPreviouslyLikedPlayerGameIDs;
		
		///<summary>
		///This flag will decide whether to show chat boost ads on main menu or not..
		///</summary>
		protected bool mShowChatboostAds = false;
		protected bool mShowFbInterstitialAds = false;
		
		///
		/// This is used to show FB Like Dialog for first time if use havent liked StarChef in FB
		///
		protected int mFBLikeDialogShowCount = 0;
		protected bool mShowFBLikeDialogOnUpdate = false;
		
		//Keeps track of starup info that should get shared Via fb
		protected SCUserFBStarUpShareInfo mFBStarUpShareInfo;
		
		// This is manage for card feature
		// As garden restaurant has interactive dish rewards after getting specified number(6) of goodies 
		// vs for chef restaurant after getting specified number( 5) of goodies
		// so have created this flag
		protected bool mUseGardenRestGoodiesMaxLimit;
		
		// This flag is Used to check if needs to give 10 goodies instead of 5 after unlocking Catering in Garden.
		protected bool mUseCaterUnlkGodyMaxLimit;
		
		
		// This flag is Used to check if to give 10 goodies instead of 5 after we add 1 friend limit on Module event
		protected bool mUseFBFriendAddGodyMaxLimit;
		
		
		//Temp  variables for animations in Main Menu view...will be null when he first reaches dish listviw
		protected int mTempGoodiesCountForAnimation;
		protected int mTempCoinsCountForAnimation;
		
		// Created to check whether the user is in normal mode or order now mode. To skip weekly bonus or store item bonus.
		protected int mOrderNowState;
		protected int mOrderedItem;
		
		//Stop every thing and complete
		protected double mOrderNowBreakStartTime;
		
		protected int mFreeServiceCount;
		
		//Create protection for random goodies cheat
		protected double mDailyBonusLoginTime;
		protected int mConsecutiveLoginCount;
		protected bool mIsDailyBonusCredited;
		protected bool mIsDailyBonusRandomGiftTapped;
		
		//Mystery Reward Flags..
		protected bool mCheckForMysteryReward;
		protected int mMysteryRewardType;
		protected string mCurrVersionNum;
		protected SCUserBoosterPackInfo mMysteryBoosterPackInfo;
		protected SCRewardItemInfo mMysteryRewardItemInfo;
		
		#region vungle
		protected double mVungleAddTime;
		
		protected int mVungleAddCount;
		
		protected int mTapjoyAdCount;
		protected double mTapjoyOfferWallTime;
		
		protected int mTapjoyOfferWallRewardAmount;
		protected int mTapjoyUserViewedAdCount;
		
		protected double mTapjoyAddTime;
		protected int mSuperSonicAdCount;
		protected int mSuperSonicStoreAdCount;
		protected double mSuperSonicAdTime;
		
		protected int mFBRewardedVideoAdCount;
		protected int mAdMobRewardedVideoAdCount;	
		
		protected double mPersonalOfferPackTime;
		protected int mPersonalOfferPackCount;
		
		#endregion
		
		protected int mRandomFrdTempCnt;
		
		protected int mCompletedCateringOrderCount;
		
		///
		/// Will track the unlocked recipe level.. (for new users)...
		///
		protected int mNewIntroRecipeUnlockLevel;
		
		protected int mCurrIAPPackType;
		
		//Request Helper Feature AVAIL Count
		protected int mSpeedyServingsCount;

		///
		/// Will identify if player has seen the Pic Nick Catering Event
		///
		protected bool mHasShownPicnicCatEvent;
		
		///<summary>
		/// Will identify if player has seen the FB login alert for first time help req (Where we show goal name and image)
		///</summary>
		protected bool mHasShownFBLoginAlertForFstHelpReq;
		
		//With Project 31, we are facing application pause issue and some things are not saved in server
		//This flag will be helpful to get this stats..
		protected bool mHasHiredThirdWaiter = false;

		///Need to keep track of new helpers added in last session
		protected bool mHasAnyNewHelper = false;
		
		protected bool mHasShownChefCircleInfoAnim = false;
		
		protected bool mIsRegisteredToPushNotif = false;
		
		protected bool mIsTomatoHarvested;
		
		//Will decide if to show the matt Help Req
		protected bool mShouldShowMattHelpReq = false;
		protected bool mHasCompletedMattHelpReq = false;
		
		//Will identify whether special event close anim is shown or not
		protected bool mHasShownSpecialGoalEventCloseAnim;
		
		//Will identify whether daily calendar close anim is shown or not
		protected bool mHasShownDailyCalendarCloseAnim;
		protected bool mHasShownDailyChallenegeGoalCloseAnim;
		
		//Hut Arrow
		protected bool mHasShownFortuneHutArrowForOneReward;
		protected bool mHasShownFortuneHutArrowForTwoReward;
		
		//Chef store related data
		protected int mFBChefStoreSlotsCount;
		protected int mChefStoreSpentForPlot;
		/// <summary>
		/// Chef store purchases and sales are keyed by int id. These two dictionaries are allocated
		/// in the constructor.
		/// </summary>
		protected Dictionary<int, SCTransactionInfo> mChefStorePurchaseInfos;
		protected Dictionary<int, SCTransactionInfo> mChefStoreSellInfos;
		
		protected Dictionary<int, SCUserEventInfo> mUserEventInfos;
		
		/// <summary>
		/// For both appliance and decorative offers, the info maps start empty and all times,
		/// segment ids and durations start at 0.
		/// </summary>
		protected Dictionary<int, int> mApplianceOfferInfo;//Tracks the appliance affer
		protected double mApplianceOfferStartTime;
		protected double mApplianceFreqStartTime;
		protected int mApplianceOfferSegId;
		protected int mApplianceOfferDuration;
		
		protected Dictionary<int, int> mDecorativeOfferInfo; //Tracks the Decorative Offer
		protected double mDecorativeOfferStartTime;
		protected double mDecorativeFreqStartTime;
		protected int mDecorativeOfferSegId;
		protected int mDecorativeOfferDuration;
		
		//Tracks Deco Goal Achievement
		protected Dictionary<int, bool> mDecoGoalAcheiInfo;
		
		//Tracks the hats purchase .. Hat Id vs Qty
		protected Dictionary<int, int> mChefHatsInfos;
		
		//Video Ad Placement
		protected int mVideoAdPlacement = (int)eVideoAdPlacement.eVideoAdPlacementTerrain;
		
		//With project 31, zero star goal intro is not reflecting in users, so this data will be saved in server
		//so that can be retrived even if user installs game next day again
		protected bool mIsStarZeroGoalIntroduced = false;
		
		//Need to check if the pending transaction check is done once per session
		protected bool mIsCheckedForPendingTransaction = false;
		
		//Keeps Track how many inapp the player has made
		protected int mInAppPurchaseNumber;
		protected string mLastEventTriggered;
		
		//Will be used to keep track of the reward that got when player selected double reward
		//If he recieved double reward after watching video ad
		protected eSCVideo mClaimVideoRewardType;
		protected bool mShouldCreditRewardForVideoAds = false;
		
		//Distribution info id
		protected Dictionary<int, SCDistributionInfo> mDistributionInfos;
		
		//Fortune Hut
		protected bool mFortuneHutIntroDialogShown = false;
		protected bool mFortuneHutWaitingToCollect = false;
		protected int mFortuneHutRewardId = (int)eSCFortuneHutRewardId.kSC_InVALID;
		/// <summary>
		/// Idexed by eSCFortuneHutCurrencyTrialType
		/// </summary>
		protected Dictionary<int, int> mFortuneHutCurrencyTrialInfos;
		protected List<SCRewardItemInfo> mFortuneHutRewardItemInfos;
		
		/// <summary>
		/// A float literal assigned to a double converts implicitly. 0.0f becomes 0.0, and the same
		/// holds for the other time fields set with 0.0f.
		/// </summary>
		protected double mFortuneHutRewardGenerationTime = 0.0f;
		
		//Facebook invite friends for chef hat credit
		protected double mFBFriendChefHatCreditTime;
		
		//Hut Guy
		protected int mFortuneHutGuyAttireId;
		
		//Hint system 
		protected double mHintSystemSpawnTime;
		protected double mPlaceApplianceHintSpawnTime;
		protected int mPlaceApplicanceHintCount;
		protected double mVIPHintSpawnTime;
		protected double mPlaceTableHintSpawnTime;
		protected double mUnlockPlotHintSpawnTime;
		protected int mUnlockPlotHintCount;
		protected int mInAppPurchasedCoins;
		protected int mInAppPurchasedCash;
		protected int mInAppPurchasedGoodies;

		protected double mAcademyTrainingHintSpawnTime;
		protected double mWorkshopHintSpawnTime;
		
		///
		/// Will decide if need to show Catering Truck button
		///
		protected bool mCanShowCaterTruckBtn = false;
		protected bool mShouldShowCommunityTruckBtn = false;

		//Native Ad info
		protected Dictionary<int, SCUserNativeAdInfo> mNativeAdInfos;
		
		///This will be used to check if player should re-open the chef challenge view
		///This will be used to show the nect chef challenge level..
		///Ensure that we clear the chef challenge event upon reg dish complete	
		protected List<int> mCompletedChefChallengeEventIds;
		/// <summary>
		/// Completed event id lists start empty.
		/// </summary>
		protected List<int> mCompletedDailyCalendarEventIds;
		
		///Manages the button visibility
		protected bool mWasFBShareBtnActive = false;
		protected bool mWasReferFriendBtnActive = false;

		///Handle the level up
		protected bool mHasTappedLevelUpDialog;

		///Halloween event data..
		protected bool mShouldShowHalloweenGhostInFriend;
		protected bool mShouldShowHalloweenGhostInSelf;
		
		protected double mGhostAppearedTimeInSelf = 0.0f;
		protected double mGhostAppearedTimeInFriend = 0.0f;
		
		///Track the number of items removed from refrigerator this session
		protected int mStorageRefrigeratorItemRemoveCount = 0;
		
		///For showing native ad on the main menu rest listing
		public bool mHwnCoroutuineExecuting = false;
		
		///Tutorial Schema Type..
		protected int mTutorialSchemaType;
		
		///Temp vars ...
		protected int mChefChallengeDifficultyLevel = 0;
		protected int mChefChallengeEasyCookTime = 0;
		protected int mChefChallengeEasyGrowTime = 0;
		protected int mChefChallengeMediumCookTime = 0;
		protected int mChefChallengeMediumGrowTime = 0;
		protected int mChefChallengeHardCookTime = 0;
		protected int mChefChallengeHardGrowTime = 0;
		
		///Will identify if need to show the VIP system intro dialog...
		protected bool mShouldShowVIPSystemIntroDialog;
		
		///Holds the cuisine intro showed ids..
		protected List<int> mCuisineIntroShownIds;

		//Catering Truck system Variables
		protected bool mIsRedesignCoinsCredited;
		protected int mLastServerDownCreditId;

		//Temporary test variables
		private List<SCCateringHelperSendGiftInfo> mCateringHelperSendGiftInfoList;
		
		///Will decide if to show the btn...
		public bool mShouldShowRemyCrossPromoBtn = false;
		
		///Backup fields to save the download URLS
		///We need to have URL fields... (Urls may change in some case)
		public string mRemyCrossPromoPlayStoreURL;
		/// <summary>
		/// These URLs start as empty strings, not null.
		/// </summary>
		public string mRemyCrossPromoAppStoreURL;
		public string mRemyCrossPromoFacebookGameroomURL;
		public string mRemyCrossPromoBGImageURL;
		
		//Bool to check whether the user has visited Remy store
		public bool mHasVisitedRemyStoreLink = false;
		public bool mHasViewedRemyCrossPromotion = false;
		
		//Var to hold the new truck seg message id...
		public int mRemyCrossPromoSegMsgId = 0;

		//Flag to check if user has seen the welcome screen for the chef academy
		public bool mShouldShowAcademyIntroDlg;
		public bool mShouldResetFortuneHutDistribution;
		
		//Keeps track of the last Character upgrade (Chef Academy) session time..
		protected double mLastCharUpgradeEndTime = 0.0f;
		
		//Flag to check if user has seen the welcome screen for the Workshop
		protected bool mShouldShowWorkShopIntroDlg;
		
		///Need to identify after app installed..
		protected bool mUpdatePlayerDataOnAppUpdate;
		
		/// <summary>
		/// Upgrade end times start at 0. This means no academy or entity upgrade session has ended
		/// yet.
		/// </summary>
		protected double mLastEntityUpgradeEndTime = 0.0f;
		///player type on total inapp
		protected int mPlayerTypeOnToatalIAP = 0;
		
		//Flag to check if user has seen the PIL welcome screen
		protected  bool mShouldShowTelraRaIntroDlg;
		
		///This is to track how many free services has been used by him in dishes now feature
		protected int mPILJoeFreeServiceUsedCount = 0;

		//Temp var for plot const fast forward
		protected Dictionary< int, double > mReducedPlotConstructionTimeList;
		
		//Theme Related Member variables
		//Will decide if to show theme change dialog - Cuisine intro dialog selection in New Theme..
		protected bool mShouldShowThemeIntroDialog;
		
		protected bool mShouldShowRevChefChallengeIntroDlg;
		
		//Flag for checking if user has accepted the privacy policy in the first take.
        public bool mHasPlayerAcceptedPrivaryPolicy = false;
        /// <summary>
        /// Both privacy flags start false. The accepted state is public, while the saved state
        /// stays protected.
        /// </summary>
        protected bool mHasSavedPrivacyPolicyAcceptedState = false;

        /// <summary>
        /// Builds the default profile for a new player. Field initializers run first, and this body
        /// then assigns the same values again. A default changed only in a field initializer is
        /// overwritten here, so change both places together. Every collection is allocated here, so
        /// a new profile holds empty lists and dictionaries rather than null ones. The one
        /// reference left null is mInAppOfferInfo.
        /// </summary>
        public SCUserDetailsManager()
		{
			// Starting balances for a new player are 1000 coins, 100 cash and 10 goodies.
			mCoinsCount = 1000;
			mCashCount = 100;
			mGoodiesCount = 10;
			mPurchasedGoodies = 0;
			mXPCount = 0;
			
			// Level starts at 1 and star rating at 0. Both are uint, so any subtraction must not
			// go below zero, or it wraps to a large value.
			mLevelNumber = 1;
			mStarRating = 0 ;
			mDecorPoints = 0;

			//ChampsClub
			mVIPPoints = 0;
			mVIPLevel = 0;
			mVIPStartTime = 0.0f;
			mVIPDuration = 0;
			mHasCalculatedAllIAPForVIP = false;
			mHasTappedVIPIntroButtonOnce = false;
			
			//Restaurant like
			mRestaurantLikes = 1;
			mRestaurantLikesByBot = 0;
			// The bot like count starts at 1000, separate from the player's own likes and from the
			// likes given by bots.
			mBotRestaurantLikes = 1000;
			// The like level starts below zero, which sets it apart from every level reached by
			// counting likes.
			mRestaurantLikeLevel = -1;
			
			mVisitorsCntForTody = 0;
			mVisitorsCntForWeek = 0;
			mVisitorsCntOverAll = 0;
			
			
			mGoodiesRefillStartTime = 0;
			mLastCashCreditAsGiftTime = 0;
			
			mHasShownLoginBonusText = false;
			mHasShownFBLoginBonusText = false;
			
			mHasMadeInApp = false;
			mHasMadeSubscriptionInApp = false;
			
			mTotalCostOfAllInApp = 0;
			mCostOfLastInApp = 0;
			mAdHideDuration = 0.0f;
			
			mShowChatboostAds = false;
			mShowFbInterstitialAds = false;
			
			//Restaurant Card Related stuff
			mCanShowCaterTruckBtn = false;
			mWasFBShareBtnActive = false;
			mShouldShowCommunityTruckBtn = false;
			
			mFBLikeDialogShowCount = 0;
			mShowFBLikeDialogOnUpdate = false;
			
			mFBStarUpShareInfo = new SCUserFBStarUpShareInfo();
			
			//Logged in user details
			mUserFacebookInfo = new SCUserFaceBookInfo();
			// The Facebook fields are set to empty strings, not left null. String operations on
			// them then work before any login.
			mUserFacebookInfo.mFaceBookID  = string.Empty;
			mUserFacebookInfo.mFaceBookName = string.Empty;
			mUserFacebookInfo.mFaceBookImage = string.Empty;
			
			// The restaurant name starts as the placeholder from SC_DEFAULT_REST_NAME. A check for
			// an unnamed restaurant can compare against that constant.
			mRestaurantName = SC_DEFAULT_REST_NAME;
			
			//ParkEvent
			mGameStartTime = 0.0f;
			mLastInAppTime = 0.0f;
			
			// The goodies cap starts at 0. It must be set before any limit check uses it.
			mMaxLimitOfGoodies = 0;
			
			// Rating the app starts allowed.
			mCanRateApp = true;
			
			mIsLoaded = false;
			mIsLoggedInToFB = false;
			
			mHasShownRestaurantLikeDialog = false;
			
			// ChefCircleGift
			mCurrentDayForChefCircleGift = 0.0f;
			
			mInAppPurchaseProductFetchDay = 0.0f;
			
			mCurrentGiftSentCount = 0;
			mRegisteredGiftReceivedCount = 0;
			mRegisteredRequestReceivedCount = 0;
			mStarUpGoalCount = 0;
			mStarUpCompletedGoalCount = 0;
			
			mFacebookFriendCount = 0;
			mTotalFriendCount = 0;
			
			// StarUp
			mStarUpState = new SCStarUpState();
			
			// Every StarUp counter is zeroed explicitly on the new state object.
			mStarUpState.mInstalledTableCount = 0;
			mStarUpState.mInstalledRestDecoCount = 0;
			mStarUpState.mInstalledKitcDecoCount = 0;
			mStarUpState.mInstalledFarmDecoCount = 0;
			mStarUpState.mInstalledGardenDecoCount = 0;
			mStarUpState.mHiredCheffCount = 0;
			mStarUpState.mAddedFriendCount =0;
			mStarUpState.mUnlockedTerrainPlotsCount = 0;
			
			//Catering Truck system Variables
			mIsRedesignCoinsCredited = false;
			
			mIsDataUpdated = false;
			mIsSentToServer = false;
			
			mIsThereAnyGoalAchievementToShow = false;
			
			mShouldShowNewGiftIcon = false;
			mShouldShowNewHelpRequestIcon = false;
			
			//Created this to avoid local notif..
			mTempGoodiesCountForAnimation = -1;
			mTempCoinsCountForAnimation = -1;
			
			// This is the only offer holder left null; all the others below are allocated. Code
			// that reads it must check for null until it is assigned.
			mInAppOfferInfo = null;
			
			//Offer Packs store related
			mCompletedIAPOfferInfo = new SCCompletedIAPOfferInfo();
			mBoosterPackInfo = new SCUserBoosterPackInfo();
			mOrderDeliveryOfferInfo = new SCUserOrderDeliveryOfferInfo();
			mPersonalOfferPackInfo= new SCUserOfferStore();
			mComboOfferPackInfo = new SCUserOfferStore();

			mVideoAdItemRewardInfo = new SCVideoAdItemRewardInfo();
			
			mPoolPartyInfo = new SCUserPoolPartyInfo();

			mParkingLotInfo = new SCUserParkingLotInfo();

			mLastServerDownCreditId =0;
			
			//ChefCircle 
			mFriendLevelNumber = 1;
			mFriendStarRating = 0;
			mFriendFacebookInfo = new SCUserFaceBookInfo();
			// The friend's profile uses the same empty-string defaults as the player's own
			// Facebook info. Its level starts at 1 and its likes at 1, to match a new player's own
			// defaults.
			mFriendFacebookInfo.mFaceBookID  = string.Empty;
			mFriendFacebookInfo.mFaceBookName = string.Empty;
			mFriendFacebookInfo.mFaceBookImage = string.Empty;
			mFriendRestaurantName = string.Empty;
			mFriendRestaurantLikes = 1;
			mFriendHasHiredThirdWaiter = false;
			mFriendVIPLevel = 0;
			
			// All three alternative goodies-cap flags start off, so the default cap is used until
			// a feature turns one on.
			mUseGardenRestGoodiesMaxLimit = false;
			mUseCaterUnlkGodyMaxLimit = false;
			mUseFBFriendAddGodyMaxLimit = false;
			
			// Created to check whether the user is in normal mode or order now mode. To skip weekly bonus or store item bonus.
			mOrderNowState = 1;
			mOrderedItem = 0;
			
			//Stop every thing and complete
			mOrderNowBreakStartTime =0.0f; 
			
			mFreeServiceCount = 0;
			
			//Random goodies cheat
			mDailyBonusLoginTime = 0;
			mConsecutiveLoginCount = 0;
			
			mIsDailyBonusCredited = false;
			mIsDailyBonusRandomGiftTapped = false;
			
			//Mystery Reward Flags
			mCheckForMysteryReward = true;
			mMysteryRewardType = 0;
			mMysteryBoosterPackInfo = new SCUserBoosterPackInfo();
			mMysteryRewardItemInfo = new SCRewardItemInfo();
			
			// ********************************* //
			// ------------ OLD STUFF ---------- //
			mCurrVersionNum = string.Empty;
			
			// Vungle related variables
			mVungleAddTime = 0.0f;
			mVungleAddCount = 0;
			
			//Tapjoy
			mTapjoyAdCount = 0;
			mTapjoyOfferWallTime = 0.0f;
			mTapjoyOfferWallRewardAmount = 0;
			mTapjoyAddTime = 0.0f;
			mTapjoyUserViewedAdCount= 0;
			
			mPersonalOfferPackTime = 0.0f;
			mPersonalOfferPackCount = 0;
			
			//Super Sonic
			mSuperSonicAdTime = 0;
			mSuperSonicAdCount = 0;
			
			mSuperSonicStoreAdCount = 0;
			
			//Fb reward Video Ad..
			mFBRewardedVideoAdCount = 0;
			
			mAdMobRewardedVideoAdCount = 0;
			
			// ********************************* //
			
			mCompletedCateringOrderCount = 0;
			
			///Will track unlocked recipe level in new intro
			mNewIntroRecipeUnlockLevel = 0;
			
			//IAP Pack type
			mCurrIAPPackType = (int)SCIAPPackType.eSCIAPPackTypeNone;
			
			//Chef store related 
			//Used to track ,how many chef store slots user has purchased with fb credits
			mFBChefStoreSlotsCount = 0;
			mChefStoreSpentForPlot = 0;
			
			mHasShownPicnicCatEvent = false;
			
			mHasShownFBLoginAlertForFstHelpReq = false;
			
			// Collections
			mCollectibleMap = new Dictionary<uint, int>();
			
			// <<ChefCircle>>
			
			mGiftSentFriendList = new Dictionary< string, double >();
			mRequestedToFriendList = new Dictionary< string, double >();
			mAddFriendRequestIdList = new Dictionary< string, double >();
			
			mCompletedOfferPack = new List< string >();
			mViewedOfferPack = new List< string >();
			
			mGoalAcheivedInfoList = new List< SCGoalAcheivedInfo >();
			
			mOfferPackStartTimeList = new Dictionary< string, double >();
			
			mCuisineIntroShownIds = new List<int>();
			
			mUserFBRewardInfos = new Dictionary<int, SCUserFBRewardInfo>();
			
			mClaimedSpecialRewardIds = new List<int>();
			
			mSocialRandomGiftInfos = new Dictionary<string, SCRandomGiftInfo>();
			
			mReqHelperInfo = new List<SCRequestHelperInfo>();
			
			mGiftSentHelperList = new List<string>();
			
			mSpecialEventGoalIdList = new Dictionary<int, double>();
			mDailyChallengeGoalIdList = new Dictionary<int, double>();
			
			mSpecialEventDecorItemList = new Dictionary<int, int>();
			mDailyChallengeDecorItemList = new Dictionary<int, int>();

			mLevelSessions = 0;
			
			mRandomFrdTempCnt = 0;
			
			mHasHiredThirdWaiter = false;
			mHasAnyNewHelper=false;
			
			mHasShownChefCircleInfoAnim = false;
			
			//Notif
			mIsRegisteredToPushNotif = false;
			
			mIsTomatoHarvested = false;
			
			//Star Empty Intro
			mIsStarZeroGoalIntroduced = false;
			
			mIsCheckedForPendingTransaction = false;

			mSpeedyServingsCount = 0;
			
			// Video ads default to the terrain TV placement. This matches the field initializer.
			mVideoAdPlacement = (int)eVideoAdPlacement.eVideoAdPlacementTerrain;
			
			mShouldShowMattHelpReq = false;
			mHasCompletedMattHelpReq = false;
			
			mHasShownSpecialGoalEventCloseAnim = false;
			
			mHasShownDailyCalendarCloseAnim = false;
			
			mHasShownDailyChallenegeGoalCloseAnim = false;
			
			mHasShownFortuneHutArrowForOneReward = false;
			mHasShownFortuneHutArrowForTwoReward = false;
			
			// Offers..
			mApplianceOfferInfo = new Dictionary<int, int>();
			mApplianceOfferStartTime = 0.0f;
			mApplianceFreqStartTime = 0.0f;
			mApplianceOfferSegId = 0;
			mApplianceOfferDuration = 0;
			
			mDecorativeOfferInfo = new Dictionary<int, int>();
			mDecorativeOfferStartTime = 0.0f;
			mDecorativeFreqStartTime = 0.0f;
			mDecorativeOfferSegId = 0;
			mDecorativeOfferDuration = 0;
			
			mAchievementInfos = new Dictionary<string, SCUserAchievementInfo>();
			
			mPreviouslyLikedPlayerGameIDs = new List<string>();
			mShownBoosterPackIds = new List<int>();
			mViewedBoosterPackIds = new List<int>();
			
			//Native Ad
			mNativeAdInfos = new Dictionary<int, SCUserNativeAdInfo>();
			
			// No video reward is being claimed. This pairs with the credit flag below, which is
			// false.
			mClaimVideoRewardType = eSCVideo.eSCVideoAdNone;
			mShouldCreditRewardForVideoAds = false;
			
			// The purchase number starts at 1 even though mHasMadeInApp is false. It does not
			// equal the count of purchases made so far.
			mInAppPurchaseNumber = 1;
			mLastEventTriggered = string.Empty;
			
			//Events
			mUserEventInfos = new Dictionary<int, SCUserEventInfo>();
			
			mFortuneHutCurrencyTrialInfos = new Dictionary<int, int>();
			mFortuneHutRewardItemInfos = new List<SCRewardItemInfo>();
			
			mFBFriendChefHatCreditTime = 0.0f;
			
			mDecoGoalAcheiInfo = new Dictionary<int, bool>();
			
			mDistributionInfos = new Dictionary<int, SCDistributionInfo>();
			
			mChefHatsInfos = new Dictionary<int, int>();
			
			mFortuneHutRewardGenerationTime = 0.0f;
			// The reward id starts at the invalid marker, so no Fortune Hut reward is pending.
			mFortuneHutRewardId = (int)eSCFortuneHutRewardId.kSC_InVALID;
			mFortuneHutIntroDialogShown = false;
			mFortuneHutWaitingToCollect = false;
			
			// The hut guy starts in the default attire.
			mFortuneHutGuyAttireId = (int)eSCFortunaGuyAttireType.koKk_Fortuna_Guy;
			
			mHintSystemSpawnTime = 0.0f;
			mPlaceApplianceHintSpawnTime = 0.0f;
			mVIPHintSpawnTime = 0.0f;
			mPlaceTableHintSpawnTime = 0.0f;
			mUnlockPlotHintSpawnTime = 0.0f;
			mAcademyTrainingHintSpawnTime = 0.0f;
			mWorkshopHintSpawnTime = 0.0f;
			mPlaceApplicanceHintCount = 0;
			mUnlockPlotHintCount = 0;
			
			mInAppPurchasedCoins = 0;
			mInAppPurchasedCash = 0;
			mInAppPurchasedGoodies = 0;
			
			///Handle the level up
			mHasTappedLevelUpDialog = true;
			
			//Track the number of items removed from refrigerator this session
			mStorageRefrigeratorItemRemoveCount = 0;
			
			// Both ghost flags start true. Each is cleared on its own, by self or friend view.
			mShouldShowHalloweenGhostInSelf = true;
			mShouldShowHalloweenGhostInFriend = true;
			
			mGhostAppearedTimeInSelf = 0.0f;
			mGhostAppearedTimeInFriend = 0.0f;
			
			mHwnCoroutuineExecuting = false;
			
			mCompletedChefChallengeEventIds = new List<int>();
			mCompletedDailyCalendarEventIds = new List<int>();
			
			//Chef challenge temp params..
			mTutorialSchemaType = (int)eSCTutorialSchemaType.kSC_Tutorial_Player_Type;
				
			mChefChallengeDifficultyLevel = 0;
			mChefChallengeEasyCookTime = 0;
			mChefChallengeEasyGrowTime = 0;
			mChefChallengeMediumCookTime = 0;
			mChefChallengeMediumGrowTime = 0;
			mChefChallengeHardCookTime = 0;
			mChefChallengeHardGrowTime = 0;
			
			// Intro dialogs for VIP, academy, workshop, telrara, theme and reversed chef
			// challenge all start true. Each one then shows once until its flag is cleared.
			mShouldShowVIPSystemIntroDialog = true;
			
			//This will be send to server only if we have items in it..
			mCateringHelperSendGiftInfoList = new List<SCCateringHelperSendGiftInfo>();
			
			mShouldShowRemyCrossPromoBtn = false;
			
			mRemyCrossPromoPlayStoreURL = string.Empty;
			mRemyCrossPromoAppStoreURL = string.Empty;
			mRemyCrossPromoFacebookGameroomURL = string.Empty;
			mRemyCrossPromoBGImageURL = string.Empty;
			mHasVisitedRemyStoreLink = false;
			mHasViewedRemyCrossPromotion = false;
			mRemyCrossPromoSegMsgId = 0;
			
			mShouldShowAcademyIntroDlg = true;
			
			mShouldShowWorkShopIntroDlg = true;
			
			// This starts true, so the first Fortune Hut use resets the distribution.
			mShouldResetFortuneHutDistribution = true;
			
			mLastCharUpgradeEndTime = 0.0f;
			
			// This starts true, so the update step on app update also runs for a fresh profile.
			mUpdatePlayerDataOnAppUpdate  = true;
			
			mLastEntityUpgradeEndTime = 0.0f;
			
			mPlayerTypeOnToatalIAP = 0;
			
			mShouldShowTelraRaIntroDlg = true;
			
			mPILJoeFreeServiceUsedCount = 0;
			
			//player type intro ....
			mReducedPlotConstructionTimeList = new Dictionary< int, double >();
			
			//Theme stuff
			mShouldShowThemeIntroDialog = true;
			mShouldShowRevChefChallengeIntroDlg = true;
			
			mHasPlayerAcceptedPrivaryPolicy = false;
			mHasSavedPrivacyPolicyAcceptedState = false;
		}
	}
}

/*
 * Declares the shared vocabulary of the game: state and category enums, numbered event and
 * attribute codes, a catalogue of entity ids grouped in blocks of a thousand, the entity-type
 * positions those blocks line up with, a callback interface, and plain structs of level-keyed
 * limits and reward fields. No member carries behaviour. What other code relies on is each
 * member's numeric value, so renaming a member changes nothing at run time. Changing an explicit
 * value, or inserting a member ahead of implicitly numbered ones, shifts what every stored or
 * compared number means. Several enums start at 1 and leave their default value 0 unnamed, one
 * enum is a bit-flag set, and two entity ids are each shared by two names.
 */
namespace StarChef{

	/// <summary>
	/// Members take implicit values 0 to 3 in declaration order, so eSCDecorativeTabRestaurant is
	/// both the first tab and default(SCDecorativeTabNames). Inserting a member above
	/// eSCDecorativeTabGarden would move it from 3 to 4 for any code holding the number.
	/// </summary>
	public enum SCDecorativeTabNames {

		eSCDecorativeTabRestaurant,
		eSCDecorativeTabKitchen,
		eSCDecorativeTabBackyard,
		eSCDecorativeTabGarden
	}
	
	/// <summary>
	/// Idle is 0, so a new field or array element of this type starts as eSCDeliveryGuyStateIdle
	/// without any assignment; Riding is 1 and Wait is 2. The trailing comma after the last member
	/// is legal C# and adds nothing.
	/// </summary>
	public enum SCDeliveryGuyStateTypes{
	
		eSCDeliveryGuyStateIdle,
		eSCDeliveryGuyStateRiding,
		eSCDeliveryGuyStateWait,
	}

	/// <summary>
	/// None is 0 and the default; the rest count up in listing order: iPhone 1, iPhone5 2, iPad 3,
	/// iPhone6 4, iPhone6Plus 5, iPhoneX 6. The numbers follow listing order only, so a range test
	/// such as value &gt;= iPhone6 takes in iPhone6Plus and iPhoneX but leaves out iPad at 3.
	/// </summary>
	public enum SCDeviceType{
		None, 
		iPhone, 
		iPhone5,
		iPad, 
		iPhone6,
        iPhone6Plus,
        iPhoneX,
	}

	/// <summary>
	/// None is 0 and Anim is 1, so an unset parameter of this type reads as None.
	/// </summary>
	public enum SCDialogLoadParam {

		eSCDialogLoadParamNone,
		eSCDialogLoadParamAnim
	}
	
	/// <summary>
	/// Declared without an access modifier, so it is internal: other assemblies cannot name it, and
	/// a public method or field here cannot expose it without an inconsistent-accessibility compile
	/// error. Codes run 1 to 9 with no gaps; an unset field still holds 0, for which Enum.IsDefined
	/// returns false.
	/// </summary>
	enum SCEventAdInteractions{

		eSCEventAdInteractionsAttributeFANImpressions			= 1,
		eSCEventAdInteractionsAttributeFANClicks				= 2,
		eSCEventAdInteractionsAttributeChartboostImpressions	= 3,
		eSCEventAdInteractionsAttributeChartboostClicks			= 4,
		eSCEventAdInteractionsAttributeSupersonicViews			= 5,
		eSCEventAdInteractionsAttributeAdMobBannerImpressions	= 6,
        eSCEventAdInteractionsAttributeAdMobInterstitialImpressions = 7,
        eSCEventAdInteractionsAttributeFBRewardedVideoImpressions   = 8,
        eSCEventAdInteractionsAttributeAdMobRewardedVideoImpressions = 9,
    }

	/// <summary>
	/// Codes are explicit and run 1 to 34 without gaps, so the next sink appended would take 35;
	/// reusing a number would make two sinks indistinguishable once cast to int.
	/// default(SCEventCashSinksByLevel) is 0, which names no sink.
	/// </summary>
	public enum SCEventCashSinksByLevel{

		eSCEventCashSinksByLevelAttributeSinkGoodies						= 1,
		eSCEventCashSinksByLevelAttributeSinkGoodieLimitIncrease			= 2,
		eSCEventCashSinksByLevelAttributeSinkUtilityUpgrade					= 3,
		eSCEventCashSinksByLevelAttributeSinkSpecialUtilityUpgrade			= 4,
		eSCEventCashSinksByLevelAttributeSinkApplianceSlotUpgrade			= 5,
		eSCEventCashSinksByLevelAttributeSinkOrderBypass					= 6,
		eSCEventCashSinksByLevelAttributeSinkDishBypass						= 7,
		eSCEventCashSinksByLevelAttributeSinkStaffBypass					= 8,
		eSCEventCashSinksByLevelAttributeSinkTerrainBypass					= 9,
		eSCEventCashSinksByLevelAttributeSinkApplianceBypass				= 10,
		eSCEventCashSinksByLevelAttributeSinkDecorBypass					= 11,
		eSCEventCashSinksByLevelAttributeSinkTablesBypass					= 12,
		eSCEventCashSinksByLevelAttributeSinkSoilPlotsBypass				= 13,
		eSCEventCashSinksByLevelAttributeSinkStoreItemBypass				= 14,
		eSCEventCashSinksByLevelAttributeSinkInstantCook					= 15,
		eSCEventCashSinksByLevelAttributeSinkInstantHarvest					= 16,
		eSCEventCashSinksByLevelAttributeSinkAddChefStoreSlot				= 17,
		eSCEventCashSinksByLevelAttributeSinkClearChefStoreSlot				= 18,
		eSCEventCashSinksByLevelAttributeSinkFoodTruckSpeedUp				= 19,
		eSCEventCashSinksByLevelAttributeSinkServingSizeUpgrade				= 20,
		eSCEventCashSinksByLevelAttributeSinkCateringTimeExtend				= 21,
		eSCEventCashSinksByLevelAttributeSinkCateringCancel					= 22,
		eSCEventCashSinksByLevelAttributeSinkCallJoeDelivery				= 23,
		eSCEventCashSinksByLevelAttributeSinkCallJoeSpeedUp					= 24,
		eSCEventCashSinksByLevelAttributeSinkFortuneHut						= 25,
        eSCEventCashSinksByLevelAttributeSinkChefHats                       = 26,
        eSCEventCashSinksByLevelAttributeSinkChefCircleGift                 = 27,
        eSCEventCashSinksByLevelAttributeSinkMailBoxGift                    = 28,
        eSCEventCashSinksByLevelAttributeSinkStorageClear                   = 29,
        eSCEventCashSinksByLevelAttributeSinkParkingLotMaintenance          = 30,
        eSCEventCashSinksByLevelAttributesSinkJoeSpecialOfferDelivery       = 31,
        eSCEventCashSinksByLevelAttributeSinkMysterygiftbox                 = 32,
        eSCEventCashSinksByLevelAttributeSinkAcademyUpgradeSpeedUp = 33,
        eSCEventCashSinksByLevelAttributeSinkChefChallengeKeyCollection     = 34,

    }

    /// <summary>
    /// Explicit codes 1 to 15. They overlap numerically with the coin-source codes: 12 is
    /// eSCEventCashSourcesByLevelAttributeSourceIAP here but
    /// eSCEventCoinSourcesByLevelAttributeSourceLevelUp in the coin enum. A bare integer therefore
    /// identifies a source only when it is known which enum it came from.
    /// </summary>
    public enum SCEventCashSourcesByLevel{
		
		eSCEventCashSourcesByLevelAttributeSourceGiftsFromFriends			= 1,
		eSCEventCashSourcesByLevelAttributeSourceGiftbox					= 2,
		eSCEventCashSourcesByLevelAttributeSourceDailyLogin					= 3,
		eSCEventCashSourcesByLevelAttributeSourceParkingLot					= 4,
        eSCEventCashSourcesByLevelAttributeSourceFacebookLogin              = 5,
        eSCEventCashSourcesByLevelAttributeSourceFacebookShares             = 6,
        eSCEventCashSourcesByLevelAttributeSourceFacebookPageLike           = 7,
        eSCEventCashSourcesByLevelAttributeSourceRateUs                     = 8,
        eSCEventCashSourcesByLevelAttributeSourceForceUpdate                = 9,
        eSCEventCashSourcesByLevelAttributeSourceServerDown                 = 10,
        eSCEventCashSourcesByLevelAttributeSourceFacebookOffers             = 11,
        eSCEventCashSourcesByLevelAttributeSourceIAP                        = 12,
        eSCEventCashSourcesByLevelAttributeSourceFortuneHut                 = 13,
        eSCEventCashSourcesByLevelAttributeSourceLevelUp					= 14,
        eSCEventCashSourcesByLevelAttributeSourceReferFriend				= 15,
    }
		
	/// <summary>
	/// Codes 1 to 11 come first, then 12 to 45 are one code per academy role or workshop station
	/// level-up. The list has no gaps, so the highest code equals the member count, 45.
	/// </summary>
	public enum SCEventCoinSinksByLevel{

		eSCEventCoinSinksByLevelAttributeSinkAppliances						= 1,
		eSCEventCoinSinksByLevelAttributeSinkDecor							= 2,
		eSCEventCoinSinksByLevelAttributeSinkTables							= 3,
		eSCEventCoinSinksByLevelAttributeSinkStaff							= 4,
		eSCEventCoinSinksByLevelAttributeSinkTerrainPlot					= 5,
		eSCEventCoinSinksByLevelAttributeSinkSingerStageUpgrade				= 6,
		eSCEventCoinSinksByLevelAttributeSinkParkingLotUpgrade				= 7,
		eSCEventCoinSinksByLevelAttributeSinkFoodTruck						= 8,
		eSCEventCoinSinksByLevelAttributeSinkJoeDelivery					= 9,
		eSCEventCoinSinksByLevelAttributeSinkFortuneHut						= 10,
		eSCEventCoinSinksByLevelAttributeSinkParkingLotDirty				= 11,
        eSCEventCoinSinksByLevelAttributeSinkAcademyChefLevelUp             = 12,
        eSCEventCoinSinksByLevelAttributeSinkAcademyJnrChefLevelUp             = 13,
        eSCEventCoinSinksByLevelAttributeSinkAcademyWaiterLevelUp             = 14,
        eSCEventCoinSinksByLevelAttributeSinkAcademyGardenerLevelUp             = 15,
        eSCEventCoinSinksByLevelAttributeSinkAcademyDeliveryBoyLevelUp             = 16,
        eSCEventCoinSinksByLevelAttributeSinkAcademyOtherCharLevelUp             = 17,
        eSCEventCoinSinksByLevelAttributeSinkAcademyBuild             = 18,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopBuild             = 19,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopSoupStationLevelUp             = 20,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopBbqGrillLevelUp             = 21,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopSaladBarLevelUp             = 22,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopFoodCutterLevelUp             = 23,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopSauceStationLevelUp                 = 24,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopBlenderLevelUp             = 25,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopWoodFiredOvenLevelUp             = 26,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopSpiceGrinderLevelUp             = 27,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopJuicerNShakerLevelUp             = 28,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopPastaAndNoodleMakerLevelUp             = 29,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopOvenLevelUp             = 30,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopSushiBarLevelUp             = 31,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopFryerLevelUp             = 32,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopSauteStationLevelUp             = 33,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopIndianStationLevelUp             = 34,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopMexicanStationLevelUp             = 35,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopTortillaPressLevelUp             = 36,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopDessertCombiStationLevelUp             = 37,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopBeverageStationLevelUp             = 38,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopCandyPressLevelUp             = 39,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopSoilPlotsLevelUp             = 40,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopSoilLayersLevelUp             = 41,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopFoodTruckLevelUp             = 42,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopCateringTruckLevelUp             = 43,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopOfferBoothLevelUp             = 44,
        eSCEventCoinSinksByLevelAttributeSinkWorkshopOutDoorBBQLevelUp             = 45,
    }
    
    /// <summary>
    /// Codes run 1 to 18. Members 13 to 18 have names beginning eSCEventCashSources, but qualified
    /// by this enum they do not clash with SCEventCashSourcesByLevel. For example, the ReferFriend
    /// name here is 13, while the member of the same name in the cash enum is 15.
    /// </summary>
    public enum SCEventCoinSourcesByLevel{

		eSCEventCoinSourcesByLevelAttributeSourceDishesServed				= 1,
		eSCEventCoinSourcesByLevelAttributeSourceChefsStore					= 2,
		eSCEventCoinSourcesByLevelAttributeSourceFacebookOffer				= 3,
		eSCEventCoinSourcesByLevelAttributeSourceWineCounter				= 4,
		eSCEventCoinSourcesByLevelAttributeSourceGiftsFromFriends			= 5,
		eSCEventCoinSourcesByLevelAttributeSourceGiftbox					= 6,
		eSCEventCoinSourcesByLevelAttributeSourceDailyLogin					= 7,
		eSCEventCoinSourcesByLevelAttributeSourceCateringCompleted			= 8,
		eSCEventCoinSourcesByLevelAttributeSourceCateringBonus				= 9,
		eSCEventCoinSourcesByLevelAttributeSourceIAP						= 10,
		eSCEventCoinSourcesByLevelAttributeSourceFortuneHut					= 11,
        eSCEventCoinSourcesByLevelAttributeSourceLevelUp                    = 12,
        eSCEventCashSourcesByLevelAttributeSourceReferFriend                = 13,
        eSCEventCashSourcesByLevelAttributeSourceAcademyChefDishServed      = 14,
        eSCEventCashSourcesByLevelAttributeSourceAcademyChefOther           = 15,
        eSCEventCashSourcesByLevelAttributeSourceAcademyJnrChefDishServed   = 16,
        eSCEventCashSourcesByLevelAttributeSourceAcademyJnrChefOther        = 17,
        eSCEventCashSourcesByLevelAttributeSourceAcademyRoyDishesServed     = 18,
    }
		
	/// <summary>
	/// Two attribute codes, 1 and 2; 0 is unnamed.
	/// </summary>
	public enum SCEventCompletedLevel{

		eSCEventCompletedLevelAttributeCompletedLevel 			= 1,
		eSCEventCompletedLevelAttributeDaysSinceInstall			= 2,
	}

	/// <summary>
	/// Internal, like the other enums here declared without a modifier; codes 1 to 3 with no zero
	/// member.
	/// </summary>
	enum SCEventFBDeeplink{

		eSCEventFBDeepLinkRewardClaim			= 1,
		eSCEventFBDeepLinkRewardAlreadyClaimed	= 2,
		eSCEventFBDeepLinkRewardExpired			= 3,
	}
	
	/// <summary>
	/// Internal; codes 1 and 2, with 0 left unnamed.
	/// </summary>
	enum SCEventFBReferrals{

		eSCEventFBReferralsAttributeInviteSent		= 1,
		eSCEventFBReferralsAttributeConversions		= 2,
	}
	
	/// <summary>
	/// Internal; codes 1 and 2, with 0 left unnamed.
	/// </summary>
	enum SCEventGameReferral{

		eSCEventGameReferralInstallReward			= 1,
		eSCEventGameReferralReferralReward			= 2,
	}

	/// <summary>
	/// Codes 1 to 3 with no zero member, so default(SCEventGoodieSinksByLevel) matches no sink.
	/// </summary>
	public enum SCEventGoodieSinksByLevel{
	
		eSCEventGoodieSinksByLevelAttributeSinkIngredients			= 1,
		eSCEventGoodieSinksByLevelAttributeSinkSeeds				= 2,
		eSCEventGoodieSinksByLevelAttributeSinkWatering				= 3,
	}

	/// <summary>
	/// Codes 1 to 3 are the request counts and 4 to 6 the helped counts, in the same order. For
	/// each kind the helped code is the request code plus 3: cooking requests are 2 and cooking
	/// helped is 5.
	/// </summary>
	public enum SCEventHelp{

		eSCEventHelpAttributeWateringRequests					= 1,
		eSCEventHelpAttributeCookingRequests					= 2,
		eSCEventHelpAttributeCateringRequests					= 3,
		eSCEventHelpAttributeWateringHelped						= 4,
		eSCEventHelpAttributeCookingHelped						= 5,
		eSCEventHelpAttributeCateringHelped						= 6,
	}
	
	/// <summary>
	/// Internal; contiguous codes 1 to 5 with no zero member.
	/// </summary>
	enum SCEventTelraRaFunnel{

		eSCEventTelraRaAttributeActivate			= 1,
		eSCEventTelraRaAttributeFreeTrialDetails	= 2,
		eSCEventTelraRaAttributeStartTrial			= 3,
		eSCEventTelraRaAttributeAgreeTermsAndCondition = 4,
		eSCEventTelraRaAttributePurchaseSuccess = 5,
		}

	/// <summary>
	/// Explicit codes 1 to 19. Several names match attribute enums above: eSCEventHelp is 4 here
	/// while SCEventHelp lists its own codes 1 to 6, and the two numberings are independent. 0 has
	/// no member, so ToString on a default SCEventType returns "0".
	/// </summary>
	public enum SCEventType{

		eSCEventCompletedLevel			= 1,
		eSCEventTutorials				= 2,
		eSCEventStarUp					= 3,
		eSCEventHelp					= 4,
		eSCEventIAPTransaction			= 5,
		eSCEventCoinSinksByLevel 		= 6,
		eSCEventCoinSourcesByLevel		= 7,
		eSCEventCashSinksByLevel 		= 8,
		eSCEventCashSourcesByLevel		= 9,
		eSCEventGoodieSinksByLevel		= 10,
		eSCEventInAppPurchase			= 11,
		eSCEventAdInteractions			= 12,
		eSCEventFBReferrals				= 13,
		eSCEventGameReferral			= 14,
        eSCEventFBDeeplink				= 15,
        eSCChefhatSinksByLevel 		    = 16,
        eSCChefHatsSourcesByLevel 		= 17,
        eSCTelraRaFunnel 		= 18,
        eSCEventAppleMusic = 19
    }

    /// <summary>
    /// Internal value type whose two ints start at 0. Reading it from a List&lt;T&gt; indexer
    /// yields a copy, so list[i].mCash = x does not compile and changes must be written back as a
    /// whole struct.
    /// </summary>
    struct SCFBCashRewardInfo
    {
        public int mLevel;
        public int mCash;
    }

    /// <summary>
    /// Implicit 0 to 3, with None as the default.
    /// </summary>
    public enum SCFBOGShareSource{

		eSCFBOGShareSourceNone,
		eSCFBOGShareSourceLevelUp,
		eSCFBOGShareSourceStarUp,
		eSCFBOGShareSourceRecipe
	}
	
	/// <summary>
	/// None 0, Claimed 1, Disclaimed 2; a state that was never set reads as None, neither claimed
	/// nor disclaimed.
	/// </summary>
	public enum SCFBRewardState{

		eSCFBRewardStateNone,
		eSCFBRewardStateClaimed,
		eSCFBRewardStateDisclaimed
	}
	
	/// <summary>
	/// Explicit codes 1 to 5; 0 names no reward type, so an unset SCFBRewardType fails
	/// Enum.IsDefined.
	/// </summary>
	public enum SCFBRewardType{

		eSCRewardTypeCash				= 1,
		eSCRewardTypeCoins				= 2,
		eSCRewardTypeXP					= 3,
		eSCRewardTypeGoodies			= 4,
		eSCRewardTypeGameEntity			= 5

	}

	/// <summary>
	/// None 0, Cash 1, Goodies 2, with None as the default.
	/// </summary>
	public enum SCFBShareRewardType{

		eSCFBShareRewardTypeNone,
		eSCFBShareRewardTypeCash,
		eSCFBShareRewardTypeGoodies
	}

	/// <summary>
	/// Callback set of six members, all of which a class implementing it must supply. None takes
	/// arguments or returns a value, so each call only signals that an operation finished or
	/// failed. Accept has separate completed and failed members, while the other operations have
	/// only one member each.
	/// </summary>
	public interface SCFacebookFriendInfoDelegate{
	
		void GetFriendsCompleted();
		void SendOrRequestGiftCompleted();
		void GetRequestOrGiftFromFriendCompleted();
		void RandomChefFetchFailed();
		void NotifyAcceptCompleted();
		void NotifyAcceptFailed();
	}
	
	/// <summary>
	/// None is 0 and Soil is 1; the crop kinds take 2 to 5 in listing order. A test value &gt;=
	/// eSCFarmItemTypeCropDwarf therefore picks out every crop kind and excludes both None and
	/// Soil.
	/// </summary>
	public enum SCFarmItemSubTypes{

		eSCFarmItemTypeNone,
		eSCFarmItemTypeSoil,
		eSCFarmItemTypeCropDwarf,
		eSCFarmItemTypeCropMedium,
		eSCFarmItemTypeCropTree,
		eSCFarmItemTypeCropBig
	}

	public struct SCFestiveRewardInfo{

		/// <summary>
		/// mRewardType is a plain int, so any number fits and nothing in the type ties it to a
		/// particular reward enum.
		/// </summary>
		public int mRewardType;
		/// <summary>
		/// Defaults to null rather than an empty string when the struct is created without
		/// initialisers.
		/// </summary>
		public string mRewardName;
		/// <summary>
		/// Start and end are doubles with no unit fixed here; both default to 0.
		/// </summary>
		public double mRewardStartTime;
		public double mRewardEndTime;
	}

	/// <summary>
	/// Empty 0, KeptForSale 1, Purchased 2, Sold 3; a new slot reads as Empty.
	/// </summary>
	public enum SCFoodTruckItemStatus{

		eSCFoodTruckItemStateEmpty,
		eSCFoodTruckItemStateKeptForSale,
		eSCFoodTruckItemStatePurchased,
		eSCFoodTruckItemStateSold
	}
	
	/// <summary>
	/// Internal struct holding a single selector field; default(SCFoodTruckUpdateTarget) holds that
	/// field's default value.
	/// </summary>
	struct SCFoodTruckUpdateTarget{
	
		public Neuron.CSelectorWithParam mSelector;
	}

	/// <summary>
	/// None 0, Cash 1, Coin 2, Goodies 3; None is the default.
	/// </summary>
	public enum SCForceUpdateGiftType
	{
		eSCForceUpdateGiftTypeNone,
		eSCForceUpdateGiftTypeCash,
		eSCForceUpdateGiftTypeCoin,
		eSCForceUpdateGiftTypeGoodies
	}

	/// <summary>
	/// Internal; None 0, Generated 1, Selected 2, Credited 3, so an unset item reads as None.
	/// </summary>
	enum SCFortuneHutRewardItemState{

		eSCFortuneHutRewardItemStateNone,
		eSCFortuneHutRewardItemStateGenerated,
		eSCFortuneHutRewardItemStateSelected,
		eSCFortuneHutRewardItemStateCredited
	}
			
	/// <summary>
	/// Internal; implicit values from None 0 through ChefHats 7.
	/// </summary>
	enum SCFortuneHutRewardType{

		eSCFortuneHutRewardTypeNone,
		eSCFortuneHutRewardTypeCrops,
		eSCFortuneHutRewardTypeRecipes,
		eSCFortuneHutRewardTypeCoins,
		eSCFortuneHutRewardTypeGoodies,
		eSCFortuneHutRewardTypeDecor,
		eSCFortuneHutRewardTypeCash,
        eSCFortuneHutRewardTypeChefHats
	}
	
	/// <summary>
	/// Level-keyed limit record: mLevel pairs with a maximum and a per-day cap, all ints that
	/// default to 0.
	/// </summary>
	public struct SCFriendGiftCashLimitInfo{

		public int mLevel;
		public int mMaxCash;
		public int mPerDayLimit;
	}
	
	/// <summary>
	/// Same shape as the cash limit record, with mMaxCoins in place of mMaxCash.
	/// </summary>
	public struct SCFriendGiftCoinLimitInfo{

		public int mLevel;
		public int mMaxCoins;
		public int mPerDayLimit;
	}
	
	/// <summary>
	/// Same shape again, with mMaxGoodies as the maximum.
	/// </summary>
	public struct SCFriendGiftGoodiesLimitInfo{

		public int mLevel;
		public int mMaxGoodies;
		public int mPerDayLimit;
	}
	
	/// <summary>
	/// Has only a level and a per-day cap, with no maximum field.
	/// </summary>
	public struct SCFriendGiftIngredientLimitInfo{

		public int mLevel;
		public int mPerDayLimit;
	}
	
	/// <summary>
	/// mPriority is a string and is null until set.
	/// </summary>
	public struct SCFriendGiftPriorityInfo{

		public int mLevel;
		public string mPriority;
	}
	
	/// <summary>
	/// Same two fields as the ingredient record: a level and a per-day cap.
	/// </summary>
	public struct SCFriendGiftRecipeLimitInfo{

		public int mLevel;
		public int mPerDayLimit;
	}
	
	/// <summary>
	/// [System.Flags] lets values combine with |: eSCFriendTypeGC | eSCFriendTypeFB is 3, and
	/// ToString on it gives "eSCFriendTypeGC, eSCFriendTypeFB". A new member needs the next free
	/// power of two, 4, so that every combination stays distinct.
	/// </summary>
	[System.Flags]
	public enum SCFriendType{

		/// <summary>
		/// Being 0, this member is the empty set: x.HasFlag(eSCFreindTypeNone) is true for every x,
		/// so an equality test is needed to check for no friend type.
		/// </summary>
		eSCFreindTypeNone	= 0,
		eSCFriendTypeGC		= 1,
		eSCFriendTypeFB		= 2
	}

	/// <summary>
	/// Implicit values None 0 through MailBox 5, in listing order.
	/// </summary>
	public enum SCFriendVisitSource{

		eSCFriendVisitSourceNone,
		eSCFriendVisitSourceChefCircle,
		eSCFriendVisitSourceChefStore,
		eSCFriendVisitSourceFoodTruck,
		eSCFriendVisitSourceOrderNow,
		eSCFriendVisitSourceMailBox
	}

	/// <summary>
	/// Implicit values None 0 through Misc 7.
	/// </summary>
	public enum SCGameCharacterParts{
		
		eGameCharacterPartNone,
		eGameCharacterPartBag,
		eGameCharacterPartBody,
		eGameCharacterPartHair,
		eGameCharacterPartHat,
		eGameCharacterPartHead,
		eGameCharacterPartShoes,
		eGameCharacterPartMisc,
	}
	
	/// <summary>
	/// Explicit values 0, 2, 4 and 5 leave 1 and 3 unnamed: eSCGameConfigType3 is 4 and
	/// eSCGameConfigType5 is 5. Casting 1 or 3 to this type compiles, but Enum.IsDefined returns
	/// false. Type1 is 0 and so is the default.
	/// </summary>
	public enum SCGameConfigType{

		eSCGameConfigType1		= 0,
		eSCGameConfigType2		= 2,
		eSCGameConfigType3		= 4,
		eSCGameConfigType5		= 5,
	}
	
	/// <summary>
	/// Ids sit in blocks of a thousand that line up with SCGameEntityTypes positions. For example,
	/// 1001 to 1028 match eSCGameEntityTypeAppliance (1), 2001 to 2003 Storage (2), 6002 to 6031
	/// Actor (6) and 7001 to 7064 Recipe (7), up to 16001 to 16003 for PoolPartyGuest (16). Listing
	/// order is not numeric order, and Enum.GetValues returns the values sorted by number, not by
	/// declaration.
	/// </summary>
	public enum SCGameEntityId {

		/// <summary>
		/// The appliance block runs 1001 to 1028 with no names at 1005, 1022 and 1025; 1026 is
		/// listed before 1024, which changes nothing because every value is explicit.
		/// </summary>
		eSCGameEntityIdSaladBar				= 1001,
		eSCGameEntityIdWoodFireOven			= 1002,
		eSCGameEntityIdSoupStation			= 1003,
		eSCGameEntityIdBBQGrill				= 1004,
		eSCGameEntityIdTortillaPress		= 1006,
		eSCGameEntityIdOven					= 1007,
		eSCGameEntityIdFoodCutter			= 1008,
		eSCGameEntityIdChoppingTable		= 1009,
		eSCGameEntityIdBlender				= 1010,
		eSCGameEntityIdSpiceGrinder			= 1011,
		eSCGameEntityIdSaucer				= 1012,
		eSCGameEntityIdDishWasher			= 1013,
		eSCGameEntityIdPastaAndNoodleMaker	= 1014,
		eSCGameEntityIdBeverageStation		= 1015,
		eSCGameEntityIdJuicerAndShaker		= 1016,
		eSCGameEntityIdMexicanStation		= 1017,
		eSCGameEntityIdFryer				= 1018,
		eSCGameEntityIdSauteStation			= 1019,
		eSCGameEntityIdDesertCombiStation	= 1020,
		eSCGameEntityIdGardenBBq			= 1021,
        eSCGameEntityIdDimSumStation            = 1023,
        eSCGameEntityIdSushiBar                 = 1026,
        eSCGameEntityIdCandyPress           = 1024,
	    eSCGameEntityIdIndianStation        = 1027,
	    eSCGameEntityIdHawaiiStation        = 1028,


        eSCGameEntityIdRefrigerator			= 2001,
		eSCGameEntityIdSteamTable			= 2002,
		eSCGameEntityIdVegRack				= 2003,
        eSCGameEntityIdOutdoorWallLantern   = 3241,
        eSCGameEntityIdMacawRed = 3346,
        eSCGameEntityIdMacawBlue = 3347,
        eSCGameEntityIdMacawGreen = 3348,
        eSCGameEntityIdPoolPartySpotLight				= 3368,
        eSCGameEntityIdPoolPartyLadder				= 3370,
		eSCGameEntityIdTomato				= 4003,
        eSCGameEntityIdSoilPlot             = 4001,
        eSCGameEntityIdSoilLayer            = 4014,
		eSCGameEntityIdCream				= 5014,
		eSCGameEntityIdVegetableChef		= 6002,
		eSCGameEntityIdDefaultWaiter		= 6003,
		eSCGameEntityIdBakerChef			= 6004,
		eSCGameEntityIdGardener				= 6007,
		eSCGameEntityIdTedCleaner			= 6008,
		eSCGameEntityIdLindaJrChef			= 6009,
		eSCGameEntityIdSamJrChef			= 6010,
		eSCGameEntityIdSaladChef			= 6011,
		eSCGameEntityIdBBQChef				= 6012,
		eSCGameEntityIdSinger				= 6013,
		eSCGameEntityIdBartender			= 6014,
		eSCGameEntityIdFatWaiter			= 6015,
		eSCGameEntityIdPastryChef			= 6016,
		eSCGameEntityIdFryChef				= 6017,
		eSCGameEntityIdBruce				= 6018,
		eSCGameEntityIdGardener2			= 6019,
		eSCGameEntityIdGardenWaiter			= 6020,
		eSCGameEntityIdGardenChef			= 6021,
		eSCGameEntityIdCateringAsst			= 6023,
        eSCGameEntityIdDimSumChef               = 6024,
        eSCGameEntityIdThirdWaiter              = 6025,
        eSCGameEntityIdPoolPartyWaiter			= 6026,
        eSCGameEntityIdSushiChef                = 6027,
        eSCGameEntityIdIndianChef               = 6028,
        eSCGameEntityIdHawaiiChef               = 6029,
		eSCGameEntityIdFortuneHutGuy		= 6031,
		eSCGameEntityIdRoastedTomatoSoup	= 7001,
		eSCGameEntityIdMushroomSoup			= 7002,
		eSCGameEntityIdHamburger			= 7006,
		eSCGameEntityIdItalianEggSandwich	= 7009,
		eSCGameEntityIdPepperoniPizza		= 7013,
		eSCGameEntityIdChickenSatay			= 7015,
		eSCGameEntityIdHotAndSourSoup		= 7016,
		eSCGameEntityIdThaiPizza			= 7017,
		eSCGameEntityIdBBQChicken			= 7019,
		eSCGameEntityIdCaesarClubSandwich	= 7020,
		eSCGameEntityIdPotatoSalad			= 7021,
		eSCGameEntityIdItalianSausageStew	= 7023,
		eSCGameEntityIdItalianWeddingSoup	= 7024,
		eSCGameEntityIdMarinaraPizza		= 7025,
		eSCGameEntityIdGrilledTunaWithPesto =7026,
		eSCGameEntityIdSaladNicoise			= 7027,
		eSCGameEntityIdFrenchOnionSoup		= 7034,
		eSCGameEntityIdApplePie				= 7038,
		eSCGameEntityIdCarrotCake			= 7039,
		eSCGameEntityIdTruffleMousseCake	= 7040,
		eSCGameEntityIdChinesesNoodleSalad	= 7041,
		eSCGameEntityIdGingerChickenNoodleSoup = 7042,
		eSCGameEntityIdPadThaiNoodleSalad	= 7043,
		eSCGameEntityIdTacqueriaTacos		= 7045,
		eSCGameEntityIdVeggieQuesadillas	= 7047,
		eSCGameEntityIdFishAndChips			= 7050,
		eSCGameEntityIdFriedChicken			= 7051,
		eSCGameEntityIdShrimpEggRolls		= 7052,
		eSCGameEntityIdAppleFritterDoughnuts= 7054,
		eSCGameEntityIdChickenChalupas		= 7055,
		eSCGameEntityIdMexicanCeviche		= 7056,
		eSCGameEntityIdFalafelPita			= 7057,
		eSCGameEntityIdSpaghettiAndMeatballs= 7059,
		eSCGameEntityIdHaraBharaKebab		= 7060,
		eSCGameEntityIdPumpkinRisotto		= 7061,
		eSCGameEntityIdCheloKebab 			= 7062,
		eSCGameEntityIdVegetableChowmein	= 7063,
		eSCGameEntityIdTacoSalad			= 7064,
		eSCGameEntityIdDairyStore			= 9001,
		eSCGameEntityIdChefStore			= 9003,
		eSCGameEntityIdMeatStore			= 9004,
		eSCGameEntityIdSuperStore			= 9005,
        eSCGameEntityIdChefStatue           = 10040,
        eSCGameEntityIdForSaleBoard         = 10049,
        eSCGameEntityIDTree1                = 10065,
        eSCGameEntityIDTree3                = 10066,
		/// <summary>
		/// eSCGameEntityIdFoodTruckOne and eSCGameEntityIdFoodTruck share 10087, so they compare
		/// equal. A switch cannot list both as case labels, and Enum.GetName or ToString may return
		/// either name for that value.
		/// </summary>
		eSCGameEntityIdFoodTruckOne			= 10087,
		eSCGameEntityIdFoodTruck			= 10087,
		eSCGameEntityIdFoodTruckTwo			= 10088,
		eSCGameEntityIdRiverWave            = 10089,
		eSCGameEntityIdRiverLeaf1           = 10093,
		eSCGameEntityIdRiverLeaf2           = 10094,
        eSCGameEntityIdChefCallBooth        = 10095,
		eSCGameEntityIdCaterTruckOne		= 10107,
		/// <summary>
		/// eSCGameEntityIdCateringTruck repeats 10107 from eSCGameEntityIdCaterTruckOne, with the
		/// same effects as the food-truck pair; the next cater truck jumps to 10113.
		/// </summary>
		eSCGameEntityIdCateringTruck		= 10107,
		eSCGameEntityIdCaterTruckTwo		= 10113,
		eSCGameEntityIdCaterTruckThree		= 10114,
        eSCGameEntityIdCommunityTruck        = 10180,
        eSCGameEntityIdOfferWall            = 10115,
        eSCGameEntityIdCaterWaitBoard       = 10116,
        eSCGameEntityIdCaterBoard           = 10108,
        eSCGameEntityIdFortuneHut           = 10118,
        eSCGameEntityIdFBNAdBillboard       = 10120,
        eSCGameEntityIdFBNAdBuilding        = 10121,
        eSCGameEntityIdFBNAdSmallBoard      = 10122,

        /// <summary>
        /// 6022 is listed among the 10xxx ids but numerically belongs between 6021 and 6023 in the
        /// actor block; with an explicit value, its position in the listing changes nothing.
        /// </summary>
        eSCGameEntityIdDeliveryGuy			= 6022,
		eSCGameEntityIdRestaurantLikeTrophy = 10102,
		eSCGameEntityIdDailyLogin			= 10103,
        eSCGameEntityIdVideoAd              = 10104,
        eSCGameEntityIdNewsBox              = 10106,
        eSCGameEntityIdPoolPartyTub				= 10119,
        eSCGameEntityIdPoolPartyWater5				= 10133,
        eSCGameEntityIdPoolPartySlider				= 10155,
        eSCGameEntityIdPoolPartyShowerRoom				= 10156,
        eSCGameEntityIdPoolPartyTable4Top				= 10160,
        eSCGameEntityIdPoolPartyStatusBoard				= 10162,
        eSCGameEntityIdPoolPartyWaterWave1				= 10163,
        eSCGameEntityIdPoolPartyWaterWave2				= 10164,
        eSCGameEntityIdPoolPartyWaterWave3				= 10165,
        eSCGameEntityIdPoolPartyWaterWave4				= 10166,
        eSCGameEntityIdPoolPartyWaterWave5				= 10167,
        eSCGameEntityIdPoolPartyWaterWave6				= 10168,
        eSCGameEntityIdPoolPartyGuestHappinessBubble				= 10170,
        eSCGameEntityIdPoolPartyDirtyBoard				= 10171,
        eSCGameEntityIdPoolPartyMaintenanceBoard				= 10172,
        eSCGameEntityIdPoolPartyStage				= 10173,
        eSCGameEntityIdPoolPartyTrash				= 10174,
        eSCGameEntityIdPoolPartyWaterWave7				= 10175,
        eSCGameEntityIdPoolPartyRewardCallout				= 10176,
        eSCGameEntityIdPoolPartyMenuCallout				= 10177,
        eSCGameEntityIDCharityBox				= 10178,
        eSCGameEntityIDCharityBoard				= 10179,
        // Academy items //
        eSCGameEntityIDVIPLounge = 10186,
        eSCGameEntityIDAcademyBuilding = 10187,
        eSCGameEntityIDAcademyPillar = 10188,

        //Workshop items
        eSCGameEntityIDWorkshopDecor = 10189,
        eSCGameEntityIDWorkshopBuilding = 10190,
        eSCGameEntityIDChefChallengeBuilding = 10191,

        /// <summary>
        /// The 12xxx collectible ids come before the 11xxx ids in the listing. 12007 to 12012 line
        /// up with eSCGameEntityTypeCollectible (12), and 11001 to 11003 with Special (11).
        /// </summary>
        eSCGameEntityIdCollectibleCash				= 12007,
        eSCGameEntityIdCollectibleCoins				= 12008,
        eSCGameEntityIdCollectibleGoodies				= 12009,
        eSCGameEntityIdCollectibleXP				= 12010,
        eSCGameEntityIdCollectibleChefHatsStandard				= 12011,
        eSCGameEntityIdCollectibleChefHatsPremium				= 12012,
        eSCGameEntityIdMenuStand			= 11001,
		eSCGameEntityIdSingerStage			= 11002,
		eSCGameEntityIdWineCounter			= 11003,
        /// <summary>
        /// 15001 to 15006 line up with eSCGameEntityTypeCurrency (15), and the pool-party guests
        /// that follow at 16001 to 16003 line up with PoolPartyGuest (16).
        /// </summary>
        eSCGameEntityIdGoodies				= 15001,
        eSCGameEntityIdCoins				= 15002,
        eSCGameEntityIdCash					= 15003,
		eSCGameEntityIdChefHatsStandard		= 15004,
		eSCGameEntityIdChefHatsPremium		= 15005,
		eSCGameEntityIdWaiterSpeeedyService	= 15006,
		eSCGameEntityIdPoolPartyGuestWhiteFemaleSlim				= 16001,
		eSCGameEntityIdPoolPartyGuestWhiteMaleSlim				= 16002,
		eSCGameEntityIdPoolPartyGuestWhiteMaleFat				= 16003,
		/// <summary>
		/// 13007 falls in the 13xxx block, position 13, eSCGameEntityTypeOutsideTraffic.
		/// </summary>
		eSCGameEntityIdHalloweenGhost		= 13007,
        /// <summary>
        /// 10086, 10184 and 10185 fall in the 10xxx block, position 10, eSCGameEntityTypeTerrain.
        /// </summary>
        eSCGameEntityIdNameBoard            = 10086,
        eSCGameEntityRestaurantBoard2       = 10184,
        eSCGameEntityRestaurantBoard3       = 10185,

        /// <summary>
        /// Animated decorations that stop looping on low-end devices. Their catalogue numbers are
        /// not known here, so they sit at 17000 and above, where no entity type lies (the type is
        /// the id / 1000): no loaded entity matches them until they get their real numbers.
        /// </summary>
        eSCGameEntityIdCookbookReward1Star = 17001,
        eSCGameEntityIdCookbookReward2Star = 17002,
        eSCGameEntityIdCookbookReward3Star = 17003,
        eSCGameEntityIdCookbookReward4Star = 17004,
        eSCGameEntityIdCookbookReward5Star = 17005,
        eSCGameEntityIdCookbookReward6Star = 17006,
        eSCGameEntityIdAcademyCoachCTaro = 17007,
        eSCGameEntityIdAcademyWineAcad = 17008,
        eSCGameEntityIdAcademyWineCert = 17009,
        eSCGameEntityIdAcademyWineEduc = 17010,
        eSCGameEntityIdAcademyMendCou = 17011,
        eSCGameEntityIdAcademyService = 17012,
        eSCGameEntityIdAcademyTiki = 17013,
        eSCGameEntityIdTaskBoardBkgd = 17014,
        eSCGameEntityIdWorkshopProcedural = 17015,
        eSCGameEntityIdArcadePartyGame = 17016,
        eSCGameEntityIdArcadeDeflateGame = 17017,
    }

	/// <summary>
	/// Implicit numbering from None 0 gives Appliance 1, Storage 2, Decorative 3, FarmItems 4,
	/// Ingredients 5, Actor 6, Recipe 7, Customer 8, Store 9, Terrain 10, Special 11, Collectible
	/// 12, OutsideTraffic 13, ParkingLotPart 14, Currency 15 and PoolPartyGuest 16. A new type
	/// inserted anywhere before Count shifts every later value by one.
	/// </summary>
	public enum SCGameEntityTypes{

		eSCGameEntityTypeNone = 0,
		eSCGameEntityTypeAppliance,
		eSCGameEntityTypeStorage,
		eSCGameEntityTypeDecorative,
		eSCGameEntityTypeFarmItems,
		eSCGameEntityTypeIngredients,
		eSCGameEntityTypeActor,
		eSCGameEntityTypeRecipe,
		eSCGameEntityTypeCustomer,
		eSCGameEntityTypeStore,
		eSCGameEntityTypeTerrain,
		eSCGameEntityTypeSpecial,
		eSCGameEntityTypeCollectible,
        eSCGameEntityTypeOutsideTraffic,
        eSCGameEntityTypeParkingLotPart,
		eSCGameEntityTypeCurrency,
		eSCGameEntityTypePoolPartyGuest,
		/// <summary>
		/// Count comes out as 17, one past the last real type and equal to the number of members
		/// before it, None included. It can therefore size an array indexed by type.
		/// </summary>
		eSCGameEntityTypeCount,
		// Kinds of scene objects that the object store (SCGameObjectManager) and the profile
		// loader test for. No entity id gives them (id / 1000 stays below 100), so they sit after
		// the Count sentinel and leave it unchanged.
		eSCActionKitchenObject = 100,
		/// <summary>
		/// Numbering continues from 100: UIShader 101, GameTransform 102, Replaceable 103, Scenery
		/// 104, Object 105, ActionSpot 106 and Utility 107.
		/// </summary>
		eSCUIShaderObject,
		eSCGameTransformObject,
		eSCReplaceableObject,
		eSCSceneryObject,
		eSCObject,
		eSCActionSpotObject,
		eSCUtilityObject,
		/// <summary>
		/// Takes 108; despite its eSCGameEntityType prefix, it sits in the scene-object range after
		/// Count rather than among the entity types below 17.
		/// </summary>
		eSCGameEntityTypeColorable
	}
	
}

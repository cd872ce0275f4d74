/*
 * Enumerations and plain data structs for special objects, store and storage kinds, tutorial step
 * tags, vehicle states, VIP benefits and video ad reward settings. Most enums set every value
 * explicitly, so their numbers do not depend on order. SCTutorialStepsEnum and SCTutHighlightTypes
 * count up implicitly instead, so inserting a member there renumbers everything after it. The
 * structs hold only public fields with no checks, and each field starts at 0 or null in a default
 * instance.
 */
using System.Xml.Serialization;

namespace StarChef 
{
public enum SCSpecialDecorativeObjectStates
{
	/// <summary>
	/// Idle at 0 is what an unset field holds; Buy, Generating and Complete follow as 1 to 3.
	/// </summary>
	eSCSpecialDecorativeObjectStateIdle				=	0,
	eSCSpecialDecorativeObjectStateBuy				=	1,
	eSCSpecialDecorativeObjectStateGenerating		=	2,
	eSCSpecialDecorativeObjectStateComplete			=	3
};

public enum SCSpecialDecorativeObjectTags
{
	eSCSpecialDecorativeObjectBubble = 29347,
	
};

public enum SCSpecialObjectStates
{
	/// <summary>
	/// Unlike SCSpecialDecorativeObjectStates, this list also has Training at 4, after Complete at
	/// 3.
	/// </summary>
	eSCSpecialObjectStateIdle			=	0,
	eSCSpecialObjectStateStarted		=	1,			
	eSCSpecialObjectStateHalfDone		=	2,
	eSCSpecialObjectStateComplete		=	3,
	eSCSpecialObjectStateTraining		=	4,
};

public enum SCSpecialSubTypes
{
	eSCSpecialTypeNone					=	0,
	eSCSpecialTypeMenuStand				=	1,
	eSCSpecialTypeWineCounter			=	2,
	eSCSpecialTypeRecipeBokStand		=	3,
	eSCSpecialTypeStage					=	4,
	eSCSpecialTypeCashCounter			=	5,
	eSCSpecialTypeParkingLot			=	6,
	eSCSpecialTypeGardenRestaurant		=	7
};

public enum SCStaffsTabNames
{
	eSCStaffsTabPurchase				=	0,
	eSCStaffsTabBoosters				=	1
};

public enum SCStorageSubTypes
{
	eSCStorageTypeNone					=	0,
	eSCStorageTypePantry				=	1,
	eSCStorageTypeRefrigerator			=	2,
	eSCStorageTypeWoodenCabinet			=	3,
	eSCStorageTypeSpiceRack				=	4,
	eSCStorageTypeFreezer				=	5
};

public enum SCStoreSubTypes
{
	eSCStoreTypeNone					=	0,
	eSCStoreTypeDairy					=	1,
	eSCStoreTypeMeat					=	2,
	eSCStoreTypeSpice					=	3,
	eSCStoreTypeSuperMarket				=	4,
	eSCStoreTypeChef					=	5
};

public enum SCTableSetTabNames
{
	eSCTableSetTabNormal				=	0,
	eSCTableSetTabGarden				=	1
};

public enum SCStarChefTutorialsTags
{
	/// <summary>
	/// Values do not follow the order of the names: Level1 is 10 while its Step1 is 1, and Level10
	/// (117) sits below Level7 (130). Every value in this enum is distinct as written.
	/// </summary>
	eSCTutStepLevel1							=	10,
	eSCTutStepLevel1Step1						=	1,
	eSCTutStepLevel2							=	30,
	eSCTutStepLevel2Step1						=	11,
	eSCTutStepLevel3							=	35,
	eSCTutStepLevel3Step1						=	31,
	eSCTutStepLevel4							=	60,
	eSCTutStepLevel4Step1						=	40,
	eSCTutStepLevel5							=	93,
	eSCTutSingerStage							=	111,
	eSCTutStarGoal								=	116,
	eSCTutStepLevel7							=	130,
	eSCTutStepLevel7_0							=	132,
	eSCTutStepLevel7_1							=	133,
	eSCTutStepLevel10							=	117,
	eSCTutStepLevel10_1							=	114,
	eSCTutStepLevel15_0							=	141,		
	eSCTutStepLevel15_1							=	145,
	eSCTutStepLevel15_2							=	146,		
	eSCTutStepCatering							=	151,
	eSCTutStepCatering_1						=	155,
	eSCTutStepRestaurantLikeTrophy_1			=	135,
	
	eSCTutStepChefHat							=	211,
	eSCTutStepFortuneHut						=	212,
	eSCTutStepSpedyService						=	213,
	
	eSCTutStepChefStrStarUp						=	221,
	
	eSCTutStepVidAd_1							=	231,
	eSCTutStepVidAd_2							=	232,
	eSCTutStepVidAd_3							=	233,
	
	eSCTutStepOffWall							=	241,
	eSCTutStepOffWall_2							=	242,
	
	/// <summary>
	/// Help request, bot help and ask help steps share the 250s and 260s, leaving 255, 259 and 260
	/// unused.
	/// </summary>
	eSCTutStepHelpReq_1							=	251,
	eSCTutStepHelpReq_2							=	252,
	eSCTutStepHelpReq_3							=	253,
	eSCTutStepHelpReq_4							=	254,	
	eSCTutStepBotHelp_1							=   256,
	eSCTutStepBotHelp_2							=   257,
	eSCTutStepBotHelp_3							=	258,	
	eSCTutStepAskHelp_1							=	261,
	eSCTutStepAskHelp_2							=	262,
	
	//Pool Party POP-UP GAME Tutorials
	eSCTutPoolParty_1							=	271,
	eSCTutPoolParty_2							=	272,
	eSCTutPoolParty_3							=	273,
	eSCTutPoolParty_4							=	274,
	eSCTutPoolParty_5							=	275,
	eSCTutPoolParty_6							=	276,
	eSCTutPoolParty_7							=	277,
	eSCTutPoolParty_8							=	278,
	
	eSCTutDailyCalEvent_1						=	311,
	eSCTutDailyCalEvent_2						=	312,
	eSCTutDailyCalEvent_3						=	313,
	eSCTutDailyCalEvent_4						=	314,
	eSCTutDailyCalEvent_5						=	315,
	eSCTutDailyCalEvent_6						=	316,
	eSCTutDailyCalEvent_7						=	317,

	eSCTutCommunityEvent_1						=	321,
	eSCTutCommunityEvent_2						=	322,
	eSCTutCommunityEvent_3						=	323,
	eSCTutCommunityEvent_4						=	324,
	eSCTutCommunityEvent_5						=	325,
	eSCTutCommunityEvent_6						=	326,
	eSCTutCommunityEvent_7						=	327,
	eSCTutCommunityEvent_8						=	328,
	eSCTutCommunityEvent_9						=	329,

	eSCTutAcademy_1								=	351,
	eSCTutAcademy_2								=	352,
	eSCTutAcademy_3								=	353,
	eSCTutAcademy_4								=	354,
	eSCTutAcademy_5								=	355,
	eSCTutAcademy_6								=	356,
	
	eSCTutWorkshop_1							=	361,
	eSCTutWorkshop_2							=	362,
	eSCTutWorkshop_3							=	363,	
	eSCTutWorkshop_4							=	364,
	eSCTutWorkshop_5							=	365,
	eSCTutWorkshop_6							=	366,

	/// <summary>
	/// AppleMusic_0 is 372, above _1 to _4 (367 to 370) and RecommendedMusic_1 (371), so sorting by
	/// value puts _0 last; the block starts right after Workshop_6 at 366.
	/// </summary>
	eSCTutAppleMusic_0							=	372,
	eSCTutAppleMusic_1							=	367,
	eSCTutAppleMusic_2							=	368,
	eSCTutAppleMusic_3							=	369,
	eSCTutAppleMusic_4							=	370,
	eSCTutRecommendedMusic_1					=	371,

	eSCTutChefChallengeEvent_1					=	381,
	eSCTutChefChallengeEvent_2					=	382,
	eSCTutChefChallengeEvent_3					=	383,	
	eSCTutChefChallengeEvent_4					=	384,
	eSCTutChefChallengeEvent_5					=	385,
	eSCTutChefChallengeEvent_6					=	386,
	eSCTutChefChallengeEvent_7					=	387,
	eSCTutChefChallengeEvent_8					=	388,
	
	
	/// <summary>
	/// Mailbox steps use 183 to 185, lower than every block listed above them from 211 on.
	/// </summary>
	eMailBoxTutorial_1							=	183,
	eMailBoxTutorial_2							=	184,
	eMailBoxTutorial_3							=	185,

	//Level 1 Complete Tutorials
	eLevel1BuyTableTutorial						=	1101,
	eLevel1PlaceTableTutorial					=	1102,
	eLevel1WaitForCustTutorial					=	1103		,	
	//Level 3 Complete Tutorials
	eLevel3LetsCookSoupTutorial					=	1121,
	eLevel3SpeedUpSoupTutorial					=	1122,
	eLevel3BeforeCollectTutorial				=	1123,
	
	//Hint System Tutorials
	eHintSystemGrowCrop							=	1511,
	eHintSystemRecipeCook						=	1512,
	eHintSystemOrderDeliver						=	1513,
	eHintSystemPlaceAppliance					=	1514,
	eHintSystemPlaceTable						=	1515,
	eHintSystemUnlockPlot						=	1516,
	eHintSystemVIPSystem						=	1517,	
	eHintSystemAcademy 							=   1518,
	eHintSystemWorkshop							=   1519,
		
	//In App Chef Store
	eLevelChefStoreDiscount1						=   9500,
	eLevelChefStoreDiscount2						=   9501,
	
	//VIP 
	eVIPInitialTutorial								=  	9600,
	/// <summary>
	/// The _2 to _4 steps follow this one as 9701 to 9703, while LevelUp jumps to 9800.
	/// </summary>
	eVIPExistingTutorial							=  	9700,
	eVIPExistingTutorial_2							=  	9701,
	eVIPExistingTutorial_3							=  	9702,
    eVIPExistingTutorial_4							=  	9703,
	eVIPLevelUp										=  	9800,
};

public enum SCTutorialStepsEnum
{
    /// <summary>
    /// Only the first member has a value and the rest count up from it (Welcome 1 to
    /// LevelTwoOrderWheel 5), so inserting a member shifts every later value.
    /// </summary>
    eSCTutorialStepDefault  = 0,
	eSCTutorialStepWelcome,
	eSCTutorialStepGetOrder,
	eSCTutorialStepOrderWheel,
	eSCTutorialStepCollectCash	,
	eSCTutorailStepLevelTwoOrderWheel,
	
};

public enum SCTutHighlightTypes
{
	/// <summary>
	/// Starts at 1 and counts up (Glow 2, AnimationHighlight 3, AnimationPaper 4); no member is 0,
	/// so an unset field matches none of them.
	/// </summary>
	eSCTutUIElementArrowHighlight = 1,
	eSCTutUIElementGlowHighlight,
	eSCTutUIElementAnimationHighlight,
	eSCTutUIElementAnimationPaper
	
};


public enum SCVehicleState
{
	eSCVehicleStateNone		=	0,
	eSCVehicleStateFollowPath	=	1,
	eSCVehicleStatePause		=	2,
	/// <summary>
	/// Park is 8 rather than following Pause, which leaves values 3 to 7 unused.
	/// </summary>
	eSCVehicleStatePark		=	8
};
	
public enum SCVEhicleTags
{
	eSCVehicleFollowPathAnim	=	1123123
	
};

public enum SCVIPBenefit
{
	/// <summary>
	/// Numbered 1 to 11 with no gaps, though the names switch from an e to an m prefix at 6; no
	/// member is 0.
	/// </summary>
	eIAPExtra						=	1,
	eGoodieTimeReduction			=	2,
	eSendGiftSlots					=	3,
	eAdsReward						=	4,
	ePlotExpansionMoneyBack			=	5,
	mApplianceMoneyBack				=	6,
	mDecorMoneyBack					=	7,
	mCookingTimeReduction			=	8,
	mPlantGrowthTimeReduction		=	9,
	mSpeedUpTimeMoneyBack			=	10,
	mUnlimitedVIPTime				=	11
};

	
//================================================================================
//SCStoreVideoRewardInfo
//================================================================================		
public struct SCStoreVideoRewardInfo
{
	/// <summary>
	/// The struct keeps no rule that mRewardMinGoodies stays at or below mRewardMaxGoodies, and
	/// both are 0 by default.
	/// </summary>
	public int 		mRewardLvl;
	public int 		mRewardMinGoodies;
	public int 		mRewardMaxGoodies;
};


//================================================================================
//SCVideoRewardMaxLimitInfo
//================================================================================		
public struct SCVideoRewardMaxLimitInfo
{
	/// <summary>
	/// Has a max field for every SCVideoAdRewardType except Cash, plus the mRewardSeg and
	/// mRewardChefhatsFreq values.
	/// </summary>
	public int 		mRewardSeg;
	public int 		mRewardMaxCoins;
	public int 		mRewardMaxGoodies;
	public int 		mRewardMaxRecipe;
	public int 		mRewardMaxChefhats;
	public int 		mRewardMaxIngredient;	
	public int      mRewardChefhatsFreq;	
};

//================================================================================
//VideoAd Rewards
//================================================================================
public enum SCVideoAdRewardType
{
	/// <summary>
	/// None at 0, then six reward kinds numbered 1 to 6 with no gaps.
	/// </summary>
	eSCVideoAdRewardTypeNone				=	0,
	eSCVideoAdRewardTypeCash				=	1,
	eSCVideoAdRewardTypeCoins				=	2,
	eSCVideoAdRewardTypeGoodies				=	3,
	eSCVideoAdRewardTypeChefHats			=	4,
	eSCVideoAdRewardTypeRecipe				=	5,
	eSCVideoAdRewardTypeIngredient			=	6,

};


//================================================================================
//SCUserFaceBookInfo
//================================================================================		
public struct SCUserFaceBookInfo
{
	/// <summary>
	/// All three strings are null in a default instance, not empty.
	/// </summary>
	public string mFaceBookID;
	public string mFaceBookName;
	public string mFaceBookImage;
};
}

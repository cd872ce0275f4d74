namespace StarChef 
{
	/// <summary>
	/// These are fixed tag IDs, not an ordered range. Declaration order does not follow value
	/// order, for example 10246 sits between 5493 and 5494. Never derive a tag by arithmetic from
	/// another.
	/// </summary>
	public enum SCStoreSceneHeaderTags
	{
		eSCStoreSceneCloseControl		=	5300,
		eSCStoreUpgradeControl			=	5312,
		eSlotUpgradeDown				=   5492,
		eSlotUpgradeUp					=   5493,
		/// <summary>
		/// The upgrade button's value lies well outside the 53xx–54xx range used by its neighbours.
		/// </summary>
		eSCStoreUpgradeButton			=   10246,
		eSCStoreUpgradeCloseButton		=   5494,
	    /// <summary>
	    /// Storage tabs and icons use separate blocks for farm (9901–9907), recipe (9911–9920) and
	    /// store (9921–9928). Within each block the icons start 5 above the first tab.
	    /// </summary>
	    eSCStorageFarmTab1              =   9901,
	    eSCStorageFarmTab2              =   9902,
		eSCStorageFarmIcon1             =   9906,
		eSCStorageFarmIcon2             =   9907,
		eSCStorageRecipeTab1            =   9911,
		eSCStorageRecipeTab2            =   9912,
		eSCStorageRecipeTab3            =   9913,
		eSCStorageRecipeTab4            =   9914,
		eSCStorageRecipeTab5            =   9915,
		/// <summary>
		/// Example: recipe tab 1 is 9911 and recipe icon 1 is 9916, an offset of 5.
		/// </summary>
		eSCStorageRecipeIcon1           =   9916,
		eSCStorageRecipeIcon2           =   9917,
		eSCStorageRecipeIcon3           =   9918,
		eSCStorageRecipeIcon4           =   9919,
		eSCStorageRecipeIcon5           =   9920,
		eSCStorageStoreTab1             =   9921,
		eSCStorageStoreTab2             =   9922,
		eSCStorageStoreTab3             =   9923,
		eSCStorageStoreIcon1            =   9926,
		eSCStorageStoreIcon2            =   9927,
		eSCStorageStoreIcon3            =   9928,
	};

	/// <summary>
	/// Tag IDs for the reward-claim dialog. The text tags form the block 11530–11534 but are
	/// declared out of order, so never assume declaration order matches value order.
	/// </summary>
	public enum SpecialEventRewardDialogTags
	{
		eSCSpecialRewardClaimBG         =   9532,			
		eSCSpecialRewardClaimMascot     =   9533,
		eSCSpecialRewardClaimCashIcon   =   9850,
		eSCSpecialRewardClaimCollectButton = 10531,
		eSCSpecialRewardClaimCloseButton =   10532,
		eSCSpecialRewardClaimAmountText	= 11533,
		eSCSpecialRewardClaimHeaderText	= 11530,
		eSCSpecialRewardClaimDescriptionText	= 11532,
		eSCSpecialRewardClaimCollectText	= 11531,
		eSCSpecialRewardClaimHeader3dText	= 11534,

	};

	/// <summary>
	/// Tags of the buttons that slide in at the right side of the game screen (MoveAnimBtn).
	/// </summary>
	public enum SC_UI_BUTTON_TAGS
	{
		FB_SHARE_BUTTON_TAG					=	10404,
		CHEFS_TABLE_BUTTON_TAG				=	13100,
		COMMUNITY_EVENT_BUTTON_TAG			=	13101
	};

	/// <summary>
	/// Tags of child effects inside the old render elements of the game screen.
	/// </summary>
	public enum CustomTags
	{
		SC_TERRAIN_NEW_PLUS_EFFECT			=	13050
	};

	/// <summary>
	/// Tags of the items inside the old top menu element (tag 1001).
	/// </summary>
	public enum TopMenuItemTag
	{
		CashItem							=	1101
	};

	/// <summary>
	/// These are index values named "Index", not tag IDs. They are kept small for that reason.
	/// </summary>
	public enum SCUserInterfaceSceneMaxTags
	{
		eMaxSalesTagSparkleIndex			=	2,
		eMaxStarterPackControlSparkleIndex	=	3
	};
	
	/// <summary>
	/// Tells whether a scene shows the player's own data (0) or a friend's (1).
	/// </summary>
	public enum SCUserSceneTag
	{
		eSCUserSceneSelf					=	0,
		eSCUserSceneFriend					=	1
	};
	
}

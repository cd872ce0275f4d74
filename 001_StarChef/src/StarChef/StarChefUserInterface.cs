/*
 * Integer codes for the user interface: scene tags, UI modes and states, add-new and rearrange
 * item kinds, animation tags, sorting orders and layer positions. Each value is explicit, so the
 * order of a list does not change any number. The mode, add-new and rearrange enums parallel the
 * tile map enums of the same kind.
 */
using StarChef;

namespace StarChef 
{
	public enum SCUserInterfaceSceneIncMaxTags
	{
		eIncMaxGoodyLmtForGardRestUnlk	=	0,
		eIncMaxGoodyLmtForCaterUnlk		=	1,
		eIncMaxGoodyLmtForFBFriendAdd	=	2
	};

	
	public enum SCUserInterfaceSceneNotificationTags
	{
		eSCNotificationTop							=	1,
		eSCNotificationBottom						=	2
	};
	
	public enum SCUserInterfaceManagerTags
	{
		eSCTransparentBG							=	114401
	};

	/// <summary>
	/// The two upgrade modes at 5 and 6 have no counterpart in SCTileMapMode, which stops at 4.
	/// </summary>
	public enum SCUserInterfaceMode
	{
		eUIModeNone						=	0,
		eUIModeGamePlay					=	1,
		eUIModeAddNew					=	2,
		eUIModeRearrange				=	3,
		eUIModeOtherRestaurent			=	4,
		eUIModeUpgradeStart				=	5,
		eUIModeUpgrade					=	6
	};

	public enum SCUserInterfaceState
	{
		eStateNone								=	0,
		eStateGameUI							=	1,
		eStateRedesignUI						=	2,
		eStateObjectPlacementUI					=	3,
		eStateExternalPlayerUI					=	4,
		eStateBasicDecorativePatternPlacementUI	=	5,
		eStateSeedPlacementUI					=	6
	};

	public enum SCUIModeAddNewType
	{
		eUIAddNone						=	0,
		eUIAddNewStation				=	1,
		eUIAddNewDecorative				=	2,
		eUIAddNewBaseWall				=	3,
		eUIAddNewSpecialWall			=	4,
		eUIAddNewBaseFloor				=	5,
		eUIAddNewSpecialFloor			=	6,
		eUIAddNewWallDecorative			=	7,
		/// <summary>
		/// Pillar at 8 moves Soil through Waiter one above their SCTMModeAddNewType values (Soil is
		/// 9 here against 8 there).
		/// </summary>
		eUIAddNewPillar					=	8,
		eUIAddNewSoil					=	9,
		eUIAddNewSeed					=	10,
		eUIAddNewTree					=	11,
		eUIAddNewChef					=	12,
		eUIAddNewWaiter					=	13
	};

	public enum SCUIModeRearrangeType
	{
		eUIRearrangeNone				=	0,
		eUIRearrangeStation				=	1,
		eUIRearrangeDecorative			=	2,
		eUIRearrangeSpecialWall			=	3,
		eUIRearrangeSpecialFloor		=	4,
		eUIRearrangeWallDecorative		=	5,
		eUIRearrangePillar				=	6,
		eUIRearrangeSoil				=	7,
		eUIRearrangeSeed				=	8,
		eUIRearrangeTree				=	9,
		eUIRearrangeStorage				=	10
	};

	public enum SCUIAnimTags
	{
		eSCButtonPopupAnim				=	80000,
		eSCUISlideAnim					=	80001,
		eSCUIFadeAnim					=	80002,
		eSCUIPopAnim					=	80003,
		eSCUIListItemAnim				=	80004
	};

	public enum SCUISortingOrder
	{
		/// <summary>
		/// Each value equals the number in its name, from 1 to 10.
		/// </summary>
		eSCUISortingOrder01				=	1,
		eSCUISortingOrder02				=	2,
		eSCUISortingOrder03				=	3,
		eSCUISortingOrder04				=	4,
		eSCUISortingOrder05				=	5,
		eSCUISortingOrder06				=	6,
		eSCUISortingOrder07				=	7,
		eSCUISortingOrder08				=	8,
		eSCUISortingOrder09				=	9,
		eSCUISortingOrder10				=	10
	};

	public enum SCUIZOrderPosition
	{
		/// <summary>
		/// Values rise strictly in declaration order from 10 to 140, and the gaps between
		/// neighbours leave free numbers for a new layer.
		/// </summary>
		eSCUIZOrderMainUILevel			=	10,
		eSCUIZOrderBottomMenu			=	20,
		eSCUIZOrderBelowStoreScenes		=	29,
		eSCUIZOrderBelowTopMenu			=	39,
		eSCUIZOrderTopMenu				=	40,
		eSCUIZOrderStoreScenes			=	45,
		eSCUIZOrderAboveTopMenu			=	50,
		eSCUIZOrderCollectionUI			=	60,
		eSCUIZOrderFBNativeAdDialog		=	70,
		eSCUIZOrderDefaultUIDialog		=	75,
		eSCUIZOrderChildUIDialog		=	77,
		eSCUIZOrderTutorialDialog		=	80,
		eSCUIZOrderInAppScene			=	90,
		eSCUIZOrderAboutScene			=	95,
		eSCUIZOrderInMaskElement		=	100,
		eSCUIZOrderCollectionAnim		=	120,
		eSCUIZOrderCollectionAnimTop	=	130,
		eSCUIZOrderAnimationElement		=	140
	};
}

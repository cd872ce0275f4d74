/*
 * Enumerations and one small struct that give fixed integer codes to the tile map's states,
 * editing modes, placeable item kinds, tile regions and terrain pieces. Every member has an
 * explicit value, so reordering a list changes no number. A new member needs a number not yet
 * used, because C# accepts a repeated value without complaint and the two names would then compare
 * equal.
 */
using UnityEngine;
using StarChef;

namespace StarChef
{
//================================================================================
//SCTileMapGameState
//================================================================================		
public enum SCTileMapGameState
{
	/// <summary>
	/// Zero is the gameplay state, so a field of this type left unset reads as gameplay.
	/// </summary>
	eGameplayState		=	0,
	eRedesignState		=	1,
	eOtherRestaurantState	=	2

};

//================================================================================
//SCTileMapMode
//================================================================================		
public enum SCTileMapMode
{
	/// <summary>
	/// Values 0 to 4 match the like-named SCUserInterfaceMode members, which go on with two upgrade
	/// modes at 5 and 6.
	/// </summary>
	eTMModeNone				=	0,
	eTMModeGamePlay			=	1,
	eTMModeAddNew			=	2,
	eTMModeRearrange		=	3,
	eTMModeOtherRestaurent	=	4
};

//================================================================================
//SCTileMapSceneTag
//================================================================================		
public enum SCTileMapSceneTag
{
	/// <summary>
	/// The only member has a negative value and no member is 0, so default(SCTileMapSceneTag)
	/// matches no name.
	/// </summary>
	eSCTileMapSnow			=	-420
};

//================================================================================
//SCTMModeAddNewType
//================================================================================		
public enum SCTMModeAddNewType
{
	/// <summary>
	/// Lines up with SCUIModeAddNewType only up to WallDecorative at 7: that enum puts Pillar at 8,
	/// so Soil is 8 here but 9 there (Seed 9 against 10, Waiter 12 against 13). Door and the
	/// members from 14 to 16 exist only here, so converting between the two has to go by name, not
	/// by cast.
	/// </summary>
	eTMAddNone							=	0,
	eTMAddNewStation					=	1,
	eTMAddNewDecorative					=	2,
	eTMAddNewBaseWall					=	3,
	eTMAddNewSpecialWall				=	4,
	eTMAddNewBaseFloor					=	5,
	eTMAddNewSpecialFloor				=	6,
	eTMAddNewWallDecorative				=	7,
	eTMAddNewSoil						=	8,
	eTMAddNewSeed						=	9,
	eTMAddNewTree						=	10,
	eTMAddNewChef						=	11,
	eTMAddNewWaiter						=	12,
	eTMAddNewDoor						=	13,
	eTMAddNewKitchenWallDecorative		=	14,
	eTMAddNewGardenWallDecorative		=	15,
	eTMAddNewFarmFloorDecorative		=	16
};

//================================================================================
//SCTMModeRearrangeType
//================================================================================		
public enum SCTMModeRearrangeType
{
	/// <summary>
	/// Same names and values 0 to 10 as SCUIModeRearrangeType, so a cast between the two lands on
	/// the like-named member.
	/// </summary>
	eTMRearrangeNone					=	0,
	eTMRearrangeStation					=	1,
	eTMRearrangeDecorative				=	2,
	eTMRearrangeSpecialWall				=	3,
	eTMRearrangeSpecialFloor			=	4,
	eTMRearrangeWallDecorative			=	5,
	eTMRearrangePillar					=	6,
	eTMRearrangeSoil					=	7,
	eTMRearrangeSeed					=	8,
	eTMRearrangeTree					=	9,
	eTMRearrangeStorage					=	10
};

//================================================================================
//SCTileRegions
//================================================================================		
public enum SCTileRegions
{
	/// <summary>
	/// Values are out of order and have gaps: Default is -1, the reserved variants sit at 21 to 23,
	/// and 2, 7, 8 and 18 to 20 are unused below 24, so a new region needs a number checked against
	/// the whole list.
	/// </summary>
	eSCTileDefault						=	-1,
	eSCTileKitchen						=	0,
	eSCTileKitchenReserved				=	23,
	eSCTileRestaurant					=	1,
	eSCTileRestaurantReserved			=	22,
	eSCWalkArea							=	4,
	eSCTileAppliance					=	5,
	eSCTileCrop							=	6,
	eSCTileRestaurantDoor				=	9,
	eSCTileBackyard						=	11,
	eSCTileBackyardReserved				=	21,
	eSCTileRestaurantWall1				=	12,
	eSCTileRestaurantWall2				=	13,
	eSCTileKitchenWall1					=	14,
	eSCTileKitchenWall2					=	15,
	eSCTileRestaurantWallDeco			=	16,
	eSCTileKitchenWallDecor				=	17,
	eSCTileGardenRestaurantSmallWall	=	34,
	eSCTileGardenRestaurantLamp			=	10,
	eSCTileGardenRestaurant				=	3,
	eSCTileOthers						=	24
};

//================================================================================
//SCTerrainSubTypes
//================================================================================		
public enum SCTerrainSubTypes
{
	/// <summary>
	/// Runs without gaps from 0 to 33, so the next member would take 34.
	/// </summary>
	eSCTerrainTypeNone						=	0,
	eSCTerrainTypeGrass						=	1,
	eSCTerrainTypeRoad						=	2,
	eSCTerrainTypeTrack						=	3,
	eSCTerrainTypePatch						=	4,
	eSCTerrainTypeDecor						=	5,
	eSCTerrainTypeBasicBuilding				=	6,
	eSCTerrainTypeActiveBuilding			=	7,
	eSCTerrainTypeSaleBoard					=	8,
	eSCTerrainTypePlotGrass					=	9,
	eSCTerrainTypePlotEdge					=	10,
	eSCTerrainTypePlotRibbonHead			=	11,
	eSCTerrainTypePlotRibbonTail			=	12,
	eSCTerrainTypeRestaurantSeperator		=	13,
	eSCTerrainTypeCollectibleBottle			=	14,
	eSCTerrainTypeRawGrass					=	15,
	eSCTerrainBackyardFence					=	16,
	eSCTerrainTypeCollectibleGiftBox		=	17,
	eSCTerrainTypeTrafficCone				=	18,
	eSCTerrainTypeTileObjects				=	19,
	eSCTerrainTypeGardenDecorative			=	20,
	eSCTerrainTypeCaterDecor				=	21,
	eSCTerrainTypeCaterPlotBase				=	22,
	eSCTerrainTypeCaterPlotMark				=	23,
	eSCTerrainTypePoolWater					=	24,
	eSCTerrainTypePoolStage					=	25,
	eSCTerrainTypePoolWaterWave				=	26,
	eSCTerrainTypeCollectibleMysteryGiftBox	=	27,
	eSCTerrainTypeCollectibleMysteryBottle	=	28,
	/// <summary>
	/// The land expansion pieces: the fences put up around a plot while it is built, the
	/// decorated landscape patch and the unveiling pieces removed when a plot opens.
	/// </summary>
	eSCTerrainTypeConstructionFenceFlat		=	29,
	eSCTerrainTypeConstructionFenceDecorative	=	30,
	eSCTerrainTypeLandscapePatchWithDecorative	=	31,
	eSCTerrainTypeUnveilingDecorative		=	32,
	eSCTerrainTypeUnveilingFF				=	33
};

//================================================================================
//SCTimeInfo
//================================================================================		
public struct SCTimeInfo
{
	/// <summary>
	/// Both fields are 0 in a default instance, and the struct itself enforces no range on either.
	/// </summary>
	public int		mLevelNumber;
	public int		mEquivalentFactor;
};

//================================================================================
//SCTimeLinearType
//================================================================================		
public enum SCTimeLinearType
{
	eSCPurposeGeneral						=	0,
	eSCPurposeApplianceConstruction			=	1,
	eSCPurposeTreeHarvest					=	2,
	eSCPurposeRecipeCook					=	3,
	eSCPurposeCropHarvest					=	4,
	eSCPurposeTerrainConstruction			=	5,
	eSCPurposeOrderNow						=	6,
	/// <summary>
	/// Purposes run 0 to 6, and this member equals how many come before it; a purpose added ahead
	/// of it keeps that match only if this value is raised by one.
	/// </summary>
	eSCPurposeCount							=	7
};

//================================================================================
//SCTaskStatus
//================================================================================		
public enum SCTaskStatus
{
	/// <summary>
	/// Zero is Active, so a status left at its default reads as active rather than inactive.
	/// </summary>
	eTaskActive								=	0,
	eTaskInactive							=	1,
	eTaskCompleted							=	2,
	eTaskFailed								=	3,
	eTaskCancelled							=	4
};

}

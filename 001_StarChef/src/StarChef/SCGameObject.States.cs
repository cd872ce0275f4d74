using UnityEngine;

namespace StarChef
{
	/// <summary>
	/// Members count up from zero, so reordering them changes any stored or compared numeric value.
	/// </summary>
	public enum SCGameObjectLayer
	{
		eGameObjectLayerNone = 0,
		eGameObjectLayerBase,
		eGameObjectLayerObject,
		eGameObjectLayerSpecial,
	};
	
	/// <summary>
	/// All is 3, the region that the wall and floor lookups ask for; the bottom region (pillars)
	/// is 4, the region that the placement and replacement rules treat as the pillar's.
	/// </summary>
	public enum SCGameObjectRegion
	{
		eGameObjectRegionNone,
		eGameObjectTopRegion,
		eGameObjectMiddleRegion,
		eGameObjectBottomRegion = 4,
		eGameObjectRegionAll = 3,
		eGameObjectWholeRegion = 5
	};
	
	/// <summary>
	/// Idle is zero and each later state takes the next integer in declared order, so new states
	/// belong at the end.
	/// </summary>
	public enum SCGameObjectDesignStates
	{
		eSCGameObjectStateIdle = 0,
		eSCGameObjectStateRedesigning,
		eSCGameObjectStateSelectedForPlacement,
		eSCGameObjectStateOrderedForPlacement,
		eSCGameObjectStateOrderedForHarvest,
		eSCGameObjectStatSelectedForWatering,
		eSCGameObjectStateCollectProduct,
		eSCGameObjectStateTutorialActive,
		eSCGameObjectStateTutorialInactive,
		eSCGameObjectStateSelectedForUpgrade,
	};
	
	/// <summary>
	/// Members run from zero to nine, so each name equals its numeric value.
	/// </summary>
	public enum SCGameObjectStates
	{
		eSCGameObjectStateZero =0,
		eSCGameObjectStateOne,
		eSCGameObjectStateTwo,
		eSCGameObjectStateThree,
		eSCGameObjectStateFour,
		eSCGameObjectStateFive,
		eSCGameObjectStateSix,
		eSCGameObjectStateSeven,
		eSCGameObjectStateEight,
		eSCGameObjectStateNine,
	};
	
	/// <summary>
	/// None is zero, so an unset value reads as none rather than normal.
	/// </summary>
	public enum SCGameObjectRedesignInitialState
	{
		eSCGameObjectRedesignInitialStateNone,
		eSCGameObjectRedesignInitialStateNormal,
		eSCGameObjectRedesignInitialStateFlipped,
	};
}

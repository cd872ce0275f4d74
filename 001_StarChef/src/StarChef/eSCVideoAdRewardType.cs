/*
 * Assembly-internal enums for video ad reward kinds and ad placements, each with explicit values
 * and a None member at zero.
 */
namespace StarChef {
	internal enum eSCVideoAdRewardType {
		eSCVideoAdRewardTypeNone = 0,
		eSCVideoAdRewardTypeCash = 1,
		eSCVideoAdRewardTypeCoins = 2,
		eSCVideoAdRewardTypeGoodies = 3,
		eSCVideoAdRewardTypeChefHats = 4,
		eSCVideoAdRewardTypeRecipe = 5,
		eSCVideoAdRewardTypeIngredient = 6
	}

	internal enum eVideoAdPlacement {
		eVideoAdPlacementNone = 0,
		eVideoAdPlacementTerrain = 1,
		eVideoAdPlacementStore = 2
	}
}

/*
 * Mixes two kinds of value: the first nine members count up from 0 to 8, while the rest are fixed
 * IDs in the thousands, so the values are not contiguous.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	public enum IngredientsSceneTags
	{
		eSCIngredientsSceneCloseButton = 0,
		eSCIngredientsSceneCoinButton,
		eSCIngredientsScenePlusButton,
		eSCIngredientsSceneMinusButton,
		eSCIngredientsSceneDairyTab,
		eSCIngredientsSceneMeatTab,
		eSCIngredientsSceneSuperMarketTab,
		eSCIngredientsSceneWatchVideo,
		eSCIngredientsSceneInfoTab,
		eSCIngredientsSceneIngredientListElement = 4314,
		eSCIngredientsSceneBottomView = 4454,
		eSCIngredientsSceneTop = 4986,
		eSCIngredientsSceneBuyBtnText = 6102,
		eSCIngredientsSceneCartIngredientPanel = 4564,
		eSCIngredientsSceneListViewBg = 4568
	}
}

/*
 * Fixed IDs for the recipe pick dialog. The four bottom tabs are consecutive, 12245 to 12248,
 * while the bottom panel's 11203 falls outside that range.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	public enum PoolPartyRecipePickDialogTags
	{
		eSCPoolPartyRecipePickCloseButton 				= 12240,
		eSCPoolPartyRecipePickBottomSelectTabAppetiser 	= 12245,
		eSCPoolPartyRecipePickBottomSelectTabMainCourse = 12246,
		eSCPoolPartyRecipePickBottomSelectTabDessert 	= 12247,
		eSCPoolPartyRecipePickBottomSelectTabBeverage 	= 12248,
		eSCPoolPartyRecipePickBottomStartButton 		= 12346,
		eSCPoolPartyRecipeBottomPanel					= 11203,
	}
}

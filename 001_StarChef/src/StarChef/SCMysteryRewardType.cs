/*
 * Mystery reward kinds, from None (0) through ChefHats (3).
 */
using UnityEngine;

namespace StarChef
{
	public enum SCMysteryRewardType
	{
		eSCMysteryRewardTypeNone = 0,
		eSCMysteryRewardTypeCash = 1,
		eSCMysteryRewardTypeBoosterPack = 2,
		eSCMysteryRewardTypeChefHats = 3,
	}
}

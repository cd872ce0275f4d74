/*
 * User scene values and reward type values both start at 1, so the default 0 is not a named member
 * of either enum.
 */
using UnityEngine;

namespace StarChef
{
	public enum SCMysteryGiftUserScene
	{
		eSCMysteryGiftUserSceneSelf = 1,
		eSCMysteryUserSceneFriend = 2,
	}
	
	public enum SCMysteryGiftRewardType
	{
		eSCMysteryGiftRewardTypeCash = 1,
		eSCMystryGiftRewardTypeCoins = 2,
		eSCMysteryGiftRewardTypeGoodies = 3,
		eSCMysteryGiftRewardTypeChefHat = 4,
	}
}

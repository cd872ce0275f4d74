/*
 * Referral reward kinds, from None (0) through Coins (3).
 */
namespace StarChef
{
	public enum SCReferRewardType
	{
		eSCRewardTypeNone = 0,
		eSCRewardTypeGoodies = 1,
		eSCRewardTypeCash = 2,
		eSCRewardTypeCoins = 3,
	}
	
}

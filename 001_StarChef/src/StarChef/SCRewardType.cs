/*
 * Reward sources: None (0), order now, chef circle and daily login (3).
 */
namespace StarChef
{
	public enum SCRewardType
	{
		eSCRewardTypeNone = 0,
		eSCRewardTypeOrderNow = 1,
		eSCRewardTypeChefCircle = 2,
		eSCRewardTypeDailyLogin = 3,
	}
}

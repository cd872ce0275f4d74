namespace StarChef
{
	/// <summary>
	/// Offer types of a mystery booster pack beyond the booster kinds (1 to 6): a pack of the daily
	/// reward type is the one given first on a login day.
	/// </summary>
	public enum eSCPromotionTypes
	{
		eSCPromotionTypeDailyReward	= 7,
	}
}

namespace StarChef
{
	/// <summary>
	/// How today's login stands to the last daily-bonus login; the map scene reads 1 as the same
	/// day, 2 as the next day and 3 as one or more days missed.
	/// </summary>
	public enum DailyLogin
	{
		SAMEDAY			= 1,
		CONSECUTIVEDAY	= 2,
		NEWDAY			= 3,
	}
}

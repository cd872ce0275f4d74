namespace StarChef
{
	/// <summary>
	/// Currency numbers of the level-versus-currency source and sink events of SCEventManager:
	/// 1 is premium cash, 2 common coins.
	/// </summary>
	public static class SCCurrencyUtils
	{
		public const int eSC_LEVEL_UP_PREMIUM_CASH = 1;
		public const int eSC_LEVEL_UP_COMMON_COINS = 2;
	}
}

namespace StarChef
{
	/// <summary>
	/// Where chef hats came from, as the chef hat source event reads it (3 is the daily login bonus).
	/// </summary>
	public enum SCChefHatSourceId
	{
		eSCChefHatSourceId_DailyLoginBonus = 3,
	}
}

namespace StarChef
{
	/// <summary>
	/// The Fortune Hut guy's attire (1 to 3, the folder fortuneguy/001 to 003); a new profile
	/// starts in the first.
	/// </summary>
	public enum eSCFortunaGuyAttireType
	{
		koKk_Fortuna_Guy = 1
	}
}

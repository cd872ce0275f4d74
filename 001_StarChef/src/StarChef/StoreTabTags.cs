namespace StarChef
{
	/// <summary>
	/// The two tabs of StoreItemPickScene; its starting tab value 2 is neither of them.
	/// </summary>
	public enum StoreTabTags
	{
		eST_RecipeTab = 0,
		eST_FarmTab = 1,
	}
}

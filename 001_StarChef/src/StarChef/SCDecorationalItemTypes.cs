namespace StarChef
{
	/// <summary>
	/// Decorative sub types whose two-image art SCGameEntity resizes on load (the store wall and
	/// the curtain rod get fixed sizes). They are numbered after the SCDecorativeSubTypes range,
	/// so they never take one of its values.
	/// </summary>
	public enum SCDecorationalItemTypes
	{
		eSCDecItemTypeWall = 42,
		eSCDecItemTypeWindows = 43,
		eSCDecItemTypeCurtain = 44,
		eSCDecItemTypeDarkTheme = 45,
		eSCDecItemTypeStoreWall = 46,
		eSCDecItemTypeStoreWindow = 47,
		eSCDecItemTypeCurtainRod = 48
	}
}

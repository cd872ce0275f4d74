namespace StarChef
{
	/// <summary>
	/// Tags of the top menu's buttons that the tutorials highlight; the same numbers are passed as
	/// they stand where the highlights are added.
	/// </summary>
	public enum TopMenuPanelIDS
	{
		TM_SETTINGSBUTTON	= 2004,
		TM_STARUPGOALBUTTON	= 5582,
	}
}

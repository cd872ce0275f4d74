namespace StarChef
{
	/// <summary>
	/// The player's spending tier by total in-app purchases (saved as ply_typ_on_iap): none, then
	/// up to 3, up to 10, up to 300 and above 300, as SCInappPurchaseManager sets it.
	/// </summary>
	public enum SCInAppPlayerType
	{
		eNone = 0,
		eMinow = 1,
		eDolphin = 2,
		eWhale = 3,
		eSupreWhale = 4
	}
}

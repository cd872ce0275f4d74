/*
 * Kinds of instant actions, numbered 0 to 5.
 */
namespace StarChef
{
	public enum SCInstantType
	{
		eSCInstantCook = 0,
		eSCInstantUpgrade = 1,
		eSCInstantHire = 2,
		eSCInstantServe = 3,
		eSCInstantCounterItem = 4,
		eSCInstantCateringServe = 5,
	}
}

/*
 * How a special decorative object earns: none (0), XP, cash or chef hats (3).
 */
namespace StarChef
{
	public enum SCSpecialDecorativeObjectEarnType
	{
		eSCSpecialDecorativeObjectEarnTypeNone = 0,
		eSCSpecialDecorativeObjectEarnTypeXp = 1,
		eSCSpecialDecorativeObjectEarnTypeCash = 2,
		eSCSpecialDecorativeObjectEarnTypeChefHat = 3,
	}
}

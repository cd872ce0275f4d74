/*
 * Line cook states, from Idle (0) through Working (3).
 */
namespace StarChef
{
	public enum SCLineCookStateTypes
	{
		eSCLineCookStateIdle = 0,
		eSCLineCookStateWalking,
		eSCLineCookStateWalkingToAppliance,
		eSCLineCookStateWorking,
	};
}

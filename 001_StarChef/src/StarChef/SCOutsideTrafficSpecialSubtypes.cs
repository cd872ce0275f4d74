/*
 * Outside traffic subtypes 0 to 3, with the Halloween ghost as 4.
 */
namespace StarChef
{
	public enum SCOutsideTrafficSpecialSubtypes
	{
		eSCOutsideTrafficPeople = 0,
		eSCOutsideTrafficPeopleWithPets = 1,
		eSCOutsideTrafficCar = 2,
		eSCOutsideTrafficOthers = 3,
		eSCHalloweenGhost = 4,
	}
}

/*
 * Gardener tasks are numbered 0 to 3, while the gardener area values are 0, 10 and 11 and are not
 * consecutive.
 */
namespace StarChef
{
	public enum SCGardenerTasks
	{
		eScGardenerTaskSeed = 0,
		eScGardenerTaskHarvest = 1,
		eScGardenerTaskStand = 2,
		eScGardenerTaskWatering = 3,
	}
	
	public enum SCGardenerArea
	{
		eSCGardenerRegion1 = 0,
		eSCGardenerRegion2 = 10,
		eSCGardenerRegion3 = 11,
	}
}

/*
 * Gardener states run from Idle (0) to Watered (7), with a running and a finished member for
 * seeding, harvesting and watering.
 */
using UnityEngine;

namespace StarChef
{
	public enum SCGardenerStateTypes {
		eSCGardenerStateIdle = 0,
		eSCGardenerStateWalking,
		eSCGardenerStateSeeding,
		eSCGardenerStateSeeded,
		eSCGardenerStateHarvesting,
		eSCGardenerStateHarvested,
		eSCGardenerStateWatering,
		eSCGardenerStateWatered,
	};
}

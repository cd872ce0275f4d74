/*
 * Parking lot part subtypes and states, plus one broom animation id.
 */
namespace StarChef 
{
	/// <summary>
	/// 12563 is also the value of SCPoolParty.eSCPoolPartyMaintenanceBroomAnim.
	/// </summary>
	internal enum SCParkingLot
	{
		eSCPoolPartyMaintenanceBroomAnim = 12563, // SPUM_CLECING_CHEIF
	}
	
	public enum SCParkingLotPartSubTypes
	{
		eSCParkingLotPartNone = 0,
		eSCParkingLotPartPatch,
		eSCParkingLotPartBooth,
		eSCParkingLotPartBrick,
		eSCParkingLotPartWorkInProgressBoard,
	}
	
	public enum SCParkingLotState
	{
		eSCParkingLotStateActive = 0,
		eSCParkingLotStateDirty = 1,
		eSCParkingLotStateMaintenance = 2,
	}
}

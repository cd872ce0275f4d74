/*
 * Hint system enums: the priorities, the guide characters and the hint types.
 */
using UnityEngine;

namespace StarChef
{
	/// <summary>
	/// Priorities run from 0 to 7, and End (8) is one past the last.
	/// </summary>
	internal enum SCHintSystemPriority
	{
		eSCHintSystemPriorityVIPLounge		= 0,
		eSCHintSystemPriorityGrowCrop 		= 1,
		eSCHintSystemPriorityStartCooking	= 2,
		eSCHintSystemPriorityDeliverOrder	= 3,
		eSCHintSystemPriorityPlaceAppliance = 4,
		eSCHintSystemPriorityUnlockPlot		= 5,
		eSCHintSystemPriorityAcademyTraining = 6,
		eSCHintSystemPriorityWorkshop = 7,
		eSCHintSystemPriorityEnd 			= 8,
	}

	internal enum SCHintSystemCharacter
	{
		eSCHintSystemCharacterNone = 0,
		eSCHintSystemCharacterMatt = 1,
		eSCHintSystemCharacterNicole = 2,
		eSCHintSystemCharacterGardener = 3,
	}
	
	/// <summary>
	/// Hint types start at 1 and add PlaceTable, so a type's value differs from its priority's
	/// value. VIP is 1 here but 0 as a priority, so a cast between the two gives the wrong member.
	/// </summary>
	public enum SCHintSystemHintType
	{
		eSCHintSystemHintTypeNone = 0,
		eSCHintSystemHintTypeVIP = 1,
		eSCHintSystemHintTypeGrowCrop = 2,
		eSCHintSystemHintTypeCooking = 3,
		eSCHintSystemHintTypeDeliverOrder = 4,
		eSCHintSystemHintTypePlaceAppliance = 5,
		eSCHintSystemHintTypePlaceTable = 6,
		eSCHintSystemHintTypeUnlockPlot = 7,
		eSCHintSystemHintTypeAcademyTraining = 8,
		eSCHintSystemHintTypeWorkshop = 9,
	}
}

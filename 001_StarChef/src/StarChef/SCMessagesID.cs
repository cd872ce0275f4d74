/*
 * Message ids sent to characters, grouped by role: control messages, customer and waiter moves,
 * then chef, gardener, cleaner, line cook, delivery, caterer, counter customer and pool party
 * messages.
 */
namespace StarChef
{
	public enum SCMessagesID
	{
		eSCMessagePause = 0,
		eSCMessageResume,
		eSCMessageTerminate,
	
		/// <summary>
		/// Each group's first member gets an explicit value equal to what implicit counting would
		/// give. For example, MoveToTile is 3 after Pause 0, Resume 1 and Terminate 2, so these
		/// explicit numbers pin each group's start without changing any value.
		/// </summary>
		eSCMessageMoveToTile = 3,
		eSCMessageMoveToChair, 
		eSCMessageMoveToAppliance,
		eSCMessageAttendTable, 
		eSCMessagePlaceOrder , 
		eSCMessageSitProperly,
		eSCMessageLaugh,
		eSCMessageStopLaunging,
		// WAITER
		eSCMessageOrderReceived, 
		eSCMessageAttachToOrderWheel,
		eSCMessageServeTable,
		eSCMessageOrderServed,
		eSCMessageDoneEating,
		eSCMessageExitRestaurant,
		
		// CHEF
		eSCMessageChefCook = 17,
		eSCMessageChefWait,
		eSCMessageChefCutting,
		eSCMessageChefMoveToAppliance,
		eSCMessageChefPlaceAtAppliance,		
		eSCMessageChefMoveToPlace,
		eSCMessageChefInspect,
		eSCMessageFlip,
		eSCMessageWaiterStandProperly,
		eSCMessageWaiterDoneCleaningTable,
		
		//GARDENER
		eSCMessageGardenerMoveToSoil = 27,
		eSCMessageGardenerHarvestCrop,
		eSCMessageGardenerWaterTheCrop,
		eSCMessageGardenerWait,
		eSCMessageGardenerDoSeed,
		eSCMessageGardenerDoHarvest,
		eSCMessageGardenerDoWatering,
		eSCMessageGardenerWatered,
		eSCMessageGardenerSeeded,
		eSCMessageGardenerHarvested,
		
		eSCMessageUpdateCustomersEcpressions = 37,
		eSCMessageCollectCoinsAndXP = 38,
		
		//CLEANER
		eSCMessageCleanerMoveToPlace = 39,
		eSCMessageCleanerWait,
		eSCMessageCleanerDoClean,
		eSCMessageCleanerDoCleanPlates,
		
		//LINECOOK
		eSCMessageLineCookMoveToStorage = 43,
		eSCMessageLineCookMoveToCuttingTable,
		eSCMessageLineCookMoveToAppliance,
		eSCMessageLineCookWait,
		eSCMessageLineCookCuttingDone,
		eSCMessageLineCookDoWork,
		
		//DELIVERYGUY
		eSCMessageDeliveryGuyMoveToBoothAfterBreak = 49,
		eSCMessageDeliveryGuyMoveToBoothForDelivery,
		eSCMessageDeliveryGuyMoveToBreakLocation,
		eSCMessageDeliveryGuyMoveToCollectLocation,
		eSCMessageDeliveryGuyWait,
		
		//CATERER
		eSCMessageCatererMoveToTruckPlace = 54,
		eSCMessageCatererMoveToDefaultPlace,
		
		// COUNTER SEAT CUSTOMER
		eSCMessageMoveCustomerToCounter = 56,
		eSCMessageCounterOrderRecieved,
		eSCMessageDoneEatingAtCounter,
		
		//POOLPARTYGUEST
		eSCMessagePoolPartyGuestGoToParty = 59,
		eSCMessagePoolPartyGuestDoParty,
		eSCMessagePoolPartyGuestWearPartyOutfits,
		eSCMessagePoolPartyGuestLeaveShowerRoom,
		eSCMessagePoolPartyGuestDance,
		eSCMessagePoolPartyGuestSit,
		eSCMessagePoolPartyGuestFloat,
		eSCMessagePoolPartyGuestSlide,
		eSCMessagePoolPartyGuestRequestPlay,
		eSCMessagePoolPartyGuestPlay,
		
		//POOLPARYWAITER
		eSCMessagePoolPartyWaiterWalk = 69,
		eSCMessagePoolPartyWaiterIdle,
		
	};
}

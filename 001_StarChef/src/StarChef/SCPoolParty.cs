/*
 * Pool party enums: asset ids for animations and icons, guest subtypes, party states, and the
 * states of guest happiness bubbles and recipe requests.
 */
using UnityEngine;

namespace StarChef {
	/// <summary>
	/// These values are ids, not counts, so their order carries no meaning. The two stage speakers
	/// take consecutive ids, and so do the speaker and music note animations.
	/// </summary>
	internal enum SCPoolParty
	{
		eSCPoolPartyShowerDoorAnim = 11309, // SPUM_Storm_Door
		eSCPoolPartyShowerGuestAnimPlace = 11310, // SPUM_Storm_Entry_Right
		eSCPoolPartyStatusBoardHappinessAnim = 11388, // SPUM_guage
		eSCPoolPartyStatusBoardHappinessIcon = 11331, // SPUM_text_empty TZUM_BAR_INDICATOR
		/// <summary>
		/// Same value as SCParkingLot.eSCPoolPartyMaintenanceBroomAnim, 12563.
		/// </summary>
		eSCPoolPartyMaintenanceBroomAnim = 12563, // SPUM_CLEANING_CHEIF
		eSCPoolPartyDirtyBoardCallout = 11561, // SPUM_POPUP_DIRTY
		eSCPoolPartyTrashEmptyIcon = 11501, // SPUM_TRASH_EMPTY
		eSCPoolPartyTrashFullIcon = 11502, // SPUM_TRASH_FULL
		eSCPoolPartyTableIcon = 11353, // SPUM_TABLE
		eSCPoolPartyStageSpeaker1 = 11397, // SPUM_Speaker
		eSCPoolPartyStageSpeaker2 = 11398, // SPUM_Speaker
		eSCPoolPartyStageSpeakerAnim1 = 11585, // SPUM_Speaker_L1
		eSCPoolPartyStageSpeakerAnim2 = 11586, // SPUM_Speaker_L2
		eSCPoolPartyStageSpeakerMusicNoteAnim1 = 11587, // SPUM_CHEF_MUSIC
		eSCPoolPartyStageSpeakerMusicNoteAnim2 = 11588, // SPUM_CHEF_MUSIC
		eSCPoolPartyStageSpeakerMusicNoteAnim3 = 11589, // SPUM_CHEF_MUSIC
		eSCPoolPartyStageSpeakerMusicNoteAnim4 = 11590, // SPUM_CHEF_MUSIC
		eSCPoolPartyStageSpeakerMusicNoteAnim5 = 11591, // SPUM_CHEF_MUSIC
		eSCPoolPartyStageSpeakerMusicNoteAnim6 = 11592, // SPUM_CHEF_MUSIC
		eSCPoolPartyStageSpeakerMusicNoteAnim7 = 11593, // SPUM_CHEF_MUSIC
		eSCPoolPartyGuestHappinessBubbleIcon = 11583, //invited_guest_bubble/SPUM_INVITED_GUEST_BUBBLE
	}

	/// <summary>
	/// Count is 3, one past the last real subtype (MaleWhite, 2), so it covers the two guest kinds
	/// plus None.
	/// </summary>
	public enum SCPoolPartyGuestsSubTypes
	{
		eSCPoolPartyGuestTypeNone = 0,
		eSCPoolPartyGuestTypeFemaleWhite = 1,
		eSCPoolPartyGuestTypeMaleWhite = 2,
		eSCPoolPartyGuestTypeCount = 3,
	}

	/// <summary>
	/// Party states run from Idle (0) to Maintenance (6). In SCParkingLotState, Dirty is 1 and
	/// Maintenance is 2, while here they are 5 and 6, so a cast between the two enums changes the
	/// meaning.
	/// </summary>
	public enum SCPoolPartyState {
		eSCPoolPartyStateIdle = 0,
		eSCPoolPartyStatePickRecipe = 1,
		eSCPoolPartyStateFillRecipe = 2,
		eSCPoolPartyStateActive = 3,
		eSCPoolPartyStateRewardCollection = 4,
		eSCPoolPartyStateDirty = 5,
		eSCPoolPartyStateMaintenance = 6,
	}
	
	/// <summary>
	/// Bubbles and recipe requests share the same three values: Idle 0, Active or Open 1, and
	/// Closed 2.
	/// </summary>
	public enum SCPoolPartyGuestHappinessBubbleState
	{
		eSCPoolPartyGuestHappinessBubbleStateIdle = 0,
		eSCPoolPartyGuestHappinessBubbleStateActive = 1,
		eSCPoolPartyGuestHappinessBubbleStateClosed = 2,
	}
	
	public enum SCPoolPartyRecipeRequestState
	{
		eSCPoolPartyRecipeRequestStateIdle = 0,
		eSCPoolPartyRecipeRequestStateOpen = 1,
		eSCPoolPartyRecipeRequestStateClosed = 2,		
	}
	
	public enum SCPoolPartyRecipe
	{
		eSCPoolPartyRecipeIcon = 11553, //SPUM_PIN_MENU_CARD 
		eSCPoolPartyRecipeRequestIcon = 11513, //invited_guest_build/PARTY_LIST
		eSCPoolPartyRecipeRequestNeedText = 13511, // l_assorted_fruit_tableware/PARTY_LIST_TEXT
		eSCPoolPartyRecipeRequestHaveText = 13351, // l_assorted_fruit_tableware/PARTY_LIST_TEXT
		eSCPoolPartyRecipeRequestButton = 12512, // button_mark/PARTY_LIST_BUTTON
		eSCPoolPartyRecipeRequestButtonText = 13512, // button_mark.PARTY_LIST_BUTTON_TEXT
	}
}

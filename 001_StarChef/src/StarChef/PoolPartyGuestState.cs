/*
 * Internal enum of pool party guest activities, numbered 0 to 8 from idle through play.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	enum PoolPartyGuestState
	{
		eSCPoolPartyGuestStateIdle = 0, 
		eSCPoolPartyGuestStateWalk, 
		eSCPoolPartyGuestStateShower, 
		eSCPoolPartyGuestStateDance, 
		eSCPoolPartyGuestStateSit, 
		eSCPoolPartyGuestStateFloat,
		eSCPoolPartyGuestStateSlide,
		eSCPoolPartyGuestStateRequestPlay,
		eSCPoolPartyGuestStatePlay
		
	}
}

/*
 * Internal enum of pool party waiter states: idle is 0 and walk is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	enum PoolPartyWaiterState
	{
		eSCPoolPartyWaiterStateIdle = 0, 
		eSCPoolPartyWaiterStateWalk
	}
}

/*
 * Help request states run from Empty (0) to Received (4), and the request types are watering,
 * cooking and catering, with None as 0.
 */
using UnityEngine;

namespace StarChef
{
	public enum SCHelpRequestState
	{
		eSCHelpRequestStateEmpty = 0,
		eSCHelpRequestStateRequested,
		eSCHelpRequestStateShared,
		eSCHelpRequestStateServed,
		eSCHelpRequestStateReceived,
	}

	public enum SCHelpRequestType
	{
		eSCHelpRequestTypeNone = 0,
		eSCHelpRequestTypeWatering,
		eSCHelpRequestTypeCooking,
		eSCHelpRequestTypeCatering,
	}
}

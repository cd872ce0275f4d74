/*
 * Gives the community event dialog's parts fixed integer IDs. The enum is internal, and its values
 * are neither contiguous nor in numeric order.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	enum CommunityEventDialogTags
	{
		eSCCommunityEventCloseButton = 15058,
		eSCCommunityEventTopPanelPersonalTab = 15026,
		eSCCommunityEventTopPanelGlobalTab = 15027,
		eSCCommunityEventPersonalPanelContributeButton = 15043,
		/// <summary>
		/// Reward panels 2 to 4 run consecutively, from 15106 to 15108.
		/// </summary>
		eSCCommunityEventPersonalPanelGoalRewardPanel2 = 15106,
		eSCCommunityEventPersonalPanelGoalRewardPanel3 = 15107,
		eSCCommunityEventPersonalPanelGoalRewardPanel4 = 15108,
		eSCCommunityEventPersonalCounterPanelMinusButton = 15047,
		eSCCommunityEventPersonalCounterPanelPlusButton = 15048,
		eSCommunityEventContributorPanelBG = 15014,
	}
}

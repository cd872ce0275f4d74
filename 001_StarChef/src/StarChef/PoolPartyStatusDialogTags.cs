/*
 * Fixed ID, 12310, for the pool party status dialog's OK button.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	public enum PoolPartyStatusDialogTags
	{
		eSCPoolPartyStatusOkButton 					= 12310,
	}
}

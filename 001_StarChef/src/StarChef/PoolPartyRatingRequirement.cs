using UnityEngine;
using StarChef;

namespace StarChef
{
	/// <summary>
	/// Values start at one, so zero is not a valid requirement.
	/// </summary>
	enum PoolPartyRatingRequirement
	{
		/// <summary>
		/// The e pool party rating requirement type AND.
		/// </summary>
		ePoolPartyRatingRequirementTypeAND 		= 1, 
		/// <summary>
		/// The e pool party rating requirement type OR.
		/// </summary>
		ePoolPartyRatingRequirementTypeOR,
	}
}

/*
 * Plain value record of an entity ID with its held and needed counts.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	public struct InstantPurchaseInfo
	{
		public int mEntityId;
		public int mHaveCount;
		public int mNeedCount;
	}
}

/*
 * Enumerates game activity categories, from core loop through to IAP best time.
 */
using UnityEngine;

namespace SegTar
{
	public enum eGameActivityType
	{
		eCoreLoop = 0,
		eTrading = 1,
		eSocial = 2,
		ePayer = 3,
		eAdView = 4,
		eIAPBestTime = 5
	}
}

/*
 * Holds both tag IDs and counts, so members with different meanings share one enum type.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	public enum OrderViewSceneTags
	{
		eFirstOrderPaperTag = 5040,
		eMaxOrderCount 		= 10,
		eFirstOrderSlotTag 	= 5050,
		eMaxItemCount 		= 6,
		eOrderViewCloseButtonTag = 5058,
		eOrderServeButtonTag = 5059,
		eItemQuantityText = 6054,
	}
	
}

/*
 * Holds the icon and description references for one benefit row.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class TelraRaBenefitsListItem : MonoBehaviour
	{
		public Image mBenefitIcon;
		
		public Text mBenefitDesc;
	}
}

/*
 * Exposes three images, one GameObject and one text as public serialized fields, with no logic.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class StaffListElement : MonoBehaviour
	{	
		public Image mAppliance;
		
		public Image mChef;

		public Image mNewIcon;

		public GameObject mBoostIcon;

		public Text mBoostValueText;
	}	
}

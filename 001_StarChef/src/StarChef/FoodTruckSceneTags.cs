/*
 * Serializable struct holding the food truck scene's object and text references, including two
 * front-and-back truck image pairs numbered 1 and 2.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	[Serializable]
	public struct FoodTruckSceneTags
	{
		public GameObject m_List;
		public GameObject m_Close;
		public GameObject m_SpeedUpBtn;
		public Text 	  m_ReloadDescText;
		public Text 	  m_SpeedUpText;
		public Text 	  m_RemainingTimeText;
		public GameObject m_ClockIcon;
		public GameObject m_TruckFront1;
		public GameObject m_TruckBack1;
		public GameObject m_Header;
		public GameObject m_TruckFront2;
		public GameObject m_TruckBack2;
		public Text		  m_HeaderText;
	}
}

/*
 * Serializable bundle of UI references for the add-water scene. It holds the background, the water
 * cans and their items, the alert, message and description texts, and the add-supply group with
 * its icons, booster animation and text. It also holds the help-request group with its buttons,
 * count, and help and FB icons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{


	public enum AddWaterSceneFillTags
	{
		/// <summary>
		/// Holds 4; this enum member serves as a count constant rather than as a tag.
		/// </summary>
		eWaterFillCount = 4
	}

	[Serializable]
	public struct AddWaterSceneTags 
	{
		public GameObject m_Bg;
		/// <summary>
		/// The water cans and water can items are kept as arrays, unlike the other fields, which
		/// each hold a single reference.
		/// </summary>
		public GameObject[] m_WaterCan;
		public Text m_AlertText;
		public Text m_MessageText;
		public Text m_DescText;
		public WaterCanTags[] m_WaterCanItem;
		public GameObject m_AddSupply;
		public GameObject m_AddSupplyBg;
		public GameObject m_AddSupplyGoodiesIcon ;
		public GameObject m_AddSupplyCoinIcon ;
		public GameObject m_AddSupplyGrapeIcon ;
		public GameObject m_AddSupplyBoosterAnim ;
		public Text m_AddSupplyText ;
		public GameObject m_HelpRequest;
		public GameObject m_HelpRequestBtn;
		public GameObject m_HelpRequestChefBtn ;
		public Text m_HelpRequestCount;
		public GameObject m_HelpRequestHelpIcon;
		public GameObject m_HelpRequestFBIcon;
	}
}

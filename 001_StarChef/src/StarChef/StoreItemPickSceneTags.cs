/*
 * Holds the store item pick screen's controls as assigned in the inspector: the close button, two
 * top tabs, two storage views, a bottom panel with serving and price counters and a sell control,
 * and two discount tags.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	/// <summary>
	/// Inspector references of StoreItemPickScene; a copy of the struct points at the same
	/// GameObjects.
	/// </summary>
	[Serializable]
	public struct StoreItemPickSceneTags
	{
		public GameObject m_Close;
		public GameObject m_TopSceneRecipeTab;
		public GameObject m_TopSceneVegRackTab;
		public GameObject mStorageSteamTableScene;
		public GameObject mStorageWoodenRackScene;
		public GameObject m_BottonSceneServingView;
		public GameObject m_BottomScenePriceView;
		public GameObject m_BottomSceneSellControl;
		/// <summary>
		/// Minus and plus buttons come in pairs, one for servings and one for price, each matched
		/// by a value text below.
		/// </summary>
		public GameObject m_BottomSceneServingMinus;
		public GameObject m_BottomSceneServingPlus;
		public GameObject m_BottomScenePriceMinus;
		public GameObject m_BottomScenePricePlus;
		/// <summary>
		/// Each discount tag has its own off-text field further down.
		/// </summary>
		public GameObject m_RedDiscountTag;
		public GameObject m_YellowDiscountTag;
		public Image m_BottomSceneServingIcon;
		public Text m_HeaderText;
		public Text m_AlertText;
		public Text m_CapacityText;
		public Text m_CapacityValue;
		public Text m_ItemNameText;
		public Text m_SelectItemText;
		public Text m_BottomSceneServingValue;
		public Text m_BottomScenePriceValue;
		public Text m_BottomSceneSellText;
		public Text m_RedOffDiscountText;
		public Text m_YellowOffDiscountText;
	}
}

/*
 * Holds a sparkle index constant of 0 and a serializable struct for an in-app offer screen, in
 * which each of the three packs has an object and a numbered text.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;
using System;

namespace StarChef
{
	public enum InAppOfferSceneSparkleIndexTag
	{
		eMaxSparkleIndex = 0
	}
	
	[Serializable]
	public struct InAppOfferSceneTags
	{
		public Text     m_StarterPackText;
		public GameObject m_DiscountPanel;
		public GameObject m_CashPack;
		public GameObject m_CoinPack;
		public GameObject m_GoodiesPack;
		public GameObject m_StarGlowAnim;
		public Text     m_ExpiryText;
		/// <summary>
		/// m_timeText is lowercase unlike its neighbours; renaming a serialized field loses its
		/// stored reference.
		/// </summary>
		public Text     m_timeText;
		public Text     m_Pack1Text;
		public Text     m_Pack2Text;
		public Text     m_Pack3Text;

		public Text     m_DiscountPer;
		public Text     m_OffText;
		public Text     m_OriginalValueText;
		public Text     m_OfferValueText;
		public GameObject m_CloseControl;
		public GameObject m_BuyControl;
		public GameObject[] m_SparkleAnims;
		
	}
}

/*
 * Defines a sparkle index constant of 0 and a serializable struct of references for a general
 * in-app offer screen. The struct covers pack images and texts, expiry time, discount pricing,
 * actors, the buy control, sparkle animations and VIP value texts.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;
using System.Net.Sockets;
using System;

namespace StarChef
{
	public enum InAppGeneralOfferSceneIndexTags
	{
		eGeneralOfferSceneMaxSparkleIndex = 0
	}
	
	[Serializable]
	public struct InAppGeneralOfferSceneTags
	{
		public Text     m_OfferPackHdrText;
		public GameObject m_DiscountPanel;
		public GameObject m_CloseControl;
		
		public GameObject m_CashPack;
		public Text     m_CashPackText;
		
		public GameObject m_CoinPack;
		public Text     m_CoinPackText;
		
		public GameObject m_GoodiePack;
		public Text     m_GoodiePackText;
		
		public Text     m_ExpiresText;
		public Text     m_TimeText;

		public Text     m_DiscountPer;
		public Text     m_OffText;
		public Text     m_OriginalValueText;
		public Text     m_OfferValueText;
		
		public GameObject m_ActorMatt;
		public GameObject m_ActorNicole;
		public GameObject m_ActorHector;
		public ActorImages[]      m_ActorImages;
		public GameObject m_BuyControl;
		public GameObject[] m_SparkleAnims;

        /// <summary>
        /// The VIP fields use an m prefix without an underscore, unlike the rest. Unity stores
        /// serialized values by field name, so renaming these drops what they hold.
        /// </summary>
        public Text mVipInappCoinValue;
        public Text mVipBenefitCoinPercent;

        public Text mVipInappCashValue;
        public Text mVipBenefitCashPercent;

        public Text mVipInappGoodiesValue;
        public Text mVipBenefitGoodiesPercent;
	}
}

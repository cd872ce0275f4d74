/*
 * Serializable set of GameObject references for the cash, coin, goodies, cash-and-coin, and
 * goodie-only bundle images.
 */
using System;
using UnityEngine;

namespace StarChef
{

	[Serializable]
	public struct ActorImages 
	{
		public GameObject m_CashBundle  ;
		public GameObject m_CoinBundle  ;
		public GameObject m_GoodiesBundle ;
		public GameObject m_CashCoinBundle ;
		public GameObject m_GoodieOnly ;

	}
}

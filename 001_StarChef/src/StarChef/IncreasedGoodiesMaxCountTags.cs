/*
 * Serializable struct of references for the increased goodies maximum dialog: its OK control,
 * texts, glow and pack.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	[Serializable]
	public struct IncreasedGoodiesMaxCountTags
	{
		public GameObject 	m_Ok;
		public Text     	m_Collect;
		public GameObject 	m_Glow;
		public GameObject 	m_GoodiesPack;
		public Text     	m_Header;
		public Text     	m_Description;

	}
}

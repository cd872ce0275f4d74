/*
 * Serializable struct with the same three fields as ItemDetail: two texts and an image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	[Serializable]
	public struct NextLevel_ItemDetail
	{
		public Text 	 m_LocationOrType;
		public Text      m_ItemNameOrReward;
		public Image     m_ItemImage;
	}
}

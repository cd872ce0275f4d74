/*
 * Serializable struct of one item's two texts and image.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;
using System;



namespace StarChef
{
	[Serializable]
	public struct ItemDetail
	{
		public Text 	m_LocationOrType;
		public Text     m_ItemNameOrReward;
		public Image     m_ItemImage;
	}
}

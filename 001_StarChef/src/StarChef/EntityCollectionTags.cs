/*
 * Serializable bundle of one entity collection's group, glow, gift icon and count text references.
 */
using UnityEngine;
using UnityEngine.UI;


namespace StarChef
{
	[System.Serializable]
	public struct EntityCollectionTags 
	{ 
		public GameObject 	m_Group; 
		public GameObject 	m_StarGlow; 
		public GameObject 	m_GiftIcon; 
		public Text 		m_CountText;
	}
}

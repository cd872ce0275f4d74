/*
 * Serializable references for the collectible-collected view: the root object, glow, image,
 * indicator, and count text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace StarChef
{
	[Serializable]
	public struct  CollectibleCollectedSceneTags 
	{
		public GameObject m_ObjRef ;
		public GameObject m_BkgGlow ;
		public GameObject m_Img ;
		public GameObject m_Indicator ;
		public Text m_Count ;
	}
}

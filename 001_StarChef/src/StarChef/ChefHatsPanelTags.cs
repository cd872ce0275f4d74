/*
 * Serializable references for the chef hats panel: the premium and standard icons and texts, plus
 * its button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace StarChef
{

	[Serializable]
	public struct ChefHatsPanelTags 
	{
		public GameObject m_PremiumIcon ;
		public GameObject m_StandardIcon ;
		public GameObject m_Button ;
		public Text m_PremiumText ;
		public Text m_StandardText ;

	}
}

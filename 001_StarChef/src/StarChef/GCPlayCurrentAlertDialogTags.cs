/*
 * Serializable struct of an alert dialog's yes and no controls with their labels, plus its header
 * and two description texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using StarChef;

namespace StarChef
{
	[Serializable]
	public struct GCPlayCurrentAlertDialogTags
	{
		public GameObject 	m_NoControl;
		public Text			m_NoText;
		public GameObject 	m_YesControl;
		public Text			m_YesText;
		public Text			m_Header;
		public Text			m_Desc;
		public Text			m_Desc2;
	}
}

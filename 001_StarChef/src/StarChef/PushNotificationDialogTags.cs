/*
 * Serializable struct of the push notification dialog's allow and don't-allow controls with their
 * labels, plus its description and header texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using StarChef;

namespace StarChef
{
	[Serializable]
	public struct PushNotificationDialogTags
	{
		public GameObject 	m_AllowControl;
		public GameObject 	m_DontAllowControl;
		public Text     	m_DescriptionText;
		public Text     	m_AllowText;
		public Text     	m_DontAllowText;
		public Text     	m_HeaderText;
	}

}

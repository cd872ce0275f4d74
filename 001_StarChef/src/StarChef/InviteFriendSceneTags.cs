/*
 * Serializable struct holding the invite friend screen's Facebook and mail controls, icons and
 * texts, plus its close control and header.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;
using System;

namespace StarChef
{
	[Serializable]
	public struct InviteFriendSceneTags
	{
		public GameObject 	m_FBControl;
		public GameObject 	m_FBIcon;
		public GameObject 	m_CloseControl;
		public GameObject 	m_MailControl;
		public GameObject 	m_MailIcon;
		public Text 	 	m_MailText;
		public Text   	 	m_FBText;
		public Text   	 	m_HeaderText;

	}
}

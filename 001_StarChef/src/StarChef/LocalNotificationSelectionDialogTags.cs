/*
 * Serializable struct of the local notification selection dialog's list, close object and header
 * text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	[Serializable]
	public struct LocalNotificationSelectionDialogTags
	{
		public GameObject m_List;
		public GameObject m_Close;
		public Text		  m_HeaderText;
	}
}

/*
 * A SelectableView holding the panel, description text and tick mark of a notification row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace StarChef
{
	public class NotificationListItem : SelectableView 
	{
		public GameObject m_ListPanel;
        public Text m_ListDesc;
		public GameObject m_ListTick;
	}
}

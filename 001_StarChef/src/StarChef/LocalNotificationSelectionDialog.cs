/*
 * Shows a list of local notification ids, each row with a tick that turns that notification on or
 * off. Awake takes the id list from the notification manager. SetupScene makes this object the
 * list's delegate and reloads the list, which then asks ListItemOrder for its size and
 * ListItemAtIndex for each row. Each row stores its index and calls back SelectedObject, which
 * uses that index into the same id list to flip the stored state and the tick, so the list must
 * keep its order between building rows and handling taps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StarChef;
namespace StarChef
{
	public class LocalNotificationSelectionDialog : DialogScene ,ListDelegate,SelectableViewDelegate
	{
		private List<string> mLocalNotificationIdList;
		public LocalNotificationSelectionDialogTags m_Notif;
        public GameObject m_NotificationListItemPrefab;

		public override void Awake ()
		{
			base.Awake ();
			mLocalNotificationIdList = new List<string> ();
			mLocalNotificationIdList.Clear ();
			// The list fetched here replaces the empty one made above, and its order fixes which
			// id each row index maps to.
			mLocalNotificationIdList = SCLocalNotificationManager.Instance.GetAllLocalNotificationIds ();
		}

		public override void SetupScene()
		{
			base.SetupScene ();
			SCTextConfigManager.Instance ().ApplyTextToTextComponent (m_Notif.m_HeaderText, "local_notif_head");
			m_Notif.m_List.GetComponent<ListHandler> ().ListDelegate = this;
			m_Notif.m_List.GetComponent<ListHandler> ().autoload = false;
			// Reload runs only after the delegate is assigned, because the list asks this object
			// for its size and its rows.
			m_Notif.m_List.GetComponent<ListHandler> ().Reload ();

			if (m_Notif.m_Close != null && m_Notif.m_Close.GetComponent<Button> () != null)
			{
				Button tempbuttonClose = m_Notif.m_Close.GetComponent<Button> ();
				// Listeners are cleared first, so calling SetupScene again does not stack a second
				// close handler.
				tempbuttonClose.onClick.RemoveAllListeners ();
				tempbuttonClose.onClick.AddListener (() => {
					SCAudioManager.SC_PLAY_SFX ("tap");
					CloseDialog ();});
			}

		}

		public void SelectedObject (System.Object sendingObj, System.Object selectedObj )
		{
			SCAudioManager.SC_PLAY_SFX ("tap");
			// selectedObj carries the index stored as itemData in ListItemAtIndex, so index 2
			// toggles the third id.
			int itemNumber = System.Convert.ToInt32 (selectedObj);
			if(sendingObj is NotificationListItem)
			{
				NotificationListItem tempItem = (NotificationListItem)sendingObj;
				bool tempListItemState = false;
				tempListItemState = SCLocalNotificationManager.Instance.GetLocalNotificationStateWithId (mLocalNotificationIdList [itemNumber]);
				// The new state is the negation of the stored one: a stored true becomes false,
				// and the tick below is set to match.
				SCLocalNotificationManager.Instance.SetLocalNotificationStateWithId (mLocalNotificationIdList [itemNumber], !tempListItemState);
				OnOffControl tickControl = tempItem.m_ListTick.GetComponent<OnOffControl>();
				tickControl.SetState(!tempListItemState);
			}
		}

		public UnityEngine.Vector2 ListItemOrder (UnityEngine.GameObject list)
		{
			Vector2 tempOrder = Vector2.zero;
			int count = mLocalNotificationIdList.Count;
			// x is the number of ids and y is 1, so 5 ids give (5, 1), and ListItemAtIndex uses x
			// as the index into the id list.
			tempOrder = new Vector2 ((float)count, 1.0f);
			return  tempOrder;
		}

		public UnityEngine.GameObject ListItemAtIndex (UnityEngine.GameObject list, int x, int y)
		{
			Vector2 order = m_Notif.m_List.GetComponent<ListHandler>().ItemOrder;
			int itemPosition = x;
			GameObject listItem = Object.Instantiate(m_NotificationListItemPrefab);
			NotificationListItem templistItem = listItem.GetComponent<NotificationListItem>();
			templistItem.SetDelegate(this);
			// The index is kept on the row so SelectedObject can map a tap back to its id.
			templistItem.itemData = itemPosition;
			SCTextConfigManager.Instance().ApplyTextToTextComponent(templistItem.m_ListDesc, "local_notif_desc");
			templistItem.m_ListDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(mLocalNotificationIdList[itemPosition]));
			templistItem.m_ListTick.GetComponent<OnOffControl>().SetState(SCLocalNotificationManager.Instance.GetLocalNotificationStateWithId(mLocalNotificationIdList[itemPosition]));
			return listItem;
		}
	}
}

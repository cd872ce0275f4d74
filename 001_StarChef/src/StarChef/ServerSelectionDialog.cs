/*
 * Builds one checkbox row from mItemPrefab under mItemPanel for each server entry, showing a
 * display name and carrying a preference key in mIndexValue. SetupScene creates the rows and keeps
 * them in mServerList. Tapping a row stores that key through PlayerPrefsManager, closes the dialog
 * and quits the application. OnClickCloseBtn runs OnStateChanged for every row whose
 * m_HasChangeState flag is set, then closes.
 */
namespace StarChef
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	public class ServerSelectionDialog : DialogScene
	{
		public Text m_HeaderText;
		public GameObject m_DialogBg;
		public GameObject mItemPanel;
		public GameObject mItemPrefab;

		List<ServerListItem> mServerList = new List<ServerListItem>();

		public override void SetupScene()
		{
			base.SetupScene();

			// Keys are display names and values are preference keys; the value is what goes into
			// mIndexValue and later into SetSelectedServer.
			Dictionary<string, string> serverDict = new Dictionary<string, string>();
			serverDict.Add("Development Server", "SC_DEV_SERVER_URL");
			serverDict.Add("Stage Server", "SC_STAGE_SERVER_URL");
			serverDict.Add("Testing Server", "SC_TESTING_SERVER_URL");
			serverDict.Add("Live Server", "SC_LIVE_SERVER_URL");

			float itemHeight = 0;
			foreach (KeyValuePair<string, string> entry in serverDict)
			{
				GameObject serverItemGO = GameObject.Instantiate(mItemPrefab);
				ServerListItem serverItem = serverItemGO.GetComponent<ServerListItem>();

				GameObject_Ext.SetText(serverItem.m_DescriptionText, entry.Key.ToString());

				OnOffControl checkBox = serverItem.m_CheckBoxTick.GetComponent<OnOffControl>();
				// The checkbox starts from the stored selection for this key, and the click
				// handler below captures this value.
				bool state = PlayerPrefsManager.Instance().GetSelectedServer(entry.Value.ToString());
				checkBox.SetState(state);
				GameObject_Ext.SetText(serverItem.mIndexValue, entry.Value.ToString());

				Button itemButton = serverItemGO.GetComponent<Button>();
				itemButton.onClick.RemoveAllListeners();
				itemButton.onClick.AddListener(() =>
				{
					// The key is read back from the row's own text, not from the loop variable.
					PlayerPrefsManager.Instance().SetSelectedServer(serverItem.mIndexValue.text);

					// The flag must be set before OnClickCloseBtn, because that method only calls
					// OnStateChanged on flagged rows.
					serverItem.m_HasChangeState = true;
					// This flips the value captured at setup, not whatever the checkbox shows at
					// click time.
					checkBox.SetState(!state);
					OnClickCloseBtn();

					Application.Quit();
				});

				serverItem.OnStateChanged = () =>
				{

				};

				// Passing false keeps the prefab's local layout values instead of preserving its
				// world position under the new parent.
				serverItemGO.transform.SetParent(mItemPanel.transform, false);
				itemHeight += serverItemGO.GetComponent<RectTransform>().sizeDelta.y;
				mServerList.Add(serverItem);
			}
		}


        public void OnClickCloseBtn()
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			for (int i = 0; i < mServerList.Count; i++)
			{
				if (mServerList[i].m_HasChangeState && mServerList[i].OnStateChanged != null)
				{
					mServerList[i].OnStateChanged();
				}
			}
			CloseDialog();
		}
	}
}

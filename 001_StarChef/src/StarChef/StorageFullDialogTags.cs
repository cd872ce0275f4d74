using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	/// <summary>
	/// Serialized references set in the inspector for the storage full dialog.
	/// </summary>
	[Serializable]
	public struct StorageFullDialogTags
	{
		public GameObject	m_CloseControl;
		public GameObject	m_OkControl;
		public Text			m_OkText;
		public GameObject	m_StoreControl;
		public Text			m_StoreText;
		public Text			m_Header;
		public Text			m_HeaderText;
		public Text			mDescriptionText;
		public Text			m_Description2;
		public Text			m_DescFriend;
		public GameObject	m_StorageImage;
	}
}

/*
 * Serializable references for the change-restaurant-name dialog: header, OK button and text, name
 * text with a DynamicTextImage alternative, close button, input button and field, and the dialog
 * holder.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace StarChef
{
	[Serializable]
	public struct ChangeRestaurantNameDialogTags 
	{
		public Text m_HeaderText;
		public GameObject m_OkBtn;
	    public Text m_OkText;
		public Text m_RestNameText;
	    public DynamicTextImage m_RestNameTextAlt;
	    public GameObject m_CloseBtn;
        public Button m_InputTextBtn;
		public InputField m_InputField ;
		public GameObject m_DialogHolderGO;
    }
}

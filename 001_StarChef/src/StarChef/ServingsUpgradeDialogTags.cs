/*
 * Serializable group of references to a dialog's two button objects and four Text labels, kept as
 * one struct.
 */
using UnityEngine;
using System;

namespace StarChef
{
	[System.Serializable]
	public struct ServingsUpgradeDialogTags
	{
	    public GameObject   m_CloseBtn;
		public GameObject   m_UpgradeBtn;
		public UnityEngine.UI.Text m_HeaderText;
		public UnityEngine.UI.Text m_CashText;
		public UnityEngine.UI.Text m_ServingsText;
		public UnityEngine.UI.Text m_DescText;
	};
}

using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	/// <summary>
	/// One water can of the add-water dialog: the button that spends it, its fill image and the
	/// tick shown once it is filled.
	/// </summary>
	[Serializable]
	public struct WaterCanTags
	{
		public GameObject m_Base;
		public Image m_Fill;
		public GameObject m_Tick;
	}
}

using UnityEngine;
using UnityEngine.UI;
using P31;
using StarChef;
using System;
using SmartLocalization;
using Server;

namespace StarChef
{
	/// <summary>
	/// Serialized reference for the overlay message text.
	/// </summary>
	[Serializable]
	public struct OverlayMessageTags
	{
		public Text     m_Message;

	}
}

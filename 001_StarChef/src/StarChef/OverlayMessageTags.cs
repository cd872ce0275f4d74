/*
 * Serializable struct holding one text reference for an overlay message.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;
using System;

namespace StarChef
{
	[Serializable]
	public struct OverlayMessageTags
	{
		public Text     m_Message;

	}
}

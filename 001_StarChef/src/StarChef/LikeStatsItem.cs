/*
 * A SelectableView row that shows one statistic as a key text and a value text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef {
	public class LikeStatsItem : SelectableView
	{
		public Text m_Key;
		public Text m_Value;
	}
}

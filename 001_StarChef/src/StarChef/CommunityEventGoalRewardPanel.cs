/*
 * Holds one goal reward row's goal config, icons and count text. Setup clears m_GoalConfig, so a
 * config assigned before Setup is lost and has to be set again afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class CommunityEventGoalRewardPanel : MonoBehaviour
	{
		public SCCommunityEventGoalConfig m_GoalConfig;

		public Image m_SinkItemIcon;

		public Image m_IconBaseElement;

		public Image m_Icon;

		public Image m_GlobeIcon;

		public Image m_TickMarkElement;

		public Text m_SinkItemCountText;

		private void Start()
		{
		}

		public void Setup()
		{
			m_GoalConfig = null;
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_SinkItemCountText, "chty_achmnt_coin", false, false, false);
		}

		private void Update()
		{
		}
	}
}

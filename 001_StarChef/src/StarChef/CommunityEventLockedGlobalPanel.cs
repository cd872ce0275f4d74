/*
 * Sets up the panel shown while community contribution is locked. Setup applies text-config keys
 * to the description, reward and reward amount labels; only the amount label passes true as the
 * first flag. Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class CommunityEventLockedGlobalPanel : MonoBehaviour
	{
		public Image m_RecipeLockElement;

		public Image m_RewardBaseElement;

		public Image m_RewardIcon;

		public Text m_DescriptionText;

		public Text m_RewardText;

		public Text m_RewardAmountText;

		private void Start()
		{
		}

		public void Setup()
		{
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DescriptionText, "chrt_cont_lock_sce_disc", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RewardText, "chrt_cont_lock_sce_rwrd", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RewardAmountText, "chrt_cont_lock_sce_amt", true, false, false);
		}

		private void Update()
		{
		}
	}
}

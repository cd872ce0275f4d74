/*
 * Sets up the global community event panel's labels. Setup first runs Setup on the nested
 * contribution count panel, then hides the flying text, then applies a text-config key to each
 * label. Start and Update are empty and nothing in the class calls Setup, so the owner has to call
 * it before the panel is used. The icons, progress element, animation element and claim button are
 * only held here for other code.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class CommunityEventGlobalPanel : MonoBehaviour
	{
		public CommunityEventContributionCountPanel m_ContributionCountPanel;

		public Image m_ProgressElement;

		public Image m_CompletionRewardIcon;

		public Image m_SinkItemIcon;

		public GameObject m_ContributionAnimElement;

		public Button m_ClaimButton;

		public Text m_RewardText;

		public Text m_RemainingTimeText;

		public Text m_CommunityGoalText;

		public Text m_GoalSinkCountText;

		public Text m_RewardAmountText;

		public Text m_LockedText;

		public Text m_RemainingTimeHeaderText;

		public Text m_ClaimText;

		public Text m_TimeUpText;

		public Text m_EventCompletionText;

		public Text m_FlyingText;

		private void Start()
		{
		}

		public void Setup()
		{
			m_ContributionCountPanel.Setup();
			// The flying text still gets its config below but stays inactive until other code
			// turns it on.
			m_FlyingText.gameObject.SetActive(false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RewardText, "chty_cont_sce_rwd_txt", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RemainingTimeText, "chty_cont_sce_day_remains", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CommunityGoalText, "chty_cont_sce_comm_goal_txt", false, false, false);
			// This line and the reward amount line pass true as the first flag, where every other
			// label here passes false.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GoalSinkCountText, "chty_cont_sce_amt", true, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RewardAmountText, "chty_cont_sce_rwd_amt", true, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_LockedText, "chrt_cont_sce_disable", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RemainingTimeHeaderText, "chty_cont_sce_day_remains_hdr", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ClaimText, "chty_cont_sce_claim", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_TimeUpText, "chty_cont_sce_time_up", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_EventCompletionText, "chty_cont_sce_comm_goal_cmplt", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_FlyingText, "chty_cont_sce_fly_txt", false, false, false);
		}

		private void Update()
		{
		}
	}
}

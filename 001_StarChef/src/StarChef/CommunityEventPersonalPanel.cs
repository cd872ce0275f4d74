/*
 * Sets up the player's own contribution panel. Setup turns on animated fill for the loader element
 * and runs Setup on every panel in m_GoalRewardPanels. It then applies text-config keys to the
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class CommunityEventPersonalPanel : MonoBehaviour
	{
		public Button m_ContributeButton;

		public CommunityEventGoalRewardPanel[] m_GoalRewardPanels;

		public Image[] m_ArrowElements;

		public Image m_PlayerSinkItemIcon;

		public ProgressElement m_LoaderAnimElement;

		public Image m_SinkItemIngredient;

		public CounterElement m_CounterPanel;

		public Image m_SinkItemRecipe;

		public Text m_DescText;

		public Text m_PlayerContributionHeaderText;

		public Text m_PlayerSinkCountText;

		public Text m_RemainingTimeText;

		public Text m_ContributeText;

		public Text m_RemainingTimeHeaderText;

		private void Start()
		{
		}

		public void Setup()
		{
			m_LoaderAnimElement.SetAnimatedFill(true);
			// Each child Setup clears that panel's goal config, so goal configs have to be
			// assigned after this loop. An empty array skips the loop, and a null entry would
			// throw.
			for (int i = 0; i < m_GoalRewardPanels.Length; i++)
			{
				m_GoalRewardPanels[i].Setup();
			}
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DescText, "chty_loc_cont_cont_str", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_PlayerContributionHeaderText, "chty_loc_cont_ur_contribute", false, false, false);
			// Only the player sink count label passes true as the first flag.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_PlayerSinkCountText, "chty_loc_cont_your_cont", true, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RemainingTimeText, "chty_loc_cont_day_remains", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ContributeText, "chty_loc_cont_contribute", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RemainingTimeHeaderText, "chty_loc_cont_time_rmng", false, false, false);
		}

		private void Update()
		{
		}
	}
}

using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	/// <summary>
	/// The star-up goal dialog's parts, set in the inspector: the goal list, the reward row of the
	/// next star (utility, decoration, chef title, star rating) and the bottom panel.
	/// </summary>
	[Serializable]
	public class StarUpGoalDialogTags
	{
		public GameObject m_GoalList;
		public GameObject m_BottomPanel;
		public GameObject m_CloseButton;
		public Text m_HeaderText;
		public Text m_RewardText;
		public Text m_RewardRateValueText;
		public GameObject m_RewardUtil;
		public Text m_RewardUtilText;
		public Text m_RewardUtilUnlockText;
		public GameObject m_RewardDecor;
		public Text m_RewardDecorText;
		public Text m_RewardDecorUnlockText;
		public GameObject m_RewardChefDesig;
		public GameObject m_RewardChefDesigLeft;
		public GameObject m_PromoteToText;
		public Transform m_UtilityHolder;
		public Transform m_UtilityOffsetHolder;
		public Transform m_DecorativeHolder;
		public Transform m_DecorativeOffsetHolder;
	}
}

/*
 * Holds inspector references for a contribution slot, board, label and amount texts; Start and
 * Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class CommunityEventGlobalContributionPanel : MonoBehaviour
	{
		public Image m_ContributionSlotElement;

		public Image m_SlotBoardPanel;

		public Text m_ContributionText;

		public Text[] m_AmountTexts;

		private void Start()
		{
		}

		private void Update()
		{
		}
	}
}

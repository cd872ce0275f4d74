/*
 * Holds inspector references for the bottom panel of the pool party recipe pick screen. These are
 * four course tabs, table and special recipe images, early bonus icon and texts, and the confirm
 * and start buttons with their labels. Start and Update are empty, so the panel has no logic of
 * its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class PoolPartyRecipePickBottomPanel : MonoBehaviour
	{
		public PoolPartyRecipePickTab m_SelectTabAppetiser;

		public PoolPartyRecipePickTab m_SelectTabMainCourse;

		public PoolPartyRecipePickTab m_SelectTabDessert;

		public PoolPartyRecipePickTab m_SelectTabBeverage;

		public Image m_Table;

		public Image[] m_SpecialRecipeIcons;

		public Image m_TableLabel;

		public Image m_TableGlass;

		public Image m_TableCloth;

		public Image m_EarlyBonusIcon;

		public Button m_ConfirmButton;

		public Button m_StartButton;

		public Text m_LookoutText;

		public Text m_ConfirmButtonText;

		public Text m_EarlyBonusText;

		public Text m_StartButtonText;

		public Text m_EarlyBonusTimeText;

		private void Start()
		{
		}

		private void Update()
		{
		}
	}
}

/*
 * Holds editor-assigned references for one ingredient row. Selection handling comes entirely from
 * SelectableView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class SelectIngredientView : SelectableView 
	{
		public GameObject m_ingredientBG;
		public GameObject m_ingredientListGlow;
		public Image m_ingredientItemImage;
		public Text m_coinNeedCountText;
		public GameObject m_ingredientTick;
		public GameObject m_saperator;
	}
}

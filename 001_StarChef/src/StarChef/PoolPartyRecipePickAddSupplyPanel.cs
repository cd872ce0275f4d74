/*
 * Holds inspector references for an add-supply panel: an icon, a button and have/need texts. Its
 * Start and Update are empty, so it has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class PoolPartyRecipePickAddSupplyPanel : MonoBehaviour
	{
		public Image m_Icon;

		public Button m_Button;

		public Text m_HaveText;

		public Text m_NeedText;

		private void Start()
		{
		}

		private void Update()
		{
		}
	}
}

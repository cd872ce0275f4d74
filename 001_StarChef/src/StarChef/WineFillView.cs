/*
 * Holds references to the parts of a selectable wine-fill view, such as the bottle, barrel, loader
 * and benefit text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class WineFillView : SelectableView
	{
		public GameObject m_CompleteTick;
		
		public GameObject m_LidTossAnim;
		public GameObject m_WineBottle;
		public Image	  m_Loader;

		public GameObject m_BarrelCap;
		public GameObject m_WineBarrel;
		public GameObject m_WineBarrelDisabled;

		public Text m_BenefitText;

		/// <summary>
		/// Unity calls this while the component is being destroyed. It also requests destruction of
		/// the whole GameObject.
		/// </summary>
		void OnDestroy()
		{
			Object.DestroyObject(gameObject);
		}
	}
}

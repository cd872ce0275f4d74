/*
 * Labels a sale tag: when the component starts, its text is set to the localized string for the
 * "SALE" key.
 */
using UnityEngine;
using UnityEngine.UI;


namespace StarChef
{
	public class SaleMenuTag : MonoBehaviour 
	{
		public Text 		mStoreStateOffTagText;
		public GameObject[]	mStoreStateOffTagSpark;

		// Use this for initialization
		void Start () 
		{
			GameObject_Ext.SetText(mStoreStateOffTagText, CLocalizationManager.Instance().GetLocalizedStringForKey("SALE", string.Empty));
		}
	}
}

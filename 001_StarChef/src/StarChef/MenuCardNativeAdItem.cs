/*
 * A SelectableView holding references to a native ad's tap area, title, social-context text, icon
 * and sponsored label, plus its placement id and ad type, which other code sets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace StarChef
{
	public class MenuCardNativeAdItem : SelectableView 
	{
		public GameObject m_FBNativeAdTapArea;
		public Text mFBNativeAdTittle;
		public Text m_FBNativeAdSocialContextText;
		public GameObject m_FBNativeAdIcon;
		public Text mSponsoredText;
		
		protected string    m_PlacementId;
		protected int       m_NativeAdType;

		public string PlacementId
		{
			get
			{
				return m_PlacementId;
			}
			set
			{
				m_PlacementId = value;
			}
		}
		
		public int NativeAdType
		{
			get
			{
				return m_NativeAdType;
			}
			set
			{
				m_NativeAdType = value;
			}
		}

	}
}

/*
 * A selectable list entry that holds references to native ad UI parts, plus a placement id and an
 * ad type that callers set and read through plain properties.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class StarUpGoalNativeAdListItem: SelectableView
	{
		public GameObject mNativeAdIcon;
		public Text mNativeAdTittle;
		public Text mNativeAdDesc;
		public Text mInstallBtnText;
		public GameObject mInstallButton;
		public Text mSponsoredText;
		protected string m_PlacementId;
		protected int m_NativeAdType;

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

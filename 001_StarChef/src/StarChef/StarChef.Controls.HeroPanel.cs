/*
 * Two serializable structs group an unlock-slot button and a speed-up button with their text
 * labels, so each set can be assigned as one inspector field.
 */
using StarChef;
using System;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;


namespace StarChef {
	[Serializable]
	public struct mSubscriptionPanelTags {
		public Button mUnlockSlotBtn;
		public Text mUnlockBtnText;

		public Button mSpeedUpBtn;
		public Text mSpeedUpText;
	}

	[Serializable]
	public struct mWorkShopSubscriptionPanelTags {
		public Button mUnlockSlotBtn;
		public Text mUnlockBtnText;

		public Button mSpeedUpBtn;
		public Text mSpeedUpText;
	}

} // StarChef

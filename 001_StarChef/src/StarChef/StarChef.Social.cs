/*
 * Defines gift kinds, with None at zero, and remote notification kinds, whose values are set
 * explicitly starting from one.
 */
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Facebook.Unity;
using UnityEngine.EventSystems;

namespace StarChef {
	public enum eSCGift {
		eSCGiftTypeNone,
		eSCGiftTypeCash,
		eSCGiftTypeRandom,
	}

	public enum eSCRemoteNotifType {
		eSCRemoteNotifTypeFrndGift = 1,
		eSCRemoteNotifTypeChfStrPurc = 2,
		eSCRemoteNotifTypeFriendHlpd = 3
	}
}

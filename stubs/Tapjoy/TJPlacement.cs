// Stand-in for the Tapjoy SDK for Unity: TapjoyUnity.TJPlacement, a placement (a video or the offer wall). The SDK is
// never connected here: RequestContent answers at the next frame through OnRequestFailure, and no content is available.
using System;
using UnityEngine;

namespace TapjoyUnity
{
	public sealed class TJPlacement
	{
		public delegate void OnRequestSuccessHandler(TJPlacement placement);

		public delegate void OnRequestFailureHandler(TJPlacement placement, string error);

		public delegate void OnContentReadyHandler(TJPlacement placement);

		public delegate void OnContentShowHandler(TJPlacement placement);

		public delegate void OnContentDismissHandler(TJPlacement placement);

		public delegate void OnPurchaseRequestHandler(TJPlacement placement, TJActionRequest request, string productId);

		public delegate void OnRewardRequestHandler(TJPlacement placement, TJActionRequest request, string itemId, int quantity);

		public static event OnRequestSuccessHandler OnRequestSuccess;

		public static event OnRequestFailureHandler OnRequestFailure;

		public static event OnContentReadyHandler OnContentReady;

		public static event OnContentShowHandler OnContentShow;

		public static event OnContentDismissHandler OnContentDismiss;

		public static event OnPurchaseRequestHandler OnPurchaseRequest;

		public static event OnRewardRequestHandler OnRewardRequest;

		readonly string placementName;

		TJPlacement(string placementName)
		{
			this.placementName = placementName;
		}

		public static TJPlacement CreatePlacement(string placementName) { return new TJPlacement(placementName); }

		public string GetName() { return placementName; }

		public void RequestContent()
		{
			PlayerLoop.Later(() => { if (OnRequestFailure != null) OnRequestFailure(this, "Tapjoy is not connected"); });
		}

		public bool IsContentAvailable() { return false; }

		public bool IsContentReady() { return false; }

		/// <summary>
		/// Shows nothing in this stub, unlike the Tapjoy SDK, which shows the placement's ready
		/// content and raises OnContentShow, then OnContentDismiss.
		/// </summary>
		public void ShowContent() { }
	}
}

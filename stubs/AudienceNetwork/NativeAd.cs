// Stand-in for Facebook Audience Network for Unity: AudienceNetwork.NativeAd, a native ad of one placement. There is no
// ad network here: LoadAd answers at the next frame through NativeAdDidFailWithError with "No fill", and the ad has no
// texts or images.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
	public sealed class NativeAd : IDisposable
	{
		public NativeAd(string placementId)
		{
		}

		public string Title { get; private set; }

		public string Body { get; private set; }

		public string SocialContext { get; private set; }

		public string CallToAction { get; private set; }

		public string IconImageURL { get; private set; }

		public string CoverImageURL { get; private set; }

		public Sprite IconImage { get; private set; }

		public Sprite CoverImage { get; private set; }

		public FBNativeAdBridgeCallback NativeAdDidLoad { internal get; set; }

		public FBNativeAdBridgeCallback NativeAdWillLogImpression { internal get; set; }

		public FBNativeAdBridgeErrorCallback NativeAdDidFailWithError { internal get; set; }

		public FBNativeAdBridgeCallback NativeAdDidClick { internal get; set; }

		public void LoadAd()
		{
			PlayerLoop.Later(() => { if (NativeAdDidFailWithError != null) NativeAdDidFailWithError("No fill"); });
		}

		public void RegisterGameObjectForImpression(GameObject gameObject, Button[] clickableButtons, Camera camera) { }

		// Opens the ad's link: there is no loaded ad, so there is nothing to open.
		public void ExternalClick() { }

		public void Dispose() { }
	}
}

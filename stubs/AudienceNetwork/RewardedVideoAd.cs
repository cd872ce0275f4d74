// Stand-in for Facebook Audience Network for Unity: AudienceNetwork.RewardedVideoAd, a rewarded video of one placement.
// There is no ad network here: LoadAd answers at the next frame through RewardedVideoAdDidFailWithError with "No fill",
// the ad is never valid and Show shows nothing.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public sealed class RewardedVideoAd : IDisposable
	{
		public RewardedVideoAd(string placementId)
		{
		}

		public FBRewardedVideoAdBridgeErrorCallback RewardedVideoAdDidFailWithError { internal get; set; }

		public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClose { internal get; set; }

		public FBRewardedVideoAdBridgeCallback RewardedVideoAdComplete { internal get; set; }

		public void Register(GameObject gameObject) { }

		public void LoadAd()
		{
			PlayerLoop.Later(() => { if (RewardedVideoAdDidFailWithError != null) RewardedVideoAdDidFailWithError("No fill"); });
		}

		public bool IsValid() { return false; }

		public bool Show() { return false; }

		public void Dispose() { }
	}
}

// Stand-in for the IronSource SDK for Unity: IronSource, the front of the SDK (IronSource.Agent). There is no ad network
// here: after init the rewarded video answers at the next frame that it is not available, isRewardedVideoAvailable is
// false, and showRewardedVideo answers through onRewardedVideoAdShowFailedEvent.
using UnityEngine;

public class IronSource
{
	static readonly IronSource agent = new IronSource();

	IronSource() { }

	public static IronSource Agent { get { return agent; } }

	public void reportAppStarted() { }

	public void setUserId(string userId) { }

	public void init(string appKey)
	{
		PlayerLoop.Later(() => IronSourceEvents.RewardedVideoAvailabilityChanged(false));
	}

	public void init(string appKey, params string[] adUnits)
	{
		PlayerLoop.Later(() => IronSourceEvents.RewardedVideoAvailabilityChanged(false));
	}

	public void onApplicationPause(bool isPaused) { }

	public bool isRewardedVideoAvailable() { return false; }

	public void showRewardedVideo(string placementName)
	{
		PlayerLoop.Later(() => IronSourceEvents.RewardedVideoAdShowFailed(new IronSourceError(509, "Show Fail - No ads to show")));
	}
}

// Stand-in for the IronSource SDK for Unity: IronSourceEvents, the component whose static events carry the SDK's
// answers. Here only the rewarded video's availability (never available) and its show failures are ever raised.
using System;
using UnityEngine;

public class IronSourceEvents : MonoBehaviour
{
	public static event Action onRewardedVideoAdOpenedEvent;

	public static event Action onRewardedVideoAdClosedEvent;

	public static event Action onRewardedVideoAdStartedEvent;

	public static event Action onRewardedVideoAdEndedEvent;

	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

	public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;

	internal static void RewardedVideoAvailabilityChanged(bool available)
	{
		if (onRewardedVideoAvailabilityChangedEvent != null) onRewardedVideoAvailabilityChangedEvent(available);
	}

	internal static void RewardedVideoAdShowFailed(IronSourceError error)
	{
		if (onRewardedVideoAdShowFailedEvent != null) onRewardedVideoAdShowFailedEvent(error);
	}
}

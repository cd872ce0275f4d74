// Stand-in for Facebook Audience Network for Unity: AudienceNetwork.FBRewardedVideoAdBridgeCallback, an event of a rewarded video.
namespace AudienceNetwork
{
	public delegate void FBRewardedVideoAdBridgeCallback();
}

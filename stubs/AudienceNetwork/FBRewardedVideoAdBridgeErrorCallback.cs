// Stand-in for Facebook Audience Network for Unity: AudienceNetwork.FBRewardedVideoAdBridgeErrorCallback, a rewarded video's failure.
namespace AudienceNetwork
{
	public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
}

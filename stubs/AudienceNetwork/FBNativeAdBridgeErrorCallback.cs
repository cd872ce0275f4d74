// Stand-in for Facebook Audience Network for Unity: AudienceNetwork.FBNativeAdBridgeErrorCallback, a native ad's failure.
namespace AudienceNetwork
{
	public delegate void FBNativeAdBridgeErrorCallback(string error);
}

// Stand-in for Facebook Audience Network for Unity: AudienceNetwork.FBNativeAdBridgeCallback, an event of a native ad.
namespace AudienceNetwork
{
	public delegate void FBNativeAdBridgeCallback();
}

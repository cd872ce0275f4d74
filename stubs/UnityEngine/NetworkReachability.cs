// Stand-in for the Unity engine: the enum NetworkReachability.
namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork
	}
}

// Stand-in for the Unity engine: the enum UnityEngine.Rendering.ReflectionProbeUsage.
namespace UnityEngine.Rendering
{
	public enum ReflectionProbeUsage
	{
		Off, BlendProbes, BlendProbesAndSkybox, Simple
	}
}

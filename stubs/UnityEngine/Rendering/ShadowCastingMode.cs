// Stand-in for the Unity engine: the enum UnityEngine.Rendering.ShadowCastingMode.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off, On, TwoSided, ShadowsOnly
	}
}

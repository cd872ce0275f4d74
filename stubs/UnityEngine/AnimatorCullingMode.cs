// Stand-in for the Unity engine: the enum AnimatorCullingMode.
namespace UnityEngine
{
	public enum AnimatorCullingMode
	{
		AlwaysAnimate, CullUpdateTransforms, CullCompletely
	}
}

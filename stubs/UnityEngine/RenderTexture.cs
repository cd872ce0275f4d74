// Stand-in for the Unity engine: RenderTexture; nothing is rendered into it.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { m_Width = width; m_Height = height; }

		public static RenderTexture active { get; set; }

		public bool Create() { return true; }

		public void Release() { }

		public void DiscardContents() { }
	}
}

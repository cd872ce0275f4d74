// Stand-in for the Unity engine: Texture, an image's size; nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_Width, m_Height;

		public int width { get { return m_Width; } }

		public int height { get { return m_Height; } }

		public int anisoLevel { get; set; }
	}
}

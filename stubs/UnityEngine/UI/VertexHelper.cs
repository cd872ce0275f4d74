// Stand-in for the Unity engine: UnityEngine.UI.VertexHelper, the vertices of a UI mesh as a list of triangles.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		readonly List<UIVertex> m_Vertices = new List<UIVertex>();

		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(m_Vertices); }

		public void AddUIVertexTriangleStream(List<UIVertex> verts) { m_Vertices.AddRange(verts); }

		public void Clear() { m_Vertices.Clear(); }
	}
}

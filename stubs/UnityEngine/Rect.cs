// Stand-in for the Unity engine: Rect.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		float m_X, m_Y, m_Width, m_Height;

		public Rect(float x, float y, float width, float height) { m_X = x; m_Y = y; m_Width = width; m_Height = height; }

		public float x { get { return m_X; } set { m_X = value; } }

		public float y { get { return m_Y; } set { m_Y = value; } }

		public float width { get { return m_Width; } set { m_Width = value; } }

		public float height { get { return m_Height; } set { m_Height = value; } }

		/// <summary>
		/// In Unity, position and size can also be set, but in this stub they are read-only.
		/// </summary>
		public Vector2 position { get { return new Vector2(m_X, m_Y); } }

		public Vector2 size { get { return new Vector2(m_Width, m_Height); } }

		public float xMin { get { return m_X; } set { float old = xMax; m_X = value; m_Width = old - m_X; } }

		public float yMin { get { return m_Y; } set { float old = yMax; m_Y = value; m_Height = old - m_Y; } }

		public float xMax { get { return m_X + m_Width; } set { m_Width = value - m_X; } }

		public float yMax { get { return m_Y + m_Height; } set { m_Height = value - m_Y; } }

		public static bool operator ==(Rect a, Rect b) { return a.m_X == b.m_X && a.m_Y == b.m_Y && a.m_Width == b.m_Width && a.m_Height == b.m_Height; }

		public static bool operator !=(Rect a, Rect b) { return !(a == b); }

		public override bool Equals(object other) { return other is Rect r && this == r; }

		public override int GetHashCode() { return m_X.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_Y.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1); }
	}
}

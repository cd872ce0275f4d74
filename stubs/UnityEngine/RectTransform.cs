// Stand-in for the Unity engine: RectTransform, a Transform with a rectangle (anchors, pivot, size) for the UI.
// The layout is kept as values; nothing is laid out or drawn.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
		internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

		public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }

		public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }

		public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }

		// The anchors' reference point is the parent's pivot when the anchors meet, so the anchored position is the local one.
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		Vector2 ParentSize()
		{
			var p = parent as RectTransform;
			return p == null ? Vector2.zero : p.rect.size;
		}

		public Rect rect
		{
			get
			{
				var parentSize = ParentSize();
				float w = m_SizeDelta.x + (m_AnchorMax.x - m_AnchorMin.x) * parentSize.x;
				float h = m_SizeDelta.y + (m_AnchorMax.y - m_AnchorMin.y) * parentSize.y;
				return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			var parentSize = ParentSize();
			int i = (int)axis;
			var sd = m_SizeDelta;
			sd[i] = size - parentSize[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
			m_SizeDelta = sd;
		}

	}
}

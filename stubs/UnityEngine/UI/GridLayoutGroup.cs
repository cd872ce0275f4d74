// Stand-in for the Unity engine: UnityEngine.UI.GridLayoutGroup; its settings are kept.
namespace UnityEngine.UI
{
	public class GridLayoutGroup : LayoutGroup
	{
		public enum Axis { Horizontal, Vertical }

		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

		[SerializeField] Vector2 m_CellSize = new Vector2(100f, 100f);
		[SerializeField] Vector2 m_Spacing = Vector2.zero;

		public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }

		public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }

		public Constraint constraint { get; set; }

		public int constraintCount { get; set; } = 2;

		public Axis startAxis { get; set; }
	}
}

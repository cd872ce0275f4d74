// Stand-in for the Unity engine: Bounds, an axis-aligned box.
namespace UnityEngine
{
	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 center { get; set; }

		public Vector3 size { get; set; }

		public Vector3 min { get { return center - size / 2f; } }

		public Vector3 max { get { return center + size / 2f; } }
	}
}

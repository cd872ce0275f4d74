// Stand-in for the Unity engine: Renderer; its settings are kept, nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_Material;

		public bool enabled { get; set; } = true;

		public Material material { get { return m_Material ?? (m_Material = new Material(Shader.Find("Standard"))); } set { m_Material = value; } }

		/// <summary>
		/// Unity gives each renderer its own copy of the shared material when material is read;
		/// here both properties name the same object.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }

		public Material[] materials { get { return new[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }

		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		public string sortingLayerName { get; set; }

		public int sortingOrder { get; set; }

		public bool receiveShadows { get; set; }

		public Rendering.ShadowCastingMode shadowCastingMode { get; set; }

		public Rendering.ReflectionProbeUsage reflectionProbeUsage { get; set; }
	}
}

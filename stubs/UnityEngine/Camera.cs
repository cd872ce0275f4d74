// Stand-in for the Unity engine: Camera. Its settings are kept; nothing is rendered. Camera.main is the first enabled
// camera tagged MainCamera.
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				return GameObject.s_All.Where(g => !g.m_Destroyed && g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		public float depth { get; set; }

		public float farClipPlane { get; set; } = 1000f;

		public float orthographicSize { get; set; } = 5f;

		public bool orthographic { get; set; }

		public float aspect { get; set; } = 16f / 9f;

		public int cullingMask { get; set; } = -1;

		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); } }

		public int pixelWidth { get { return (int)pixelRect.width; } }

		public int pixelHeight { get { return (int)pixelRect.height; } }

		public CameraClearFlags clearFlags { get; set; }

		public Color backgroundColor { get; set; }

		public RenderTexture targetTexture { get; set; }

		Matrix4x4? m_Projection;

		public Matrix4x4 projectionMatrix
		{
			get { return m_Projection ?? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, 0.3f, farClipPlane); }
			set { m_Projection = value; }
		}

		public void ResetProjectionMatrix() { m_Projection = null; }

		public void Render() { }

		// An orthographic camera looking down the z axis: the world point relative to the camera, through the projection
		// matrix when one is set (as the game's flipped Ortho), else scaled by the orthographic size.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var local = position - transform.position;
			if (m_Projection != null)
			{
				var p = m_Projection.Value;
				return new Vector3((p.m00 * local.x + p.m03 + 1f) / 2f, (p.m11 * local.y + p.m13 + 1f) / 2f, local.z);
			}
			float h = orthographicSize * 2f, w = h * aspect;
			return new Vector3(local.x / w + 0.5f, local.y / h + 0.5f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var v = WorldToViewportPoint(position);
			var r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
	}
}

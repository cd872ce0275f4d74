// Stand-in for the Unity engine: Vector4.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }

		public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }

		public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0f); }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z + w * w); } }
	}
}

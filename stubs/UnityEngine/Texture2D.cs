// Stand-in for the Unity engine: Texture2D. Pixels are kept in memory; LoadImage reads the size of a PNG or JPEG.
using System;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D(int width, int height) { Resize(width, height); }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height) { }

		void Resize(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			m_Pixels = new Color[Math.Max(0, width * height)];
		}

		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) m_Pixels[y * m_Width + x] = color; }

		public Color GetPixel(int x, int y) { return m_Width == 0 || m_Height == 0 ? Color.clear : m_Pixels[Mathf.Clamp(y, 0, m_Height - 1) * m_Width + Mathf.Clamp(x, 0, m_Width - 1)]; }

		public void Apply() { }

		// Reads the pixels of the active render texture: nothing is rendered here, so they are clear.
		public void ReadPixels(Rect source, int destX, int destY) { }

		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				Resize(BigEndian(data, 16), BigEndian(data, 20));
				return true;
			}
			if (data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 9 < data.Length;)
				{
					if (data[i] != 0xFF) return false;
					int marker = data[i + 1], length = (data[i + 2] << 8) | data[i + 3];
					if (marker >= 0xC0 && marker <= 0xC3) { Resize((data[i + 7] << 8) | data[i + 8], (data[i + 5] << 8) | data[i + 6]); return true; }
					i += 2 + length;
				}
			}
			return false;
		}

		static int BigEndian(byte[] d, int i) { return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3]; }
	}
}

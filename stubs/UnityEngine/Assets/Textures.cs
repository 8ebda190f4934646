// Unity engine stand-in: TextAsset, Texture/Texture2D (pixels kept in memory, PNG read and written
// through BigGustave), Sprite, Material, Shader and Font as plain asset objects.
using System;
using System.Collections.Generic;
using System.Text;
using BigGustave;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public string text { get { return Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		public virtual int width { get { return 0; } }
		public virtual int height { get { return 0; } }
	}

	/// <summary>Pixels are kept bottom row first, as Unity does; a blank texture is white.</summary>
	public class Texture2D : Texture
	{
		int m_Width, m_Height;
		Color32[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_Width = width; m_Height = height; format = textureFormat;
		}

		public override int width { get { return m_Width; } }
		public override int height { get { return m_Height; } }
		public TextureFormat format { get; private set; }

		Color32[] Pixels
		{
			get
			{
				if (m_Pixels == null) { m_Pixels = new Color32[m_Width * m_Height]; System.Array.Fill(m_Pixels, new Color32(255, 255, 255, 255)); }
				return m_Pixels;
			}
		}

		/// <summary>
		/// Coordinates out of range are always clamped to the edge here, and so GetPixelBilinear
		/// clamps too; Unity clamps or repeats them by the texture's wrapMode, which is Repeat by
		/// default.
		/// </summary>
		public Color GetPixel(int x, int y) { return Pixels[Mathf.Clamp(y, 0, m_Height - 1) * m_Width + Mathf.Clamp(x, 0, m_Width - 1)]; }

		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * m_Width - 0.5f, y = v * m_Height - 0.5f;
			int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
			float fx = x - x0, fy = y - y0;
			Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
			Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
			return Color.Lerp(bottom, top, fy);
		}

		public Color[] GetPixels() { return GetPixels(0, 0, m_Width, m_Height); }
		/// <summary>
		/// The miplevel is ignored because no mip chain is kept, so every level gives the full-size
		/// pixels, where Unity gives that smaller mip.
		/// </summary>
		public Color[] GetPixels(int miplevel) { return GetPixels(); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = Pixels[(y + j) * m_Width + x + i];
			return block;
		}

		public Color32[] GetPixels32() { return (Color32[])Pixels.Clone(); }

		public void SetPixels(Color[] colors) { SetPixels(0, 0, m_Width, m_Height, colors); }
		public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) Pixels[(y + j) * m_Width + x + i] = colors[j * blockWidth + i];
		}

		/// <summary>
		/// Does nothing: there is no GPU copy to upload, unlike Unity, where Apply sends the
		/// changed pixels to the GPU.
		/// </summary>
		public void Apply() { }

		/// <summary>Reads a PNG into the texture (its size follows the image); false when the data is no PNG.</summary>
		public bool LoadImage(byte[] data) { return LoadImage(data, false); }

		/// <summary>
		/// markNonReadable is ignored, so the pixels stay readable; in Unity it drops the CPU copy.
		/// </summary>
		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			Png png;
			try { png = Png.Open(data); }
			catch (Exception) { m_Width = m_Height = 8; m_Pixels = null; return false; }
			m_Width = png.Width; m_Height = png.Height;
			m_Pixels = new Color32[m_Width * m_Height];
			for (int y = 0; y < m_Height; y++)
				for (int x = 0; x < m_Width; x++)
				{
					Pixel p = png.GetPixel(x, y);
					m_Pixels[(m_Height - 1 - y) * m_Width + x] = new Color32(p.R, p.G, p.B, p.A);
				}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			PngBuilder png = PngBuilder.Create(m_Width, m_Height, true);
			for (int y = 0; y < m_Height; y++)
				for (int x = 0; x < m_Width; x++)
				{
					Color32 c = Pixels[(m_Height - 1 - y) * m_Width + x];
					png.SetPixel(new Pixel(c.r, c.g, c.b, c.a, false), x, y);
				}
			return png.Save();
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
		}
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Always a new shader with the asked name, never null; Unity gives null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, object> m_Properties = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }

		public Shader shader { get; set; }

		public void SetFloat(string name, float value) { m_Properties[name] = value; }
	}

	public sealed class Font : Object
	{
		public Font() { }
	}
}

// Stand-in for Unity's Texture, Texture2D, RenderTexture, Sprite, Material, Shader, Graphics and Font: pixels are
// kept (bottom row first, as in Unity) but nothing is drawn.
using System;
using System.Collections.Generic;
using StbImageSharp;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 = 5 }
	public enum RenderTextureFormat { ARGB32 = 0 }

	public class Texture : Object
	{
		protected int m_Width, m_Height;

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		Color32[] pixels;

		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			pixels = new Color32[width * height];
		}

		/// <summary>
		/// The format and mip-chain arguments are ignored; Unity creates the texture in that format
		/// with or without mipmaps.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

		internal static Texture2D FromPng(byte[] png)
		{
			ImageResult image = ImageResult.FromMemory(png, ColorComponents.RedGreenBlueAlpha);
			var texture = new Texture2D(image.Width, image.Height);
			for (int y = 0; y < image.Height; y++) {
				for (int x = 0; x < image.Width; x++) {
					int i = ((image.Height - 1 - y) * image.Width + x) * 4;
					texture.pixels[y * image.Width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
				}
			}
			return texture;
		}

		// Coordinates outside the texture are clamped to its edge.
		public Color GetPixel(int x, int y) { return pixels[Clamp(y, m_Height) * m_Width + Clamp(x, m_Width)]; }
		public void SetPixel(int x, int y, Color color) { pixels[Clamp(y, m_Height) * m_Width + Clamp(x, m_Width)] = color; }
		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
		public void SetPixels32(Color32[] colors) { Array.Copy(colors, pixels, pixels.Length); }
		/// <summary>
		/// Unity's Apply uploads the changed pixels to the GPU; here the body is empty.
		/// </summary>
		public void Apply() { }

		// Bilinear sample at normalized coordinates (0..1 across the texture, from the bottom left).
		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * m_Width - 0.5f, fy = v * m_Height - 0.5f;
			int x = (int)Math.Floor(fx), y = (int)Math.Floor(fy);
			float tx = fx - x, ty = fy - y;
			Color bottom = Lerp(GetPixel(x, y), GetPixel(x + 1, y), tx);
			Color top = Lerp(GetPixel(x, y + 1), GetPixel(x + 1, y + 1), tx);
			return Lerp(bottom, top, ty);
		}

		static Color Lerp(Color a, Color b, float t)
		{
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		static int Clamp(int i, int size) { return i < 0 ? 0 : i >= size ? size - 1 : i; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			m_Width = width;
			m_Height = height;
		}

		/// <summary>
		/// Always true and nothing is allocated, unlike Unity, which creates the GPU texture.
		/// </summary>
		public bool Create() { return true; }
		public void Release() { }
		public void DiscardContents() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
		{
			// The rect, pivot and pixelsPerUnit are ignored; Unity keeps them in the sprite.
			return new Sprite { texture = texture };
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		// There are no shader files here: any name gives a plain shader of that name.
		public static Shader Find(string name)
		{
			Shader shader;
			if (!shaders.TryGetValue(name, out shader) || !shader)
				shaders[name] = shader = new Shader { name = name };
			return shader;
		}
	}

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; }

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }

		// The values set are not kept (nothing reads them: there is no renderer).
		public void SetVector(string name, Vector4 value) { }
		public void SetFloat(string name, float value) { }
		public void SetInt(string name, int value) { }
	}

	public static class Graphics
	{
		/// <summary>
		/// Unity draws the source into dest; here dest is left unchanged.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}
}

// Stand-in for the Unity engine's renderer (UnityEngine): textures hold pixels and materials hold
// their settings, but no shader ever runs; a blit copies the pixels.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderTextureFormat { ARGB32 }
	public enum TextureFormat { RGB24, ARGB32 }

	public class Shader : Object
	{
		static Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
		/// <summary>
		/// Every name gives a shader here, made on first use and reused after. Unity returns null
		/// for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_shaders.TryGetValue(name, out s)) s_shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, float> m_floats = new Dictionary<string, float>();
		Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		public Material(Shader shader) { this.shader = shader; }
		public void SetFloat(string name, float value) { m_floats[name] = value; }
		public float GetFloat(string name) { float v; return m_floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetTexture(string name, Texture value) { m_textures[name] = value; }
		public Texture GetTexture(string name) { Texture t; return m_textures.TryGetValue(name, out t) ? t : null; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
	}

	public class Texture : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		internal Color[] m_pixels;
		protected Texture(int width, int height) { this.width = width; this.height = height; m_pixels = new Color[width * height]; }
		public Color GetPixel(int x, int y) { return m_pixels[y * width + x]; }
		public void SetPixel(int x, int y, Color color) { m_pixels[y * width + x] = color; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : base(width, height) { }
		/// <summary>
		/// Apply does nothing here. In Unity it uploads changed pixels to the graphics card.
		/// </summary>
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : base(width, height) { }
		public RenderTexture(int width, int height, int depth) : base(width, height) { }
		// Unity lends these from a pool; here each is a new texture.
		public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public static class Graphics
	{
		// Copies the pixels, scaled to the destination's size; the material's shader does not run.
		public static void Blit(Texture source, RenderTexture dest, Material mat = null)
		{
			if (source == null || dest == null) return;
			for (int y = 0; y < dest.height; y++)
				for (int x = 0; x < dest.width; x++)
					dest.SetPixel(x, y, source.GetPixel(x * source.width / dest.width, y * source.height / dest.height));
		}
	}
}

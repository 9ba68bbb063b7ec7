// Stand-in for the Unity engine: renderers, materials, textures, lights and particles (state only), and GL, Gizmos and GUI (do nothing).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Material colors live in a dictionary keyed by property name, and color reads "_Color" with
	/// white as the fallback. Texture2D keeps width times height pixels row by row, and GetPixel
	/// wraps coordinates around that size.
	/// </summary>
	public enum TextureFormat
	{
		RGB24 = 3,
	}

	public class Shader : Object
	{
		/// <summary>
		/// This always gives a new Shader with the given name, even one no shader has, where Unity
		/// gives null.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

		public Material(Shader shader) { }

		public Color color { get { return _colors.TryGetValue("_Color", out Color c) ? c : new Color(1f, 1f, 1f, 1f); } set { SetColor("_Color", value); } }

		public void SetColor(string propertyName, Color color) { _colors[propertyName] = color; }
		public bool SetPass(int pass) { return true; }
	}

	public class Texture : Object
	{
	}

	/// A pixel buffer. Nothing is rendered here, so ReadPixels copies a black screen.
	public class Texture2D : Texture
	{
		readonly int _width, _height;
		readonly Color[] _pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			_width = width;
			_height = height;
			_pixels = new Color[width * height];
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					if (destX + x < _width && destY + y < _height)
						_pixels[(destY + y) * _width + destX + x] = Color.black;
		}

		public void Apply() { }

		public Color GetPixel(int x, int y)
		{
			x %= _width; y %= _height;
			return _pixels[(y < 0 ? y + _height : y) * _width + (x < 0 ? x + _width : x)];
		}
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect }; }
	}

	public class Renderer : Component
	{
		Material _material;

		public bool enabled { get; set; } = true;
		public Material material { get { return _material ?? (_material = new Material(null)); } set { _material = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public class TrailRenderer : Renderer
	{
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class GL
	{
		public const int LINES = 1;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadIdentity() { }
		public static void MultMatrix(Matrix4x4 m) { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		/// <summary>
		/// The window function is never called here, unlike Unity, so no window contents run.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
		public static void DragWindow() { }
	}

	public static class GUILayout
	{
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Label(string text, params GUILayoutOption[] options) { }
		/// <summary>
		/// This always returns false, since no clicks are read, where Unity returns true on the
		/// frame the button is clicked.
		/// </summary>
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
	}
}

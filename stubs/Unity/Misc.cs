// Stand-in for the rest of UnityEngine the game calls: Application, Screen, audio (no sound), textures, materials,
// shaders, animators, colliders, GUISkin, AssetBundle. Devices with no host here keep state only.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isPlaying = true;
		public static bool has_quit;   // set by Quit
		static string persistent;
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string persistentDataPath
		{
			get { return persistent ?? (persistent = Path.Combine(dataPath, "PersistentData")); }
			internal set { persistent = value; }
		}
		public static void Quit() { has_quit = true; }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
	}


	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop, mute, playOnAwake = true;
		bool playing;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Only a flag. With a clip set it stays playing until Stop or Pause, because nothing
		/// clears it after the clip's length as Unity does.
		/// </summary>
		public void Play() { playing = clip != null; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volume_scale) { }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, RGB = 3 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public TextureFormat format = TextureFormat.RGBA32;
		Color[] pixels;
		internal Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width; this.height = height; this.format = format;
			pixels = new Color[Math.Max(0, width * height)];
		}
		public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : Color.clear; }
		/// <summary>
		/// Picks one pixel with no blending, and a u or v of 1 or more gives clear. Unity filters
		/// bilinearly and follows the texture's wrap mode.
		/// </summary>
		public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * width), (int)(v * height)); }
		public Color[] GetPixels(int mip_level) { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors, int mip_level) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public void ReadPixels(Rect source, int dest_x, int dest_y) { }
		public void Apply() { }
		public void Apply(bool update_mipmaps) { }
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Gives a new shader for any name, where Unity gives null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; }
		internal Material() { }
	}

	public class GUISkin : Object { }

	public class AssetBundle : Object
	{
		// no bundles here: Unity answers null for a missing file
		public static AssetBundle CreateFromFile(string path) { return null; }
		public bool Contains(string name) { return false; }
		public Object LoadAsset(string name) { return null; }
		public Object LoadAsset(string name, Type type) { return null; }
		public void Unload(bool unload_all) { }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public string state = "";   // the last state played or faded to
		public void Play(string s) { state = s; }
		public void Play(string s, int layer) { state = s; }
		public void CrossFade(string s, float duration) { state = s; }
	}

	public class Animation : Behaviour
	{
		public string state = "";
		public bool isPlaying { get { return false; } }
		public bool Play() { return true; }
		public bool Play(string s) { state = s; return true; }
		public void CrossFade(string s) { state = s; }
		public void Stop() { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}
}

// Stand-in for the engine (UnityEngine): resources, textures, materials, renderers, lights, cameras, sound and particles (no drawing, no sound).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".bmp", ".psd", ".gif", ".exr", ".tif", ".tiff" };

		public static Object Load(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, file + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(f) != file) continue;
				if (Array.IndexOf(imageExtensions, Path.GetExtension(f).ToLowerInvariant()) < 0) continue;
				Texture2D tex = new Texture2D(2, 2);
				tex.name = file;
				return tex;
			}
			return null;
		}
	}

	public enum TextureFormat { RGB24 = 3, ARGB32 = 5, RGBA32 = 4 }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			foreach (KeyValuePair<string, object> p in source.values) values[p.Key] = p.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetTexture(string propertyName, Texture texture) { values[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return Get(propertyName, (Texture)null); }
		public void SetFloat(string propertyName, float value) { values[propertyName] = value; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetColor(string propertyName, Color value) { values[propertyName] = value; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }

		T Get<T>(string propertyName, T absent)
		{
			object v;
			return values.TryGetValue(propertyName, out v) ? (T)v : absent;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;

		public Material material
		{
			get
			{
				if ((object)mat == null) mat = new Material();
				return mat;
			}
			set { mat = value; }
		}

		internal override void CloneFrom(Component original)
		{
			Material m = ((Renderer)original).mat;
			if ((object)m != null) mat = new Material(m);
		}
	}

	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public class Camera : Behaviour
	{
		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (go.m_Destroyed || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if ((object)c != null) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = p.z == 0f ? 1e-6f : p.z;
			return new Vector3(Screen.width * 0.5f + p.x / z * f, Screen.height * 0.5f + p.y / z * f, p.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f, volume = 1f;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}
}

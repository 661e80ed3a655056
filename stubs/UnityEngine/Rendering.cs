// Stand-in for the engine (UnityEngine): resources, textures, materials, renderers, lights, cameras, sound and particles (no drawing, no sound).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".bmp", ".psd", ".gif", ".exr", ".tif", ".tiff" };

		/// <summary>
		/// Only looks for an image file of that name under a Resources folder beside the program
		/// and returns an empty 2×2 texture for it; Unity loads any asset type from its Resources
		/// folders, so other assets give null here.
		/// </summary>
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

	public enum TextureFormat { RGB24 = 3 }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Material : Object
	{
		public void SetTexture(string propertyName, Texture texture) { }
		public void SetFloat(string propertyName, float value) { }
		public void SetColor(string propertyName, Color value) { }
	}

	public class Renderer : Component
	{
		Material mat;

		public Material material
		{
			get
			{
				if ((object)mat == null) mat = new Material();
				return mat;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public float fieldOfView = 60f;

		public static Camera mainCamera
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
		public float pitch = 1f;
		public void Play() { }
		public void Stop() { }
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}
}

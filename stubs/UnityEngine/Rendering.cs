// Stand-in for the Unity engine: screen, camera, renderers, materials, textures with real pixels, text meshes, colliders, physics.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine {
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class SleepTimeout {
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class Screen {
		/// <summary>
		/// The size stays 960 by 640 until code sets it, where Unity reports the real screen or
		/// window size.
		/// </summary>
		public static int width = 960, height = 640, sleepTimeout = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation = ScreenOrientation.AutoRotation;
		public static bool autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true, autorotateToPortrait = true, autorotateToPortraitUpsideDown = true;
	}

	public sealed class Camera : Behaviour {
		public float fieldOfView = 60;
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>
		/// Returns the first enabled camera on an active object, in the order of Engine.s_objects,
		/// with no check of the MainCamera tag that Unity's Camera.main looks for.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in Engine.s_objects)
					if (go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) {
			float t = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			var d = new Vector3((2 * position.x / Screen.width - 1) * t * aspect, (2 * position.y / Screen.height - 1) * t, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class Material : Object {
		public Texture mainTexture;
		public Material() {}
		public Material(Material source) { m_name = source.m_name; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component {
		internal bool m_enabled = true;
		internal Material m_material;
		[NonSerialized] internal bool m_ownMaterial;

		public bool enabled { get => m_enabled; set => m_enabled = value; }
		public Material material {
			get {
				if (!m_ownMaterial) { m_material = m_material is null ? new Material() : new Material(m_material); m_ownMaterial = true; }
				return m_material;
			}
		}
	}

	public class MeshRenderer : Renderer {}

	public sealed class TextMesh : Component {
		public string text = "";
		public float characterSize = 1;
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444, RGB24, RGBA32, ARGB32 }

	public class Texture : Object {
		internal int m_width, m_height;
		public int width => m_width;
		public int height => m_height;
	}

	// Pixels are kept bottom row first, as Unity does.
	public class Texture2D : Texture {
		internal Color[] m_pixels;
		TextureFormat m_format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) {}
		/// <summary>
		/// The mipmap argument is ignored and no mip levels exist, where Unity builds them when it
		/// is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			m_width = width; m_height = height; m_format = format;
			m_pixels = new Color[width * height];
		}

		internal static Texture2D Filled(int width, int height, Color color) {
			var t = new Texture2D(width, height);
			Array.Fill(t.m_pixels, color);
			return t;
		}

		int Index(int x, int y) => ((y % m_height + m_height) % m_height) * m_width + (x % m_width + m_width) % m_width;
		public Color GetPixel(int x, int y) => m_pixels[Index(x, y)];
		public void SetPixel(int x, int y, Color color) => m_pixels[Index(x, y)] = color;
		/// <summary>
		/// Does nothing, since every read goes straight to m_pixels; in Unity, Apply uploads the
		/// changed pixels to the GPU.
		/// </summary>
		public void Apply() {}

		public void ReadPixels(Rect source, int destX, int destY) {
			Texture2D s = Engine.ScreenPicture;
			for (int j = 0; j < (int)source.height; j++)
				for (int i = 0; i < (int)source.width; i++) {
					int sx = (int)source.x + i, sy = (int)source.y + j, dx = destX + i, dy = destY + j;
					if (sx >= 0 && sy >= 0 && sx < s.m_width && sy < s.m_height && dx >= 0 && dy >= 0 && dx < m_width && dy < m_height)
						m_pixels[dy * m_width + dx] = s.m_pixels[sy * s.m_width + sx];
				}
		}

		public byte[] EncodeToPNG() {
			int n = m_format == TextureFormat.RGB24 ? 3 : 4;
			var data = new byte[m_width * m_height * n];
			for (int y = 0; y < m_height; y++)
				for (int x = 0; x < m_width; x++) {
					Color c = m_pixels[(m_height - 1 - y) * m_width + x];
					int k = (y * m_width + x) * n;
					data[k] = Byte(c.r); data[k + 1] = Byte(c.g); data[k + 2] = Byte(c.b);
					if (n == 4) data[k + 3] = Byte(c.a);
				}
			var stream = new MemoryStream();
			new ImageWriter().WritePng(data, m_width, m_height, n == 3 ? StbImageWriteSharp.ColorComponents.RedGreenBlue : StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}
		static byte Byte(float f) => (byte)Math.Clamp((int)(f * 255 + 0.5f), 0, 255);

		public bool LoadImage(byte[] data) {
			ImageResult r;
			try { r = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			m_width = r.Width; m_height = r.Height;
			m_pixels = new Color[m_width * m_height];
			for (int y = 0; y < m_height; y++)
				for (int x = 0; x < m_width; x++) {
					int k = ((m_height - 1 - y) * m_width + x) * 4;
					m_pixels[y * m_width + x] = new Color(r.Data[k] / 255f, r.Data[k + 1] / 255f, r.Data[k + 2] / 255f, r.Data[k + 3] / 255f);
				}
			return true;
		}
	}

	public class Collider : Component {
		internal bool m_enabled = true;
		public bool enabled { get => m_enabled; set => m_enabled = value; }
	}

	public sealed class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	// Casts against the enabled BoxColliders of active objects as axis-aligned boxes.
	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity) => Cast(ray, 0, distance);
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance = Mathf.Infinity) => Cast(ray, radius, distance);

		static RaycastHit[] Cast(Ray ray, float radius, float distance) {
			var hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.s_objects) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_components) {
					if (c is not BoxCollider b || !b.enabled) continue;
					Vector3 s = go.transform.lossyScale, mid = go.transform.position;
					// A sphere cast here is a ray against the box grown by the radius on every
					// side, so near the corners it can hit where Unity's swept sphere would pass
					// by.
					Vector3 half = new Vector3(Math.Abs(b.size.x * s.x), Math.Abs(b.size.y * s.y), Math.Abs(b.size.z * s.z)) / 2 + Vector3.one * radius;
					float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
					for (int i = 0; i < 3; i++) {
						float o = Axis(ray.origin, i) - Axis(mid, i), d = Axis(ray.direction, i), h = Axis(half, i);
						if (d == 0) { if (Math.Abs(o) > h) exit = -1; continue; }
						float t1 = (-h - o) / d, t2 = (h - o) / d;
						enter = Math.Max(enter, Math.Min(t1, t2));
						exit = Math.Min(exit, Math.Max(t1, t2));
					}
					if (enter <= exit && (radius > 0 ? exit >= 0 : enter >= 0) && enter <= distance) {
						float t = Math.Max(enter, 0);
						hits.Add(new RaycastHit { collider = b, distance = t });
					}
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
	}
}

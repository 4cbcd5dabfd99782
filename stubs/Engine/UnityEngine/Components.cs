// Stand-in for Unity's built-in components (UnityEngine): Camera with a pinhole model, Physics
// raycasts against sphere colliders, Renderer, Animator values, NavMeshAgent moving straight,
// AudioSource, and textures whose pixels are encoded for real (StbImageWriteSharp). No renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
	/// <summary>
	/// Queries are answered at once from plain fields; screen points map over the whole Screen
	/// size, ignoring the camera rect's position, unlike Unity, which maps them through the
	/// camera's pixel rect.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5f;
		public RenderTexture targetTexture;
		Matrix4x4? projection;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main => EngineHost.ActiveObjects().Where(g => g.tag == "MainCamera")
			.SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

		public float aspect => Screen.width * rect.width / (Screen.height * rect.height);

		public Matrix4x4 projectionMatrix
		{
			get => (projection ?? Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane)).Copy();
			set => projection = value.Copy();
		}

		/// <summary>Nothing to draw: the target texture gets a blank frame.</summary>
		public void Render()
		{
			if (targetTexture != null) Array.Clear(targetTexture.pixels);
		}

		float HalfHeight => MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(new Vector3(p.x / Screen.width, p.y / Screen.height, 0));

		public Ray ViewportPointToRay(Vector3 v)
		{
			var local = new Vector3((2 * v.x - 1) * HalfHeight * aspect, (2 * v.y - 1) * HalfHeight, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / (l.z * HalfHeight * aspect) + 1) / 2 * Screen.width, (l.y / (l.z * HalfHeight) + 1) / 2 * Screen.height, l.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var local = new Vector3((2 * v.x - 1) * HalfHeight * aspect * v.z, (2 * v.y - 1) * HalfHeight * v.z, v.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	/// <summary>A sphere of the given radius around its transform.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity);

		/// <summary>Hits the nearest enabled collider on an active object.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float best = maxDistance;
			foreach (Collider c in EngineHost.ActiveObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled))
			{
				float r = c.radius * MathF.Abs(c.transform.lossyScale.x);
				Vector3 oc = ray.origin - c.transform.position;
				float b = Vector3.Dot(oc, ray.direction), q = Vector3.Dot(oc, oc) - r * r, disc = b * b - q;
				if (disc < 0) continue;
				float t = -b - MathF.Sqrt(disc);
				// When the ray starts inside a sphere, the far root is taken, so that sphere
				// counts as a hit; Unity's raycasts do not detect colliders that contain the
				// origin.
				if (t < 0) t = -b + MathF.Sqrt(disc);
				if (t < 0 || t > best) continue;
				best = t;
				hitInfo = new RaycastHit { collider = c };
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>Parameter values and fired triggers; no state machine.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public readonly List<string> Triggers = new List<string>();

		public void SetInteger(string name, int value) => ints[name] = value;
		public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
		public void SetTrigger(string name) => Triggers.Add(name);
	}

	/// <summary>While enabled it walks its transform straight to the destination at its speed.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination { get; private set; }
		public bool hasPath { get; private set; }

		public bool SetDestination(Vector3 target)
		{
			if (!enabled || !gameObject.activeInHierarchy) return false;
			destination = target;
			hasPath = true;
			return true;
		}

		internal void Step(float dt)
		{
			if (enabled && hasPath) transform.position = Vector3.MoveTowards(transform.position, destination, speed * dt);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, even for a clip that does not loop, while Unity's turns
		/// false once the clip has finished.
		/// </summary>
		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		internal readonly byte[] pixels;
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}
	}

	public class Texture2D : Texture
	{
		readonly byte[] pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGB24, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			// Three bytes per pixel whatever the format, so RGBA32 keeps no alpha; Unity's
			// two-argument constructor defaults to RGBA32 with mipmaps.
			pixels = new byte[width * height * 3];
		}

		/// <summary>Copies the active render texture's pixels (a blank frame when nothing is active).</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			RenderTexture src = RenderTexture.active;
			for (int y = 0; y < (int)source.height && y + destY < height; y++)
				for (int x = 0; x < (int)source.width && x + destX < width; x++)
					for (int k = 0; k < 3; k++)
					{
						int sx = (int)source.x + x, sy = (int)source.y + y;
						bool inside = src != null && sx < src.width && sy < src.height;
						pixels[((y + destY) * width + x + destX) * 3 + k] = inside ? src.pixels[(sy * src.width + sx) * 3 + k] : (byte)0;
					}
		}

		/// <summary>Uploads to the GPU in Unity; here the pixels are already where they are read.</summary>
		public void Apply() { }

		/// <summary>GPU compression in Unity; the stand-in keeps the pixels uncompressed.</summary>
		public void Compress(bool highQuality) { }

		public byte[] EncodeToJPG() => EncodeToJPG(75);
		public byte[] EncodeToJPG(int quality)
		{
			using var stream = new MemoryStream();
			new ImageWriter().WriteJpg(pixels, width, height, ColorComponents.RedGreenBlue, stream, quality);
			return stream.ToArray();
		}

		public byte[] EncodeToPNG()
		{
			using var stream = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, stream);
			return stream.ToArray();
		}
	}
}

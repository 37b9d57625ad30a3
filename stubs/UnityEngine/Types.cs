// Stand-in for the Unity engine: the value types, components and static services the game's scripts
// call. Physics is not simulated and nothing is drawn or heard; what a person would see or hear goes to
// the host's log. Not Unity's code; written from the calls the game makes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>Rotates z degrees about z, then x about x, then y about y, as Unity's Euler angles do.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360, s = Math.Sin(half);
			return new Quaternion((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos(half));
		}

		internal Quaternion Inverse() { return new Quaternion(-x, -y, -z, w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * q.Inverse();
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.position + parentT.rotation * localPos; }
			set { localPos = parentT == null ? value : parentT.rotation.Inverse() * (value - parentT.position); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : parentT.rotation.Inverse() * value; }
		}

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		internal Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public void Rotate(float x, float y, float z) { localRot = localRot * Quaternion.Euler(x, y, z); }
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
	}

	public enum ForceMode { VelocityChange }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }
		/// <summary>
		/// Here a body sleeps exactly when all three velocity components are zero, unlike Unity,
		/// where sleeping follows an energy threshold, so a slowly moving body can also count as
		/// asleep.
		/// </summary>
		public bool IsSleeping() { return velocity.x == 0 && velocity.y == 0 && velocity.z == 0; }
	}

	public class Collider : Component { }

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	/// <summary>What the host tells each side of a collision about the other.</summary>
	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		bool instanced;

		/// <summary>This renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!instanced && sharedMaterial != null)
					sharedMaterial = new Material { name = sharedMaterial.name + " (Instance)", mainTextureOffset = sharedMaterial.mainTextureOffset };
				instanced = true;
				return sharedMaterial;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>A pinhole camera at its position looking along +z, with a 60 degree field of view, on a 720 x 1280 screen.</summary>
	public class Camera : Behaviour
	{
		const float Width = 720, Height = 1280;
		static readonly float Scale = (float)Math.Tan(Math.PI / 6) / (Height / 2);
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Live())
					if (go.CompareTag("MainCamera") && go.GetComponent<Camera>() is Camera c && c.enabled)
						return c;
				return null;
			}
		}

		/// <summary>
		/// Both mappings ignore the camera's rotation and clip planes and use a fixed screen size,
		/// unlike Unity, which maps through the camera's full transform, projection and the actual
		/// screen.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (p.x - Width / 2) * p.z * Scale, eye.y + (p.y - Height / 2) * p.z * Scale, eye.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 eye = transform.position;
			float z = p.z - eye.z;
			return new Vector3(Width / 2 + (p.x - eye.x) / (z * Scale), Height / 2 + (p.y - eye.y) / (z * Scale), z);
		}
	}

	public class Animator : Behaviour
	{
		internal bool playback;
		public void StartPlayback() { playback = true; }
		public void StopPlayback() { playback = false; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute;
		public void Play() { if (!mute) Host.Write("sound " + name); }
		public void PlayOneShot(AudioClip clip) { if (!mute) Host.Write("sound " + name + ": " + clip.name); }
	}

	/// <summary>The engine's glow effect that lamps carry.</summary>
	public class Halo : Behaviour { }

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool pressed;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1f;
		public static float time { get { return (float)now; } }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed makes every run draw the same numbers, unlike Unity, whose generator
		/// starts from a different seed each run.
		/// </summary>
		internal static System.Random source = new System.Random(17);
		public static int Range(int min, int max) { return source.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Write("log " + message); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are lost with the process, unlike Unity, which saves them
		/// to disk.
		/// </summary>
		internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static void OpenURL(string url) { Host.Write("open " + url); }
		/// <summary>
		/// This only logs and raises the host's flag, and the process goes on, unlike Unity, where
		/// Quit closes a built player.
		/// </summary>
		public static void Quit() { Host.Write("quit"); Host.Quit = true; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount, antiAliasing, shadowCascades;
		public static float shadowDistance;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal bool done;
	}
}

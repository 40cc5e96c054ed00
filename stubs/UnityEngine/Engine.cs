// Stand-in for the rest of the Unity engine API that the game's scripts call (UnityEngine
// namespace): time, screen, input, saved prefs, resources, audio, scene loading, the camera, GUI
// textures and texts, sprites, 2D physics bodies and the Android Java proxy. Not Unity's code;
// each member does what the scripts expect of it, driven by EngineHost.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		internal static double scaledTime;
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 800;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape, B }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Holds this frame's input, which EngineHost sets from what the host queued.</summary>
	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool held, down, up;
		internal static List<KeyCode> keys = new List<KeyCode>();
		internal static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode k) && keys.Contains(k); }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static Touch[] touches { get { return touchList; } }
	}

	/// <summary>Kept in memory; a missing key reads as 0 or "".</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>The asset or prefab registered under that name, else null.</summary>
		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }
	}

	public class AudioClip : Object { }

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { EngineHost.pendingScene = name; }
		public static void LoadLevel(int index) { EngineHost.pendingScene = EngineHost.sceneNames[index]; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Orthographic, looking down +z with no rotation.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				return EngineHost.Live().Where(g => g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float unitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unitsPerPixel + Screen.width / 2f, (p.y - c.y) / unitsPerPixel + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object { }

	/// <summary>Its transform's position is a point of the screen from 0 to 1.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = Screen.width, h = Screen.height;
			return new Rect(p.x * w - s.x * w / 2 + pixelInset.x, p.y * h - s.y * h / 2 + pixelInset.y,
				s.x * w + pixelInset.width, s.y * h + pixelInset.height);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
	}

	public class LineRenderer : Component
	{
		readonly Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class PolygonCollider2D : Collider2D { }

	public static class Physics2D
	{
		internal static readonly Vector2 gravity = new Vector2(0, -9.81f);
		internal static readonly List<Collider2D[]> ignored = new List<Collider2D[]>();

		public static void IgnoreCollision(Collider2D a, Collider2D b) { ignored.Add(new[] { a, b }); }
	}

	/// <summary>Each frame EngineHost moves its object by its velocity, gravity and forces.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		internal Vector2 force;

		public void AddForce(Vector2 f) { force += f; }
		public void AddRelativeForce(Vector2 f) { force += (Vector2)(transform.rotation * (Vector3)f); }

		internal void Step(float dt)
		{
			velocity += force * (dt / mass) + Physics2D.gravity * (gravityScale * dt);
			force = new Vector2(0, 0);
			transform.position += (Vector3)(velocity * dt);
		}
	}

	/// <summary>The Java side calls the proxy's methods by name, private ones too.</summary>
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

		public virtual object Invoke(string methodName, object[] args)
		{
			MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.First(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}

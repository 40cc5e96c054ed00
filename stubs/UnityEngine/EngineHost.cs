// The engine stand-in's own host side (not part of Unity's API): what the Unity player does
// around the game's scripts. The example and the tests use it to register scenes and Resources,
// set the screen and the next frame's input, step frames and reset everything between tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingScene;
		internal static int building;
		static List<GameObject> built = new List<GameObject>();

		static Vector3 nextMouse;
		static bool nextDown, nextUp;
		static readonly List<KeyCode> nextKeys = new List<KeyCode>();
		static readonly List<Touch> nextTouches = new List<Touch>();

		/// <summary>Destroys every object and clears all engine state, for a fresh test.</summary>
		public static void Reset()
		{
			UnloadScene(true);
			objects.Clear();
			toDestroy.Clear();
			sceneNames.Clear();
			scenes.Clear();
			Resources.assets.Clear();
			PlayerPrefs.DeleteAll();
			Physics2D.ignored.Clear();
			pendingScene = null;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Time.timeScale = 1f;
			Time.scaledTime = 0;
			Time.unscaledTime = 0;
			Time.frameCount = 0;
			AudioListener.volume = 1f;
			Random.source = new System.Random(0);
			SetScreen(1280, 800);
			Input.mouse = nextMouse = Vector3.zero;
			Input.held = Input.down = Input.up = nextDown = nextUp = false;
			Input.keys.Clear();
			nextKeys.Clear();
			nextTouches.Clear();
			Input.touchList = new Touch[0];
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>Registers a scene; its index is the order of registration.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
		}

		/// <summary>Registers what Resources.Load returns; objects made here stay out of the scene.</summary>
		public static T AddResource<T>(string name, Func<T> make) where T : Object
		{
			List<GameObject> outer = built;
			built = new List<GameObject>();
			building++;
			try
			{
				T asset = make();
				Resources.assets[name] = asset;
				return asset;
			}
			finally
			{
				building--;
				built = outer;
			}
		}

		/// <summary>Loads a scene now, as the player does at its start.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = null;
			UnloadScene(false);
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
			building++;
			try { if (scenes.TryGetValue(name, out Action build)) build(); }
			finally { building--; }
			List<GameObject> made = built;
			built = new List<GameObject>();
			objects.AddRange(made);
			Application.loadedLevel = sceneNames.IndexOf(name);
			Application.loadedLevelName = name;
			foreach (GameObject go in made.Where(g => g.transform.parent == null))
				go.Wake();
			foreach (MonoBehaviour b in Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
				Call(b, "OnLevelWasLoaded", Application.loadedLevel);
		}

		static void UnloadScene(bool everything)
		{
			foreach (GameObject go in objects.Where(g => !g.transform.root.gameObject.keepOnLoad).ToArray())
				DestroyNow(go);
			if (everything)
				foreach (GameObject go in objects.ToArray())
					DestroyNow(go);
		}

		internal static void Register(GameObject go)
		{
			(building > 0 ? built : objects).Add(go);
		}

		internal static IEnumerable<GameObject> Live()
		{
			return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray();
		}

		// ---- input for the next frame; Down and Up last one frame ----

		public static void Press(Vector2 at) { nextMouse = at; nextDown = true; }
		public static void Release(Vector2 at) { nextMouse = at; nextUp = true; }
		public static void Key(KeyCode key) { nextKeys.Add(key); }

		/// <summary>A finger; as on a phone it also moves the mouse and presses button 0.</summary>
		public static void Touch(TouchPhase phase, Vector2 at)
		{
			nextTouches.Add(new Touch { phase = phase, position = at });
			nextMouse = at;
			if (phase == TouchPhase.Began) nextDown = true;
			if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) nextUp = true;
		}

		/// <summary>Presses and releases at the centre of the texture's screen rect, one frame each.</summary>
		public static void Click(GUITexture texture)
		{
			Rect r = texture.GetScreenRect();
			var at = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
			Press(at);
			Step();
			Release(at);
			Step();
		}

		/// <summary>Runs frames of 1/60 s until that many seconds have passed.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += 1 / 60f)
				Step();
		}

		/// <summary>One frame: Start, OnMouseDown, Update, coroutines and Invoke, physics, then
		/// destroys and a pending scene load.</summary>
		public static void Step(float seconds = 1 / 60f)
		{
			Time.frameCount++;
			Time.unscaledTime += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.scaledTime += Time.deltaTime;
			Input.mouse = nextMouse;
			Input.down = nextDown;
			Input.up = nextUp;
			if (nextDown) Input.held = true;
			if (nextUp) Input.held = false;
			Input.keys = nextKeys.ToList();
			Input.touchList = nextTouches.ToArray();
			nextDown = nextUp = false;
			nextKeys.Clear();
			nextTouches.Clear();

			foreach (MonoBehaviour b in Running())
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			if (Input.down)
				foreach (GameObject go in Live())
				{
					GUITexture t = go.GetComponent<GUITexture>();
					if (t != null && t.enabled && t.GetScreenRect().Contains(Input.mousePosition))
						foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
							Call(b, "OnMouseDown");
				}
			foreach (MonoBehaviour b in Running())
				if (b.started) Call(b, "Update");
			foreach (MonoBehaviour b in Running())
				foreach (MonoBehaviour.Routine r in b.routines.ToArray())
					if (b && r.frame < Time.frameCount && (r.real ? Time.unscaledTime : Time.scaledTime) >= r.until - 1e-6 && (r.until <= 0 || r.real || Time.deltaTime > 0))
					{
						if (r.invoke != null)
						{
							b.routines.Remove(r);
							Call(b, r.invoke);
						}
						else if (!Advance(r))
							b.routines.Remove(r);
					}
			foreach (GameObject go in Live())
				go.GetComponent<Rigidbody2D>()?.Step(Time.deltaTime);

			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				if (o is GameObject go) DestroyNow(go);
				else if (o is Component c && c)
				{
					if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
				else o.destroyed = true;
			}
			if (pendingScene != null) LoadScene(pendingScene);
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
		}

		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		internal static bool Advance(MonoBehaviour.Routine r)
		{
			if (!r.body.MoveNext()) return false;
			r.frame = Time.frameCount;
			r.real = r.body.Current is WaitForSecondsRealtime;
			r.until = r.body.Current is WaitForSeconds w ? (r.real ? Time.unscaledTime : Time.scaledTime) + w.seconds : 0;
			return true;
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
				if (b.awoken) Call(b, "OnDestroy");
			go.transform.parentValue?.children.Remove(go.transform);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>Calls a script's method by name, private ones too, as Unity's messages do.</summary>
		internal static bool Call(MonoBehaviour target, string method, params object[] args)
		{
			for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= args.Length);
				if (m == null) continue;
				object result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args.Take(m.GetParameters().Length).ToArray(), null);
				if (result is System.Collections.IEnumerator routine) target.StartCoroutine(routine);
				return true;
			}
			return false;
		}
	}
}

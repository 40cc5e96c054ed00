// Stand-in for the Unity engine's object model (UnityEngine namespace): Object, GameObject,
// Component, Behaviour, MonoBehaviour and Transform, with Unity's lifecycle as the game's scripts
// rely on it. The frame loop that drives it is EngineHost (the stand-in's own host side).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		/// <summary>
		/// Copies a GameObject with its children and components; references inside the original
		/// point at the copy's parts. The copy's Awake runs at once.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if ((object)original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = Clone(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c)
					CopyFields(c, (Component)pair.Value, map);
			foreach (GameObject g in map.Values.OfType<GameObject>())
				EngineHost.Register(g);
			if (EngineHost.building == 0) root.Wake();
			return map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, false) { tag = source.tag, activeSelfValue = source.activeSelfValue };
			map[source] = go;
			foreach (Component c in source.components)
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
				if (copy is Transform t) go.transformValue = t;
			}
			go.transform.parentValue = parent;
			if (parent != null) parent.children.Add(go.transform);
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Copies the public fields, as Unity's serializer does; private state starts anew.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Only public fields that are not readonly are copied here; Unity also copies private
			// fields marked SerializeField.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly)
						continue;
					object value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						value = mapped;
					else if (value is Array array)
					{
						var copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
								copy.SetValue(m, i);
						value = copy;
					}
					f.SetValue(to, value);
				}
		}

		/// <summary>Takes effect at the end of the frame; OnDestroy runs then.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) EngineHost.toDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			return EngineHost.Live().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return EngineHost.Live().SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformValue;
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;

		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool register)
		{
			objectName = name;
			if (!register) return;
			transformValue = new Transform { go = this };
			components.Add(transformValue);
			EngineHost.Register(this);
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Unlike Unity, this stub runs no OnEnable or OnDisable here; activating only runs Awake.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelfValue = value;
			if (value && EngineHost.building == 0) Wake();
		}

		/// <summary>Awake for the scripts of this object and its children that are now active.</summary>
		internal void Wake()
		{
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				if (!b.awoken)
				{
					b.awoken = true;
					EngineHost.Call(b, "Awake");
				}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Wake();
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T), true);
			c.go = this;
			components.Add(c);
			if (EngineHost.building == 0 && EngineHost.objects.Contains(this)) Wake();
			return c;
		}

		public void SendMessage(string methodName) { Send(methodName, null, false); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true); }

		internal void Send(string methodName, object value, bool withValue)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				received |= withValue ? EngineHost.Call(b, methodName, new[] { value }) : EngineHost.Call(b, methodName);
			if (!received)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name)
		{
			// A name with slashes is compared whole in this stub, while Unity reads it as a path
			// through the hierarchy.
			return EngineHost.Live().FirstOrDefault(g => g.name == name);
		}

		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			return EngineHost.Live().FirstOrDefault(g => g.tag == tag);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so changing it runs no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A wait in unscaled time, which goes on while Time.timeScale is 0.</summary>
	public class WaitForSecondsRealtime : WaitForSeconds
	{
		public WaitForSecondsRealtime(float seconds) : base(seconds) { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Routine> routines = new List<Routine>();

		/// <summary>A running coroutine or a pending Invoke, and when it may go on.</summary>
		internal class Routine
		{
			public IEnumerator body;
			public string invoke;
			public int frame;
			public double until;
			public bool real;
		}

		/// <summary>Runs the coroutine at once up to its first yield.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			// This stub returns nothing, while Unity's StartCoroutine returns a Coroutine.
			var r = new Routine { body = routine };
			if (EngineHost.Advance(r)) routines.Add(r);
		}

		/// <summary>Calls the named method after the delay, in scaled time.</summary>
		public void Invoke(string methodName, float time)
		{
			routines.Add(new Routine { invoke = methodName, frame = Time.frameCount, until = Time.scaledTime + time });
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentValue; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentValue?.children.Remove(this);
				parentValue = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		internal Transform root { get { return parentValue == null ? this : parentValue.root; } }

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }

		/// <summary>The object's own x axis in world space.</summary>
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			return parentValue == null ? local : parentValue.TransformPoint(local);
		}

		Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 p = parentValue == null ? world : parentValue.InverseTransformPoint(world);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
	}
}

// Stand-in for the Unity engine (UnityEngine), which this machine lacks: scene objects, components,
// messages found by name, and copying a prefab. Host.cs steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool m_destroyed;
		string m_name;
		public HideFlags hideFlags;
		public virtual string name { get { return m_name; } set { m_name = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.m_destroyed, bNull = ReferenceEquals(b, null) || b.m_destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only a GameObject can be copied here. A component passed in fails the cast. Unity
		/// instead copies the component's whole object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return GameObject.Clone((GameObject)original); }

		/// <summary>
		/// Destruction happens at once in this stub, and OnDisable and OnDestroy run inside this
		/// call. Unity delays destruction until after the current frame's update.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) go.DestroyTree();
			else if (c != null) { c.gameObject.DestroyComponent(c); c.gameObject.m_components.Remove(c); }
			else obj.m_destroyed = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		// Active objects only; the array's runtime type is the type asked for.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.s_all)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> s_all = new List<GameObject>();
		internal List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { m_gameObject = this };
			m_components.Add(transform);
			s_all.Add(this);
		}

		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			m_active = value;
			if (!was && activeInHierarchy) WakeTree();
			else if (was && !activeInHierarchy) ForTree(c => { if (c is MonoBehaviour mb && mb.m_awoken && mb.enabled) Messages.Call(mb, "OnDisable"); });
		}

		// Adds what [RequireComponent] names first; Awake waits while the object is inactive.
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_type) == null) AddComponent(req.m_type);
			Component c = (Component)Activator.CreateInstance(type);
			c.m_gameObject = this;
			m_components.Add(c);
			if (activeInHierarchy) Wake(c);
			return c;
		}

		public Component GetComponent(Type type) { return m_components.Find(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>()
		{
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.m_children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>
		/// An unknown tag finds nothing and gives null here, unlike Unity, which throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return s_all.Find(go => go.tag == tag && go.activeInHierarchy); }

		// Calls the named method on every behaviour of this object, disabled ones too.
		public void SendMessage(string methodName, object value = null)
		{
			// A message with no matching method is skipped silently, unlike Unity's default, which
			// logs an error when nothing receives it.
			foreach (Component c in m_components.ToArray()) if (c is MonoBehaviour && !c.m_destroyed) Messages.Call(c, methodName, value);
		}

		// The object and its active descendants.
		internal void ForTree(Action<Component> action)
		{
			foreach (Component c in m_components.ToArray()) if (!c.m_destroyed) action(c);
			foreach (Transform child in transform.m_children.ToArray()) if (child.gameObject.m_active) child.gameObject.ForTree(action);
		}

		internal void WakeTree()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in m_components.ToArray()) if (!c.m_destroyed && !m_destroyed) Wake(c);
			foreach (Transform child in transform.m_children.ToArray()) child.gameObject.WakeTree();
		}

		static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (!mb.m_awoken) { mb.m_awoken = true; Messages.Call(mb, "Awake"); }
			if (mb.enabled && !mb.m_destroyed) Messages.Call(mb, "OnEnable");
		}

		internal void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.m_awoken && !mb.m_destroyed)
			{
				if (mb.enabled && activeInHierarchy) Messages.Call(mb, "OnDisable");
				Messages.Call(mb, "OnDestroy");
			}
			c.m_destroyed = true;
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.m_children.ToArray()) child.gameObject.DestroyTree();
			foreach (Component c in m_components.ToArray()) DestroyComponent(c);
			transform.parent = null;
			m_destroyed = true;
			s_all.Remove(this);
		}

		// Copies the tree; object references into it are pointed at the copies.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			copy.transform.localPosition = original.transform.position;
			copy.transform.localRotation = original.transform.rotation;
			// The copy is always made active here. In Unity, a copy of an inactive object stays
			// inactive.
			copy.m_active = true;
			copy.WakeTree();
			return copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag, m_active = false };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform) continue;
				Component dst = (Component)Activator.CreateInstance(c.GetType());
				dst.m_gameObject = go;
				go.m_components.Add(dst);
				map[c] = dst;
			}
			foreach (Transform child in src.transform.m_children)
			{
				GameObject sub = CopyTree(child.gameObject, map);
				sub.transform.m_parent = go.transform;
				go.transform.m_children.Add(sub.transform);
				sub.m_active = child.gameObject.m_active;
			}
			return go;
		}

		// Serialized fields are copied: public or [SerializeField] ones, and all of the stand-in's own.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly)
						f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (o != null) return map.TryGetValue(o, out mapped) ? mapped : o;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list == null || !value.GetType().IsGenericType) return value;
			IList newList = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in list) newList.Add(Remap(item, map));
			return newList;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { m_gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		// A disabled behaviour gets no Update, FixedUpdate or LateUpdate.
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.m_awoken && gameObject.activeInHierarchy) Messages.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_awoken, m_started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return Coroutine.Start(this, (IEnumerator)Messages.Call(this, methodName), methodName); }

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Coroutine.s_running) if (c.m_owner == this && c.m_name == methodName) c.m_done = true;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Coroutine.s_invokes.Add(new Coroutine { m_owner = this, m_name = methodName, m_until = Time.time + time, m_rate = repeatRate });
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	// A running coroutine; also holds the stand-in's repeating invokes.
	public sealed class Coroutine : YieldInstruction
	{
		internal static List<Coroutine> s_running = new List<Coroutine>(), s_invokes = new List<Coroutine>();
		internal MonoBehaviour m_owner;
		internal string m_name;
		internal bool m_done;
		internal float m_until, m_rate;
		IEnumerator m_routine;
		Coroutine m_wait;
		int m_frame;

		// Runs at once up to its first yield, as in Unity.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { m_owner = owner, m_routine = routine, m_name = name };
			s_running.Add(c);
			c.Resume();
			return c;
		}

		void Resume()
		{
			m_frame = Time.frameCount;
			if (!m_routine.MoveNext()) { m_done = true; return; }
			object current = m_routine.Current;
			m_wait = current as Coroutine;
			WaitForSeconds wait = current as WaitForSeconds;
			m_until = wait != null ? Time.time + wait.m_seconds : 0f;
		}

		static bool Gone(Coroutine c) { return c.m_done || !c.m_owner || !c.m_owner.gameObject.activeInHierarchy; }

		internal static void Step()
		{
			foreach (Coroutine c in s_running.ToArray())
			{
				if (Gone(c) || c.m_frame == Time.frameCount || (c.m_wait != null && !c.m_wait.m_done) || Time.time + 1e-4f < c.m_until) continue;
				c.Resume();
			}
			s_running.RemoveAll(Gone);
			foreach (Coroutine c in s_invokes.ToArray())
			{
				while (!Gone(c) && Time.time + 1e-4f >= c.m_until)
				{
					Messages.Call(c.m_owner, c.m_name);
					c.m_until += c.m_rate;
				}
			}
			s_invokes.RemoveAll(Gone);
		}
	}

	// Unity's messages: methods found by name, private ones too, the most derived first.
	static class Messages
	{
		static Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (s_cache.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 2) { found = m; break; }
			return s_cache[(type, name)] = found;
		}

		internal static object Call(Component target, string name, params object[] args)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return null;
			object[] passed = new object[m.GetParameters().Length];
			Array.Copy(args, passed, Math.Min(args.Length, passed.Length));
			return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, passed, null);
		}
	}
}

// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour (no rendering).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal string objName = "";
		internal int id = ++nextId;
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null ? (c.go != null ? c.go.objName : "") : objName; }
			set { Component c = this as Component; if (c != null && c.go != null) c.go.objName = value; else objName = value; }
		}

		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, Time.time + t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

		public static Object Instantiate(Object original) { return Engine.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object FindObjectOfType(Type type) { Object[] a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject g in Engine.Live())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) r.Add(g);
				foreach (Component c in g.comps) if (type.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
			}
			return r.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, inScene;
		internal Transform tr;
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			objName = name;
			inScene = !Engine.LoadingAsset;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			if (inScene) Engine.Register(this);
			foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (tr.parent == null || tr.parent.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Engine.SyncTree(this);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { rc.m_Type0, rc.m_Type1 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			Engine.Sync(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
		public T GetComponent<T>() { Component c = GetComponent(typeof(T)); return c == null ? default(T) : (T)(object)c; }
		public T[] GetComponents<T>() { List<T> r = new List<T>(); foreach (Component c in comps) if (c is T && !c.destroyed) r.Add((T)(object)c); return r.ToArray(); }
		public T GetComponentInChildren<T>() { T[] a = GetComponentsInChildren<T>(false); return a.Length > 0 ? a[0] : default(T); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			Collect(r, includeInactive);
			return r.ToArray();
		}
		void Collect<T>(List<T> r, bool inactive)
		{
			if (!inactive && !activeInHierarchy) return;
			foreach (Component c in comps) if (c is T && !c.destroyed) r.Add((T)(object)c);
			foreach (Transform ch in tr.children) ch.go.Collect(r, inactive);
		}

		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string n = name.TrimStart('/');
			int i = n.IndexOf('/');
			string first = i < 0 ? n : n.Substring(0, i);
			foreach (GameObject g in Engine.Live())
			{
				if (g.objName != first || rooted && g.tr.parent != null || !g.activeInHierarchy) continue;
				Transform t = i < 0 ? g.tr : g.tr.Find(n.Substring(i + 1));
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.tr; } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool on = true, onState;
		public bool enabled { get { return on; } set { if (on == value) return; on = value; Engine.Sync(this); } }
		public bool isActiveAndEnabled { get { return on && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), methodName, -1);
			object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return Engine.StartRoutine(this, r as IEnumerator, methodName);
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in routines.ToArray()) if (c.root == routine) c.Stop(); }
		public void StopCoroutine(string methodName) { foreach (Coroutine c in routines.ToArray()) if (c.method == methodName) c.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in routines.ToArray()) c.Stop(); }
	}
}

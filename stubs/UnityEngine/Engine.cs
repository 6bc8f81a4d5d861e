// Stand-in for the Unity engine: the frame loop, messages, coroutines, destruction, Instantiate and
// resource loading, and the host-facing API (UnityEngine.StandIn.Engine) that the start and tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal IEnumerator root;
		internal string method;
		internal bool done;
		internal int phase, waitFrame;     // phase 0: after Update, 1: end of frame, 2: after FixedUpdate
		internal float waitTime;
		internal object waitOn;
		internal void Stop() { done = true; owner.routines.Remove(this); }
	}
}

namespace UnityEngine.StandIn
{
	public static class Engine
	{
		/// <summary>Seconds each frame advances Time (unscaled).</summary>
		public static float FrameTime = 1f / 60f;
		/// <summary>Builds a view (prefab) for a Resources path or bundle asset name; null when there is none. Objects it creates stay out of the scene.</summary>
		public static Func<string, GameObject> PrefabLoader;
		/// <summary>Builds a view from an asset bundle's entry (its bytes; the bundle gives the view's other assets); null, or a null result: PrefabLoader by name.</summary>
		public static Func<AssetBundle, string, byte[], GameObject> BundleViewLoader;
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested;
		/// <summary>Application.platform: the editor unless the host says which player it stands in for.</summary>
		public static RuntimePlatform Platform = RuntimePlatform.WindowsEditor;
		public static TouchScreenKeyboard Keyboard;

		static string resourcesRoot, dataRoot;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly HashSet<string> touching = new HashSet<string>();
		static Vector3 mouse;
		static bool mouseDown;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static int assetDepth;
		internal static readonly List<WWW> Inflight = new List<WWW>();
		/// <summary>How long (real time) a frame waits at most for the HTTP requests in flight to finish.</summary>
		public static TimeSpan NetWait = TimeSpan.FromSeconds(30);

		internal static bool LoadingAsset { get { return assetDepth > 0; } }

		/// <summary>The Resources folder: by default the first folder named "Resources" upward from the current directory or the app's base directory.</summary>
		public static string ResourcesRoot
		{
			get { return resourcesRoot ?? (resourcesRoot = FindUp(Directory.GetCurrentDirectory()) ?? FindUp(AppContext.BaseDirectory)); }
			set { resourcesRoot = value; loaded.Clear(); }
		}
		static string FindUp(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return Path.Combine(d.FullName, "Resources");
			return null;
		}

		/// <summary>The folder the run owns (Application.dataPath, persistentDataPath, temporaryCachePath, streamingAssetsPath live under it).</summary>
		public static string DataRoot
		{
			get { return dataRoot ?? (dataRoot = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId)); }
			set { dataRoot = value; }
		}
		internal static string Dir(string sub)
		{
			string d = Path.Combine(DataRoot, sub);
			Directory.CreateDirectory(d);
			return d.Replace('\\', '/');
		}

		// ---- host API ----

		/// <summary>Sets the mouse/touch position (screen pixels) and whether button 0 is held, from the next frame on.</summary>
		public static void SetMouse(Vector3 position, bool down) { mouse = position; mouseDown = down; }
		/// <summary>Presses a key for the next frame (Input.GetKeyDown).</summary>
		public static void PressKey(KeyCode key) { keys.Add(key); }
		/// <summary>Presses at a screen point for one frame and releases it in the next.</summary>
		public static void Tap(Vector3 position) { SetMouse(position, true); Step(); SetMouse(position, false); Step(); }
		/// <summary>Closes the last opened on-screen keyboard with this text.</summary>
		public static void FinishKeyboard(string text, bool canceled)
		{
			if (Keyboard == null) return;
			Keyboard.text = text;
			Keyboard.canceled = canceled;
			Keyboard.isDone = true;
		}
		/// <summary>Sends OnApplicationPause(paused) to every live MonoBehaviour.</summary>
		public static void Pause(bool paused) { SendToAll("OnApplicationPause", paused); }

		public static void RunFrames(int frames) { for (int i = 0; i < frames; i++) Step(); }
		/// <summary>Whether a coroutine waits for the time of a WaitForSeconds to pass.</summary>
		public static bool TimerRunning { get { return routines.Exists(c => !c.done && c.waitTime > Time.time); } }
		/// <summary>Steps frames until the condition holds (true) or maxFrames have run (false).</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Step();
			}
			return condition();
		}

		/// <summary>Runs one frame: Start, FixedUpdate, triggers, Update, coroutines, LateUpdate, end of frame, due Destroys.</summary>
		public static void Step()
		{
			if (Inflight.Count > 0)
			{
				// Blocks the frame until the requests in flight finish or NetWait passes, unlike
				// Unity, where a request completes over later frames without holding a frame back.
				System.Threading.Tasks.Task.WaitAll(Inflight.ConvertAll(w => w.task).ToArray(), NetWait);
				foreach (WWW w in Inflight.ToArray()) if (w.task.IsCompleted) { w.Publish(); Inflight.Remove(w); }
			}
			Time.frames++;
			Time.dt = FrameTime;
			Time.t += FrameTime * Time.scale;
			Time.unscaled += FrameTime;
			Array.Copy(Input.held, Input.was, 3);
			Input.held[0] = mouseDown;
			Input.pos = mouse;
			Input.keysDown = new HashSet<KeyCode>(keys);
			keys.Clear();
			behaviours.RemoveAll(b => b.destroyed);
			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour b in all)
				if (b.onState && !b.started && !b.destroyed) { b.started = true; Send(b, "Start", null); }
			// Exactly one FixedUpdate per frame whatever FrameTime is, unlike Unity, which runs
			// one per fixed timestep that has passed, possibly none or several in a frame.
			foreach (MonoBehaviour b in all) if (Runs(b)) Send(b, "FixedUpdate", null);
			Triggers();
			Resume(2);
			foreach (MonoBehaviour b in all) if (Runs(b)) Send(b, "Update", null);
			Resume(0);
			foreach (MonoBehaviour b in all) if (Runs(b)) Send(b, "LateUpdate", null);
			Resume(1);
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
			objects.RemoveAll(g => g.destroyed);
		}
		static bool Runs(MonoBehaviour b) { return b.onState && b.started && !b.destroyed; }

		/// <summary>Forgets every object, coroutine, loaded resource and input, and restarts Time and Random.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); Inflight.Clear(); routines.Clear(); doomed.Clear(); loaded.Clear(); touching.Clear(); keys.Clear();
			OpenedUrls.Clear(); Errors.Clear();
			QuitRequested = false; Keyboard = null; mouse = Vector3.zero; mouseDown = false;
			Time.t = Time.unscaled = Time.dt = 0f; Time.scale = 1f; Time.frames = 0;
			Input.held = new bool[3]; Input.was = new bool[3]; Input.keysDown.Clear();
			Random.InitState(0);
			Application.targetFrameRate = -1;
			Screen.width = 720; Screen.height = 1280;
		}

		// ---- scene ----

		internal static void Register(GameObject g) { objects.Add(g); }
		internal static IEnumerable<GameObject> Live() { foreach (GameObject g in objects.ToArray()) if (!g.destroyed) yield return g; }

		internal static void Sync(Component c)
		{
			GameObject g = c.go;
			if (g == null || !g.inScene || c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (g.activeInHierarchy && !c.awoken)
			{
				c.awoken = true;
				if (mb != null) { behaviours.Add(mb); Send(mb, "Awake", null); }
			}
			bool act = g.activeInHierarchy && !c.destroyed;
			Behaviour b = c as Behaviour;
			if (b != null && c.awoken && (act && b.on) != b.onState)
			{
				b.onState = !b.onState;
				if (mb != null) Send(mb, b.onState ? "OnEnable" : "OnDisable", null);
			}
			if (!act && mb != null) mb.StopAllCoroutines();
		}
		internal static void SyncTree(GameObject g)
		{
			foreach (Component c in g.comps.ToArray()) Sync(c);
			foreach (Transform t in g.tr.children.ToArray()) SyncTree(t.go);
		}

		internal static void ScheduleDestroy(Object o, float due) { doomed.Add(new KeyValuePair<Object, float>(o, due)); }
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null)
			{
				DestroyTree(g);
				if (g.tr.par != null) g.tr.par.children.Remove(g.tr);
			}
			else if (c != null && !(c is Transform)) { DestroyComponent(c); c.go.comps.Remove(c); }
			else if (c == null) o.destroyed = true;
		}
		static void DestroyTree(GameObject g)
		{
			foreach (Component c in g.comps.ToArray()) DestroyComponent(c);
			foreach (Transform t in g.tr.children.ToArray()) DestroyTree(t.go);
			g.destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.onState) { mb.onState = false; Send(mb, "OnDisable", null); }
				if (mb.awoken) Send(mb, "OnDestroy", null);
				mb.StopAllCoroutines();
			}
			c.destroyed = true;
		}

		// ---- messages ----

		static MethodInfo Message(Type t, string name)
		{
			Dictionary<string, MethodInfo> m;
			if (!messages.TryGetValue(t, out m)) messages[t] = m = new Dictionary<string, MethodInfo>();
			MethodInfo r;
			if (!m.TryGetValue(name, out r)) m[name] = r = FindMethod(t, name, name == "OnApplicationPause" || name == "OnTriggerEnter" ? 1 : 0);
			return r;
		}
		internal static MethodInfo FindMethod(Type t, string name, int args)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (mi.Name == name && (args < 0 ? mi.GetParameters().Length <= 1 : mi.GetParameters().Length == args) && !mi.IsGenericMethodDefinition) return mi;
			return null;
		}
		static void Send(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Message(b.GetType(), name);
			if (m == null) return;
			try
			{
				IEnumerator r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }) as IEnumerator;
				if (r != null) StartRoutine(b, r, name);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}
		internal static void SendToAll(string name, object arg)
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.destroyed && b.go.activeInHierarchy) Send(b, name, arg);
		}
		static void Report(Exception e)
		{
			Errors.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		// Sends OnTriggerEnter(other) once when two colliders, one a trigger and one with a Rigidbody, start to overlap.
		static void Triggers()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject g in objects)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.comps) { Collider k = c as Collider; if (k != null && k.enabled && !k.destroyed) all.Add(k); }
			HashSet<string> now = new HashSet<string>();
			foreach (Collider a in all)
			{
				if (a.GetComponent<Rigidbody>() == null) continue;
				Bounds ba = Box(a);
				foreach (Collider b in all)
				{
					if (a == b || !a.isTrigger && !b.isTrigger || b.GetComponent<Rigidbody>() != null && b.id < a.id) continue;
					Bounds bb = Box(b);
					// Overlap is tested on world axis-aligned boxes, a sphere as its enclosing
					// cube, so colliders whose bounding boxes meet count as touching, unlike
					// Unity's exact shapes; no OnTriggerStay or OnTriggerExit is ever sent.
					if (ba.max.x < bb.min.x || bb.max.x < ba.min.x || ba.max.y < bb.min.y || bb.max.y < ba.min.y || ba.max.z < bb.min.z || bb.max.z < ba.min.z) continue;
					string key = a.id + "/" + b.id;
					now.Add(key);
					if (touching.Contains(key)) continue;
					// Only enabled behaviours get the message here, while Unity sends trigger
					// messages to disabled MonoBehaviours too.
					foreach (MonoBehaviour m in a.go.GetComponents<MonoBehaviour>()) if (m.onState && !a.destroyed && !b.destroyed) Send(m, "OnTriggerEnter", b);
					foreach (MonoBehaviour m in b.go.GetComponents<MonoBehaviour>()) if (m.onState && !a.destroyed && !b.destroyed) Send(m, "OnTriggerEnter", a);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}
		static Bounds Box(Collider c)
		{
			Transform t = c.transform;
			SphereCollider s = c as SphereCollider;
			if (s != null)
			{
				Vector3 ls = t.lossyScale;
				float r = s.radius * Math.Max(Math.Abs(ls.x), Math.Max(Math.Abs(ls.y), Math.Abs(ls.z)));
				return new Bounds(t.TransformPoint(s.center), Vector3.one * (2f * r));
			}
			BoxCollider bx = c as BoxCollider;
			Vector3 ctr = bx == null ? Vector3.zero : bx.center, h = (bx == null ? Vector3.one : bx.size) * 0.5f;
			Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = t.TransformPoint(ctr + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!owner.go.inScene || !owner.go.activeInHierarchy || owner.destroyed)
			{
				Console.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, root = routine, method = method };
			c.stack.Push(routine);
			owner.routines.Add(c);
			routines.Add(c);
			Advance(c);
			return c.done ? null : c; // as Unity: a coroutine that ends before its first yield gives null
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); c.Stop(); return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.Stop();
					continue;
				}
				object y = top.Current;
				c.waitFrame = Time.frameCount;
				c.phase = y is WaitForEndOfFrame ? 1 : y is WaitForFixedUpdate ? 2 : 0;
				c.waitTime = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0f;
				c.waitOn = y is Coroutine || y is AsyncOperation ? y : null;
				IEnumerator nested = y as IEnumerator;
				if (nested == null) return;
				c.stack.Push(nested);
			}
		}

		static void Resume(int phase)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done || c.phase != phase) continue;
				Coroutine other = c.waitOn as Coroutine;
				AsyncOperation op = c.waitOn as AsyncOperation;
				bool ready = other != null ? other.done : phase != 0 || Time.frameCount > c.waitFrame && Time.time >= c.waitTime && (op == null || op.isDone);
				if (ready) Advance(c);
			}
			routines.RemoveAll(c => c.done);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject src = comp != null ? comp.go : original as GameObject;
			if (src == null)
			{
				Material m = original as Material;
				// A cloned material keeps its name without "(Clone)", unlike Unity's Instantiate,
				// which appends it to every clone.
				return m != null ? new Material(m) : Copy(original);
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, map);
			foreach (KeyValuePair<object, object> p in map)
			{
				Component from = p.Key as Component;
				if (from == null || from is Transform) continue;
				Behaviour bf = from as Behaviour;
				if (bf != null) ((Behaviour)p.Value).on = bf.on;
				CopyFields(from, p.Value, from.GetType(), map, 0);
			}
			copy.objName = src.objName + "(Clone)";
			if (place) { copy.tr.position = position; copy.tr.rotation = rotation; }
			SyncTree(copy);
			return comp != null ? (Object)map[comp] : copy;
		}
		static Object Copy(Object o)
		{
			Object c = (Object)Activator.CreateInstance(o.GetType(), true);
			CopyFields(o, c, o.GetType(), null, 0);
			c.objName = o.objName + "(Clone)";
			return c;
		}
		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject d = new GameObject(src.objName) { layer = src.layer };
			d.self = src.self;
			map[src] = d;
			map[src.tr] = d.tr;
			d.tr.localPosition = src.tr.localPosition;
			d.tr.localRotation = src.tr.localRotation;
			d.tr.localScale = src.tr.localScale;
			foreach (Component c in src.comps)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = d;
				d.comps.Add(n);
				map[c] = n;
			}
			foreach (Transform t in src.tr.children)
			{
				if (t.destroyed) continue;
				GameObject child = CopyTree(t.go, map);
				child.tr.par = d.tr;
				d.tr.children.Add(child.tr);
			}
			return d;
		}

		// Copies what Unity serializes: public or [SerializeField] fields (every field of the engine's own types),
		// re-pointing references into the copied hierarchy; arrays, lists and [Serializable] classes are copied.
		static void CopyFields(object from, object to, Type t, Dictionary<object, object> map, int depth)
		{
			for (; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
#pragma warning disable SYSLIB0050
					if (f.IsInitOnly || f.IsNotSerialized || !engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
#pragma warning restore SYSLIB0050
					object v;
					if (CloneValue(f.GetValue(from), map, depth, out v)) f.SetValue(to, v);
				}
			}
		}
		static bool CloneValue(object v, Dictionary<object, object> map, int depth, out object r)
		{
			r = v;
			// A null field stays null in the copy, while Unity fills a null field of a
			// [Serializable] class type with a new instance.
			if (v == null || v is string) return true;
			Type t = v.GetType();
			Object o = v as Object;
			object m;
			if (o != null) { if (map != null && map.TryGetValue(o, out m)) r = m; return true; }
			if (t.IsValueType) return true;
			if (v is Delegate || depth > 7) return false;
			Array a = v as Array;
			if (a != null && a.Rank > 1) return false; // Unity serializes no multidimensional array
			if (a != null)
			{
				if (t.GetElementType().IsValueType || t.GetElementType() == typeof(string)) { r = a.Clone(); return true; }
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; if (!CloneValue(a.GetValue(i), map, depth + 1, out e)) return false; n.SetValue(e, i); }
				r = n;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) { object e; if (!CloneValue(x, map, depth + 1, out e)) return false; n.Add(e); }
				r = n;
				return true;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			r = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, r, t, map, depth + 1);
			return true;
		}

		// ---- resources ----

		internal static Object LoadResource(string path, Type type)
		{
			string key = path + "|" + type.FullName;
			Object r;
			if (loaded.TryGetValue(key, out r) && r != null) return r;
			string file = FindFile(path);
			// Any file under the name becomes a TextAsset here, while Unity makes text assets only
			// of files with text extensions such as .txt, .bytes or .json.
			TextAsset text = file == null ? null : new TextAsset { objName = Path.GetFileName(path), data = File.ReadAllBytes(file) };
			// A missing TextAsset gives null as Unity's Resources.Load does, but an untyped load
			// falls back to a blank GameObject.
			if (type == typeof(TextAsset)) r = text;
			else if (type == typeof(Object)) r = (Object)BuildPrefab(path) ?? (Object)text ?? Placeholder(path, typeof(GameObject), null);
			else r = LoadAsset(path, type, null);
			if (r != null) loaded[key] = r;
			return r;
		}
		internal static void UnloadResource(Object o)
		{
			foreach (KeyValuePair<string, Object> p in new List<KeyValuePair<string, Object>>(loaded)) if (ReferenceEquals(p.Value, o)) loaded.Remove(p.Key);
		}
		static string FindFile(string path)
		{
			if (ResourcesRoot == null) return null;
			string dir = Path.GetDirectoryName(Path.Combine(ResourcesRoot, path)), name = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			// A name given with its extension also matches here, while Unity's Resources.Load
			// expects the path without one.
			foreach (string f in files)
				if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta") || Path.GetFileName(f) == name) return f;
			return null;
		}
		static GameObject BuildPrefab(string name, AssetBundle bundle = null, byte[] data = null)
		{
			if (PrefabLoader == null) return null;
			assetDepth++;
			try { return (bundle != null && BundleViewLoader != null ? BundleViewLoader(bundle, name, data) : null) ?? PrefabLoader(name); }
			finally { assetDepth--; }
		}

		// A named asset of the given type: a view from PrefabLoader, else a blank placeholder named after it.
		internal static Object LoadAsset(string path, Type type, byte[] data, AssetBundle bundle = null)
		{
			bool view = typeof(GameObject) == type || typeof(Component).IsAssignableFrom(type);
			GameObject g = view ? BuildPrefab(path, bundle, data) : null;
			// With no view, a missing asset becomes a blank placeholder named after the path,
			// where Unity's loaders return null.
			if (g == null) return Placeholder(path, type, data);
			return type == typeof(GameObject) ? (Object)g : g.GetComponent(type);
		}
		static Object Placeholder(string path, Type type, byte[] data)
		{
			string name = Path.GetFileName(path);
			assetDepth++;
			try
			{
				if (typeof(GameObject) == type || typeof(Component).IsAssignableFrom(type))
				{
					GameObject g = new GameObject(name);
					return type == typeof(GameObject) ? (Object)g : g.AddComponent(type);
				}
				if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
				Object o = (Object)Activator.CreateInstance(type, true);
				o.objName = name;
				TextAsset ta = o as TextAsset;
				if (ta != null && data != null) ta.data = data;
				return o;
			}
			finally { assetDepth--; }
		}
	}
}

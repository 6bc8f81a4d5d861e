// Stand-in for the Unity player: the host program. It starts the server stand-in, boots the game's one
// scene (a GameObject per AbstractManager<T> of the game, "Manager", inspector values from scene.json),
// runs the engine stand-in's frame loop and feeds the user's input lines (see README.md, "Start").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.StandIn;

namespace PlayerStandIn
{
	public class Host
	{
		const string SceneKey = "<boot scene>";
		public GameServer Server;
		public TextWriter Out = Console.Out;
		/// <summary>Frames to run at most after each input while the game is busy.</summary>
		public int MaxFrames = 20000;
		/// <summary>ScreenManager.StartUpType of the boot scene ("--startup DebugMenu"); null keeps scene.json's.</summary>
		public string StartUp;
		readonly BattleView battle = new BattleView();
		string shownScreen;

		/// <summary>Starts the server stand-in on the port (0: a free one) unless one is given, and sets the run's folders.</summary>
		public Host(string dataDir, int port, GameServer server)
		{
			Server = server;
			if (Server == null) { Server = new GameServer(); Server.Start(port); }
			Engine.DataRoot = Path.GetFullPath(dataDir);
			Directory.CreateDirectory(Engine.DataRoot);
		}

		/// <summary>Boots the scene (a fresh one each call) and runs it until the first screen waits for input.</summary>
		public void Boot()
		{
			Engine.Reset();
			// The save folders of this run's data folder (FileManager keeps the ones of its first use).
			string save = Application.dataPath + "/../Save/";
			Directory.CreateDirectory(save + "Cache/");
			typeof(FileManager).GetField("sandBoxPath", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, save);
			typeof(FileManager).GetField("cachePath", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, save + "Cache/");
			// The player on a phone: the game takes its device paths (the store's purchase flow). Set after
			// FileManager has fixed its folders (above), which the host sets itself.
			Engine.Platform = RuntimePlatform.Android;
			shownScreen = null;
			Engine.PrefabLoader = p => p == SceneKey ? BuildScene() : ViewLoader.Load(p);
			Engine.BundleViewLoader = ViewLoader.FromBundle;
			// The API at the server's root ("./" drops out of each request's path); the game puts its web pages at
			// "<API host>:8881/", which this host (with its port) turns into the server's path "/.:8881/".
			WWWManager.ServerHostURL = Server.BaseUrl + "./";
			// Loading the scene as a prefab and instantiating it gives every manager its inspector
			// values before any Awake runs, as a scene load does.
			GameObject scene = (GameObject)Resources.Load(SceneKey, typeof(GameObject));
			UnityEngine.Object.Instantiate(scene).name = "Scene";
			RunIdle();
		}

		// scene.json: "Type": {fields} gives the manager of that type its inspector values; "Name": {"components": ...,
		// "children": ...} is a plain object in the views' format; false leaves a manager out (it comes with a view).
		GameObject BuildScene()
		{
			GameObject root = new GameObject("Scene");
			HashSet<string> skip = new HashSet<string>();
			List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
			string file = Path.Combine(AppContext.BaseDirectory, "scene.json");
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }))
			{
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					JsonElement c;
					if (p.Value.ValueKind == JsonValueKind.False) skip.Add(p.Name);
					else if (p.Value.TryGetProperty("components", out c)) ViewLoader.Build(p.Value, root.transform, fields, p.Name);
					else fields.Add(new KeyValuePair<Component, JsonElement>(new GameObject(p.Name, ViewLoader.Find(p.Name)) { transform = { parent = root.transform } }.GetComponent(ViewLoader.Find(p.Name)), p.Value));
				}
				foreach (KeyValuePair<Component, JsonElement> f in fields) ViewLoader.Apply(f.Key, f.Value, root);
			}
			if (StartUp != null) root.transform.Find("ScreenManager").GetComponent<ScreenManager>().StartUpType = (ScreenManager.ScreenType)Enum.Parse(typeof(ScreenManager.ScreenType), StartUp);
			foreach (Type t in typeof(ScreenManager).Assembly.GetTypes().OrderBy(x => x.Name, StringComparer.Ordinal))
				if (!t.IsAbstract && IsManager(t) && !skip.Contains(t.Name) && root.transform.Find(t.Name) == null)
					new GameObject(t.Name, t).transform.SetParent(root.transform, false);
			return root;
		}
		static bool IsManager(Type t)
		{
			for (Type b = t.BaseType; b != null; b = b.BaseType)
				if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(AbstractManager<>)) return true;
			return false;
		}

		/// <summary>Runs frames until the screen has shown the same for a while with no timer of the game running (it counts
		/// down to what it shows next, as to the continue offer); each frame waits for its HTTP replies.</summary>
		string shownMessage = "";

		public void RunIdle()
		{
			string last = null;
			int same = 0;
			for (int i = 0; i < MaxFrames && same < 240; i++)
			{
				Engine.Step();
				ReportScreen();
				string turn = battle.Changes();
				if (turn != null) Out.Write(turn);
				if (i % 30 != 0) continue;
				string now = Show();
				// a message window's text as it opens (some close by themselves, as the login bonus's do)
				string message = string.Join(" / ", UnityEngine.Object.FindObjectsOfType<SimpleWindowController>().SelectMany(w => new[] { w.UpText, w.MidleText }).Where(t => t != null && t.enabled && t.gameObject.activeInHierarchy).Select(t => t.text));
				if (message.Length > 0 && message != shownMessage) Out.WriteLine("message: " + message.Replace("\n", " / "));
				shownMessage = message;
				same = now == last && !Engine.TimerRunning ? same + 30 : 0;
				last = now;
				// while the screen holds still, frames take real time too, so work the game left to a thread can end
				if (same > 0) System.Threading.Thread.Sleep(60);
			}
		}

		void ReportScreen()
		{
			ScreenManager sm = AbstractManager<ScreenManager>.GetInstance();
			if (sm == null) return;
			object status = typeof(ScreenManager).GetField("NowScreenStatus", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sm);
			GameObject obj = ((ScreenManager.ScreenStatus)status).NowScreenObj;
			string now = sm.NowScreenType + "/" + (obj == null ? 0 : obj.GetInstanceID());
			// between screens the old type stays with no object: not a new screen
			if (now == shownScreen || obj == null && (shownScreen == null || shownScreen.StartsWith(sm.NowScreenType + "/"))) return;
			shownScreen = now;
			Out.WriteLine("screen: " + sm.NowScreenType);
		}

		/// <summary>The active texts and the pressable buttons, one per line.</summary>
		public string Show()
		{
			StringBuilder b = new StringBuilder();
			ScreenManager sm = AbstractManager<ScreenManager>.GetInstance();
			if (sm != null) b.Append("screen ").AppendLine(sm.NowScreenType.ToString());
			b.Append(BattleView.Describe());
			foreach (tk2dTextMesh t in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
				if (t.enabled && !string.IsNullOrEmpty(t.text)) b.Append("text ").Append(t.name).Append(": ").AppendLine(t.text.Replace("\n", " / "));
			foreach (tk2dButton k in UnityEngine.Object.FindObjectsOfType<tk2dButton>())
				if (k.enabled) b.Append("button ").AppendLine(k.name);
			if (Engine.Keyboard != null && !Engine.Keyboard.done) b.Append("keyboard ").AppendLine(Engine.Keyboard.text);
			foreach (WebViewObject w in UnityEngine.Object.FindObjectsOfType<WebViewObject>())
				if (w.Visible) b.Append("web view ").AppendLine(w.Url);
			if (Engine.OpenedUrls.Count > 0) b.Append("browser ").AppendLine(Engine.OpenedUrls[Engine.OpenedUrls.Count - 1]);
			return b.ToString();
		}

		/// <summary>Runs one input line; false on quit.</summary>
		public bool Do(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, 2);
			string arg = w.Length > 1 ? w[1].Trim() : "";
			switch (w[0])
			{
				case "": case "#": return true;
				case "quit": return false;
				case "show": Out.Write(Show()); return true;
				case "wait": Engine.RunFrames(int.Parse(arg)); return true;
				case "restart": Boot(); return true;
				case "device": Directory.CreateDirectory(Engine.DataRoot = Path.GetFullPath(arg)); Boot(); return true;
				case "web": Web(arg); return true;
				case "type": Type(arg); break;
				case "tap": if (!Tap(arg)) Out.WriteLine("no " + arg + " to tap"); break;
				case "hold": if (!Hold(arg)) Out.WriteLine("no " + arg + " to hold"); break;
				case "drag": Drag(arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)); break;
				default: Out.WriteLine("commands: tap NAME | hold NAME | type TEXT | drag NAME NAME... | wait FRAMES | show | restart | device DIR | web [FIELDS] | quit"); return true;
			}
			RunIdle();
			return true;
		}

		/// <summary>Prints the open web view's page; fields ("code=...") are sent as the page's form would send them.
		/// Only this machine's pages load; another host's, a malformed URL or a failed request prints that it cannot.</summary>
		public void Web(string fields)
		{
			WebViewObject view = UnityEngine.Object.FindObjectsOfType<WebViewObject>().FirstOrDefault(v => v.Visible);
			if (view == null) { Out.WriteLine("no web page open"); return; }
			string url = view.Url + (fields.Length == 0 ? "" : (view.Url.Contains("?") ? "&" : "?") + fields.Replace(' ', '&'));
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.IsLoopback) { Out.WriteLine("web: cannot load " + url); return; }
			try
			{
				using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient()) Out.WriteLine("web: " + client.GetStringAsync(uri).Result);
			}
			catch (AggregateException e) { Out.WriteLine("web: cannot load " + url + ": " + e.GetBaseException().Message); }
		}

		/// <summary>Types the text into the open on-screen keyboard (seen for a frame, as keys are) and closes it.</summary>
		public void Type(string text)
		{
			if (Engine.Keyboard == null || Engine.Keyboard.done) { Out.WriteLine("no keyboard open"); return; }
			Engine.Keyboard.text = text;
			Engine.Step();
			Engine.FinishKeyboard(text, false);
		}

		static GameObject Active(string name)
		{
			foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<GameObject>()) if (g.name == name) return g;
			return null;
		}

		/// <summary>Presses the tk2dButton on the active GameObject of that name ("NAME N": the N-th of that name, as
		/// `show` lists them), where a finger on it lands (see Reached), else taps its collider's screen point.</summary>
		public bool Tap(string name)
		{
			tk2dButton button = Button(name);
			if (button != null) { button = Reached(button); return button == null || button.Press(); }
			Vector3? p = ScreenPoint(Active(name));
			if (p == null) return false;
			Engine.Tap(p.Value);
			return true;
		}

		static tk2dButton Button(string name)
		{
			tk2dButton button = UnityEngine.Object.FindObjectsOfType<tk2dButton>().FirstOrDefault(k => k.name == name && k.enabled);
			int nth, cut = name.LastIndexOf(' ');
			if (button == null && cut > 0 && int.TryParse(name.Substring(cut + 1), out nth) && nth > 0)
				button = UnityEngine.Object.FindObjectsOfType<tk2dButton>().Where(k => k.name == name.Substring(0, cut) && k.enabled).Skip(nth - 1).FirstOrDefault();
			return button;
		}

		/// <summary>Puts a finger on what `tap` would tap (its tk2dButton down, the mouse down on its screen point) and keeps
		/// it there while frames run until the screen holds still (at least 240 frames, past the game's hold times), then lifts it.</summary>
		public bool Hold(string name)
		{
			tk2dButton button = Button(name);
			Vector3? p = ScreenPoint(button != null ? button.gameObject : Active(name));
			if (button == null && p == null) return false;
			if (button != null) button = Reached(button);
			Engine.SetMouse(p ?? Input.mousePosition, true);
			if (button != null && !button.PressDown()) { Engine.SetMouse(Input.mousePosition, false); return false; }
			RunIdle();
			if (button != null) button.Release();
			Engine.SetMouse(Input.mousePosition, false);
			return true;
		}

		/// <summary>Press on the first object, move over the others, release on the last.</summary>
		public void Drag(string[] names)
		{
			for (int i = 0; i < names.Length; i++)
			{
				Vector3? p = ScreenPoint(Active(names[i]));
				if (p == null) { Out.WriteLine("no " + names[i] + " to drag over"); break; }
				Engine.SetMouse(p.Value, true);
				Engine.RunFrames(3);
			}
			Engine.SetMouse(Input.mousePosition, false);
			Engine.Step();
		}

		// The button that a finger on this one's collider touches, as on a phone: the nearest collider on the camera's
		// ray, if one lies in front of the button's own (not one the ray starts inside: the engine's raycasts miss those),
		// takes the touch, and the output says so. Null when that collider has no button to press. Each view is laid
		// out on its own at the origin, so only the colliders of the button's own view can lie over it.
		tk2dButton Reached(tk2dButton button)
		{
			Ray ray;
			RaycastHit own, hit;
			if (ScreenPoint(button.gameObject, out ray, out own) == null) return button;
			Collider front = null;
			foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>())
				if (c != own.collider && c.transform.root == button.transform.root && c.gameObject.layer != LayerMask.NameToLayer("Ignore Raycast") && c.Raycast(ray, out hit, own.distance - 0.01f) && hit.distance > 0f)
				{
					own.distance = hit.distance + 0.01f;
					front = c;
				}
			if (front == null) return button;
			Out.WriteLine(front.name + " is in front of " + button.name + " and takes the touch");
			tk2dButton other = front.GetComponent<tk2dButton>();
			return other != null && other.enabled ? other : null;
		}

		static Vector3? ScreenPoint(GameObject g)
		{
			Ray ray;
			RaycastHit hit;
			return ScreenPoint(g, out ray, out hit);
		}

		// The screen point at which a camera's ray hits the object's collider (the ray and its hit as well).
		static Vector3? ScreenPoint(GameObject g, out Ray ray, out RaycastHit hit)
		{
			ray = new Ray();
			hit = new RaycastHit();
			Collider c = g == null ? null : g.GetComponent<Collider>();
			if (c == null) return null;
			// cameras of the same view first: the game raycasts through the camera that shows the object
			foreach (Camera cam in UnityEngine.Object.FindObjectsOfType<Camera>().OrderBy(k => k.transform.root == g.transform.root ? 0 : 1))
			{
				if (!cam.enabled) continue;
				Vector3 s = cam.WorldToScreenPoint(g.transform.position);
				ray = cam.ScreenPointToRay(s);
				if (c.Raycast(ray, out hit, float.MaxValue)) return new Vector3(s.x, s.y, 0f);
			}
			return null;
		}
	}
}

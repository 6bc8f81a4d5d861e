// Stand-in for the Unity engine: Time, Application, Screen, Input, Resources, Debug, layers, keyboard,
// Android bridge, yield instructions and inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Time
	{
		internal static float t, unscaled, scale = 1f, dt;
		internal static int frames;
		public static float time { get { return t; } }
		public static float unscaledTime { get { return unscaled; } }
		public static float deltaTime { get { return dt * scale; } }
		public static float unscaledDeltaTime { get { return dt; } }
		/// <summary>
		/// This stub gives fixedDeltaTime no setter, unlike Unity, where the fixed step can be
		/// assigned.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
		/// <summary>
		/// This stub's realtimeSinceStartup is the frame's unscaled time and stays fixed through a
		/// frame, unlike Unity, where it keeps advancing while the frame runs.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaled; } }
		public static int frameCount { get { return frames; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform { get { return Engine.Platform; } }
		/// <summary>
		/// This stub always reports true, unlike Unity, which gives false in a built player on a
		/// device.
		/// </summary>
		public static bool isEditor { get { return true; } }
		public static string dataPath { get { return Engine.Dir("Assets"); } }
		public static string streamingAssetsPath { get { return Engine.Dir("Assets/StreamingAssets"); } }
		public static string persistentDataPath { get { return Engine.Dir("persistent"); } }
		public static string temporaryCachePath { get { return Engine.Dir("cache"); } }
		/// <summary>
		/// This stub only records the URL in a list instead of opening it, unlike Unity, which
		/// hands it to the system.
		/// </summary>
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }
		/// <summary>
		/// This stub sets a flag and sends OnApplicationQuit at once, while Unity ignores Quit when
		/// running in the editor, which this stub claims to be.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; Engine.SendToAll("OnApplicationQuit", null); }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class Screen
	{
		public static int width = 720, height = 1280;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		/// <summary>
		/// This stub ignores the fullscreen argument, unlike Unity, which switches the display mode
		/// with it.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, S = 115 }

	public static class Input
	{
		internal static Vector3 pos;
		internal static bool[] held = new bool[3], was = new bool[3];
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
		public static bool multiTouchEnabled = true;
		public static Vector3 mousePosition { get { return pos; } }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return held[button] && !was[button]; }
		public static bool GetMouseButtonUp(int button) { return !held[button] && was[button]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal Func<bool> check;
		public bool isDone { get { return check == null || check(); } }
		/// <summary>
		/// This stub's progress only jumps from 0 to 1, unlike Unity, which reports fractions while
		/// loading.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object loaded;
		public Object asset { get { return loaded; } }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance) { return Engine.LoadResource(path, systemTypeInstance); }
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		/// <summary>
		/// This stub loads at once inside the call, and the request it returns is already done
		/// because its check is left null, unlike Unity, which loads in the background.
		/// </summary>
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { loaded = Load(path, type) }; }
		/// <summary>
		/// This stub frees nothing and returns an operation that is already done.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		public static void UnloadAsset(Object assetToUnload) { Engine.UnloadResource(assetToUnload); }
	}

	public interface ILogger
	{
		void Log(object message);
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// This stub ignores the context object, which Unity uses to highlight that object in the
		/// editor.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public struct LayerMask
	{
		// the project's layer settings are absent: built-in names first, others take the next user layer when first named
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
			if (names.Count >= 32) return -1;
			// Unity gives -1 for a name that no layer has, but here the name claims the next free
			// slot: the first new name gets 8 and the next one 9, up to layer 31, after which -1
			// is given.
			names.Add(layerName);
			return names.Count - 1;
		}
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
	}

	public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }

	public class TouchScreenKeyboard
	{
		public string text;
		public TouchScreenKeyboardType type;
		internal bool isDone, canceled;
		public bool done { get { return isDone; } }
		public bool wasCanceled { get { return canceled; } }
		public bool active { get { return !isDone; } set { if (!value) isDone = true; } }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			return Engine.Keyboard = new TouchScreenKeyboard { text = text, type = keyboardType };
		}
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			// This stub ignores the autocorrection, multiline, secure and alert flags, which Unity
			// passes on to the on-screen keyboard.
			return Open(text, keyboardType);
		}
	}

	// No Java runtime on the host: the bridge objects hold their class name and answer with default values.
	public class AndroidJavaObject : IDisposable
	{
		public readonly string className;
		readonly object[] args;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; this.args = args; }
		// No Java VM here: a call that answers a Java object answers a blank one, other calls their default;
		// android.os.StatFs answers the free space of the drive that holds its path, in 4 KiB blocks.
		static T Answer<T>(string name) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T); }
		public T Call<T>(string methodName, params object[] args)
		{
			if (className == "android.os.StatFs" && typeof(T) == typeof(int))
			{
				if (methodName == "getBlockSize") return (T)(object)4096;
				string path = System.IO.Path.GetFullPath((string)this.args[0]);
				while (!System.IO.Directory.Exists(path)) path = System.IO.Path.GetDirectoryName(path);
				if (methodName == "getAvailableBlocks") return (T)(object)(int)Math.Min(int.MaxValue, new System.IO.DriveInfo(path).AvailableFreeSpace / 4096);
			}
			return Answer<T>(methodName);
		}
		public void Call(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) { }
		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName); }
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	// What a failed call of the bridge throws on a device.
	public class AndroidJavaException : Exception { }

	public class YieldInstruction { }

	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class TextAreaAttribute : Attribute { public readonly int minLines, maxLines; public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { this.minLines = minLines; this.maxLines = maxLines; } }
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}

namespace UnityEngine.UI
{
	// src imports UnityEngine.UI in five files without using any of its types; this keeps the namespace present.
	public abstract class Graphic : Behaviour { }
}

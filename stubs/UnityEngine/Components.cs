// Stand-in for the Unity engine: cameras, renderers, materials, animation, physics parts, lights and assets.
// They keep their values and draw nothing; Camera and Collider do the plain geometry that input needs.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Color backgroundColor;

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
		public float aspect { get { Rect p = pixelRect; return p.height == 0f ? 1f : p.width / p.height; } }

		// half height of the view at distance d in front of the camera
		float Half(float d) { return orthographic ? orthographicSize : d * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = Half(v.z);
			return transform.position + transform.rotation * new Vector3((v.x * 2f - 1f) * h * aspect, (v.y * 2f - 1f) * h, v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float h = Half(l.z);
			return new Vector3(l.x / (h * aspect) * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Rect p = pixelRect;
			return ViewportToWorldPoint(new Vector3((s.x - p.x) / p.width, (s.y - p.y) / p.height, s.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Rect p = pixelRect;
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.rotation * Vector3.forward : near - transform.position;
			return new Ray(near, dir);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
		}
		// Unity gives each renderer its own copy of its materials when they are first asked for.
		bool own;
		public Material[] materials
		{
			get
			{
				// The copies keep the source material's name, unlike Unity, which adds "
				// (Instance)" to it.
				if (!own) { own = true; sharedMaterials = Array.ConvertAll(sharedMaterials, m => m == null ? null : new Material(m)); }
				return (Material[])sharedMaterials.Clone();
			}
			set { own = true; sharedMaterials = (Material[])value.Clone(); }
		}
		public Material material
		{
			get { if (sharedMaterials.Length == 0) sharedMaterial = new Material((Shader)null); return materials[0]; }
			set { own = true; sharedMaterial = value; }
		}
		/// <summary>
		/// A zero-size box at the transform's position, unlike Unity, whose bounds enclose the
		/// drawn mesh in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, while Unity gives null for a name no shader has.
		/// </summary>
		public static Shader Find(string name) { return new Shader { objName = name }; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Mesh : Object
	{
		public Bounds bounds;
	}

	public class Material : Object
	{
		public Shader shader;
		internal Dictionary<string, object> props = new Dictionary<string, object>();
		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { objName = source.objName; shader = source.shader; props = new Dictionary<string, object>(source.props); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { object v; return props.TryGetValue("_MainTex", out v) ? (Texture)v : null; } set { props["_MainTex"] = value; } }
		public void SetColor(string name, Color value) { props[name] = value; }
		public Color GetColor(string name) { object v; return props.TryGetValue(name, out v) ? (Color)v : Color.white; }
		public void SetTextureOffset(string name, Vector2 value) { props[name + "_ST"] = value; }
		public Vector2 GetTextureOffset(string name) { object v; return props.TryGetValue(name + "_ST", out v) ? (Vector2)v : Vector2.zero; }
	}

	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];
		public TextAsset() { }
		public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text); }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip;
		public float weight;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public readonly HashSet<string> triggers = new HashSet<string>();
		public string state;
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
		/// <summary>
		/// Ignored once a state is set, while Unity switches to the hashed state.
		/// </summary>
		public void Play(int stateNameHash) { if (state == null) state = stateNameHash.ToString(); }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			// Gives a made-up clip named after the last played state, of length 0, not the state's
			// real clips as Unity does.
			return state == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = new AnimationClip { objName = state }, weight = 1f } };
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f;
		public float length { get { return clip == null ? 0f : clip.length; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		public List<AnimationClip> clips = new List<AnimationClip>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		float playStart;
		int playFrame = -1;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, clip = GetClip(name) };
				return s;
			}
		}
		public void AddClip(AnimationClip c, string name) { c.objName = name; clips.Add(c); }
		public AnimationClip GetClip(string name)
		{
			if (clip != null && clip.objName == name) return clip;
			AnimationClip c = clips.Find(x => x.objName == name);
			// An unknown name gets a new empty clip here, while Unity returns null.
			if (c == null) { c = new AnimationClip { objName = name }; clips.Add(c); }
			return c;
		}
		public bool Play() { return clip != null && Play(clip.objName); }
		/// <summary>
		/// Always true, unlike Unity, which returns false when nothing can be played.
		/// </summary>
		public bool Play(string name) { playing = this[name]; playing.time = 0f; playStart = Time.time; playFrame = Time.frameCount; return true; }
		/// <summary>
		/// Plays at once, replacing the current clip, instead of queuing after it as Unity does.
		/// </summary>
		public bool PlayQueued(string name) { return Play(name); }
		public void Stop() { playing = null; foreach (AnimationState s in states.Values) s.time = 0f; }
		/// <summary>
		/// Ignores wrapMode, so a looping clip counts as playing for one length only, unlike Unity.
		/// </summary>
		public bool isPlaying { get { return playing != null && (playFrame == Time.frameCount || Time.time - playStart < playing.length); } }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying, isPaused;
		public void Play() { isPlaying = true; isPaused = false; }
		public void Pause() { isPlaying = false; isPaused = true; }
		public void Stop() { isPlaying = isPaused = false; }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float d;
			Vector3 n;
			if (!enabled || !gameObject.activeInHierarchy || !Hit(ray, out d, out n) || d > maxDistance) return false;
			hitInfo.point = ray.GetPoint(d);
			hitInfo.distance = d;
			hitInfo.normal = n;
			hitInfo.collider = this;
			return true;
		}
		internal virtual bool Hit(Ray ray, out float dist, out Vector3 normal) { dist = 0f; normal = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override bool Hit(Ray ray, out float dist, out Vector3 normal)
		{
			// slab test in the collider's local space, which takes the transform's rotation and scale into account
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin), dir = t.InverseTransformPoint(ray.origin + ray.direction) - o;
			float[] oo = { o.x, o.y, o.z }, dd = { dir.x, dir.y, dir.z }, c = { center.x, center.y, center.z }, s = { size.x, size.y, size.z };
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			dist = 0f;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				float lo = c[i] - Math.Abs(s[i]) / 2f, hi = c[i] + Math.Abs(s[i]) / 2f;
				if (dd[i] == 0f) { if (oo[i] < lo || oo[i] > hi) return false; continue; }
				float a = (lo - oo[i]) / dd[i], b = (hi - oo[i]) / dd[i];
				if (a > b) { float x = a; a = b; b = x; }
				if (a > tmin) { tmin = a; axis = i; }
				if (b < tmax) tmax = b;
			}
			if (tmax < Math.Max(tmin, 0f)) return false;
			// A ray that starts inside the box hits at distance 0 here, while in Unity it misses
			// the collider.
			float tl = tmin >= 0f ? tmin : 0f;
			Vector3 local = o + dir * tl;
			dist = (t.TransformPoint(local) - ray.origin).magnitude;
			float[] nn = new float[3];
			nn[axis] = dd[axis] > 0f ? -1f : 1f;
			normal = t.TransformDirection(new Vector3(nn[0], nn[1], nn[2]));
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override bool Hit(Ray ray, out float dist, out Vector3 normal)
		{
			Vector3 c = transform.TransformPoint(center), ls = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(ls.x), Math.Max(Math.Abs(ls.y), Math.Abs(ls.z)));
			Vector3 m = ray.origin - c;
			float b = Vector3.Dot(m, ray.direction), q = Vector3.Dot(m, m) - r * r, disc = b * b - q;
			dist = 0f;
			normal = Vector3.zero;
			if (disc < 0f || q > 0f && b > 0f) return false;
			// Likewise a ray starting inside the sphere hits at distance 0, where Unity misses.
			dist = Math.Max(-b - (float)Math.Sqrt(disc), 0f);
			normal = (ray.GetPoint(dist) - c).normalized;
			return true;
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Holds values only: nothing moves the body or applies gravity, unlike Unity.
		/// </summary>
		public bool useGravity = true, isKinematic;
		public float mass = 1f;
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, connectedAnchor;
		public bool autoConfigureConnectedAnchor = true;
	}

	public class HingeJoint : Joint { }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}
}

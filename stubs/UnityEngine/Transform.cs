// Stand-in for the Unity engine: Transform, a tree of local position/rotation/scale with world conversions.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform par;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return par; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, sc = lossyScale;
			Quaternion rot = rotation;
			if (par != null) par.children.Remove(this);
			par = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z));
			}
			Engine.SyncTree(go);
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 position
		{
			get { return par == null ? localPosition : par.TransformPoint(localPosition); }
			set { localPosition = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return par == null ? localRotation : par.rotation * localRotation; }
			set { localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		/// <summary>
		/// This stub multiplies scales axis by axis and ignores rotation, so under a rotated parent
		/// with uneven scale the result can differ from Unity's lossyScale.
		/// </summary>
		public Vector3 lossyScale { get { return par == null ? localScale : Vector3.Scale(par.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 l = localPosition + localRotation * Vector3.Scale(localScale, p);
			return par == null ? l : par.TransformPoint(l);
		}
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 q = (par == null ? w : par.InverseTransformPoint(w)) - localPosition;
			q = Quaternion.Inverse(localRotation) * q;
			return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Transform Find(string n)
		{
			// a path from the scene's root ("/a/b")
			if (n.StartsWith("/")) { GameObject g = GameObject.Find(n); return g == null ? null : g.tr; }
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform hit = null;
				foreach (Transform c in t.children) if (c.go.objName == part && !c.destroyed) { hit = c; break; }
				if (hit == null) return null;
				t = hit;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }
	}
}

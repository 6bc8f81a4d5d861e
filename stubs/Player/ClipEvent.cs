// Stand-in for the Unity player: an animation clip's events. When the Animator on this GameObject is set
// one of the triggers, the clip "plays": StartFunction (if any) is called at once and Function after
// Length seconds, on this GameObject's MonoBehaviours, as animation events do (views use it where the
// game waits for a clip's start or end).
using System.Reflection;
using UnityEngine;

namespace PlayerStandIn
{
	public class ClipEvent : MonoBehaviour
	{
		public string[] Triggers;
		public float Length;
		public string StartFunction;
		public string Function;
		/// <summary>The clip is the object's default state: it plays each time the object is enabled.</summary>
		public bool PlayOnEnable;
		float due = -1f;

		void OnEnable()
		{
			if (PlayOnEnable) { due = Time.time + Length; Call(StartFunction); }
		}

		void Update()
		{
			Animator anim = GetComponent<Animator>();
			foreach (string t in Triggers ?? new string[0])
				if (anim != null && anim.triggers.Contains(t))
				{
					anim.ResetTrigger(t);
					due = Time.time + Length;
					Call(StartFunction);
				}
			if (due < 0f || Time.time < due) return;
			due = -1f;
			Call(Function);
		}

		void Call(string function)
		{
			if (string.IsNullOrEmpty(function)) return;
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
			{
				MethodInfo f = m.GetType().GetMethod(function, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
				if (f != null) f.Invoke(m, null);
			}
		}
	}
}

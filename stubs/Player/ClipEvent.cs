// Stand-in for the Unity player: an animation clip's events. When the Animator on this GameObject is set
// one of the triggers (or its legacy Animation is played, OnAnimationPlay), the clip "plays": StartFunction (if any) is called at once and Function after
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
		/// <summary>The Triggers name clips of the object's legacy Animation: a clip plays when the game plays it.</summary>
		public bool OnAnimationPlay;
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

		// Animation.Play sets the clip's time to 0, seen here even when the game plays it in the frame
		// this object is made (before its first LateUpdate); -1 marks a clip already seen. Setting it to
		// its end (0 for a clip of no length) while it plays does not start it again.
		void Awake() { Played(false); }
		void LateUpdate() { Played(true); }

		void Played(bool play)
		{
			Animation clip = OnAnimationPlay ? GetComponent<Animation>() : null;
			if (clip == null) return;
			foreach (string t in Triggers)
				if (clip[t].time == 0f)
				{
					clip[t].time = -1f;
					if (play && due < 0f) { due = Time.time + Length; Call(StartFunction); }
				}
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

// Stand-in for the Unity player: an effect's clip that plays by itself. Each time the GameObject is
// enabled the clip "plays" for Length seconds and then calls Function on this GameObject's
// MonoBehaviours, as the end event of an animator's default clip does (views of effects use it).
using System.Reflection;
using UnityEngine;

namespace PlayerStandIn
{
	public class AutoClipEvent : MonoBehaviour
	{
		public float Length = 0.2f;
		public string Function = "EffectEnd";
		float due = -1f;

		void OnEnable() { due = Time.time + Length; }

		void Update()
		{
			if (due < 0f || Time.time < due) return;
			due = -1f;
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
			{
				MethodInfo f = m.GetType().GetMethod(Function, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
				if (f != null) f.Invoke(m, null);
			}
		}
	}
}

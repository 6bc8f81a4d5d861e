/*
 * Forwards EffectEnd and GachaEffectTrans calls to the AnimationFinish and AnimationTransition
 * handlers, skipping any that are unassigned.
 */
using UnityEngine;

public class EffectTrigger : MonoBehaviour
{
	public Handler AnimationFinish;

	public Handler AnimationTransition;

	public void EffectEnd()
	{
		if (AnimationFinish != null)
		{
			AnimationFinish();
		}
	}

	public void GachaEffectTrans()
	{
		if (AnimationTransition != null)
		{
			AnimationTransition();
		}
	}
}

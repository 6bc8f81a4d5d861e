/*
 * Forwards EffectEnd and AnimationStart calls to the AnimationFinish and AnimationPlay handlers,
 * skipping any that are unassigned.
 */
using UnityEngine;

public class CameraAnimtionTrigger : MonoBehaviour
{
	public Handler AnimationFinish;

	public Handler AnimationPlay;

	public void EffectEnd()
	{
		if (AnimationFinish != null)
		{
			AnimationFinish();
		}
	}

	public void AnimationStart()
	{
		if (AnimationPlay != null)
		{
			AnimationPlay();
		}
	}
}

/*
 * Pairs an Animator with an EffectTrigger as inspector-set references; it has no behaviour.
 */
using UnityEngine;

public class EffectAnimatorTriggerConnectModel : MonoBehaviour
{
	public Animator Anima;

	public EffectTrigger AnimaTrigger;
}

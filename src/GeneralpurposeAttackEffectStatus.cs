/*
 * Serializable set of five GameObject slots, Fire, Water, Leaf, Shine and Dark, filled in the
 * inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class GeneralpurposeAttackEffectStatus
{
	public GameObject Fire;

	public GameObject Water;

	public GameObject Leaf;

	public GameObject Shine;

	public GameObject Dark;
}

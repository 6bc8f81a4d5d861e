/*
 * Holds two GameObject references set in the inspector, with no behaviour of its own.
 */
using UnityEngine;

public class EffectAttackTypeElement : MonoBehaviour
{
	public GameObject RootObject;

	public GameObject BaseObject;
}

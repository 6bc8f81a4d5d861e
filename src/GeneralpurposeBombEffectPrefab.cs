/*
 * Holds one GameObject and seven GameObject arrays set in the inspector, five named after Fire,
 * Water, Leaf, Shine and Dark; it has no behaviour.
 */
using UnityEngine;

public class GeneralpurposeBombEffectPrefab : MonoBehaviour
{
	public GameObject Effect_BombMarking;

	public GameObject[] Effect_BombMarking2;

	public GameObject[] Effect_BombUnitMarking;

	public GameObject[] Effect_BombFire;

	public GameObject[] Effect_BombWater;

	public GameObject[] Effect_BombLeaf;

	public GameObject[] Effect_BombShine;

	public GameObject[] Effect_BombDark;
}

/*
 * Holds five inspector-set effect prefabs, one each for the Nami, enemy, player unit, drop and
 * overall slots.
 */
using UnityEngine;

public class SkillEffectModelEx : MonoBehaviour
{
	public GameObject Nami_Effect_Prefab;

	public GameObject Enemy_Effect_Prefab;

	public GameObject PlayerUnit_Effect_Prefab;

	public GameObject Drop_Effect_Prefab;

	public GameObject Overall_Effect_Prefab;
}

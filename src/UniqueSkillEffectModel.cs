/*
 * Holds one inspector-set effect prefab reference and no behaviour.
 */
using UnityEngine;

public class UniqueSkillEffectModel : MonoBehaviour
{
	public GameObject Effect_Prefab;
}

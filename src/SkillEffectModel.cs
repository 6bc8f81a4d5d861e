/*
 * Holds a single inspector-set effect prefab reference, with no behaviour.
 */
using UnityEngine;

public class SkillEffectModel : MonoBehaviour
{
	public GameObject Effect_Prefab;
}

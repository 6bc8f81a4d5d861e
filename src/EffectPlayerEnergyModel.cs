/*
 * Holds inspector-set references: three GameObjects, an array of trigger names and a
 * tk2dSpriteColor; it has no behaviour.
 */
using UnityEngine;

public class EffectPlayerEnergyModel : MonoBehaviour
{
	public GameObject Base;

	public GameObject Hit_Point;

	public GameObject Enemy_AttackPoint1;

	public string[] TriggerNames;

	public tk2dSpriteColor Effect_Sprite;
}

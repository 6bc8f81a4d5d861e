/*
 * Groups three GeneralpurposeAttackEffectStatus sets, Slash, Blow and Assault, each holding
 * per-element prefabs.
 */
using UnityEngine;

public class GeneralpurposeAttackEffectModel : MonoBehaviour
{
	public GeneralpurposeAttackEffectStatus Slash;

	public GeneralpurposeAttackEffectStatus Blow;

	public GeneralpurposeAttackEffectStatus Assault;
}

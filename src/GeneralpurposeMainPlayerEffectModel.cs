/*
 * Holds twelve inspector-set GameObjects for combo, boss panel, enemy weak point, damage count,
 * drop and buffer effects. It has no methods, so its users read these fields directly.
 */
using UnityEngine;

public class GeneralpurposeMainPlayerEffectModel : MonoBehaviour
{
	public GameObject Effect_PlayerComboEffect;

	public GameObject Effect_PlayerAttackComboEffect;

	public GameObject Effect_BossPanelExplosion;

	public GameObject Effect_EnemyWeakPoint;

	public GameObject Effect_EnemyDamegeCount;

	public GameObject Effect_EnemyUnitDrop;

	public GameObject Effect_EnemyItemDrop;

	public GameObject Effect_BufferDirectionLog;

	public GameObject Effect_BufferDirectionMonster;

	public GameObject Effect_BufferPowergage;

	public GameObject Effect_BufferActiveCircle;

	public GameObject Effect_PlayerFutureDamegeCount;
}

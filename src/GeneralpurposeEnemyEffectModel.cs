/*
 * Holds ten inspector-set effect GameObjects for enemy move, Kegare, attack and bomb visuals, with
 * separate boss variants for move and default Kegare; it has no behaviour.
 */
using UnityEngine;

public class GeneralpurposeEnemyEffectModel : MonoBehaviour
{
	public GameObject Effect_EnemyMove;

	public GameObject Effect_EnemyBossMove;

	public GameObject Effect_EnemyKegare_Default;

	public GameObject Effect_EnemyBossKegare_Default;

	public GameObject Effect_EnemyKegareScatter;

	public GameObject Effect_EnemyAttack_S;

	public GameObject Effect_EnemyAttack_M;

	public GameObject Effect_EnemyAttack_L;

	public GameObject Effect_EnemyKegareBomb;

	public GameObject Effect_EnemyKegareBrowUp;
}

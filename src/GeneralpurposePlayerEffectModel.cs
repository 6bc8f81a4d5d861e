/*
 * Holds eleven inspector-set GameObjects for player effects such as connect, emission, drop touch,
 * recover, smoke, damage count and fever max; it has no behaviour.
 */
using UnityEngine;

public class GeneralpurposePlayerEffectModel : MonoBehaviour
{
	public GameObject Effect_PlayerConnect;

	public GameObject Effect_PlayerEmission;

	public GameObject Effect_PlayerDropTouch;

	public GameObject Effect_PlayerSinryokuChage;

	public GameObject Effect_PlayerPlayerRecover;

	public GameObject Effect_PlayerSmoke;

	public GameObject Effect_PlayerMitamaChege;

	public GameObject Effect_PlayerDamegeCount;

	public GameObject Effect_PlayerMonsterEnergy;

	public GameObject Effect_PlayerContinueRebirth;

	public GameObject Effect_PlayerFeverMax;
}

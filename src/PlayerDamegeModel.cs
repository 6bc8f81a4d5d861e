/*
 * Holds the damage text mesh, the trigger names and a hit animation count.
 */
using UnityEngine;

public class PlayerDamegeModel : MonoBehaviour
{
	/// <summary>
	/// プレイヤーに与えられるダメージ表示
	/// </summary>
	public tk2dTextMesh DamageTextMesh;
	public string[] TriggerNames;
	public int	HitAnimaNum;
}

/*
 * Holds the player status display: name, stone, exp, stamina, stamina time, friend point, money,
 * extra point and rank texts, a stamina root, a monster icon anchor with action icon and texts,
 * and exp and stamina gauges.
 */
using UnityEngine;

public class HomePlayerStatusModel : MonoBehaviour {
	
	public tk2dTextMesh[] UserName;
	public tk2dTextMesh [] Stone;
	public tk2dTextMesh[] Exp;
	public GameObject StaminaRoot;
	public tk2dTextMesh[] Stamina;
	public tk2dTextMesh[] StaminaTime;
	public tk2dTextMesh[] FriendPoint;
	public tk2dTextMesh[] Money;
	public tk2dTextMesh[] ExtraPoint;
	public GameObject MonsterIconAnchor;
	public GameObject MonsterIconActionIcon;
	public tk2dTextMesh[] MonsterIconActionIconTexts;
	public tk2dTextMesh[] Rank;
	public GaugeModel ExpGauge;
	public GaugeModel StaminaGauge;
}

/*
 * Groups the parts of one unit detail entry: the unit anchor, the rarity stars, the race and
 * attack type displays, the name, probability and condition texts, and a button. Separate opened
 * and unopened plate objects, each with its own text anchor, cover the two display states.
 */
using UnityEngine;

public class GatyaDetailVariableModel : MonoBehaviour
{
	public GameObject	UnitAnchor;				/** ユニットのアンカー */
	public RareCountModel	RareStar;			/** レア度の星*/
	public RaceChangeModel	GodType;			/** 神族*/
	public RaceChangeModel	AttackType;			/** 攻撃タイプ*/
	public GameObject	OpenPlate;				/** 開封したプレート */
	public GameObject	OpenTextPlate;			/** 開封したプレートアンカー */
	public tk2dTextMesh	NameText;				/** ユニット名 */
	public GameObject	ProbabillityPanel;		/** 確率アンカー */
	public tk2dTextMesh	ProbabillityText;		/** 確率 */
	public GameObject	ClosePlate;				/** 未開封プレート */
	public GameObject	CloseTextPlate;			/** 未開封プレートアンカー */
	public tk2dTextMesh	ConditionsText;			/** 取得条件 */
	public tk2dButton	Button;					/** 触れるボタン */
}

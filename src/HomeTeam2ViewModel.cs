/*
 * Holds references for the party list view: a HomeVariableModel, a HomeTeamUnitSelectFrame for the
 * selection frame, the monster anchors, and text arrays for box count, cost, and the HP and ATK
 * totals.
 */
using UnityEngine;

/// <summary>
/// [ Level ]共通パーティ情報V2画面用VModel
/// 
/// 機能：
/// ・ビューオブジェクトへのアタッチ
/// ・ビューオブジェクトV情報の保持
///　
/// 説明：
/// ・リスト表示のモデル
/// 
/// </summary>
public class HomeTeam2ViewModel : MonoBehaviour
{
    [Tooltip("ホーム画面用Model")]
    public HomeVariableModel VariableModel;

    [Tooltip("モンスター名やポジションを変更する枠のModel")]
    public HomeTeamUnitSelectFrame SelectFrameModel;

    [Tooltip("モンスターの表示位置")]
    public GameObject[] MonsterAnchor;

    [Tooltip("Box数")]
    public tk2dTextMesh[] BoxCount;

    [Tooltip("Cost数")]
    public tk2dTextMesh[] CostCount;

    [Tooltip("HP合計")]
    public tk2dTextMesh[] ALLHP;

    [Tooltip("ATK合計")]
    public tk2dTextMesh[] ALLATK;


}

/*
 * Holds references shared by the shop screens: a parts root model, the possession point texts, and
 * an object that shows the empty-item message.
 */
using UnityEngine;

/// <summary>
/// [ Level ]ショップ画面共通のビューオブジェクトVModel
/// 
/// 機能：
/// ・ビューオブジェクトへのアタッチ
/// ・ビューオブジェクトのModel情報の保持
/// 
/// </summary>
public class HomeShopCommonViewModel : MonoBehaviour
{
    [Tooltip("パーツまとめ")]
    public HomeVariableModel PartsRoot;

    [Tooltip("所持ポイント")]
    public tk2dTextMesh[] PossessionPoint;

    [Tooltip("アイテムがない場合のメッセージ表示")]
    public GameObject NoItemMessage;
}

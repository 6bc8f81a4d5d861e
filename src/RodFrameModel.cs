/*
 * Rod frame references for the item list: an element model, an object for the equipped text, and a
 * thumbnail anchor.
 */
using UnityEngine;

/// <summary>
/// [ Level ]アイテム一覧画面武器フレーム用ビューオブジェクトVModel
/// 
/// 機能：
/// ・ビューオブジェクトへのアタッチ
/// ・ビューオブジェクトのModel情報の保持
/// 
/// </summary>
public class RodFrameModel : MonoBehaviour
{
    [Tooltip("武器の属性")]
    public ElementChengeModel FrameElement;

    [Tooltip("装着中のテキスト")]
    public GameObject EquipObject;

    [Tooltip("武器サムネイルの表示位置")]
    public GameObject ThumbAnchor;
}

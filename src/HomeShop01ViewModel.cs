using UnityEngine;

/// <summary>
/// [ Level ]ショップｖ1の画面遷移をするビューオブジェクトVModel
/// 
/// 機能：
/// ・ビューオブジェクトへのアタッチ
/// ・ビューオブジェクトVModel情報の保持
/// 
/// 説明：
/// ・フレンドポイントとプリエステスポイントビューオブジェクトの位置を固定する為にビューオブジェクトに情報を保持させる。
/// 
/// </summary>
public class HomeShop01ViewModel : MonoBehaviour
{
    [Tooltip("フレンドポイント")]
    public tk2dTextMesh[] FriendPoint;

    [Tooltip("プリエステスポイント")]
    public tk2dTextMesh[] PriestessPoint;
}

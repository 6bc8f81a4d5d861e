using UnityEngine;

/// <summary>
/// [ Level ]
/// ソートフレンド１VModel
/// 
/// 機能：
/// ・ビューオブジェクトへのアタッチ
/// ・ビューオブジェクトのModel情報の保持
/// 
/// </summary>
public class HomeSortFriend1ViewModel : MonoBehaviour
{
    [Tooltip("ソートボタンの情報")]
    public HomeSortFriend1ButtonModel SortModel;
}

using UnityEngine;

/// <summary>
/// [ Level ]共通パーティ情報V1画面用VModel
/// 
/// 機能：
/// ・ビューオブジェクトへのアタッチ
/// ・ビューオブジェクトV情報の保持
/// 
/// </summary>
public class HomeTeam1ViewModel : MonoBehaviour
{
    [Tooltip("Pagingに利用するするモデル")]
    public HomePageInfoModel PageInfo;

    [Tooltip("パーティ名")]
    public tk2dTextMesh[] TitleName;
}

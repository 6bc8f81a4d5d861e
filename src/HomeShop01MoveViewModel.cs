using UnityEngine;

/// <summary>
/// [ Level ]Shopの動的ビューオブジェクトVModel
/// 
/// 機能：
/// ・ViewModelのアタッチ
/// ・ビューオブジェクトのModel情報の保持
/// 
/// </summary>
public class HomeShop01MoveViewModel : MonoBehaviour
{
    [Tooltip("Banner画像")]
    public tk2dBaseSprite Banner;
}

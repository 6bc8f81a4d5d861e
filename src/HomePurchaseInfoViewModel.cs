using UnityEngine;


/// <summary>
/// 購入情報の表示文言
/// 
/// シーン上に配置する
/// 
/// /PURCHASE_INFO
/// ホーム>購入(一番上)
/// </summary>
public class HomePurchaseInfoViewModel : MonoBehaviour
{
    /// <summary>
    /// Paid stones, free stones and the total are shown as separate texts.
    /// </summary>
    public tk2dTextMesh TollStones;
    public tk2dTextMesh FreeStones;
    public tk2dTextMesh TotalStones;
}

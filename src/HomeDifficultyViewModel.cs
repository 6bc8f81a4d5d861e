using UnityEngine;

/// <summary>
/// "「ゲーム":「クエスト"「進行中のエリア表示の表示すべきパネルを切り替えるための項目ビュー
/// シーン上に配置
///
/// 利用箇所
/// AREA_2:難易度パネル
///
/// </summary>
public class HomeDifficultyViewModel : MonoBehaviour
{
    /// <summary>
    /// The only reference on this view. Switching which panel is shown goes through this variable
    /// model.
    /// </summary>
    public HomeVariableModel VariableModel;
}

using UnityEngine;

/// <summary>
/// PickUp_Unitボックスのビューモデル
/// シーン上に配置
/// 
/// 利用箇所
/// /GACHA_UNIT_BOX_ACCORDING_WIDTH
/// ギルド＞装備
/// ゲーム＞ガチャ＞(スペシャル or ステップ1)pickupガチャ
/// </summary>
public class HomeGatyaPickupUnitBoxViewModel : MonoBehaviour
{
	/// <summary>
	/// The unit box's content panels are switched through this model.
	/// </summary>
	public HomeVariableModel VariableModel;
}

using UnityEngine;

/// <summary>
/// シーン上にて操作するバナー用のビュー
/// "ガチャ_01_Mobeバナービュー"の参照を取得する
/// 
/// 利用箇所
/// /GATYA_01_MOVE
/// ホーム＞ガチャ＞(バナー)
/// </summary>
public class HomeGatya01MoveViewModel : MonoBehaviour
{
	/// <summary>
	/// The parent anchor the move banner is placed under. It is kept apart from the sprite that
	/// carries the touch collider.
	/// </summary>
	public GameObject Anchor;
	
	/// <summary>
	/// バナーのタッチ領域のコライダーを持つスプライト
	/// </summary>
	public tk2dBaseSprite Sprite;
}

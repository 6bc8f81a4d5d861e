using UnityEngine;

/// <summary>
/// 汎用の1枚絵バナービュー
/// 
/// 利用箇所
/// /BANNER_MOVE
/// - ホーム
/// - ガチャ(ステップアップガチャボーナスの告知バナー)
/// - ログインボーナス
/// </summary>
public class HomeBannerMoveViewModel : MonoBehaviour
{
	/// <summary>
	/// Shared by several screens, so changing the fields here affects every screen that uses this
	/// banner.
	/// </summary>
	public tk2dBaseSprite BannerSprite;
	public tk2dButton BannerButton;
	
}

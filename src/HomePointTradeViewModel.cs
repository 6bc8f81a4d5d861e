using UnityEngine;

/// <summary>
/// ポイント交換画面のビューモデル
/// シーン上に配置
/// 
/// 利用箇所
/// /POINT_TRADE
/// ホーム＞ポイント交換
/// </summary>
public class HomePointTradeViewModel : MonoBehaviour
{
	/// <summary>
	/// The parent anchor for the item being traded.
	/// </summary>
	public GameObject ItemAnchor;

	public tk2dTextMesh ItemNameText;

	public tk2dTextMesh PriceText;

	/// <summary>
	/// Icon sprites. Sprite names are taken from SpriteNames, so each name must exist in the sprite
	/// collection.
	/// </summary>
	public tk2dSprite[] Icons;
	
	public tk2dTextMesh TradeCountText;
	
	/// <summary>
	/// Parent of the trade count text. Hiding it hides TradeCountText as well.
	/// </summary>
	public GameObject TradeCountPlate;
	
	public tk2dTextMesh[] TotalPointTexts;
	
	public tk2dTextMesh[] NowCountTexts;
	
	/// <summary>
	/// 必要ポイント
	/// </summary>
	public tk2dTextMesh[] NeedPointText;
	
	/// <summary>
	/// 所持ポイント × 交換件数
	/// 数値と文字を別々に保持する
	/// </summary>
	public tk2dTextMesh[] PossessionPointText;
	/// <summary>
	/// Numeric part of the possession display. PossessionPointText holds the label part, so the two
	/// must be updated together.
	/// </summary>
	public tk2dTextMesh[] PossessionPoint;
	
	/// <summary>
	/// 交換可能期間
	/// </summary>
	public tk2dTextMesh[] TimeLimitText;
	
	/// <summary>
	/// Parent of the time limit texts.
	/// </summary>
	public GameObject TimeLimitRoot;
	
    public string[] SpriteNames;
}

using UnityEngine;

/// <summary>
/// Pickupガチャのビューモデル
/// シーン上に配置
/// 
/// 利用箇所
/// ゲーム＞ガチャ＞(スペシャル or ステップ1)Pickupガチャ＞(選択）
/// </summary>
public class HomeGatyaPickupViewModel : MonoBehaviour
{
	/// <summary>
	/// Each CoinText pairs a main text with its shadow text, so a price is always written through
	/// SetCoinText.
	/// </summary>
	public CoinText[] UsedCoin;
}

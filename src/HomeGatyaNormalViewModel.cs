using UnityEngine;

/// <summary>
/// ステップ１ガチャのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /GATYA_NORMAL
/// </summary>
public class HomeGatyaNormalViewModel : MonoBehaviour
{
	/// <summary>
	/// Paging information for this view.
	/// </summary>
	public HomePageInfoModel PageInfo;
	
	/// <summary>
	/// 使用するコイン
	/// </summary>
	public CoinText[] UsedCoin;
}

using UnityEngine;

/// <summary>
/// ガチャの結果で表示されるオブジェクトをひとまとめにしたクラス
/// </summary>
[System.Serializable]
public class GachaUnitObject
{
	/// <summary>
	/// メインのアンカー
	/// </summary>
	public GameObject MainAnchor;
	
	/// <summary>
	/// サムネイルのアンカー
	/// </summary>
	public GameObject ThumbnailAnchor;
	
	/// <summary>
	/// ミニグラフィックのアンカー
	/// </summary>
	public GameObject MiniGraphicAnchor;
	
	/// <summary>
	/// フィッシュモデル
	/// </summary>
	public ElementChengeModel FishModel;
}

using UnityEngine;

/// <summary>
/// 素材モデル
/// </summary>
[System.Serializable]
public class Evoluion01MaterialModel {
	/// <summary>
	/// 進化素材を活性化させるアンカー
	/// </summary>
	public GameObject Anchor;
	
	/// <summary>
	/// 倒されている状態を表現するオブジェクト
	/// 活性状態になる
	/// </summary>
	public GameObject NoknockDown;
}

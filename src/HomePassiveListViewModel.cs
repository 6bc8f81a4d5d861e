using UnityEngine;

/// <summary>
/// パッシブ一覧情報表示用のビューモデル
/// シーン上に配置
/// 
/// 利用箇所
/// /PASSIVE_LIST
/// ギルド＞ユニット強化関連＞(アクティブウィンドウ or パッシブウィンドウ)
/// </summary>
public class HomePassiveListViewModel : MonoBehaviour
{
	/// <summary>
	/// The list panels are switched through this model.
	/// </summary>
	public HomeVariableModel VariableObject;
}

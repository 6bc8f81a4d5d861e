using UnityEngine;

/// <summary>
/// ユニット合成における共通パッシブ or アクティブ or Lod強化変数持ちの
/// ユニットボックスのビュー
/// 
/// 利用箇所
/// /JOIN_BOX
/// ギルド＞ユニット合成＞強化ユニットを選ぶ(共通パッシブ or アクティブ) or ボス強化ユニットを選ぶ
/// </summary>
public class HomeJoinBoxViewModel : MonoBehaviour
{
	/// <summary>
	/// プレートリストを表示するための親情報
	/// </summary>
	public HomeVariableModel VariableModel;
	
	/// <summary>
	/// 選択してるかどうかを表示する文言
	/// </summary>
	public tk2dTextMesh[] SelectText;
	
	/// <summary>
	/// ユニットボックスの残り件数を表示する文言
	/// </summary>
	public tk2dTextMesh[] BoxCountText;
}

using UnityEngine;

/// <summary>
/// Quest01 シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /AREA_1
/// ゲーム＞クエスト＞ワールド進行中ステージ一覧
/// </summary>
public class HomeQuest1ViewModel : MonoBehaviour
{
	/// <summary>
	/// 各エリアのルートオブジェクト
	/// 遷移時は、表示する側が Active になる
	/// </summary>
	public HomeVariableModel AreaRoot;
	/// <summary>
	/// 難易度文字
	/// </summary>
	public tk2dTextMesh[] DifficultyText;
	/// <summary>
	/// World number and world name are separate texts, so each must be set on its own.
	/// </summary>
	public tk2dTextMesh[] WorldNumber;
	public tk2dTextMesh[] WorldName;
	
	/// <summary>
	/// 難易度パネルのオブジェクト
	/// </summary>
	public DifficultPanels[] Panels;
}

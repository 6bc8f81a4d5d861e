using UnityEngine;

/// <summary>
/// Quest02 シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /AREA_2
/// ゲーム＞クエスト＞ワールド進行中ステージ一覧
/// </summary>
public class HomeQuest2ViewModel : MonoBehaviour
{
	/// <summary>
	/// 各エリアのルートオブジェクト
	/// 遷移時は、表示する側が Active になる
	/// </summary>
	public HomeVariableModel QuestRoot;
	
	/// <summary>
	/// Fields for the difficulty, the area name and the flavour text, plus the difficulty panels.
	/// </summary>
	public tk2dTextMesh[] DifficultyText;
	public tk2dTextMesh[] AreaName;
	public tk2dTextMesh[] FlavorText;
	public DifficultPanels[] Panels;
}

using UnityEngine;

/// <summary>
/// EventQuest 02 シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /AREA_2_EVENT
/// ゲーム＞GameQuest＞進行中のワールド選択＞イベントタブ
/// </summary>
public class HomeEventQuest02ViewModel : MonoBehaviour
{
	/// <summary>
	/// 各エリアのルートオブジェクト
	/// 遷移時は、表示する側が Active になる
	/// </summary>
	public HomeVariableModel PanelRoot;
	
	/// <summary>
	/// These arrays hold one entry per event panel. Keep their order the same so that index i
	/// refers to the same panel in each array.
	/// </summary>
	public tk2dTextMesh[] AreaName;
	public tk2dTextMesh[] FlavorText;
	public GameObject[] EventInformations;
	public tk2dTextMesh[] PossessionPointTexts;
}

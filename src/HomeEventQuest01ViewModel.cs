using UnityEngine;

/// <summary>
/// EventQuest 01 シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /AREA_1_EVENT
/// ゲーム＞GameQuest＞進行中のワールド選択＞イベントタブ
/// </summary>
public class HomeEventQuest01ViewModel : MonoBehaviour
{
	/// <summary>
	/// エリアのルートオブジェクト
	/// 遷移時は、表示する側にが Active になる
	/// </summary>
	public HomeVariableModel AreaRoot;
}

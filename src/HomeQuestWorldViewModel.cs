using UnityEngine;

/// <summary>
/// World シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /WORLD
/// ゲーム＞クエスト＞ワールド進行中ステージ一覧
/// </summary>
public class HomeQuestWorldViewModel : MonoBehaviour
{
	/// <summary>
	/// ワールドの情報
	/// </summary>
	public HomeWorldInfoModel WorldModel;
	
	/// <summary>
	/// 「ワールドX 難易度:::」の文言部分
	/// </summary>
	public tk2dTextMesh[] DifficultyText;
	
	/// <summary>
	/// キャラクターが入る親アンカー
	/// </summary>
	public GameObject YorihimeAnchor;
	
	/// <summary>
	/// 船が入る親アンカー
	/// </summary>
	public GameObject ShipAnchor;
	
	/// <summary>
	/// 難易度パネルのオブジェクト
	/// </summary>
	public DifficultPanels[] Panels;
}

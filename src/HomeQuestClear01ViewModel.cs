using UnityEngine;

/// <summary>
/// ステージをクリアしたときの
/// 各種報酬情報を表示するビュー
/// </summary>
public class HomeQuestClear01ViewModel : MonoBehaviour
{
	/// <summary>
	/// アニメーションを再生するアンカー
	/// </summary>
	public EffectTrigger AdmissionAnimation;
	
	/// <summary>
	/// ステージ名
	/// </summary>
	public tk2dTextMesh[] QuestName;
	
	/// <summary>
	/// 付与コイン
	/// </summary>
	public tk2dTextMesh[] Money;
	
	/// <summary>
	/// 経験値や次のレベルまでに必要な経験値を表示するまとめ変数
	/// </summary>
	public HomeResultNextEXPModel EXPModel;
	
	/// <summary>
	/// ステージミッション1
	/// </summary>
	public HomeMissionInfoModel Mission1;
	/// <summary>
	/// ステージミッション2
	/// </summary>
	public HomeMissionInfoModel Mission2;
	/// <summary>
	/// ステージミッション3
	/// </summary>
	public HomeMissionInfoModel Mission3;
	
	/// <summary>
	/// フレンド申請の情報を持つオブジェクト
	/// </summary>
	public HomeQuestClear01FriendApplication FriendApplicationModel;
	
	/// <summary>
	/// ミッションをすでに取得している場合に表示されるオブジェクト
	/// </summary>
	public GameObject[] MissionAlreadyClears;
	
	/// <summary>
	/// ミッションを初めて取得した場合に表示されるオブジェクト
	/// </summary>
	public GameObject[] MissionFirstClears;
	
}

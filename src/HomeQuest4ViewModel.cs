using UnityEngine;

/// <summary>
/// QUEST_04 シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /QUEST_04
/// QUEST_02ステージを押した時に表示される情報
/// </summary>
public class HomeQuest4ViewModel : MonoBehaviour
{
	/// <summary>
	/// Stage information texts, the same set as in HomeQuest3ViewModel.
	/// </summary>
	public tk2dTextMesh[] QuestName;
	public tk2dTextMesh[] QuestColorTypeName;
	public tk2dTextMesh[] DifficultyName;
	public tk2dTextMesh[] BattleCount;
	public tk2dTextMesh[] StaminaCount;
	
	/// <summary>
	/// ミッション1のビュー
	/// </summary>
	public HomeMissionInfoModel Mission_One;
	/// <summary>
	/// ミッション2のビュー
	/// </summary>
	public HomeMissionInfoModel Mission_Two;
	/// <summary>
	/// ミッション3のビュー
	/// </summary>
	public HomeMissionInfoModel Mission_Three;
	
	/// <summary>
	/// ステージの属性赤の時オブジェクト
	/// </summary>
	public GameObject Color_Red;
	/// <summary>
	/// ステージの属性青の時オブジェクト
	/// </summary>
	public GameObject Color_Blue;
	/// <summary>
	/// ステージの属性緑の時オブジェクト
	/// </summary>
	public GameObject Color_Green;
	/// <summary>
	/// ステージの属性黄の時オブジェクト
	/// </summary>
	public GameObject Color_Yellow;
	/// <summary>
	/// ステージの属性黒の時オブジェクト
	/// </summary>
	public GameObject Color_Black;
	
	/// <summary>
	/// Texts for the team totals.
	/// </summary>
	public tk2dTextMesh[] AllHP;
	
	public tk2dTextMesh[] AllATK;
	
	public tk2dTextMesh[] MainSubChangeButtonName;
	
	public tk2dTextMesh[] TeamNumberName;
	
	/// <summary>
	/// Paging information for the team view.
	/// </summary>
	public HomePageInfoModel PageInfoModel;
	
	public GameObject OffButtonObject;
}

using UnityEngine;

/// <summary>
/// QUEST_03 シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /QUEST_03
/// QUEST_02ステージを押した時に表示される情報
/// </summary>
public class HomeQuest3ViewModel : MonoBehaviour
{
	/// <summary>
	/// Stage information texts. The same set appears in HomeQuest4ViewModel, so a change here may
	/// need to be made there too.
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
	/// The panels for this view are switched through this model.
	/// </summary>
	public HomeVariableModel VariableModel;
}

using UnityEngine;

/// <summary>
/// HelperSel のビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /HELPER
/// ギルド＞ユニット育成＞強化素材を選ぶ
/// </summary>
public class HomeHelperSelViewModel : MonoBehaviour
{
	/// <summary>
	/// ユニット情報
	/// </summary>
	public HomeVariableModel VariableObject;
	
	/// <summary>
	/// メインユニットが入る親アンカー
	/// </summary>
	public GameObject MainAnchor;
	/// <summary>
	/// メインユニットのオブジェクトを活性・非活性を管理する親オブジェクト
	/// </summary>
	public GameObject MainSelectObject;
	
	/// <summary>
	/// サブユニットが入る親アンカー
	/// </summary>
	public GameObject SubAnchor;
	/// <summary>
	/// サブユニットのオブジェクトを活性・非活性を管理する親オブジェクト
	/// </summary>
	public GameObject SubSelectObject;
	
	/// <summary>
	/// メインユニット情報
	/// </summary>
	public tk2dTextMesh[] MainLevelText;
	
	/// <summary>
	/// サブユニット情報
	/// </summary>
	public tk2dTextMesh[] SubLevelText;
	
	/// <summary>
	/// メインユニットの攻撃力
	/// </summary>
	public tk2dTextMesh[] MainATKText;
	
	/// <summary>
	/// メインユニット攻撃増加分の文言
	/// </summary>
	public tk2dTextMesh[] MainATKPlusText;
	
	/// <summary>
	/// サブユニットの攻撃力
	/// </summary>
	public tk2dTextMesh[] SubATKText;
	
	/// <summary>
	/// サブユニット攻撃増加分の文言
	/// </summary>
	public tk2dTextMesh[] SubATKPlusText;
	
	/// <summary>
	/// メインユニットの価格
	/// </summary>
	public tk2dTextMesh[] MainCostText;
	
	/// <summary>
	/// サブユニットの価格
	/// </summary>
	public tk2dTextMesh[] SubCostText;
	
	/// <summary>
	/// 合計回復力
	/// </summary>
	public tk2dTextMesh[] AllRecText;
	
	/// <summary>
	/// 合計回復力増加分の文言
	/// </summary>
	public tk2dTextMesh[] AllRecPlusText;
	
	/// <summary>
	/// 合計体力
	/// </summary>
	public tk2dTextMesh[] AllHPText;
	
	/// <summary>
	/// 合計体力増加分の文言
	/// </summary>
	public tk2dTextMesh[] AllHPPlusText;
	
	/// <summary>
	/// アクティブスキル名
	/// </summary>
	public tk2dTextMesh[] ActiveSkillName;
	
	/// <summary>
	/// スキル説明
	/// </summary>
	public tk2dTextMesh[] ActiveSkillDescription;

	/// <summary>
	/// アクティブスキルポイント
	/// </summary>
	public tk2dTextMesh[] ActiveSkillCostText;
	
	/// <summary>
	/// アクティブスキル上昇Lv
	/// </summary>
	public tk2dTextMesh[] ActiveSkillLevelText;
	
	/// <summary>
	/// 必殺スキル名
	/// </summary>
	public tk2dTextMesh[] BombSkillName;
	
	/// <summary>
	/// 必殺スキル説明
	/// </summary>
	public tk2dTextMesh[] BombSkillDescription;
	
	/// <summary>
	/// 必殺スキルポイント
	/// </summary>
	public tk2dTextMesh[] BombSkillCostText;
	
	/// <summary>
	/// 必殺スキル上昇Lv
	/// </summary>
	public tk2dTextMesh[] BombSkillPowerText;
	
	/// <summary>
	/// 必殺スキル範囲
	/// </summary>
	public GameObject[] BombRange;
	
	/// <summary>
	/// 必殺スキル範囲のルートオブジェクト
	/// </summary>
	public GameObject BombRangeRoot;
	
	/// <summary>
	/// レベルが MAX の 時に表示されるオブジェクト
	/// </summary>
	public GameObject LevelMaxMainObject;
	
	public GameObject LevelMaxSubObject;
}

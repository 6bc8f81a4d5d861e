using UnityEngine;

/// <summary>
/// LODユニットとボスレイドガチャボスユニットの共通項目を管理するビューモデル
/// 
/// 利用箇所
/// /GATYA_RARE_MOVE
/// /MOVE_UNIT_X
/// </summary>
public class HomeGatyaMoveBaseModel : MonoBehaviour {
    /// <summary>
    /// 図鑑番号
    /// </summary>
    public tk2dTextMesh[] No;

    /// <summary>
    /// キャラクター名
    /// </summary>
    public tk2dTextMesh[] Name;

	/// <summary>
	/// 種族
	/// </summary>
	public RaceChangeModel[] Race;
	
	/// <summary>
	/// 攻撃タイプ
	/// </summary>
	public RaceChangeModel AttackType;

    /// <summary>
    /// レアリティ
    /// </summary>
    public RareCountModel Rare;

    /// <summary>
    /// エレメント
    /// </summary>
    public ElementChengeModel Element;
	
	/// <summary>
	/// キャラクターストーリーを流していない時に使用するアンカー
	/// </summary>
	public GameObject MonsterAnchors;
	/// <summary>
	/// キャラクターストーリーを流している時に使用するアンカー
	/// </summary>
	public GameObject MonsterStandAnchor;
	
	/// <summary>
	/// 解説文
	/// </summary>
	public tk2dTextMesh[] Intro;
	
	/// <summary>
	/// パッシブが入っている入れ物オブジェクト
	/// </summary>
	public GameObject PassiveRoot;
	/// <summary>
	/// パッシブのアイコンを活性化させるアンカー
	/// </summary>
	public GameObject[] PassiveIconAnchors;
}

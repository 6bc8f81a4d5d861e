using UnityEngine;

/// <summary>
/// LOD_01 シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /LOD_01
/// ギルド＞ラ・ロッド強化
/// </summary>
public class HomeLod01ViewModel : MonoBehaviour
{
	/// <summary>
	/// ユニットの進化形態
	/// </summary>
	public tk2dTextMesh[] RodNameText;
	/// <summary>
	/// ユニットの属性
	/// </summary>
	public ElementChengeModel ElementModel;
	
	/// <summary>
	/// モンスター素材が入る入れ物です。
	/// </summary>
	public GameObject RodThumbNailAnchor;
	/// <summary>
	/// The element model for the thumbnail. It is separate from ElementModel, so both must be set
	/// to show the same element.
	/// </summary>
	public ElementChengeModel ThumbElementModel;
	
	/// <summary>
	/// 通常進化時のみ表示する「★」を格納する親オブジェクト
	/// </summary>
	public GameObject SeriesBaseObject;
	/// <summary>
	/// アディティブ進化時のみ表示するXを上に配置した「★」を格納する親オブジェクト
	/// </summary>
	public GameObject SeriesStageObject;
	/// <summary>
	/// ユニットの進化回数
	/// </summary>
	public tk2dTextMesh[] SeriesStageText;
	
	/// <summary>
	/// ユニットの強化度
	/// </summary>
	public tk2dTextMesh[] PowerText;
	
	/// <summary>
	/// スキル名
	/// </summary>
	public tk2dTextMesh[] SkillName;
	/// <summary>
	/// スキル説明文
	/// </summary>
	public tk2dTextMesh[] SkillDescription;
	
	
	/// <summary>
	/// フィーバー名
	/// </summary>
	public tk2dTextMesh[] FeverName;
	/// <summary>
	/// フィーバー説明文
	/// </summary>
	public tk2dTextMesh[] FeverDescription;
	
	/// <summary>
	/// モンスター強化前を表現するオブジェクト
	/// 活性・非活性状態になる
	/// </summary>
	public GameObject RodModelAnchor;
	
	/// <summary>
	/// ボタンを活性化させるアンカー
	/// </summary>
	public GameObject StrengtheningButton;
	/// <summary>
	/// 強化演出用のオブジェクト
	/// </summary>
	public GameObject StrengtheningEffect;
	/// <summary>
	/// いろいろ過去の演出を未再生状態にする用の非活性オブジェクト
	/// </summary>
	public GameObject StrengtheningOff;

	/// <summary>
	/// 時間付与ボーナスのルート
	/// </summary>
	public GameObject TimeBonusRoot;
}

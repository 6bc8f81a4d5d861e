using UnityEngine;

/// <summary>
/// Special ガチャのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /GATYA_SPECIAL
/// ガチャ＞スペシャル
/// </summary>
public class HomeGatyaSpecialViewModel : MonoBehaviour
{
	/// <summary>
	/// Paging information for the special gacha view.
	/// </summary>
	public HomePageInfoModel PageInfo;
	
	/// <summary>
	/// Lower-case name, the same as in the rare view. SetCoinText keeps the main and shadow texts
	/// equal.
	/// </summary>
	public CoinText[] usedCoin;
	
	public GameObject ProbabilityRoot;
	
	/// <summary>
	/// 選択中の属性演出を担当するアンカー達
	/// </summary>
	public ElementChengeModel SelectElement;
	/// <summary>
	/// 属性切り替え演出を行うアンカー
	/// </summary>
	public GameObject ElementChangeButton;
	/// <summary>
	/// 「期間限定」ボタン
	/// </summary>
	public tk2dButton LimitedGachaButton;
	
	/// <summary>
	/// 押すことを促す演出
	/// </summary>
	public GameObject LimitButtonEffect;
	
	/// <summary>
	/// 限定レアが一周した旨を伝えるフィルタ
	/// </summary>
	public GameObject LimitButtonFilter;

	/// <summary>
	/// Texts showing the amount the player holds.
	/// </summary>
	public tk2dTextMesh[] PossessionText;

	public tk2dTextMesh TitleText;
	
	#region ステップアップ演出用ガンマ

	/// <summary>
	/// Parent of the step-up display. Turning it off hides the icons, the step number and the
	/// guarantee texts together.
	/// </summary>
	public GameObject StepupRoot;
	public GameObject[] StepIcons;
	/// <summary>
	/// 現在のステップアップ回数を表すテキスト
	/// </summary>
	public tk2dSprite StepNumber;
	/// <summary>
	/// ステップアップガチャまでの残り回数文言
	/// </summary>
	public tk2dTextMesh[] AssuranceText;
	
	#endregion

	#region 期間リセットガチャ演出用ガンマ

	/// <summary>
	/// 期間リセットガチャ日数表示ルート
	/// </summary>
	public GameObject ResetTermRoot;
	/// <summary>
	/// リセットガチャまでの日数
	/// </summary>
	public tk2dTextMesh ResetTermText;

	#endregion
}

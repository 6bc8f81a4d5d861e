using UnityEngine;

/// <summary>
/// EVOLUTION_01 シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /EVOLUTION_01
/// ギルド＞ゲノム変質
/// </summary>
public class HomeEvolution01ViewModel : MonoBehaviour
{
	/// <summary>
	/// ユニットを活性化させるアンカー
	/// </summary>
	public GameObject BeforeEvoluionAnchor;
	// 進化前のレベル
	public tk2dTextMesh[] BeforeLevelText;
	// 進化前のHP
	public tk2dTextMesh[] BeforeHPText;
	// 進化前の攻撃力
	public tk2dTextMesh[] BeforeATKText;
	// 進化前の回復力
	public tk2dTextMesh[] BeforeRECText;
	// 進化前の戦闘力
	public tk2dTextMesh[] BeforePowerText;
	// 進化前パネルの「必要コイン数」
	public tk2dTextMesh[] BeforeCost;
	
	
	/// <summary>
	/// Afterユニットを活性化させるアンカー
	/// </summary>
	public GameObject AfterEvoluionAnchor;
	// 進化後のレベル
	public tk2dTextMesh[] AfterLevelText;
	// 進化後のHP
	public tk2dTextMesh[] AfterHPText;
	// 進化後の攻撃力
	public tk2dTextMesh[] AfterATKText;
	// 進化後の回復力
	public tk2dTextMesh[] AfterRECText;
	// 進化後の戦闘力
	public tk2dTextMesh[] AfterPowerText;
	// 進化後パネルの「必要コイン数」
	public tk2dTextMesh[] AfterCost;
	
	/// <summary>
	/// 消費コイン
	/// </summary>
	public tk2dTextMesh[] UseMoney;
	/// <summary>
	/// 所持コイン
	/// </summary>
	public tk2dTextMesh[] MyMoney;
	
	/// <summary>
	/// One entry per evolution material slot. Each slot's anchor and knocked-down object are
	/// switched on or off as a pair.
	/// </summary>
	public Evoluion01MaterialModel[] MaterialModels;
	
	/// <summary>
	/// The parent of the evolution dialog. Activating or deactivating it shows or hides the whole
	/// dialog.
	/// </summary>
	public GameObject EvoluionDialogRoot;
	
	/// <summary>
	/// 進化エフェクトを活性化させるオブジェクト
	/// </summary>
	public GameObject EvolutionEffectObject;
	/// <summary>
	/// 進化前の状態を表現するオブジェクト
	/// </summary>
	public GameObject EvolutionOffObject;
	
	/// <summary>
	/// The MAX markers for the before and after panels are set separately, because only one side
	/// may be at the level cap.
	/// </summary>
	public GameObject BeforeLevelMaxObject;
	
	public GameObject AfterLevelMaxObject;
	
	
	
}

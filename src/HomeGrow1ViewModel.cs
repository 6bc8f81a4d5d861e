using UnityEngine;

/// <summary>
/// GROW_01 シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /GROW_01
/// ギルド＞ユニット育成
/// </summary>
public class HomeGrow1ViewModel : MonoBehaviour
{
	// ユニットのレベル
	public tk2dTextMesh[] Level;
	// ユニットのHP
	public tk2dTextMesh[] HP;
	// ユニットの攻撃力
	public tk2dTextMesh[] ATK;
	// ユニットの回復力
	public tk2dTextMesh[] REC;
	// ユニットの戦闘力
	public tk2dTextMesh[] SkillPower;
	
	/// <summary>
	/// Afterユニットのレベル
	/// </summary>
	public tk2dTextMesh[] Level_Future;
	/// <summary>
	/// AfterユニットのHP
	/// </summary>
	public tk2dTextMesh[] HP_Future;
	/// <summary>
	/// Afterユニットのアタックポイント
	/// </summary>
	public tk2dTextMesh[] ATK_Future;
	/// <summary>
	/// Afterユニットのリカバリーポイント
	/// </summary>
	public tk2dTextMesh[] REC_Future;
	/// <summary>
	/// Afterユニットの戦闘力
	/// </summary>
	public tk2dTextMesh[] SkillPower_Future;
	
	/// <summary>
	/// 消費コイン
	/// </summary>
	public tk2dTextMesh[] UseMoney;
	/// <summary>
	/// 付与経験値
	/// </summary>
	public tk2dTextMesh[] AddLevel;
	/// <summary>
	/// 所持コイン
	/// </summary>
	public tk2dTextMesh[] MyMoney;
	
	/// <summary>
	/// モンスター素材が入る入れ物です。
	/// </summary>
	public GameObject[] MonsterAnchor;
	
	/// <summary>
	/// 育成演出用のオブジェクト
	/// </summary>
	public GameObject GrowEffectObject;
	/// <summary>
	/// 育成元、育成先の状態を表現するオブジェクト
	/// 活性状態になる
	/// </summary>
	public GameObject GrowOffObject;
	
	/// <summary>
	/// 「MAX」表示するためのオブジェクト
	/// </summary>
	public GameObject LevelMaxObject;
	
	/// <summary>
	/// 育成後の「MAX」表示するためのオブジェクト
	/// </summary>
	public GameObject Level_FutureMaxObject;
	
}

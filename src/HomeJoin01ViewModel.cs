using UnityEngine;

/// <summary>
/// JOIN_01 シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /JOIN_01
/// ギルド＞ユニット配置強化
/// </summary>
public class HomeJoin01ViewModel : MonoBehaviour
{
	/// <summary>
	/// ユニットを活性化させるアンカー
	/// </summary>
	public GameObject MonsterAnchor;
	
	/// <summary>
	/// 強化前パネルの「HP」
	/// </summary>
	public tk2dTextMesh[] HPText;
	/// <summary>
	/// 文言「+」
	/// </summary>
	public tk2dTextMesh[] HPPlusText;
	/// <summary>
	/// 文言「+」の後に続く数値
	/// </summary>
	public tk2dTextMesh[] HPPlusValueText;
	
	/// <summary>
	/// 強化前パネルの「攻撃力」
	/// </summary>
	public tk2dTextMesh[] ATKText;
	/// <summary>
	/// 強化前パネル用の「＋」
	/// </summary>
	public tk2dTextMesh[] ATKPlusText;
	/// <summary>
	/// つける攻撃力
	/// </summary>
	public tk2dTextMesh[] ATKPlusValueText;
	
	/// <summary>
	/// 強化前パネルの「回復力」
	/// </summary>
	public tk2dTextMesh[] RECText;
	/// <summary>
	/// 強化前パネル用の「＋」
	/// </summary>
	public tk2dTextMesh[] RECPlusText;
	/// <summary>
	/// つける回復力
	/// </summary>
	public tk2dTextMesh[] RECPlusValueText;
	
	/// <summary>
	/// 強化後パネルの「HP」
	/// </summary>
	public tk2dTextMesh[] Ev_HPText;
	/// <summary>
	/// 文言「+」
	/// </summary>
	public tk2dTextMesh[] Ev_HPPlusText;
	/// <summary>
	/// 文言「+」の後に続く数値
	/// </summary>
	public tk2dTextMesh[] Ev_HPPlusValueText;
	
	/// <summary>
	/// 強化後パネルの「攻撃力」
	/// </summary>
	public tk2dTextMesh[] Ev_ATKText;
	/// <summary>
	/// 強化後パネル用の「＋」
	/// </summary>
	public tk2dTextMesh[] Ev_ATKPlusText;
	/// <summary>
	/// つける攻撃力
	/// </summary>
	public tk2dTextMesh[] Ev_ATKPlusValueText;
	
	/// <summary>
	/// 強化後パネルの「回復力」
	/// </summary>
	public tk2dTextMesh[] Ev_RECText;
	/// <summary>
	/// 強化後パネル用の「＋」
	/// </summary>
	public tk2dTextMesh[] Ev_RECPlusText;
	/// <summary>
	/// つける回復力
	/// </summary>
	public tk2dTextMesh[] Ev_RECPlusValueText;
	
	/// <summary>
	/// パッシブのアイコンを活性化させるアンカー
	/// </summary>
	public GameObject[] PassiveIconAnchors;
	
	/// <summary>
	/// メインスキルのアイコンを活性化させるアンカー
	/// </summary>
	public GameObject MainIconAnchors;
	
	/// <summary>
	/// パッシブアイコン下にある「空きスキル」を示すアンカー
	/// </summary>
	public GameObject[] IconAnchors;
	
	/// <summary>
	/// The needed coin text and the owned coin text are kept as separate arrays. Each array holds
	/// the copies of one value.
	/// </summary>
	public tk2dTextMesh[] NeedMoneyText;
	public tk2dTextMesh[] MyMoneyText;
	
	/// <summary>
	/// 合成演出用のオブジェクト
	/// </summary>
	public GameObject JoinEffectObject;
	
	/// <summary>
	/// 合成状態を表現するオブジェクト
	/// 活性状態になる
	/// </summary>
	public GameObject JoinOffObject;
	
	/// <summary>
	/// 使用可能なパッシブがないネゴシエーターの時に表示されるプレート
	/// </summary>
	public GameObject NoPassiveMessage;
}

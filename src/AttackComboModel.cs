using UnityEngine;

/// <summary>
/// 攻撃コンボ画面のモデル
/// </summary>
public class AttackComboModel : MonoBehaviour 
{
	//ランクスプラタイト
    public tk2dSprite Rank1Sprite;						// 十段位 / 十相克
	/// <summary>
	/// The two rank sprites are set separately, one for the tens digit and one for the ones digit.
	/// </summary>
	public tk2dSprite Rank2Sprite;						// 一段位 / 一相克
	
	public string[] NumberSpriteName;
	public string[] TriggerName;

	public int LankUpAnimationFrame;					// ランクアップアニメーションのフレーム
}

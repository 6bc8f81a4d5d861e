/*
 * Holds the root object for fishing models, an array of animator trigger names, and int fields
 * that give positions in that array for home, battle and cut-in actions. The int fields hold
 * positions, not names, and nothing here checks them against the array length.
 */
using UnityEngine;

public class YORIHIMEModel : MonoBehaviour
{
	public GameObject	FishingRoot;	/** 釣り関係のモデル管理ルートオブジェクト */

	public string[]		AnimationTriggerName;				/** ヨリヒメアニメーターのトリガー配列 */

	/// <summary>
	/// The home positions are init, touch, and quest-action init at HomeQuestInitTriggerNum.
	/// </summary>
	public int			HomeInitTriggerNum;					/** ヨリヒメアニメーターのHome初期化トリガー番号 */
	public int			HomeTouchTriggerNum;				/** ヨリヒメアニメーターのHomeTouchトリガー配列番号 */
	/// <summary>
	/// The battle positions cover the sequence from init through set fish, throw, the three fishing
	/// directions, skill, damage, death and continue.
	/// </summary>
	public int			BattleInitTriggerNum;				/** ヨリヒメアニメーターのbattle初期化トリガー番号 */
	public int			BattleSetFishTriggerNum;			/** ヨリヒメのSetFishトリガー配列番号 */
	public int			BattleReleseSetFishTriggerNum;		/** ヨリヒメのReleseSetFishトリガー配列番号 */
	public int			BattleThrowTriggerNum;				/** ヨリヒメのThrowトリガー配列番号 */
	public int			BattleFishingLTriggerNum;			/** ヨリヒメのFishingLトリガー配列番号 */
	public int			BattleFishingRTriggerNum;			/** ヨリヒメのFishingRトリガー配列番号 */
	public int			BattleFishingCTriggerNum;			/** ヨリヒメのFishingCトリガー配列番号 */
	public int			BattleFishingOutTriggerNum;			/** ヨリヒメのFishingOutトリガー配列番号 */
	public int			BattleSkillTriggerNum;				/** ヨリヒメのBattleSkillトリガー配列番号 */
	public int			BattleDamageTriggerNum;				/** ヨリヒメのBattleDamageトリガー配列番号 */
	public int			BattleDeathTriggerNum;				/** ヨリヒメのBattleDeathトリガー配列番号 */
	public int			BattleContinueTriggerNum;			/** ヨリヒメのBattleContinueトリガー配列番号 */
	public int			CutInInitTriggerNum;				/** ヨリヒメのCutInInitトリガー配列番号 */
	public int			HomeQuestInitTriggerNum;			/** ヨリヒメアニメーターのクエストアクション初期化トリガー番号 */
}

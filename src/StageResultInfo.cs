/*
 * Plain data holder with three public integer fields for a stage result.
 */
using UnityEngine;

public class StageResultInfo
{
	public int Score;	//プレイヤースコアで獲得した経験値
	public int Experience;	//ある敵を倒してステージをクリアしたことで獲得した経験値
	public int Drop;	//ある敵を倒してステージをクリアしたことでドロップしたもの
}

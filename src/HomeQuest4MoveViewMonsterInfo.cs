/*
 * Serializable bundle of one monster anchor, its level, attack and recovery texts, and its element
 * model.
 */
using UnityEngine;

/// <summary>
/// 情報を配列を持つアンカーを制御する
/// </summary>
[System.Serializable]
public class HomeQuest4MoveViewMonsterInfo {

	public GameObject Anchor;
	public tk2dTextMesh[] Lv;
	public tk2dTextMesh[] Atk;
	public tk2dTextMesh[] Rec;
	
	public ElementChengeModel ElementModel;
}

/*
 * Holds scene references for a placed quest info panel: per-monster anchors with stats, a rod
 * anchor and element model, skill texts, and rank and power counts.
 */
using UnityEngine;

/// <summary>
/// 配置型の「Quest_04」の情報表示のビューモデル
/// シーン上に配置
/// 
/// 利用箇所
/// /QUEST_04_MOVE
/// </summary>
public class HomeQuest4MoveViewModel : MonoBehaviour
{
	public HomeQuest4MoveViewMonsterInfo[] MonsterAnchors;
	
	public GameObject RodAnchor;
	
	public ElementChengeModel RodElementModel;

	public tk2dTextMesh[] SkillName;

	public tk2dTextMesh[] SkillFlaver;

	public tk2dTextMesh[] RankCount, PowerCount;

	public GameObject RankBaseRoot, RankCountRoot;
}

/*
 * Holds a stage quest panel's button, monster anchor, info on and off roots, and quest name, rank,
 * wave count and stamina texts. It also keeps three mission slots, each a text with on and off
 * icons, three clear type objects, a stamina half object, quest and appearance roots with three
 * appearance types, and four event panel objects.
 */
using UnityEngine;
using System;

[System.Serializable]
public class HomeStageQuestPanelMissionInfo
{
	public tk2dTextMesh MissionText;
	public GameObject MisiionIcon_On;
	public GameObject MisiionIcon_Off;
}

public class HomeStageQuestPanelInfoModel : MonoBehaviour {

	public tk2dButton PanelButton;
	public GameObject MonsterAnchor;
	public GameObject InfoOnRoot;
	public GameObject InfoOffRoot;
	public tk2dTextMesh QuestName;
	public tk2dTextMesh RankText;
	public tk2dTextMesh WaveCount;
	public tk2dTextMesh StaminaText;
	public HomeStageQuestPanelMissionInfo Mission1;
	public HomeStageQuestPanelMissionInfo Mission2;
	public HomeStageQuestPanelMissionInfo Mission3;
	public GameObject ClearType1;
	public GameObject ClearType2;
	public GameObject ClearType3;
	public GameObject StaminaHalf;
	public GameObject QuestRoot;
	public GameObject AppearanceRoot;
	public GameObject AppearanceQuestType1;
	public GameObject AppearanceQuestType2;
	public GameObject AppearanceQuestType3;
	/// <summary>
	/// Daily, period, weekday and single event panels, one object each.
	/// </summary>
	public GameObject DailyEventPanel;
	public GameObject PeriodEventPanel;
	public GameObject WeekDayPanel;
	public GameObject SingleEventPanel;
}

/*
 * Holds a world stage panel's button and texts, right and left status blocks, and event and close
 * panel objects. Each status block has an enemy icon anchor, point and clear roots, three clear
 * type objects, period and daily period roots with texts, a stamina half root, a sealed icon and
 * ranking roots.
 */
using UnityEngine;
using System;

[System.Serializable]
public class HomeWorldStagePanelStatus
{
	public GameObject EnemyIconAnchor;
	public GameObject PointRoot;
	public GameObject ClearRoot;
	public GameObject ClearType1;
	public GameObject ClearType2;
	public GameObject ClearType3;
	public GameObject PeriodRoot;
	public tk2dTextMesh[] PeriodText;
	public GameObject StaminaHalfRoot;
	public GameObject SealedIcon;
	public GameObject DailyPeriodRoot;
	public tk2dTextMesh[] DailyPeriodText;
	public GameObject[] RankingRoot;
}

public class HomeWorldStagePanelInfoModel : MonoBehaviour {

	public tk2dButton PanelButton;
	public tk2dTextMesh[] PanelText;
	public HomeWorldStagePanelStatus RightPanel;
	public HomeWorldStagePanelStatus LeftPanel;
	public GameObject DailyEventPanel;
	public GameObject PeriodEventPanel;
	public GameObject WeekDayPanel;
	public GameObject SingleEventPanel;
	public GameObject ClosePanel;
}

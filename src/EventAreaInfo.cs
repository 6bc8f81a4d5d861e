/*
 * Holds one event area's ids, name, open and ranking flags, remaining time and clear type.
 */
using System;
using UnityEngine;

public class EventAreaInfo
{
	public bool IsRanking;
	public TimeSpan RemainTime;
	public int SectionId;
	public int AreaId;
	public string AreaName;
	public bool IsOpen;
	public int GraphicId;
	public int Attibute;
	public QuestManager.WorldClearType ClearType;
}

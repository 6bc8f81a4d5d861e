/*
 * Holds one area's progress, split by section, and is used by the quest code. SetSectionMasterID
 * registers a section and gives it an AreaFlagInfo, with its open flag, clear flag and clear type.
 * AddStageID records stage IDs in a StageIDInfo for that section only. The two SetClearType
 * overloads recompute the clear type or set it directly. The getters resolve a missing section ID
 * to the QuestManager's current section. Sections must be registered before their flags can be
 * set, since the setters skip unknown keys and the getters index the dictionaries directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AreaInfo
{
	public AreaInfo(int MasterID, int Number, string Name, string Flavor)
	{
		// Zero-based index derived from the one-based master ID: master ID 5 gives array slot 4.
		this.MasterArrayID	= MasterID - 1;
		this.AreaMasterID	= MasterID;
		this.AreaNumber		= Number;
		this.TargetSectionIDs = new List<int>();
		this.AreaName		= Name;
		// Turns the two-character sequence yen sign plus "n" from master text into real line
		// breaks, so Flavor must not be null.
		this.FlavorText		= Flavor.Replace(@"¥n", "\n");
		this.AreaFlagDict = new Dictionary<int, AreaFlagInfo>();
		this.SectionStageIDDict = new Dictionary<int, StageIDInfo>();
	}

	public		int		MasterArrayID	{ get; private set; }
	public		int		AreaMasterID;
	public		int		AreaNumber;
	public		string	AreaName;
	public		string	FlavorText;
	public		int			EnemyGraphicID;
	public		int			EnemyAttribute;

	public List<int> TargetSectionIDs;

	public		Dictionary<int, AreaFlagInfo> AreaFlagDict;
	public		Dictionary<int, StageIDInfo> SectionStageIDDict;

	public void SetEnemyGraphicStatus(int EnemyGraphicID)
	{
		this.EnemyGraphicID = EnemyGraphicID;
		// The enemy's attribute is derived from the graphic ID, so both fields always change
		// together here.
		EnemyAttribute = AbstractManager<MonsterDefineManager>.GetInstance().GetAttributeForGraphicID(EnemyGraphicID);
	}

	public void SetSectionMasterID(int SectionMasterID)
	{
		TargetSectionIDs.Add(SectionMasterID);
		// Dictionary.Add throws on a repeated section ID, after the list has already received the
		// duplicate. A new section starts closed, uncleared and typed New.
		AreaFlagDict.Add(SectionMasterID, new AreaFlagInfo(false, false, QuestManager.WorldClearType.New));
	}
	
	public void SetClearType(bool InQuest, int SectionId)
	{
		// Sets a baseline before the stage scan: None while inside a quest, New otherwise. The
		// baseline is kept when no stage is cleared, including when there are no stages at all.
		if(InQuest)
		{
			if(AreaFlagDict.ContainsKey(SectionId)) AreaFlagDict[SectionId].ClearType = QuestManager.WorldClearType.None;
		}
		else
		{
			if(AreaFlagDict.ContainsKey(SectionId)) AreaFlagDict[SectionId].ClearType = QuestManager.WorldClearType.New;
		}

		var stageInfos = AbstractManager<QuestManager>.GetInstance().GetStageInfos(SectionId, AreaMasterID);
		
		bool ClearFlag = false;
		bool ClearAll = true;
		bool AllClear = true;
		
		// ClearFlag becomes true if any stage is cleared. ClearAll stays true only if every stage
		// is cleared. AllClear stays true only if every stage is cleared with type AllClear. For
		// three stages flagged cleared, cleared and not cleared, the result is None.
		for(int i = 0; i < stageInfos.Length; ++i)
		{
			if(stageInfos[i].ClearFlg)
			{
				ClearFlag = true;
				if(stageInfos[i].ClearType != QuestManager.WorldClearType.AllClear)
				{
					AllClear = false;
				}
			}
			else
			{
				AllClear = false;
				ClearAll = false;
			}
		}
		
		// Each later assignment overrides the earlier one, so the most complete state wins: None,
		// then Clear, then AllClear.
		if(ClearFlag)
		{
			if(AreaFlagDict.ContainsKey(SectionId)) AreaFlagDict[SectionId].ClearType = QuestManager.WorldClearType.None;
		
			if(ClearAll)
			{
				if(AreaFlagDict.ContainsKey(SectionId)) AreaFlagDict[SectionId].ClearType = QuestManager.WorldClearType.Clear;
				if(AllClear)
				{
					if(AreaFlagDict.ContainsKey(SectionId)) AreaFlagDict[SectionId].ClearType = QuestManager.WorldClearType.AllClear;
				}
			}
		}
	}
	
	public void SetClearType(int SectionId, QuestManager.WorldClearType clear_type)
	{
		if(AreaFlagDict.ContainsKey(SectionId)) AreaFlagDict[SectionId].ClearType = clear_type;
	}

	public void AddStageID(int sectionID, int uniqueID)
	{
		// Stage IDs for sections never registered through SetSectionMasterID are silently dropped.
		if(!TargetSectionIDs.Contains(sectionID)) return;
		if(!SectionStageIDDict.ContainsKey(sectionID))
		{
			SectionStageIDDict.Add(sectionID, new StageIDInfo());
		}
		SectionStageIDDict[sectionID].SetStageIDInfo(uniqueID);
	}

	public void SetClearFlg(bool flg,int secId)
	{
		if(AreaFlagDict.ContainsKey(secId)) AreaFlagDict[secId].ClearFlg = flg;
	}
	
	public void SetOpenFlg(int secId)
	{
		if(AreaFlagDict.ContainsKey(secId)) AreaFlagDict[secId].OpenFlg = true;
	}

	public int[] GetID(int SectionID)
	{
		// Throws KeyNotFoundException when no stage has been added for the section.
		var havingStageIDs = SectionStageIDDict[SectionID];
		return havingStageIDs.StageIDList.ToArray();
	}

	public bool GetOpenFlag(int SectionID = -1)
	{
		// A value of -1 means the caller's section is taken from the QuestManager. An unregistered
		// section throws on the lookup below.
		var NowSectionID = SectionID != -1 ? SectionID : AbstractManager<QuestManager>.GetInstance().NowSectionID;
		return AreaFlagDict[NowSectionID].OpenFlg;
	}
	
	public QuestManager.WorldClearType GetClearType(int SectionID = -1)
	{
		var NowSectionID = SectionID != -1 ? SectionID : AbstractManager<QuestManager>.GetInstance().NowSectionID;
		return AreaFlagDict[NowSectionID].ClearType;
	}
	
	public int GetLastStageID(int SectionID = -1)
	{
		var NowSectionID = SectionID != -1 ? SectionID : AbstractManager<QuestManager>.GetInstance().NowSectionID;
		return SectionStageIDDict[NowSectionID].GetLastStageUniqueID();
	}
}

public class StageIDInfo
{
	public StageIDInfo()
	{
		if(StageIDList == null) StageIDList = new List<int>();
	}

	public int			LastStageID;
	public List<int>	StageIDList;

	public void SetStageIDInfo(int uniqueID)
	{
		if(StageIDList == null) return;
		StageIDList.Add(uniqueID);
		// LastStageID starts at 0, so it holds the largest ID added: adding 5, 3 and 9 gives 9.
		// Negative IDs leave it at 0.
		if(LastStageID < uniqueID) LastStageID = uniqueID;
	}

	public int GetLastStageUniqueID()
	{
		return LastStageID;
	}
}


public class AreaFlagInfo
{
	public AreaFlagInfo( bool clear = false,  bool open = false, QuestManager.WorldClearType type=QuestManager.WorldClearType.New)
	{
		ClearFlg = clear;
        OpenFlg = open;
		ClearType = type;
	}

	public		bool	ClearFlg			{ get; set; }
    public		bool	OpenFlg				{ get; set; }
	public		QuestManager.WorldClearType		ClearType			{ get; set; }
}

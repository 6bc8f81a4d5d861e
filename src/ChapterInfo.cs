/*
 * Indexes one main-quest chapter's section IDs by rank, then by level, then by section number,
 * through three nested dictionary layers. Each layer creates its child on the first add.
 * GetWorldIDs walks down to a level and returns that level's IDs ordered by number. The chapter's
 * ID, number and name are read through from the master record, and the open state is set from
 * outside.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChapterInfo: System.Object
{
	public		Dictionary<int ,ChapterRankInfo> RankSectionIDDict;

	private		bool	openChapter;
	private MainQuestChapterMasters Master;

	public ChapterInfo(MainQuestChapterMasters m)
	{
		this.Master = m;
		RankSectionIDDict = new Dictionary<int, ChapterRankInfo>();
		openChapter = false;
	}

	public int ChapterMasterID
	{
		get
		{
			return Master.Id;
		}
	}

	public int ChapterNumber
	{
		get
		{
			return Master.ChapterNumber;
		}
	}

	public bool OpenChapter
	{
		get
		{
			return openChapter;
		}
	}

	public string ChapterName
	{
		get
		{
			return Master.Name;
		}
	}

	public void SetChapterActive(bool active)
	{
		this.openChapter = active;
	}
    
	public void AddSectionID(int Rank, int Level, int Num, int ID)
	{
		if (!RankSectionIDDict.ContainsKey(Rank)) 
		{
			RankSectionIDDict.Add(Rank, new ChapterRankInfo(Rank));
		}
		RankSectionIDDict[Rank].AddRankLevel(Level, Num, ID);
	}

	
	public int[] GetWorldIDs(int Rank, int Level)
	{
		int[] Result = null;
		if (RankSectionIDDict.ContainsKey(Rank))
		{
			ChapterRankInfo rankinfo = RankSectionIDDict[Rank];
			if (rankinfo.RankLevelSectionIDDict.ContainsKey(Level))
			{
				// Returns null, not an empty array, when the rank or the level has never been
				// added.
				Result = rankinfo.RankLevelSectionIDDict[Level].GetIDs();
			}
		}
		return Result;
	}
}

public class ChapterRankInfo : System.Object
{
	public		int		Rank;
	public		Dictionary<int ,ChapterRankLevelInfo> RankLevelSectionIDDict;

	public ChapterRankInfo(int rank)
	{
		this.Rank = rank;
		RankLevelSectionIDDict = new Dictionary<int, ChapterRankLevelInfo>();
	}
    
	public void AddRankLevel(int Level, int Num, int ID)
	{
		if (!RankLevelSectionIDDict.ContainsKey(Level))
		{
			RankLevelSectionIDDict.Add(Level, new ChapterRankLevelInfo(Level));
		}
		RankLevelSectionIDDict[Level].AddSectionID(Num, ID);
	}
}

public class ChapterRankLevelInfo : System.Object
{
    public int Level;
	public Dictionary<int ,int> SectionIDDict;
	int MaxNum;

	public ChapterRankLevelInfo(int level)
	{
		this.MaxNum = 0;
		this.Level = level;
		SectionIDDict = new Dictionary<int, int>();
	}
    
	public void AddSectionID(int Num, int ID)
	{
		// The first ID stored for a number is kept. Later adds with the same number are ignored.
		if (!SectionIDDict.ContainsKey(Num))
		{
			SectionIDDict.Add(Num, ID);
			if(Num > MaxNum) MaxNum = Num;
		}
	}

	public int[] GetIDs()
	{
		var tempIntArray = new List<int>();
		// Walks numbers 1 up to the largest seen, skipping gaps: numbers 3 and 1 yield [ID of 1,
		// ID of 3]. Numbers 0 or below are never returned.
		for (int i = 1; i <= MaxNum; i++) 
		{
			if (SectionIDDict.ContainsKey(i)) 
			{
				tempIntArray.Add(SectionIDDict[i]);
			}
		}
		
		return tempIntArray.ToArray();
	}
}

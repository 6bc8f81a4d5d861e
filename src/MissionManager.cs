/*
 * Maps mission ids to their DirectiveMasters so names can be looked up by id, and Initialize must
 * run before GetMissionName.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionManager : AbstractManager<MissionManager>
{
	private Dictionary<int, DirectiveMasters> MissionDict;

	public MissionManager()
		: base()
	{

	}

	public void Initialize(DirectiveMasters[] Masters)
	{
		if(MissionDict == null)
		{
			MissionDict = new Dictionary<int, DirectiveMasters>();
		}
		MissionDict.Clear();
		for(int i = 0; i < Masters.Length; i++)
		{
			// When ids repeat, the first entry is kept.
			if(!MissionDict.ContainsKey(Masters[i].Id))
			{
				MissionDict.Add(Masters[i].Id, Masters[i]);
			}
		}
	}

	public string GetMissionName(int Num)
	{
		// Throws KeyNotFoundException for an unknown id.
		return MissionDict[Num].Name;
	}
}

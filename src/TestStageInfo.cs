/*
 * Builds a three-level stage layout from flat rows: waves keyed by wave number, groups keyed by
 * group ID inside each wave, and an ordered monster list inside each group. AddWaveMonster creates
 * a missing wave or group when first needed and appends one monster. The Get methods read waves
 * and groups back in numeric order starting at 1.
 */
using UnityEngine;
using System.Collections.Generic;

//TestStage情報
public class TestStageInfo
{
	private Dictionary<int , TestStageWaveInfo> WaveDict;


	public TestStageInfo()
	{
		WaveDict = new Dictionary<int, TestStageWaveInfo>();
	}

	public void AddWaveMonster(int WaveNum,
	                           int GroupID,
	                           int GroupWeight,
	                           int MaxAppearance,
	                           int Probability,
	                           int monsterID,
	                           int lv,
	                           int size,
	                           int Y,
	                           int X,
	                           bool boss)
	{
		// A wave is created the first time its number appears, and later rows with that number
		// only add to it.
		if(!WaveDict.ContainsKey(WaveNum)){ WaveDict.Add(WaveNum,new TestStageWaveInfo(WaveNum));}
		WaveDict[WaveNum].AddGroup(GroupID,GroupWeight,MaxAppearance,
		                           Probability,monsterID,lv,size,Y,X,boss);

	}

	public TestStageWaveInfo[] GetWaveInfo()
	{

		List<TestStageWaveInfo> list = new List<TestStageWaveInfo>();
		// Collects waves 1, 2, 3 and onward, stopping at the first missing number. With waves 1, 2
		// and 4 stored, only 1 and 2 are returned, and wave 0 or negative numbers are never
		// returned.
		int count = 1;
		while(true)
		{
			if(WaveDict.ContainsKey(count))
			{
				list.Add(WaveDict[count]);
			}else{
				break;
			}
			count++;
		}
		return list.ToArray();
	}





}

//TestStage波情報
public class TestStageWaveInfo
{
	public int wavenum;
	public Dictionary<int , TestStageWaveMonsterGroupInfo> GroupInfoDict;

	public TestStageWaveInfo(int wnum)
	{
		wavenum = wnum;
		GroupInfoDict = new Dictionary<int, TestStageWaveMonsterGroupInfo>();
	}

	public void AddGroup(int GroupID,int GroupWeight,int MaxAppearance,
	                     int Probability,int monsterID,int lv,int size,int Y,int X,bool boss)
	{
		// Weight and max appearance come from the first row of a group. Later rows for the same
		// group have those values ignored, but their monsters are still appended.
		if(!GroupInfoDict.ContainsKey(GroupID)){ GroupInfoDict.Add(GroupID,new TestStageWaveMonsterGroupInfo(GroupID,GroupWeight,MaxAppearance));}
		GroupInfoDict[GroupID].AddMonster(Probability,monsterID,lv,size,Y,X,boss);
	}

	public TestStageWaveMonsterGroupInfo[] GetGroupInfo()
	{
		List<TestStageWaveMonsterGroupInfo> list = new List<TestStageWaveMonsterGroupInfo>();
		// Follows the same rule as GetWaveInfo: only groups numbered from 1 with no gaps are
		// returned.
		int count = 1;
		while(true)
		{
			if(GroupInfoDict.ContainsKey(count))
			{
				list.Add(GroupInfoDict[count]);
			}else{
				break;
			}
			count++;
		}
		return list.ToArray();
	}
}

//TestStage藩ゲループ情報
public class TestStageWaveMonsterGroupInfo
{
	public int GroupID;
	public int GroupWeight;
	public int GroupMaxCount;
	public List<TestStageWaveMonsterInfo> MonsterList;

	public TestStageWaveMonsterGroupInfo(int GroupID, int GroupWeight, int MaxAppearance)
	{
		this.GroupID = GroupID;
		this.GroupWeight = GroupWeight;
		GroupMaxCount = MaxAppearance;
		MonsterList = new List<TestStageWaveMonsterInfo>();
	}

	public void AddMonster(int Probability,
	                       int monsterID,
	                       int lv,
	                       int size,
	                       int Y,
	                       int X,
	                       bool boss)
	{
		// Monsters keep the order in which their rows were added.
		MonsterList.Add(new TestStageWaveMonsterInfo(Probability,monsterID,lv,size,Y,X,boss));
	}

}

//TestStage藩ゲ生ゲみ藩ゲデ`タ
public class TestStageWaveMonsterInfo
{
	public int Probability;
	public int monsterID;
	public int lv;
	public int size;
	public int Y;
	public int X;
	public bool boss;

	public TestStageWaveMonsterInfo(int Probability, int monsterID, int lv, int size, int Y, int X, bool boss)
	{
		this.Probability = Probability;
		this.monsterID = monsterID;
		this.lv = lv;
		this.size = size;
		this.Y = Y;
		this.X = X;
		this.boss = boss;
	}

}

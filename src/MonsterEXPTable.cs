/*
 * Keeps one EXPTableStatus per table ID and forwards level lookups to it. The master overload
 * builds one table per GroupId, and the test overload builds only table 0. Table is created only
 * by these overloads, so one of them must run before any lookup.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * モンスター経験値テーブル情報
 */
public class MonsterEXPTable{

	// TableID : テーブル本体
	private Dictionary<int, EXPTableStatus> Table;

	// Constructor
	public MonsterEXPTable(){

	}

	//初期化
	public void InitTable(){

	}

	/**
	 * テスト用情報の生成
	 */
	public void InitTestTable(){
		Table = new Dictionary<int, EXPTableStatus>();
		Table.Add(0, new EXPTableStatus());
		Table[0].InitTestLevel(0);
	}

	/**
	 * APIから取得したマスター情報を使って必要情報を生成
	 */
	public void InitTestTable(UnitEnhanceCostMasters[] Master){
		Table = new Dictionary<int, EXPTableStatus>();
		// Rows are grouped by GroupId, and each group is passed on whole, so within a group the
		// levels must run from 1 to the group's size.
		Dictionary<int, List<UnitEnhanceCostMasters>> Temp = new Dictionary<int, List<UnitEnhanceCostMasters>>();
		for(int i = 0; i < Master.Length; i++){
			if(!Temp.ContainsKey(Master[i].GroupId)){
				Temp.Add(Master[i].GroupId, new List<UnitEnhanceCostMasters>());
			}
			Temp[Master[i].GroupId].Add(Master[i]);
		}

		Dictionary<int, List<UnitEnhanceCostMasters>>.KeyCollection Keys = Temp.Keys;
		foreach(int key in Keys){
			Table.Add(key, new EXPTableStatus());
			Table[key].InitTestLevel(key, Temp[key].ToArray());
		}
	}


	/**
	 * 次のLevelまでに必要な経験値を返す
	 * @param TableID 参照するレベル表
	 * @param Level 次のレベル
	 */
	public int GetNextEXP(int TableID, int Level)
	{
		// An unknown table ID throws KeyNotFoundException, and so does an unknown level inside
		// EXPTableStatus.
		return Table[TableID].GetNextEXP(Level);
	}

	/**
	 * 最大のLevelにするのに必要な最小限の経験値
	 * @param TableID 参照するレベル表
	 * @param Level   最大でどのレベルか
	 */
	public int GetAllEXP(int TableID, int Level)
	{
		return Table[TableID].GetAllEXP(Level);
	}
}

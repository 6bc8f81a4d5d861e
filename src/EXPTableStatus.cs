/*
 * Builds an experience table keyed by level from either a test formula or cost master rows. Each
 * entry holds the amount needed for the next level, the amount for the current level and a running
 * total. GetNextEXP and GetAllEXP only read that dictionary, so one of the two init methods must
 * run first. EXPTableInfo is the read-only record stored for each level.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 経験値テーブルのレベルごとの必要経験値を格納する
 */
public class EXPTableStatus{
	
	// Level : 前のLevelからの経験値テーブル本体
	private Dictionary<int, EXPTableInfo> LevelDict;

	// Constructor
	public EXPTableStatus(){
		LevelDict = new Dictionary<int, EXPTableInfo>();
	}

	/**
	 * テスト用情報の生成
	 * @param type 生成するテーブルのタイプ
	 */
	public void InitTestLevel(int type){

		switch(type){
		case 0:
			int allEXP = 0;
			int nowEXP = 0;
			// This covers levels 1 to 99: level i costs (i-1)^2+1 and needs i^2 for the next
			// level. For example, level 3 gives now 5, next 9 and a running total of 1+2+5=8.
			for(int i = 1; i < 100; i++){
				nowEXP = (int)Mathf.Pow(i - 1, 2) + 1;

				allEXP += nowEXP;
				LevelDict.Add(i, new EXPTableInfo(i, (int)Mathf.Pow(i, 2), nowEXP, allEXP));
			}
			break;
		default:
			break;
		}
	}

	/**
	 * APIから取得したマスター情報を使って必要情報を生成
	 * @param ID 生成するテーブルのID
	 * @param masters マスター情報
	 */
	public void InitTestLevel(int ID, UnitEnhanceCostMasters[] masters){
		
		// Rows are keyed by level, and a repeated level keeps its first row.
		Dictionary<int, UnitEnhanceCostMasters> Temp = new Dictionary<int, UnitEnhanceCostMasters>();
		for(int i = 0; i < masters.Length; i++){
			if(!Temp.ContainsKey(masters[i].Level)){
				Temp.Add(masters[i].Level, masters[i]);
			}
		}

		int nextEXP = 0;
		int nowEXP = 0;
		int allEXP = 0;
		// Levels 1 to masters.Length must each be present, or a KeyNotFoundException is thrown.
		// For example, coins 0, 100 and 250 give: level 1 next 100, now 0, total 0; level 2 next
		// 250, now 100, total 100; level 3 next 0, now 250, total 350.
		for(int i = 1; i <= masters.Length; i++){
			
			// 次のレベルに必要なコインの初期化
			nextEXP = 0;
			nowEXP = 0;
			if(i != masters.Length){
				nextEXP = Temp[i + 1].SpendCoin;
			}
			if(i != 1){
				nowEXP = Temp[i].SpendCoin;
			}

			allEXP += Temp[i].SpendCoin;
			LevelDict.Add(i, new EXPTableInfo(i, nextEXP, nowEXP, allEXP));


		}

	}

	/**
	 * 次のLevelまでに必要な経験値を返す
	 * @param Level 現在のLevel
	 */
	public int GetNextEXP(int Level){
		// A level that is not in the table throws KeyNotFoundException.
		return LevelDict[Level].NextEXP;
	}

	/**
	 * 最大のLevelにするのに必要な最小限の経験値
	 * @param Level 最大でどのレベルか
	 */
	public int GetAllEXP(int Level){
		return LevelDict[Level].AllNowEXP;
	}
}

/**
 * テーブルのインデックスごとに持つ情報
 */
public class EXPTableInfo{
	
	private int m_level;		// Level
	private int m_nextEXP;		// 1Levelを上げるために必要な経験値
	private int m_nowEXP;		// 現在の経験値
	private int m_allNowEXP;	// 現在までの累計経験値


	public EXPTableInfo(int level, int nextEXP, int nowEXP, int allNowEXP){
		m_level = level;
		m_nextEXP = nextEXP;
		m_nowEXP = nowEXP;
		m_allNowEXP = allNowEXP;
	}
	
	public int Level{
		get{ return m_level; }
	}
	public int NextEXP{
		get{ return m_nextEXP; }
	}
	public int NowEXP{
		get{ return m_nowEXP; }
	}
	public int AllNowEXP{
		get{ return m_allNowEXP; }
	}
}

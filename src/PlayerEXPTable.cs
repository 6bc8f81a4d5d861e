using UnityEngine;
using System.Collections.Generic;

/**
 * プレイヤー経験値テーブル情報
 */
public class PlayerEXPTable : MonoBehaviour {

	// Rank : テーブル本体
	private Dictionary<int, PlayerEXPTableStatus> Table;
	/// <summary>
	/// Set to the number of master rows, and treated as the highest rank.
	/// </summary>
	private int MaxRank;

	// Constructor
	public PlayerEXPTable(){
		// 初期化、テーブルを作成
		Table = new Dictionary<int, PlayerEXPTableStatus>();
	}

	//初期化
	public void InitTable(){		
	}

	/**
	 * テスト用情報の生成
	 */
	public void InitTestTable(){
		// Leaves MaxRank unchanged from any earlier build.
		Table = new Dictionary<int, PlayerEXPTableStatus>();
	}

	/**
	 * APIから取得したマスター情報を使って必要情報を生成
	 */
	public void InitTestTable(RankCalculateMasters[] Master){
		Dictionary<int, RankCalculateMasters> Temp = new Dictionary<int, RankCalculateMasters>();
		for(int i = 0; i < Master.Length; i++){
			// Add throws on a duplicate Rank.
			Temp.Add(Master[i].Rank, Master[i]);
		}

		// Assumes ranks run 1..N with no gaps. The table is not cleared first, so calling this
		// twice throws on a duplicate key.
		for(int i = 1; i < Master.Length + 1; i++){
			if(Temp.ContainsKey(i + 1)){
				// For a step, NeedExp values of 100 and 250 give 150 to reach the next rank. The
				// stored total is this rank's own NeedExp.
				Table.Add(i, new PlayerEXPTableStatus(Temp[i], (Temp[i + 1].NeedExp - Temp[i].NeedExp), Temp[i].NeedExp));
			} else {
				Table.Add(i, new PlayerEXPTableStatus(Temp[i], 0, Temp[i].NeedExp));
			}
		}

		MaxRank = Master.Length;
	}

	/**
	 * 最大のランクを取得する
	 */
	public int GetMaxRank(){
		return MaxRank;
	}


	/**
	 * 次のRankまでに必要な経験値を返す
	 * @param Rank 現在のRank
	 * @return Rank(引数)から次のRankに必要な経験値
	 */
	public int GetNextEXP(int Rank){
		// At or beyond the top rank there is no next step, so this returns 0.
		if(MaxRank <= Rank){
			return 0;
		}
		return Table[Rank].GetNextEXP();
	}

	/**
	 * 最大のRankにするのに必要な最小限の経験値
	 * @param Rank 最大でどのRankか
	 * @return Rank(引数)まで上げるのに必要な経験値
	 */
	public int GetAllEXP(int Rank){
		// Returns 0 beyond the top rank; the top rank itself returns its NeedExp.
		if(MaxRank < Rank){
			return 0;
		}
		if(Table.ContainsKey(Rank)){
			return Table[Rank].GetAllEXP();
		} else {
			return 0;
		}
	}

	/**
	 * 引数のRankごとの最大所持金額を取得する
	 * @param Rank 現在のRank
	 * @return Rank(引数)ごとにもてるお金
	 */
	public int GetNowMaxCost (int Rank)
	{
		// Unlike the methods above, this has no bounds guard and throws for an unknown rank.
		return Table[Rank].GetNowMaxCost();
	}




}

/**
 * 番号ごとに持つ情報
 */
public class PlayerEXPTableStatus{

	private int NextEXP;		// 次のRankまでに必要な経験値
	/// <summary>
	/// Holds the master NeedExp for this rank.
	/// </summary>
	private int AllEXP;			// 次に上げるために必要な合計経験値(累計ではない)
	private int MaxCost;		// Rankで最大持てる金額

	/*
	 * コンストラクタで値の設定
	 */
	public PlayerEXPTableStatus(RankCalculateMasters NowRank, int NeedExp, int AEXP){
		NextEXP = NeedExp;
		AllEXP = AEXP;
		MaxCost = NowRank.Cost;
	}

	public int GetNextEXP(){
		return NextEXP;
	}
	public int GetAllEXP(){
		return AllEXP;
	}
	public int GetNowMaxCost(){
		return MaxCost;
	}
}

/*
 * Indexes trial master records by Id and keeps the Ids of records whose Type is 3 or 13 for quick
 * lookup. Initialize must run before any getter, since it builds the dictionary and both lists;
 * calling it again rebuilds them from the new array. GetProgressMaxCount gives a trial's target
 * count by type and GetNowProgressCount its current count, so callers can compare the two.
 */
using System.Collections.Generic;
using System.Linq;

public class TrialDefineManager : AbstractManager<TrialDefineManager> {
	enum TrialTypeDefine
	{
		QuestClear = 1,
		QuestCategoryClear = 2,
		TransLink = 3,
		UnitEnhance1 = 5,
		UnitEnhance2 = 6,
		UnitJoin = 7,
		UnitEvolution = 8,
		UnitRank = 9,
		UnitFriend = 10,
		DailyAllClear = 11,
		WeeklyAllClear = 12,
		HomeTap = 13,
		OneSuccession = 14,
		EnemyCount = 15,
		ItemCount = 16,
		QuestCategoryEnemyCount = 18,
		UnitEnhanceLevel = 19,
	}

	List<int> RevueTrialIDList;
	List<int> TouchCountIDList;

	Dictionary<int, TrialMasters> TrialDict;

	/// <summary>
	/// These equal the TransLink (3) and HomeTap (13) type values, so those trials end up in
	/// RevueTrialIDList and TouchCountIDList.
	/// </summary>
	int RevueFlgID = 3;
	int TouchCountID = 13;

	//--------------------------------------------------------------------------------

	public TrialDefineManager() { }

	//--------------------------------------------------------------------------------

	public void Initialize(TrialMasters[] master)
	{
		if (TrialDict == null) {
			TrialDict = new Dictionary<int, TrialMasters>();
		}
		else {
			TrialDict.Clear();
		}

		if (RevueTrialIDList == null) {
			RevueTrialIDList = new List<int>();
		} else {
			RevueTrialIDList.Clear();
		}

		if (TouchCountIDList == null)
		{
			TouchCountIDList = new List<int>();
		} else
		{
			TouchCountIDList.Clear();
		}

		for (int i = 0; i < master.Length; ++i){
			// Dictionary.Add throws on a repeated Id, so each Id in the master array must be
			// unique.
			TrialDict.Add(master[i].Id, master[i]);
			if( master[i].Type == RevueFlgID )
			{
				RevueTrialIDList.Add(master[i].Id);
			} else if( master[i].Type == TouchCountID)
			{
				TouchCountIDList.Add(master[i].Id);
			}
		}
	}

	//--------------------------------------------------------------------------------

	/** クリアの必要数を取得.
	 * TrialMaster.Args0X指定必須
	 */
	public int GetProgressMaxCount(TrialMasters Master)
	{
		int num;
		// Types outside the enum, such as 4 or 17, reach default and give 1, since casting an int
		// to an enum never fails.
		switch ((TrialTypeDefine)Master.Type)
		{
			case TrialTypeDefine.QuestClear:		// ステージクリア型
				return Master.Args01;

			case TrialTypeDefine.QuestCategoryClear:		// カテゴリクリア型
				// String arguments are parsed with a fallback: Args03 "5" gives 5, while a
				// non-numeric value gives 1.
				if( int.TryParse(Master.Args03, out num) ) return num;
				return 1;

			case TrialTypeDefine.TransLink:		// トランスリンク1回
				return 1;

			case TrialTypeDefine.UnitEnhance1:		// モンスターをn回限界突破.Arg1に初回の数を指定.
				return Master.Args01;

			case TrialTypeDefine.UnitEnhance2:		// モンスターをn回限界突破.Arg1に初回の数を指定.
				return Master.Args01;

			case TrialTypeDefine.UnitJoin:			// モンスターをn体チームに編成.
				return Master.Args01;

			case TrialTypeDefine.UnitEvolution:		// モンスターをn回ステージ出撃.ランク上げとは限らないため、Args2へ出撃回数をセットする.
				return Master.Args01;

			case TrialTypeDefine.UnitRank:		// ランクをn上げる.
				return 1;

			case TrialTypeDefine.UnitFriend:		// 他人へ「がんばってください」
				return Master.Args01;

			case TrialTypeDefine.DailyAllClear:		// 1日で全てのデイリー系をクリアする
				return 1;

			case TrialTypeDefine.WeeklyAllClear:	// 7日で全てのウィークリー系をクリアする
				return 1;

			case TrialTypeDefine.HomeTap:			// ホーム画面でn回タップ
				return Master.Args01;

			case TrialTypeDefine.OneSuccession:		// キャラN体以上の後継排出（UIの画面のクエで後継の数を排出する処理から送信してください）
				if( int.TryParse(Master.Args02, out num) ) return num;
				return 1;

			case TrialTypeDefine.EnemyCount:		// 敵を[Arg1]体討伐する.
				return Master.Args01;

			case TrialTypeDefine.ItemCount:		// 指定アイテムを[Args03で指定]個入手する.
				if( int.TryParse(Master.Args03, out num) ) return num;
				return 1;

			case TrialTypeDefine.QuestCategoryEnemyCount:		// 指定カテゴリ[Arg3] を指定敵を [Arg1] 体討伐する.
				if( int.TryParse(Master.Args03, out num) ) return num;
				return 1;

			case TrialTypeDefine.UnitEnhanceLevel:		// モンスターを[Arg1]まで強化
				return Master.Args01;

			default:
				return 1;
		}
	}

	//--------------------------------------------------------------------------------

	/** 現在の進捗を取得.
	 */
	public int GetNowProgressCount( TrialMasters Master, CMergeTrialMasters Info)
	{
		var nowCount = Info.ProgressCount;

		// For these four types the target from GetProgressMaxCount is always 1, so a SuccessFlag
		// of 1 reports the trial as complete regardless of ProgressCount. With any other flag,
		// ProgressCount is returned unchanged.
		if (Master.Type == (int)TrialTypeDefine.DailyAllClear)
		{
			if (Info.SuccessFlag == 1){ nowCount = 1; }
		}
		else if (Master.Type == (int)TrialTypeDefine.WeeklyAllClear)
		{
			if (Info.SuccessFlag == 1) { nowCount = 1; }
		}
		else if (Master.Type == (int)TrialTypeDefine.TransLink)
		{
			if (Info.SuccessFlag == 1) { nowCount = 1; }
		}
		else if (Master.Type == (int)TrialTypeDefine.UnitRank)
		{
			if (Info.SuccessFlag == 1) { nowCount = 1; }
		}

		return nowCount;
	}

	public TrialMasters[] GetRevueTrial()
	{
		List<TrialMasters> List = new List<TrialMasters>();
		// Records come back in the order they appeared in the array given to Initialize.
		for(int i = 0; i < RevueTrialIDList.Count; i++){
			List.Add(GetTrialMaster(RevueTrialIDList[i]));
		}
		return List.ToArray();
	}

	public TrialMasters[] GetTouchCount()
	{
		List<TrialMasters> List = new List<TrialMasters>();
		for( int i = 0; i < TouchCountIDList.Count; i++ )
		{
			List.Add(GetTrialMaster(TouchCountIDList[i]));
		}
		return List.ToArray();
	}

	public TrialMasters GetTrialMaster(int id)
	{
		// Returns null for an Id not loaded by Initialize, so callers must check the result.
		if (TrialDict.ContainsKey(id))
		{
			return TrialDict[id];
		}
		return null;
	}
}

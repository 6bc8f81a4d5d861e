/*
 * Tracks one event quest world: each area's open and close times, area and stage records keyed by
 * master ID, and a quest type whose int value selects the section inside each AreaInfo. The
 * constructors seed the area ID list. Callers then fill EventAreaDict through AddEventArea,
 * SetSectionMasterID and AddStageID, and fill EventStageDict directly. The lookup and flag methods
 * index stage entries without checking for them, so that setup must come first. SetClearProgress
 * applies server progress strings to stages, and SetAreaClearFlag then rolls the stage flags up
 * into an area clear type.
 */
using System;
using System.Collections.Generic;

//================================================================================
/// <summary>
/// 期間イベントクエスト
/// </summary>
//================================================================================
public class EventWorldInfo
{
	//================================================================================
	// プロパティ(set)
	//================================================================================
	public QuestManager.QuestType Type { get; private set; }   // クエストのタイプ
	/// <summary>
	/// True only when the ranking argument is exactly 1.
	/// </summary>
	public bool RankingFlag { get; private set; }   // ランキングイベント
	/// <summary>
	/// Keyed by area master ID; only the first constructor assigns it, so it stays null after the
	/// second.
	/// </summary>
	public Dictionary<int, DateTime> OpenDateTimeDict { get; private set; }   // オープン日時
	public Dictionary<int, DateTime> CloseDateTimeDict { get; set; }   // クローズ日時
	/// <summary>
	/// Ordered list of open areas walked by GetOpenAreaInfo, SetAreaClearFlag and
	/// SetFirstStageFlag; IDs missing from EventAreaDict are skipped there.
	/// </summary>
	public List<int> AreaMasterIDList { get; private set; }  // エリアのマスターIDリスト
	public Dictionary<int, AreaInfo> EventAreaDict { get; set; }   // エリア情報
	/// <summary>
	/// Keyed by stage master ID; SetClearProgress treats the ID one higher as the next stage.
	/// </summary>
	public Dictionary<int, StageInfo> EventStageDict { get; set; }   // ステージ情報
	public bool Unlock { get; set; }   // 開放フラグ
	
	/// <summary>
	/// Stays null when built through the second constructor.
	/// </summary>
	public CMergeRankingQuestTermMaster RankingTermMasters { get; private set; }  // マージランキングマスター

	//================================================================================
	/// <summary>
	/// コンストラクタ
	/// </summary>
	//================================================================================
	public EventWorldInfo(int type, int areaMasterID, int ranking, DateTime open, DateTime close, CMergeRankingQuestTermMaster master)
	{
		AreaMasterIDList = new List<int>() { areaMasterID };
		RankingFlag = (ranking == 1) ? true : false;

		OpenDateTimeDict = new Dictionary<int, DateTime>() { { areaMasterID, open } };
		CloseDateTimeDict = new Dictionary<int, DateTime>() { { areaMasterID, close } };

        RankingTermMasters = master;

		// Only 1 and 2 map to a type; any other value leaves Type at the enum's default.
		switch (type)
		{
			case 1:
				Type = QuestManager.QuestType.DailyRanking;
				break;
			case 2:
				Type = QuestManager.QuestType.PeriodRanking;
				break;
		}

		EventAreaDict = new Dictionary<int, AreaInfo>();
		EventStageDict = new Dictionary<int, StageInfo>();
	}

	//================================================================================
	/// <summary>
	/// コンストラクタ
	/// </summary>
	//================================================================================
    public EventWorldInfo(QuestManager.QuestType type, int areaMasterID, int ranking, DateTime? close = null)
    {
        Type = type;
        CloseDateTimeDict = new Dictionary<int, DateTime>();

        AreaMasterIDList = new List<int>();
        // With no close time the area is not listed, so the list-walking methods ignore it until
        // AddOpenAreaMastersId adds it.
        if( close != null ) {
            CloseDateTimeDict.Add(areaMasterID, close.Value);
            AreaMasterIDList.Add(areaMasterID);
        }

		RankingTermMasters = null;
		RankingFlag = (ranking == 1) ? true : false;

		EventAreaDict = new Dictionary<int, AreaInfo>();
		EventStageDict = new Dictionary<int, StageInfo>();
	}

	//================================================================================
	/// <summary>
	/// エリア情報の追加
	/// </summary>
	//================================================================================
	public void AddEventArea(int MasterID, int Number, string Name, string Flavor)
	{
		// A repeated master ID keeps the first AreaInfo and drops the new data.
		if (!EventAreaDict.ContainsKey(MasterID))
		{
			EventAreaDict.Add(MasterID, new AreaInfo(MasterID, Number, Name, Flavor));
		}
	}

	//================================================================================
	/// <summary>
	/// セクションマスターのID設定
	/// </summary>
	//================================================================================
	public void SetSectionMasterID(int Key)
	{
		// The int value of Type is the same section key later used in SectionStageIDDict lookups.
		EventAreaDict[Key].SetSectionMasterID((int)Type);
	}

	//================================================================================
	/// <summary>
	/// ステージIDを追加
	/// </summary>
	//================================================================================
	public void AddStageID(int Key, int uniqueID)
	{
		EventAreaDict[Key].AddStageID((int)Type, uniqueID);
	}

    /// <summary>
    /// For each listed area, takes the last stage of the Type section, copies that stage's boss
    /// icon onto the AreaInfo and derives the enemy attribute from it.
    /// </summary>
    public AreaInfo[] GetOpenAreaInfo() {
        var list = new List<AreaInfo>();

        for( int i = 0; i < AreaMasterIDList.Count; ++i ) {

            if( EventAreaDict.ContainsKey( AreaMasterIDList[i] ) ) {
                var info = EventAreaDict[ AreaMasterIDList[i] ];
				info.EnemyGraphicID = EventStageDict[info.GetLastStageID( (int)Type )].Master.BossEnemyIcon;
				info.EnemyAttribute = AbstractManager<MonsterDefineManager>.GetInstance().GetAttributeForGraphicID(info.EnemyGraphicID) ;
				// A negative attribute from the lookup is clamped to 0.
				if( info.EnemyAttribute < 0 ) {
					info.EnemyAttribute = 0;
				}
				list.Add(info);
			}
        }

        return list.ToArray();
    }

    /// <summary>
    /// Same as GetOpenAreaInfo, but covers every stored area whether or not it is listed, in
    /// dictionary enumeration order.
    /// </summary>
    public AreaInfo[] GetAllAreaInfo() {
        var list = new List<AreaInfo>();

        foreach( var key in EventAreaDict.Keys ) {
			var info = EventAreaDict[key];
			info.EnemyGraphicID = EventStageDict[info.GetLastStageID((int)Type)].Master.BossEnemyIcon;
			info.EnemyAttribute = AbstractManager<MonsterDefineManager>.GetInstance().GetAttributeForGraphicID(info.EnemyGraphicID);
			if (info.EnemyAttribute < 0)
			{
				info.EnemyAttribute = 0;
			}
			list.Add(info);
		}

		return list.ToArray();
	}

	//================================================================================
	/// <summary>
	/// クリア進捗をセットする
	/// </summary>
	//================================================================================
	public void SetClearProgress(string Sentence)
	{
		// Expects comma-separated integers: area ID, stage ID, then three mission flags. int.Parse
		// throws on any non-numeric piece.
		string[] splits = Sentence.Split(',');
		int[] ids = new int[splits.Length];
		for (int i = 0; i < splits.Length; i++)
		{
			ids[i] = int.Parse(splits[i]);
		}
		// マスターIDが見つかる
		if (EventAreaDict.ContainsKey(ids[0]))
		{
			// Example: "10,1005,1,0,1" with stage 1005 of area 10 currently selected sets init, so
			// the first-clear missions read as true, false, true.
			bool init = false;
			{
				StageInfo selectInfo	= AbstractManager<QuestManager>.GetInstance().GetNowSelectStageInfo();
				if( selectInfo != null && selectInfo.Master.QuestAreaMastersId == ids[0] && selectInfo.StageMasterID == ids[1] ) {
					init = true;
				}
			}

			// ステージ一致
			if (EventStageDict.ContainsKey(ids[1]))
			{
				// クリア
				EventStageDict[ids[1]].SetClearFlg(true);
				if(init) {
					// 初回クリアミッションの状態をサーバのクリア情報から取得
					EventStageDict[ids[1]].SetFirstClearMission(ids[2] == 1, ids[3] == 1, ids[4] == 1);
				}
				// Mission flags are stored on every call, whether or not init was set.
				EventStageDict[ids[1]].SetMissionFlg(ids[2], ids[3], ids[4]);
				EventStageDict[ids[1]].SetClearType(false);
			}
			// The next stage is taken to be stage ID + 1. It opens only if it sits in the same
			// area's section list and has a StageInfo, so the last stage of an area opens nothing.
			int openStageMasterID = ids[1] + 1;
			if (EventAreaDict[ids[0]].SectionStageIDDict[(int)Type].StageIDList.Contains(openStageMasterID) && EventStageDict.ContainsKey(openStageMasterID))
			{
				EventStageDict[openStageMasterID].SetOpenFlg();
				EventStageDict[openStageMasterID].SetClearType(false);
			}
		}
	}

	//================================================================================
	/// <summary>
	/// 期間イベントワールドのクリアフラグ更新
	/// </summary>
	//================================================================================
	public void SetAreaClearFlag()
	{
		// 期間イベントワールドのクリアフラグをチェック
		for (int j = 0; j < AreaMasterIDList.Count; j++)
		{
			// クリアフラグがたってるかどうか
			bool AreaClearFlag = true;
			// すべてのミッションがクリアしてるかどうか
			bool AreaClearFlagAll = true;
			// 一つでもクリアしたステージがあるかどうか
			bool AreaClearFlagNew = false;
			// Example: stage clear flags [true, false] leave the area unfinished but started,
			// giving None. [false, false] gives New. [true, true] with all missions done gives
			// AllClear.
			int areaMasterId = AreaMasterIDList[j];
			QuestManager.WorldClearType ClearType = QuestManager.WorldClearType.None;
			if (EventAreaDict.ContainsKey(areaMasterId))
			{
				foreach (var stageID in EventAreaDict[areaMasterId].SectionStageIDDict[(int)Type].StageIDList)
				{
					// Every stage must be cleared for the area to count as cleared. An empty stage
					// list leaves both flags true and yields AllClear.
					AreaClearFlag &= EventStageDict[stageID].ClearFlg;
					// A stage counts toward AllClear only if all three of its missions are
					// cleared.
					bool mission = ((EventStageDict[stageID].Mission1Clear && EventStageDict[stageID].Mission2Clear) && EventStageDict[stageID].Mission3Clear);
					AreaClearFlagAll &= mission;
					if (AreaClearFlagNew == false)
					{
						AreaClearFlagNew = EventStageDict[stageID].ClearFlg;
					}
				}
				// エリアクリア
				if (AreaClearFlag)
				{
					// The area clear flag is only ever set to true here, never reset.
					EventAreaDict[areaMasterId].SetClearFlg(true, (int)Type);
					if (AreaClearFlagAll)
					{
						ClearType = QuestManager.WorldClearType.AllClear;
					}
					else
					{
						ClearType = QuestManager.WorldClearType.Clear;
					}
				}
				else if (AreaClearFlagNew)
				{
					ClearType = QuestManager.WorldClearType.None;
				}
				else
				{
					ClearType = QuestManager.WorldClearType.New;
				}
				// The clear type is written on every pass, so a recalculation overwrites the
				// earlier value.
				EventAreaDict[areaMasterId].SetClearType((int)Type, ClearType);
			}
		}
	}

	//================================================================================
	/// <summary>
	/// 最初のステージのflagを更新
	/// </summary>
	//================================================================================
	public void SetFirstStageFlag()
	{
		for (int i = 0; i < AreaMasterIDList.Count; i++)
		{

			int areaMasterId = AreaMasterIDList[i];
			if (!EventAreaDict.ContainsKey(areaMasterId))
			{
				continue;
			}
			// Takes index 0, so each listed area needs at least one stage in its Type section.
			int firstStagemasterID = EventAreaDict[areaMasterId].SectionStageIDDict[(int)Type].StageIDList[0];
			EventStageDict[firstStagemasterID].SetOpenFlg();
			// Opens the entry stage of each listed area regardless of progress; SetClearProgress
			// opens the later stages.
			EventStageDict[firstStagemasterID].SetClearType(false);
		}
	}

	//================================================================================
	/// <summary>
	/// 期間イベントエリアを追加
	/// </summary>
	//================================================================================
	public void AddOpenAreaMastersId(int id)
	{
		// No duplicate check; a repeated ID makes the list-walking methods process that area
		// twice.
		AreaMasterIDList.Add(id);
	}
}

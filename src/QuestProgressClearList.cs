/*
 * Builds one uniform quest-progress record from five different kinds of server progress data, with
 * one constructor per source. Every constructor sets all fields and uses 0 for fields its source
 * does not carry. The event quest type is a fixed code per source: 0 for the two main-quest
 * sources, 3 or 4 for ranking, 5 for special event and 6 for weekday. The second constructor finds
 * the latest cleared area and stage by parsing the last entry of the stage information string
 * through GetAreaAndStageID. The properties are read-only, so a record never changes after
 * construction.
 */
using System;

public class QuestProgressClearList
{
    private int quest_world_masters_id;			//クエストの世界ID
    private int world_clear_flag;			//	世界クリアフラグクリアしていたら1、クリアしてなかったら0
    private int lastest_clear_quest_area_masters_area_number;			//直近のクリアメインクエストのエリア番号
    private int lastest_clear_quest_stage_masters_id;			//直近のクリアクエストのクエストステージID
    private string stage_information_ssv;			//情報用としてクリアした最新クエストは文字列で返す
    private int m_event_quest_type;

    // ランキング用緊急対応用に追加
    private int m_ranking_type;
    /// <summary>
    /// Ranking-only fields, filled from real data only by the ranking constructor; records built
    /// from other sources hold 0 here.
    /// </summary>
    private int m_xxx_ranking_quest_term_masters_id;
    private int m_aggregate_type;
    private int m_lastest_clear__daily_ranking_quest_stage_masters_id;

    //共通
    public QuestProgressClearList(CMergeUserQuestProgressClearList p)
    {
        // The latest cleared area and stage are copied directly from this source, so the stage
        // string is not parsed here.
        quest_world_masters_id = p.QuestWorldMastersId;
        world_clear_flag = p.WorldClearFlag;
        lastest_clear_quest_area_masters_area_number = p.LastestClearQuestAreaMastersAreaNumber;
        lastest_clear_quest_stage_masters_id = p.LastestClearMainQuestStageMastersId;
        stage_information_ssv = p.StageInformationSsv;
        m_event_quest_type = 0;

        m_ranking_type = 0;
        m_xxx_ranking_quest_term_masters_id = 0;
        m_aggregate_type = 0;
        m_lastest_clear__daily_ranking_quest_stage_masters_id = 0;
    }
    //共通2
    public QuestProgressClearList(CUserXxxQuestProgresses p)
    {
        quest_world_masters_id = p.QuestWorldMastersId;
        world_clear_flag = p.WorldClearFlag;
        stage_information_ssv = p.StageInformationSsv;
        // The stage string must be non-null here. Entries are separated by ';', and the last entry
        // is taken as the most recent clear.
        string[] id = p.StageInformationSsv.Split(';');
        int area;
        int clear;
        GetAreaAndStageID(id, out area, out clear);
        lastest_clear_quest_area_masters_area_number = area;
        lastest_clear_quest_stage_masters_id = clear;
        m_event_quest_type = 0;

        m_ranking_type = 0;
        m_xxx_ranking_quest_term_masters_id = 0;
        m_aggregate_type = 0;
        m_lastest_clear__daily_ranking_quest_stage_masters_id = 0;
    }
    //ランキング用
    public QuestProgressClearList(CMergeUserEventQuestProgressClearList p)
    {
        quest_world_masters_id = 0;
        world_clear_flag = 0;
        lastest_clear_quest_area_masters_area_number = 0;
        lastest_clear_quest_stage_masters_id = 0;

        // Ranking type 1 maps to event quest type 3, and any other ranking type, including 0, maps
        // to 4.
        m_event_quest_type = p.RankingType == 1 ? 3 : 4;
        m_ranking_type = p.RankingType;
        m_xxx_ranking_quest_term_masters_id = p.XxxRankingQuestTermMastersId;
        m_aggregate_type = p.AggregateType;
        // This copies the last cleared ranking stage from p.
        m_lastest_clear__daily_ranking_quest_stage_masters_id = p.LastestClearXxxRankingQuestStageMastersId;
        stage_information_ssv = p.StageInformationSsv;
    }

    // ウィークリー用
    public QuestProgressClearList(CUserWeekdayQuestProgressClearList p)
    {
        // The weekday source carries no world or ranking data, so only the fixed type 6 and the
        // stage string carry information.
        m_event_quest_type = 6;
        quest_world_masters_id = 0;
        world_clear_flag = 0;
        lastest_clear_quest_area_masters_area_number = 0;
        lastest_clear_quest_stage_masters_id = 0;
        m_ranking_type = 0;
        m_xxx_ranking_quest_term_masters_id = 0;
        m_aggregate_type = 0;
        m_lastest_clear__daily_ranking_quest_stage_masters_id = LastestClearDailyRankingQuestStageMastersId;
        stage_information_ssv = p.StageInformationSsv;
    }

    // スペシャルイベント用
    public QuestProgressClearList(CUserSpecialEventQuestProgressClearList p) {
        // The special event source is handled like the weekday one, but with the fixed type 5.
        m_event_quest_type = 5;
        quest_world_masters_id = 0;
        world_clear_flag = 0;
        lastest_clear_quest_area_masters_area_number = 0;
        lastest_clear_quest_stage_masters_id = 0;
        m_ranking_type = 0;
        m_xxx_ranking_quest_term_masters_id = 0;
        m_aggregate_type = 0;
        m_lastest_clear__daily_ranking_quest_stage_masters_id = LastestClearDailyRankingQuestStageMastersId;
        stage_information_ssv = p.StageInformationSsv;
    }

    /**
     * クエスト世界IDのGetterメソッド
     * @return int クエスト世界ID
     */
    public int QuestWorldMastersId { get { return quest_world_masters_id; } }

    /**
     * 世界クリアフラグ ステータス系
     * @return 世界クリアフラグ 世界クリアフラグ (0:未クリア 1:クリア)
     */
    public int WorldClearFlag { get { return world_clear_flag; } }

    /**
	 * 直近のクリアメインクエストのエリア番号Getterメソッド
	 * @return int 直近のクリアメインクエストのエリア番号
	 */
    public int LastestClearQuestAreaMastersAreaNumber { get { return lastest_clear_quest_area_masters_area_number; } }

    /**
	 * 直近のクリアクエストのクエストステージIDのGetterメソッド
	 * @return int 直近のクリアクエストのクエストステージID
	 */
    public int LastestClearMainQuestStageMastersId { get { return lastest_clear_quest_stage_masters_id; } }

    /**
     * StageInformationSsvのGetterメソッド
     * @return string StageInforMationSsv
     */
    public string StageInformationSsv { get { return stage_information_ssv; } }

    /**
     * スペシャルイベントクエスト種別のGetterメソッド
     * @return int スペシャルイベントクエスト種別
     */
    public int EventQuestType { get { return m_event_quest_type; } }

    /// <summary>
    /// ランキングID
    /// </summary>
    public int RankingType { get { return m_ranking_type; } }

    /// <summary>
    /// ランキング基本情報ID
    /// </summary>
    public int XxxRankingQuestTermMastersId { get { return m_xxx_ranking_quest_term_masters_id; } }

    /// <summary>
    /// 集計単位
    /// </summary>
    public int AggregateType { get { return m_aggregate_type; } }

    /// <summary>
    /// 直近のクリアランキングクエストID
    /// </summary>
    public int LastestClearDailyRankingQuestStageMastersId { get { return m_lastest_clear__daily_ranking_quest_stage_masters_id; } }

    /// <summary>
    /// Reads the area and stage from the last ';' entry, which must hold at least two
    /// comma-separated integers with the area first. For example, entries "1,10" and "2,25" give
    /// area 2 and stage 25. An empty or non-numeric last entry makes int.Parse throw, and a single
    /// part causes an index error, so the calling constructor fails.
    /// </summary>
    private void GetAreaAndStageID(string[] splittext, out int AreaID, out int StageID)
    {
        // The out parameters must be assigned on every path, so they start at 0 and the parsed
        // values overwrite them.
        AreaID = 0;
        StageID = 0;

        //直近のクリアメインクエストのエリア番号、直近のクリアクエストのクエストステージID
        string[] kouho = splittext[splittext.Length - 1].Split(',');
        AreaID = int.Parse(kouho[0]);
        StageID = int.Parse(kouho[1]);
    }
}

/*
 * Parses the event list reply into three master arrays: ranking quest terms, weekday quest areas
 * and special event quest terms. Each is converted from the same body and exposed through a
 * read-only property.
 */
using System.Collections;

public class QuestGetEventListReceived : WWWReceivedBaseModel
{
    	protected CMergeRankingQuestTermMaster[] merge_ranking_quest_term_master; // ランキングクエスト開催情報
	protected CMergeWeekdayQuestAreaMasters[] weekday_quest_area_masters; // 曜日クエストマスター情報
	protected CSpecialEventQuestTermMasters[] special_event_quest_term_master; // 特別クエストマスター情報

	public CMergeRankingQuestTermMaster[] MergeRankingQuestTermMaster{
		get { return merge_ranking_quest_term_master; }
	}

	public CMergeWeekdayQuestAreaMasters[] WeekdayQuestAreaMasters{
		get { return weekday_quest_area_masters; }
	}
	
	public CSpecialEventQuestTermMasters[] SpecialEventQuestTermMaster{
		get { return special_event_quest_term_master; }
	}

	protected override void ConvertToModel(IDictionary body)
	{
		merge_ranking_quest_term_master = CMergeRankingQuestTermMaster.ConvertToModel(body);
		weekday_quest_area_masters = CMergeWeekdayQuestAreaMasters.ConvertToModel(body);
		special_event_quest_term_master = CSpecialEventQuestTermMasters.ConvertToModel(body);
	}
}

/*
 * Parses the event clear reply into three arrays, for event, weekday and special event quests.
 * Each array is filled by its own converter from the same body and returned unchanged by a
 * read-only property.
 */
using System.Collections;

public class QuestGetEventClearListReceived : WWWReceivedBaseModel
{
     	protected CMergeUserEventQuestProgressClearList[] merge_user_event_quest_progress_clear_list; // クリア状態
	protected CUserWeekdayQuestProgressClearList[] user_weekday_quest_progress_clear_list; // クリア状態
	protected CUserSpecialEventQuestProgressClearList[] user_special_event_quest_progress_clear_list; // クリア状態

	public CMergeUserEventQuestProgressClearList[] MergeUserEventQuestProgressClearList{
		get { return merge_user_event_quest_progress_clear_list; }
	}

	public CUserWeekdayQuestProgressClearList[] UserWeekdayQuestProgressClearList{
		get { return user_weekday_quest_progress_clear_list; }
	}


	public CUserSpecialEventQuestProgressClearList[] UserSpecialEventQuestProgressClearList{
		get { return user_special_event_quest_progress_clear_list; }
	}

	protected override void ConvertToModel(IDictionary body)
	{
		merge_user_event_quest_progress_clear_list = CMergeUserEventQuestProgressClearList.ConvertToModel(body);
		user_weekday_quest_progress_clear_list = CUserWeekdayQuestProgressClearList.ConvertToModel(body);
		user_special_event_quest_progress_clear_list = CUserSpecialEventQuestProgressClearList.ConvertToModel(body);
	}
}

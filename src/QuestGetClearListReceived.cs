/*
 * Parses the clear list reply into one array of merged quest progress clear entries.
 */
using System.Collections;

public class QuestGetClearListReceived : WWWReceivedBaseModel
{
    	protected CMergeUserQuestProgressClearList[] merge_user_quest_progress_clear_list; // クリア状態

	public CMergeUserQuestProgressClearList[] MergeUserQuestProgressClearList{
		get { return merge_user_quest_progress_clear_list; }
	}

	protected override void ConvertToModel(IDictionary body)
	{
		merge_user_quest_progress_clear_list = CMergeUserQuestProgressClearList.ConvertToModel(body);
	}
}

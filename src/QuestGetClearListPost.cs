/// <summary>
/// Requests the quest clear list. Three setters narrow it by quest type id, chapter number and
/// world number, each added as one integer parameter under its own key.
/// </summary>
public class QuestGetClearListPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public QuestGetClearListPost() : base(new QuestGetClearListReceived(), true, true) {
	}

	public override string ApiName {
		get { return "quest/get_clear_list.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

   	/// <summary>
   	/// None of these setters checks its argument; each passes the integer straight to AddParam.
   	/// </summary>
   	public void SetQuestTypeMastersId(int _quest_type_masters_id)
	{
		AddParam("quest_type_masters_id", _quest_type_masters_id);
	}

	public void SetQuestChapterMastersChapterNumber(int _quest_chapter_masters_chapter_number)
	{
		AddParam("quest_chapter_masters_chapter_number", _quest_chapter_masters_chapter_number);
	}

	public void SetQuestWorldMastersWorldNumber(int _quest_world_masters_world_number)
	{
		AddParam("quest_world_masters_world_number", _quest_world_masters_world_number);
	}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

/// <summary>
/// Requests release of a weekday quest area, selected by the id given to
/// SetWeekdayQuestAreaMastersId; QuestReleaseReceived parses the open limit manager and stone data
/// that come back.
/// </summary>
public class QuestReleasePost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public QuestReleasePost() : base(new QuestReleaseReceived(), true, true) {
	}

	public override string ApiName {
		get { return "quest/release.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	public void SetWeekdayQuestAreaMastersId(int _weekday_quest_area_masters_id)
	{
		AddParam("weekday_quest_area_masters_id", _weekday_quest_area_masters_id);
	}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

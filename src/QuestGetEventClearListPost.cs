/// <summary>
/// Requests event quest clear states with no parameters; QuestGetEventClearListReceived splits the
/// reply into event, weekday and special event lists.
/// </summary>
public class QuestGetEventClearListPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public QuestGetEventClearListPost() : base(new QuestGetEventClearListReceived(), true, true ) {
	}

	public override string ApiName {
		get { return "quest/get_event_clear_list.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

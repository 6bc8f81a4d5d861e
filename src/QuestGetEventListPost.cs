/// <summary>
/// Requests the event quest lists without parameters; QuestGetEventListReceived parses ranking,
/// weekday and special event masters from the reply.
/// </summary>
public class QuestGetEventListPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public QuestGetEventListPost() : base(new QuestGetEventListReceived(), true, true) {
	}

	public override string ApiName {
		get { return "quest/get_event_list.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

/// <summary>
/// Sends the quest continue request without parameters; QuestContinueReceived reads only the user
/// stone object from the reply.
/// </summary>
public class QuestContinuePost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public QuestContinuePost() : base(new QuestContinueReceived(), true, true) {
	}

	public override string ApiName {
		get { return "quest/continue_quest.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

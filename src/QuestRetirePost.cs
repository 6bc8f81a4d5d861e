/// <summary>
/// Sends the quest retire request with no parameters; its reply model, QuestRetireReceived, reads
/// no fields.
/// </summary>
public class QuestRetirePost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public QuestRetirePost() : base(new QuestRetireReceived(), true, true) {
	}

	public override string ApiName {
		get { return "quest/retire.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

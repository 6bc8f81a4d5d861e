/// <summary>
/// Requests the helper list with no parameters; QuestGetHelperListReceived keeps the returned
/// helpers as one array.
/// </summary>
public class QuestGetHelperListPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public QuestGetHelperListPost() : base(new QuestGetHelperListReceived(), true, true) {
	}

	public override string ApiName {
		get { return "quest/get_helper_list.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

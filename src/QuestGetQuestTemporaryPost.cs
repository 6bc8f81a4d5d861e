/// <summary>
/// Requests the temporary quest data without parameters; QuestGetQuestTemporaryReceived parses it
/// into quest start data plus ids and units.
/// </summary>
public class QuestGetQuestTemporaryPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public QuestGetQuestTemporaryPost() : base(new QuestGetQuestTemporaryReceived(), true, true) {
	}

	public override string ApiName {
		get { return "quest/get_quest_temporary.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

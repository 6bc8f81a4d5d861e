/// <summary>
/// Requests stamina recovery with no parameters; QuestRecoveryStaminaReceived exposes the user
/// stone and status objects from the reply.
/// </summary>
public class QuestRecoveryStaminaPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public QuestRecoveryStaminaPost() : base(new QuestRecoveryStaminaReceived(), true, true) {
	}

	public override string ApiName {
		get { return "quest/recovery_stamina.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

/// <summary>
/// Requests the user's mail list with no parameters; MailGetListReceived parses the reply into
/// merged mail entries.
/// </summary>
public class MailGetListPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public MailGetListPost() : base(new MailGetListReceived(), true, true) {
	}

	public override string ApiName {
		get { return "mail/get_list.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

/// <summary>
/// Requests that one mail be opened, identified by the number passed to SetUserMailsNumber and sent
/// as user_mails_number; MailOpenReceived parses the reply.
/// </summary>
public class MailOpenPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public MailOpenPost() : base(new MailOpenReceived(), true, true) {
	}

	public override string ApiName {
		get { return "mail/open.php"; }
	}

	public string RequestURL{get{ return ApiName;}}
	public void SetUserMailsNumber(int _user_mails_number)
	{
		AddParam("user_mails_number", _user_mails_number);
	}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

/// <summary>
/// Requests deletion of one mail. The mail is chosen by SetUserMailsNumber, which adds it as the
/// user_mails_number parameter, and MailDeleteReceived parses the mail list that comes back.
/// </summary>
public class MailDeletePost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public MailDeletePost() : base(new MailDeleteReceived(), true, true) {
	}

	public override string ApiName {
		get { return "mail/delete.php"; }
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

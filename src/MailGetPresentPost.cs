/// <summary>
/// Requests the present for one mail, selected by the number given to SetUserMailsNumber;
/// MailGetPresentReceived parses the item, mail, status and stone data that come back.
/// </summary>
public class MailGetPresentPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public MailGetPresentPost() : base(new MailGetPresentReceived(), true, true) {
	}

	public override string ApiName {
		get { return "mail/get_present.php"; }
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

/// <summary>
/// Requests the information list without parameters; the explicitly implemented
/// OnReceivedResponseEvent reads and writes the inherited event, so both names share one handler.
/// </summary>
public class InfoGetInformationListPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public InfoGetInformationListPost() : base(new InfoGetInformationListReceived(), true, true) {
	}

	public override string ApiName {
		get { return "info/get_information_list.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

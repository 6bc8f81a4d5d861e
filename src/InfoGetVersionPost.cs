/// <summary>
/// Requests version information; unlike the other request classes in these files, it passes false
/// as the third base constructor argument.
/// </summary>
public class InfoGetVersionPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public InfoGetVersionPost() : base(new InfoGetVersionReceived(), true, false) {
		// Turns IsEncrypt off for this request; none of the other request classes in these files
		// set it.
		IsEncrypt = false;
	}

	public override string ApiName {
		get { return "info/get_version.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}

}

/// <summary>
/// Requests the home banner list without adding parameters; a new InfoGetHomeBannerListReceived
/// parses the reply, and the explicit event property forwards to the inherited one.
/// </summary>
public class InfoGetHomeBannerListPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public InfoGetHomeBannerListPost() : base(new InfoGetHomeBannerListReceived(), true, true)
	{ 
	}

	public override string ApiName 
	{
		get { return "info/get_home_banner_list.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

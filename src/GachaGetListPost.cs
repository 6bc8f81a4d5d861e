/// <summary>
/// Sends the gacha list request; the constructor pairs it with a new GachaGetListReceived, and
/// RequestURL simply returns ApiName.
/// </summary>
public class GachaGetListPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public GachaGetListPost() : base(new GachaGetListReceived(), true, true) {
	}

	public override string ApiName {
		get { return "gacha/get_list.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

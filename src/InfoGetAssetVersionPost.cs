/// <summary>
/// Requests the asset version list with no extra parameters; a new InfoGetAssetVersionReceived
/// parses the reply, which is delivered through the forwarded OnReceivedResponseEvent.
/// </summary>
public class InfoGetAssetVersionPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public InfoGetAssetVersionPost() : base(new InfoGetAssetVersionReceived(), true, true) {
	}

	public override string ApiName {
		get { return "info/get_asset_version.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

/// <summary>
/// Requests the review link without adding parameters; LinkGetReviewUrlReceived reads the url from
/// the reply.
/// </summary>
public class LinkGetReviewUrlPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public LinkGetReviewUrlPost() : base(new LinkGetReviewUrlReceived(), true, true) {
	}

	public override string ApiName {
		get { return "link/get_review_url.php"; }
	}

	public string RequestURL{get{ return ApiName;}}

	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}

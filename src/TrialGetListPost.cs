/*
 * Fetches the trial list with no parameters and parses it into one array of trial master entries,
 * which stays null until a reply is parsed.
 */
using System.Collections;
public class TrialGetListPost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public TrialGetListPost():base(new TrialGetListReceived(),true,true){}
	public override string ApiName{ get { return "trial/get_list.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class TrialGetListReceived:WWWReceivedBaseModel{
	protected CMergeTrialMasters[] merge_trial_masters;
	public CMergeTrialMasters[] MergeTrialMasters {
		get { return merge_trial_masters;}
	}
	protected override void ConvertToModel (IDictionary body)
	{
		merge_trial_masters = CMergeTrialMasters.ConvertToModel(body);
	}
}

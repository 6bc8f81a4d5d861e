/*
 * Reports trial progress from the client, keyed by trial type id and trial id, and parses the
 * refreshed trial master list.
 */
using System.Collections;
public class TrialSetClientDataPost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public TrialSetClientDataPost():base(new TrialSetClientDataReceived(),true,true){}
	public override string ApiName{ get { return "trial/set_client_data.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	public void SetTrialTypeMastersId(int _trial_type_masters_id ){
		 AddParam( "trial_type_masters_id",_trial_type_masters_id);
	}
	public void SetXxxTrialMastersId(int _xxx_trial_masters_id ){
		 AddParam( "xxx_trial_masters_id",_xxx_trial_masters_id);
	}
	/// <summary>
	/// The progress value is sent as the given integer with no range check.
	/// </summary>
	public void SetProgress(int _progress){
		 AddParam( "progress",_progress);
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class TrialSetClientDataReceived:WWWReceivedBaseModel{
	protected CMergeTrialMasters[] merge_trial_masters;
	public CMergeTrialMasters[] MergeTrialMasters {
		get { return merge_trial_masters;}
	}
	protected override void ConvertToModel (IDictionary body)
	{
		merge_trial_masters = CMergeTrialMasters.ConvertToModel(body);
	}
}

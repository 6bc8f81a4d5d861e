/*
 * Claims a trial reward identified by a trial type id and a trial id. It parses the returned
 * items, refreshed trial masters, user status and user stone data.
 */
using System.Collections;
public class TrialGetRewardPost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public TrialGetRewardPost():base(new TrialGetRewardReceived(),true,true){}
	public override string ApiName{ get { return "trial/get_reward.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	public void SetTrialTypeMastersId(int _trial_type_masters_id ){
		 AddParam( "trial_type_masters_id",_trial_type_masters_id);
	}
	/// <summary>
	/// Neither id setter checks that the other one was called.
	/// </summary>
	public void SetXxxTrialMastersId(int _xxx_trial_masters_id){
		 AddParam( "xxx_trial_masters_id",_xxx_trial_masters_id);
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class TrialGetRewardReceived:WWWReceivedBaseModel{
	/// <summary>
	/// An array of item entries here, whereas the shop exchange reply reads a single CItemList.
	/// </summary>
	protected CItemList[] item_list;
	public CItemList[] ItemList {
		get { return item_list;}
	}
	protected CMergeTrialMasters[] merge_trial_masters;
	public CMergeTrialMasters[] MergeTrialMasters {
		get { return merge_trial_masters;}
	}
	protected CUserStatus user_status;
	public CUserStatus UserStatus {
		get { return user_status;}
	}
	protected CUserStone user_stone;
	public CUserStone UserStone {
		get { return user_stone;}
	}
	protected override void ConvertToModel (IDictionary body)
	{
		item_list = CItemList.ConvertToModel(body);
		merge_trial_masters = CMergeTrialMasters.ConvertToModel(body);
		user_status = CUserStatus.ConvertToModelSingle (body);
		user_stone = CUserStone.ConvertToModelSingle (body);
	}
}

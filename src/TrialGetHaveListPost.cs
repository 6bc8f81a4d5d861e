/*
 * Asks for the user's holdings with no parameters and parses the reply into rod material and unit
 * arrays.
 */
using System.Collections;
public class TrialGetHaveListPost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public TrialGetHaveListPost():base(new TrialGetHaveListReceived(),true,true){}
	public override string ApiName{ get { return "trial/get_have_list.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class TrialGetHaveListReceived:WWWReceivedBaseModel{
	protected CMergeUserRodMaterials[] merge_user_rod_materials;
	public CMergeUserRodMaterials[] MergeUserRodMaterials {
		get { return merge_user_rod_materials;}
	}
	protected CUserUnits[] user_units;
	public CUserUnits[] UserUnits {
		get { return user_units;}
	}
	/// <summary>
	/// Both arrays are rebuilt from the body on each parse, replacing any earlier values.
	/// </summary>
	protected override void ConvertToModel (IDictionary body)
	{
		merge_user_rod_materials = CMergeUserRodMaterials.ConvertToModel(body);
		user_units = CUserUnits.ConvertToModel(body);
	}
}
